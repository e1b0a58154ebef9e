using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Este script es el que se encarga de realizar todas aquellas computaciones que se produzcan al terminar un partido de competicion
/// </summary>
[System.Serializable]
public class MatchCompetitionEnd : DefaultGUI{
	
	private int 			started;
	private bool 			executed;
	
	/// <summary>
	/// Aqui haremos liaslas que solamente queramos que se ejecute cuando se cree el objeto
	/// </summary>
	public 	override void 	CustomStart	()	{
		executed	= false;
		started 	= 0;
		forceLoading = true;
	}
	
	/// <summary>
	/// Esta es la función Update de unity, aqui se llevaran todas aquellas operaciones que se ejecutan cada frame
	/// independientemente de la api GUI de Unity
	/// </summary>
	public 	override void 	CustomUpdate	()	{
		if(started>=5 && !executed){
			executed=true;
			GlobalData.EndMatch();
		}
		started++;
	}
	
	/// <summary>
	/// Esta es la función que lanza Unity cada vez que se lanza la interfaz de usuario
	/// </summary>
	public	override void 	CustomGUI	()	{
	}
	
	public override void 	goBack	()	{
		
	}
}
