/*
 * Shows one page of ranking results for the current event, plus the local player's own row. Start
 * requests the first page and fills in the player's name, rank label and rank icon, with
 * placeholders for position and score. The page buttons change the page and request again, and
 * each response goes to fillAsyncData.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public partial class EventosRankingView : MonoBehaviour {

	public GameObject content;
	public GameObject boxPrefab;
	public Button prevButton,nextButton;
	public int page;
	public int numResults = 10;
	public BoxEventRank[] boxes;
	public Text rankPage;public Text myPosition,myName,myLevel,myScore;
	public Image myLevelImg;



#region Unity Functions
	// Use this for initialization
	public virtual void Start () {
		askForData();
		// Without a profile name, the name field is left blank and a game services sign-in is
		// started.
		if( !string.IsNullOrEmpty(God.Perfil.Name)) myName.text = God.Perfil.Name;
		else
		{
			myName.text = "";
			GameServicesBase.signInGames ();
		}
		myLevel.text = LocaleManager.getLiteral(Missions.actual_rank.name);
		Texture2D texture = Resources.Load("logros/icon_" + Missions.actual_rank.id) as Texture2D;
		// The sprite's pivot is at the bottom-left corner, at 128 pixels per unit.
		Sprite sprite = Sprite.Create(texture, new Rect(0,0,texture.width,texture.height),new Vector2(0,0),128f);
		myLevelImg.sprite = sprite;
		myPosition.text = "-";
		myScore.text = "0";
	}
	
	// Update is called once per frame
	public virtual void Update () {

	}

#endregion
	public virtual void askForData()
	{
		// No request is made while there is no current event.
		if (God.evento == null) return;
		var _data = new System.Collections.Hashtable();
		_data.Add("acc","rank");
		_data.Add("eid",God.evento.id);
		_data.Add("n",numResults);
		_data.Add("p",page);
		God.connection.postUrl(Connection.americaUrl + "evento.php", _data, fillAsyncData);
	}

	public virtual void OnGameServicesRanking()
	{
		GameServicesBase.showLeaderBoard(GameServicesAmerica.LEADERBOARD_ID);
	}

	public virtual void OnNextButton()
	{
		page++;
		askForData();
	}
	
	public virtual void OnPrevButton()
	{
		page--;
		// Clamped so the request never asks for a negative page.
		if (page<0) page=0;
		askForData();	
	}
}
