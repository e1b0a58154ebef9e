/*
 * Lists the star players on sale in the store who are not already in the user's team for the
 * current saved game, lets the user filter them by position and scroll the list by dragging, and
 * opens a purchase popup when a row is tapped. CustomStart lays out the scroll area and column
 * headers, then fills the list through viewPlayers, which queries getStarOfRound and builds one
 * set of row widgets per player. CustomGUI draws those rows and handles taps, and CustomUpdate
 * moves the scroll offset. Ownership is kept in PlayerPrefs flags that zero a player's shown
 * price, and balonesCallback sets the flag after a coin purchase.
 */
using UnityEngine;
using System;
using static InAppBase;

[System.Serializable]
public class Market : DefaultGUI
{
	public GUIObject bg;
	public GUIObject box;

	/// <summary>
	/// Per-row widget arrays are rebuilt together in viewPlayers with the same length and order as
	/// players, because CustomGUI indexes all of them with one counter while walking players.
	/// </summary>
	private GUIStars[] stars;
	private GUILabel[] tit_player;
	private GUILabel[] tit_pos;
	private GUILabel[] tit_price;

	public float shrink = 50;

	public Player[] players;
	public Team team;
	public static int ID_TEAM;

	public Vector2 scrollPositionY;
	public float scrollStartY;
	private bool scrollingY;
	private float scroll_speedY;
	private Rect scrollRectY;
	private Rect scrollRectY2;
	private GUILabel playerTH;
	private GUILabel posTH;
	private GUILabel averageTH;
	private GUILabel  salaryTH;
	private GUILabel priceTH;
	private GUIObject boton_prev_pos;
	private GUIObject boton_next_pos;
	private int yp2 = 60;
	private GUIObject boton_view_all;
	public GameObject player_profile_obj;
	/// <summary>
	/// Position filters cycled by the prev/next buttons through actual_pos. refreshList maps each
	/// one to a rol code, and each name is also the locale key for the filter button label.
	/// </summary>
	static string[] positions = new string[]{"ALL","GOALKEEPER","DEFFENDER","MIDDLE","FORWARD"};
	private int actual_pos;
	private string list_order = "rol";
	public GUIObject[] pijama;
	private GUIObject[] star;
	private GUIGoldCost[] price_star;
	private GUIStars[] media_star;
	private GUIObject[] icon_star;
	private GUILabel[] name_star;
	private GUILabel[] pos_star;
	public GUIObject botontrans;
	public GUIObject botonbuscarjug;
	public GUIObject botoncompras;
	public bool isMovingScroll=false;
	public float startScrollPosition=0;
	public DataTable star_players;
	public int total_stars;

	/// <summary>
	/// Field layout depends on scrollRectY, so it is built before the headers and before
	/// viewPlayers places rows relative to its width.
	/// </summary>
	public override void CustomStart()
	{
		team = Team.loadTeam(database,GlobalData.currentcompetition.user_team);
		
		has_home_button = false;
		has_bg = true;

		
		scrollRectY = new Rect((competition_menu_width+competition_menu_margin)*xp, (2*competition_menu_margin)*yp + 130*yp, Screen.width-(competition_menu_width+competition_menu_margin*2)*xp, Screen.height-(footerBar.rect.height+3*competition_menu_margin*yp+130*yp));
		

		playerTH = new GUILabel(TextAnchor.MiddleCenter,LocaleManager.getLiteral("player_may"),"centeredlabelred",scrollRectY.xMin/xp + 15,scrollRectY.yMin/yp-(competition_menu_margin*2),150,40);				
		posTH = new GUILabel(TextAnchor.MiddleCenter,LocaleManager.getLiteral("pos_may"),"centeredlabelred", (scrollRectY.xMin+scrollRectY.width*0.36f)/xp,playerTH.rect.yMin/yp,60,40);
		priceTH = new GUILabel(TextAnchor.MiddleCenter,LocaleManager.getLiteral("price"),"centeredlabelred", (scrollRectY.xMin+scrollRectY.width*0.55f)/xp,playerTH.rect.yMin/yp,100,40);
		averageTH = new GUILabel(TextAnchor.MiddleCenter,LocaleManager.getLiteral("average_may"),"centeredlabelred",  (scrollRectY.xMin+scrollRectY.width*0.79f)/xp,playerTH.rect.yMin/yp,100,40);
		
		boton_prev_pos = new GUIObject("newGUI/boton_previous_petit",TextAnchor.MiddleCenter,competition_menu_width+10,headerBar1.rect.yMax/yp-5+competition_menu_margin,null);
		boton_next_pos = new GUIObject("newGUI/boton_next_petit",TextAnchor.MiddleCenter,competition_menu_width+215,headerBar1.rect.yMax/yp-5+competition_menu_margin,null);

		boton_view_all = new GUIObject(LocaleManager.getLiteral("ALL"),TextAnchor.MiddleCenter,competition_menu_width+60,headerBar1.rect.yMax/yp+competition_menu_margin,default_skin.GetStyle("buttontactic"));
		
		viewPlayers ("ALL");
		back_button = "main_menu";
		has_competition_button = true;
		
	}
 
