using UnityEngine;
using Prime31;
using GameDatabase.DataModel;
using SimpleJSON;
using Stage;

public abstract class InAppCore : InAppAndroid
{
	#region instantiation
	
	// Class cannot be instantiated (but children can).
	protected InAppCore() {}
	
	#endregion
	
}
