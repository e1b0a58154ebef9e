using UnityEngine;
using Prime31;

public abstract class InAppCore : InAppAndroid
{
	#region instantiation
	
	// Class cannot be instantiated (but children can).
	protected InAppCore() {}
	
	#endregion
	
}