	/// <summary>
	/// Called with an animation value and applies it to the background alpha and to the entry of
	/// the back button.
	/// </summary>
	public virtual void startAnimUpdate(float size)
	{
		bg.animAlpha(size);
		botPrev.animAppearLeft(size);
		botPrev.animAlpha(size);
	}
 
	/// <summary>
	/// Keeps the scroll offset under the pointer while the button is held. After release it lets
	/// the list coast with a speed that decays each frame.
	/// </summary>
	public override void CustomUpdate()
	{
		if (Input.GetMouseButtonDown(0))
		{
			scrollingY = true;
			// Stores the gap between the pointer and the current offset so that offset = pointer y
			// − gap keeps the content under the finger.
			scrollStartY = Input.mousePosition.y-scrollPositionY.y;
			startScrollPosition = scrollPositionY.y;
		}
		
		if (scrollingY)
		{
			if (Input.GetMouseButton(0))
			{
				float y = scrollPositionY.y;
				scrollPositionY.y = Input.mousePosition.y-scrollStartY;
				// Speed is in units per second, so the coasting step below multiplies it by
				// deltaTime again.
				scroll_speedY = (scrollPositionY.y-y)/Time.deltaTime;
				// Once the drag passes 20 units from where it began, isMovingScroll blocks row
				// taps in CustomGUI so a scroll does not open a purchase.
				if(Mathf.Abs(startScrollPosition-scrollPositionY.y)>20){
					isMovingScroll = true;
				}
			}
			else
			{
				scrollingY=false;
				isMovingScroll = false;
				startScrollPosition = 0;
			}
		}
		else
		{
			if (Mathf.Abs(scroll_speedY)>0.01f)
			{				
				// Coasting loses 10% of its speed each frame. For example, 1000 becomes 900 and
				// then 810, until the speed is 0.01 or less and is set to zero.
				scroll_speedY*=0.9f;
				scrollPositionY.y = scrollPositionY.y + scroll_speedY*Time.deltaTime;
			}
			else
				scroll_speedY=0;
		}

	}

