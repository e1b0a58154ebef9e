/*
 * Records one team's money movements for one match in a savegame; addMovement accumulates amounts
 * by category and total sums them.
 */
using UnityEngine;

public class CashFlow {
	public int id_team;
	public int savegame;
	public int match;
	public int entrance;
	public int goals;	
	public int yellow;
	public int red;
	public int competition;
	public int gold;
	public int points;


	public CashFlow(int idt, int sg, int m) {
		id_team = idt;
		savegame = sg;
		match = m;
		entrance = 0;
		goals = 0;		
		competition = 0;
		gold = 0;
		red = 0;
		yellow = 0;
	}

	/// <summary>
	/// Gold and points are not set here and stay at zero.
	/// </summary>
	public CashFlow(int idt, int sg, int m, int en, int go, int com, int re, int ye) {
		id_team = idt;
		savegame = sg;
		match = m;
		entrance = en;
		goals = go;		
		competition = com;
		red = re;
		yellow = ye;
	}
	
	/// <summary>
	/// Adds val to the field named by type, and an unrecognised type is silently ignored. Example:
	/// 500 as entrance, then 200 as goals, gives a total of 700.
	/// </summary>
	public void addMovement(int val, string type) {
		switch(type){
		case "entrance":
			entrance+=val;
			break;
		case "goals":
			goals+=val;
			break;
		case "competition":
			competition+=val;
			break;
		case "yellow":
			yellow+=val;
			break;
		case "red":
			red+=val;
			break;
		case "gold":
			gold+=val;
			break;
		case "points":
			points+=val;
			break;
		}
	}

	/// <summary>
	/// Gold and points are kept separately and left out of this sum.
	/// </summary>
	public int total() {
		return entrance + goals + competition + red + yellow;
	}

	public string toString() {
		return "Cash flow team: "+id_team+"{\n.savegame: "+savegame+"\n.competition: "+competition+"\n.entrance: "+entrance+"\n.yellow: "+yellow+"\n.red: "+red+"\n.points: "+points+"\n.goals: "+goals+" }";
	}
}