	public override void CustomGUI()
	{
		// While the purchase popup is shown, the controls drawn after this point in the pass are
		// disabled.
		if(CompetitionMenuManager.popupBuyStarPlayer.visible)
			GUI.enabled = false;
		bg.draw();
		box.draw();
		if (playerTH.button()) {
			list_order = "name";
			refreshList();
		}
		if (posTH.button()) {
			list_order = "rol";
			refreshList();
		}
		if (averageTH.button()) {
			list_order = "";
			refreshList();
		}
		if (priceTH.button()) {
			list_order = "price";
			refreshList();
		}
		scrollPositionY = GUI.BeginScrollView(scrollRectY,scrollPositionY,scrollRectY2);
			int index = 0;
			foreach (Player p in players)
			{
				// A tap only counts when the list is not being dragged.
				if (pijama[index].button() && !isMovingScroll)
				{
					DataRow row = p.extra_info;
					// Turns commas into dots before float.Parse reads the value, for example
					// "1,99" becomes "1.99". The row keeps the rewritten text.
					row["price_dolars"] = row["price_dolars"].Replace(",",".");
					float price_dolars = float.Parse(row["price_dolars"]);
					
					// Products with a dollar price go through the in-app purchase popup. If the
					// product's PlayerPrefs flag shows it was already bought, a coin popup with
					// cost 0 is opened instead.
					if(price_dolars > 0){
						InAppProduct productID = null;
						productID = (InAppProduct) InAppSSAmerica.getInAppProductPlayer(p.id);
						
						if(PlayerPrefs.GetInt(productID.name_id, 0) == 1){ 
							CompetitionMenuManager.popupBuyStarPlayer = popupBalonesRich(0.0f,"compra_estrella", p.id,"coins","store/" + row["icon"], p.name);
						}else{
							productID.name_literal = p.name;
							CompetitionMenuManager.popupBuyStarPlayer = new GUIPopupIAP( this,productID);
							CompetitionMenuManager.popupBuyStarPlayer.visible = true;
						}	
					}else{
						// Coin-priced players cost price_gb coins, or 0 when their star_player_
						// flag is already set.
						string price = row["price_gb"];
						if(PlayerPrefs.GetInt("star_player_"+p.id, 0) == 1)
							price = "0";
						CompetitionMenuManager.popupBuyStarPlayer = popupBalonesRich(int.Parse(price),"compra_estrella",p.id,"coins","store/" + row["icon"],p.name);
					}
				}
				media_star[index].draw();
				price_star[index].draw();
				name_star[index].draw();
				pos_star[index].draw();
				star[index].draw();
				icon_star[index].drawShrink(32);
				index++;
			}
		GUI.EndScrollView();

		boton_view_all.button();
		
		if (boton_prev_pos.button()) {
			// The position index wraps both ways. Going back from ALL (0) lands on FORWARD (4),
			// and going forward from FORWARD lands on ALL.
			actual_pos--;
			if (actual_pos < 0) 
				actual_pos = positions.Length-1;
				
			refreshList();
		}
		
		if (boton_next_pos.button()) {
			actual_pos++;
			if (actual_pos >= positions.Length) 
				actual_pos = 0;
				
			refreshList();
		}
	}
	
	/// <summary>
	/// Converts the selected filter into the single-letter rol code that getStarOfRound expects,
	/// reloads the rows, and relabels the filter button.
	/// </summary>
	public virtual void refreshList ()
	{
		if (positions[actual_pos] == "GOALKEEPER") {
			viewPlayers("G");
		}
		
		if (positions[actual_pos] == "DEFFENDER") {
			viewPlayers("D");
		}
		
		if (positions[actual_pos] == "MIDDLE") {
			viewPlayers("M");
		}
		
		if (positions[actual_pos] == "FORWARD") {
			viewPlayers("F");
		}
		
		if (positions[actual_pos] == "ALL") {
			viewPlayers("ALL");
		}
	
		boton_view_all.label = LocaleManager.getLiteral(positions[actual_pos]);
	}
	
	/// <summary>
	/// Reloads the players for a rol code, sorts them, and creates each row's widgets at a fixed
	/// step of yp2 units. With yp2 = 60, row 2 starts at 120.
	/// </summary>
	public virtual void viewPlayers(string position)
	{
		players = getStarOfRound(position);
		icon_star = new DefaultGUI.GUIObject[players.Length];
		name_star = new DefaultGUI.GUILabel[players.Length];
		star = new DefaultGUI.GUIObject[players.Length];
		pos_star = new DefaultGUI.GUILabel[players.Length];
		price_star = new DefaultGUI.GUIGoldCost[players.Length];
		media_star = new DefaultGUI.GUIStars[players.Length];
		pijama = new DefaultGUI.GUIObject[players.Length];
		
		Player.sortByAV(ref players);
		
		int index = 0;
		foreach (Player p in players)
		{
			DataRow row = p.extra_info;
			row["price_dolars"] = row["price_dolars"].Replace(",",".");
			float price_dolars = float.Parse(row["price_dolars"]);
			
			icon_star[index] =  new GUIObject("store/"+row["icon"], TextAnchor.MiddleCenter, scrollRectY.width*0/xp-25, 5+(yp2*index-30), null);
			name_star[index] =  new GUILabel(TextAnchor.MiddleLeft,p.name,"leftlabelblack", scrollRectY.width*0.09f/xp, 5+(yp2*index+10), 200,40);
			star[index] = new GUIObject("newGUI/estrella",TextAnchor.MiddleCenter,scrollRectY.width*0.36f/xp,5+(yp2*index+15),null);
			pos_star[index] =  new GUILabel(TextAnchor.MiddleLeft,LocaleManager.getLiteral(p.rol),"leftlabelblack", scrollRectY.width*0.40f/xp, 5+(yp2*index+10), 150,40);
			string price = row["price_gb"];
			
			if(price_dolars > 0){
				InAppProduct productID = null;
				productID = (InAppProduct) InAppSSAmerica.getInAppProductPlayer(p.id);
				// The shown price comes from the in-app product, and it is zeroed when that
				// product is already owned.
				price = productID.price;
				if(PlayerPrefs.GetInt(productID.name_id, 0) == 1){ 
					price = "0";
					price_dolars = 0;
				}
			}
			// A coin purchase flag also zeroes the stored dollar price, so a later tap in
			// CustomGUI goes down the coin branch with cost 0.
			if(PlayerPrefs.GetInt("star_player_"+p.id, 0) == 1){ 
				price = "0";
				price_dolars = 0;
				p.extra_info["price_dolars"] = "0";
			}
			// The last argument tells whether a dollar price is still due after the ownership
			// checks.
			price_star[index] = new DefaultGUI.GUIGoldCost(price, TextAnchor.MiddleCenter, scrollRectY.width*0.55f/xp, 5+(yp2*index+10),(price_dolars>0));
			media_star[index] = new DefaultGUI.GUIStars(TextAnchor.MiddleCenter, scrollRectY.width*0.75f/xp, 5+(yp2*index+10), p.average);
			
			pijama[index]=new GUIObject("newGUI/pijama_row",TextAnchor.MiddleCenter,0,yp2*index,null,true);
			pijama[index].rect.width = scrollRectY.width;
			pijama[index].rect.height = yp2 * yp;
			
			index++;
		}

		// Content height covers every row plus 20. For example, 10 rows at yp = 1 give 620.
		scrollRectY2 = new Rect(0,0,scrollRectY.width,yp2*index*yp+20);
	}

	/// <summary>
	/// Any code other than "ALL" adds a players.rol condition. The query keeps store products of
	/// type 5 whose player has no players_stats row for this saved game and team. Each result row
	/// becomes the player's extra_info, which the price logic above reads.
	/// </summary>
	public virtual Player[] getStarOfRound(string position)
	{
		if(position != "ALL")
			position = " players.rol=\""+position+"\" AND ";
		else
			position = "";
		string query = "SELECT store_products.* " + 
						"FROM store_products INNER JOIN players ON players.id=store_products.id_player " +
						"WHERE "+ position + "store_products.type=5 AND " +
				"store_products.id_player NOT IN(" +
					"SELECT id FROM players_stats WHERE id_saved_game=" + GlobalData.currentcompetition.id + " AND id_team=" +team.id+
				");";
		star_players = database.ExecuteQuery(query);
		
		total_stars = star_players.Rows.Count;
		
		Player[] p = new Player[total_stars];
		for (int i=0; i<total_stars; i++)
		{
			p[i] = Player.loadPlayer(database,int.Parse(star_players.Rows[i]["id_player"]));
			p[i].extra_info = star_players.Rows[i];
		}
			
		return p;
	}

	
	/// <summary>
	/// After a coin purchase started from this screen, marks the bought player in PlayerPrefs and
	/// sets the competition state back to the market.
	/// </summary>
	public override void balonesCallback()
	{
		base.balonesCallback();

		if(referer_popGoldenBalls == "compra_estrella")
		{
			PlayerPrefs.SetInt("star_player_"+object_popGoldenBalls,1);
			GlobalData.competition_state = CompetitionState.MARKET;
		}
	}
	
	
}
