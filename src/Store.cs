/*
 * Runs the golden-ball shop. loadStore takes every product with monedes above 0 from
 * InAppSSAmerica.ProductsList and adds the extra slots counted by getExtraStoreSlotsCount,
 * building parallel arrays indexed by slot, with products first and extra slots last. CustomStart
 * sets up the horizontal scroller, the arrows and the category buttons, then calls loadStore.
 * CustomGUI draws each slot and, when selected_type is 0, turns a buy press into a rewarded video
 * or an in-app purchase request. The static selected_type and default_selected_type keep the
 * chosen category across scenes and decide whether a purchase leaves the screen.
 */
using UnityEngine;

using System;


[System.Serializable]
public class Store : DefaultGUI {
	
	/// <summary>
	/// Parallel per-slot arrays: loadStore sizes each to total_items, so index j always refers to
	/// the same box.
	/// </summary>
	public GUIObject[] box;
	public GUIObject[] guiteams;
	public Rect[] tit;
	public Rect[] numgold;
	public Rect[] caracteristicas;
	public GUIObject[] names;
	public Team[] teams;
	public GUIObject[] star;
	public GUIObject[] goldenball;
	public GUIObject[] icono;
	public GUIObject[] buybuttons;
	public GUIStars[] averagestar;
	public InAppBase.InAppProduct[] products;
	public GUIObject[] botons;
	
	public float shrink = 50;
	
	/// <summary>
	/// Snapshot of selected_type taken in CustomStart; after a purchase request, CustomGUI either
	/// leaves the screen or restores this category.
	/// </summary>
	[NonSerialized] public static int default_selected_type;

	[NonSerialized] public static int selected_sub_type;

	/// <summary>
	/// Static, so the chosen category survives scene changes; it starts at 1.
	/// </summary>
	[NonSerialized] public static int selected_type= 1;
	
	string[] type_names = {"golden balls", "accessories", "powerups", "facilities", "star players"};

	[NonSerialized] public static string prev_scene= string.Empty;
	/// <summary>
	/// Two keys map to different literals, and any other key is looked up as it stands.
	/// </summary>
	public virtual string parseName (string n) {
		if(n=="strength") return LocaleManager.getLiteral("resistance");
		else if(n=="income") return LocaleManager.getLiteral("income bonus");
		return LocaleManager.getLiteral(n);
	}
	
	public GUIObject fletxa_right;
	public GUIObject fletxa_left;
	
	public float pos_x_r;
	public float pos_x_l;
	
	public Player[] players;
	
	public GUIPopUp not_enough;
	public bool not_enough_visible;
	public GUIPopUp not_enough_money;
	public bool not_enough_money_visible;

	string[] grnames;
	string[] numgoldballs;
	string[] caracteristicasdesc;
	
	bool game_rated;
	bool game_liked_facebook;
	bool game_follow_twitter;

	int num_extra_slots;
	
	int[] extra_slots;

	/// <summary>
	/// Codes stored in extra_slots; loadFreeCoinsSlot fills texts only for EXTRA_SLOT_REMOVE_ADS,
	/// which is the watch-video free-coins slot.
	/// </summary>
	[NonSerialized] private const int EXTRA_SLOT_FREE_COINS = 1;
	[NonSerialized] private const int EXTRA_SLOT_REMOVE_ADS = 5;

	bool removepubli= true;
	bool underage;

	/// <summary>
	/// Only category 0 has extra slots. extra_slots gets one entry per flag (not underage,
	/// removepubli) and its first entry is EXTRA_SLOT_REMOVE_ADS. The returned count is 1 while a
	/// FreeCoins rewarded video is available and 0 otherwise, so the video slot appears only when a
	/// video can play.
	/// </summary>
	public virtual int getExtraStoreSlotsCount () {
		if(selected_type==0) {
			int num_max_slots = 0;
			if(!underage) num_max_slots++;
			if(removepubli) num_max_slots++;
			extra_slots= new int[num_max_slots];
			int selected = 0;
			extra_slots[selected++] = EXTRA_SLOT_REMOVE_ADS;
			if(AdVideoManager.isAwardedVideoAvailable("FreeCoins")) num_max_slots= 1;
			else num_max_slots= 0;
			return num_max_slots;
		} else return 0;
	}
	
	/// <summary>
	/// i indexes extra_slots and start is the number of product slots before it, so this writes
	/// slot i+start of the shared arrays; x and y are the box's unscaled position.
	/// </summary>
	public virtual void loadFreeCoinsSlot (int i, float x, float y, int start) {
		
		string icon_name= string.Empty;
		string action= string.Empty;
		
		int selected = extra_slots[i];
		
		if(selected==EXTRA_SLOT_REMOVE_ADS){
					
			icon_name= "free_coins";
			action= LocaleManager.getLiteral("watch_video");
			// The 50 shown here matches the 50 balls CustomGUI grants when the video's callback
			// fires.
			grnames[i+start] = LocaleManager.getLiteral("price golden balls", "price_gb", "50");
			numgoldballs[i+start] = LocaleManager.getLiteral("free");
			caracteristicasdesc[i+start] = LocaleManager.getLiteral("watch_video_des");
		
		}
		
		goldenball[i+start]= new GUIObject("newGUI/golden_ball", TextAnchor.UpperLeft, x+65, y+332, null);
		// For any other slot code icon_name stays empty, so the icon gets an empty path.
		icono[i+start] = new GUIObject(icon_name!=string.Empty?"store/"+icon_name:string.Empty, TextAnchor.UpperLeft, x+45, y+50, null);
		buybuttons[i+start] = new GUIObject(LocaleManager.getLiteral(action), TextAnchor.UpperLeft, x+31, y+275, default_skin.GetStyle("buttongolden"));
	}
	
	public virtual void loadStore() {
		num_extra_slots = getExtraStoreSlotsCount();
		int total_items = num_extra_slots;
		
		int total_monedes = 0;
		// Two passes over the list: first count the coin products so the array can be sized
		// exactly, then fill it in the same order.
		foreach (InAppBase.InAppProduct inAppProduct in InAppSSAmerica.ProductsList) //para cada producto de la lista
			if(inAppProduct.monedes>0) //si es de monedes (para cuando es de premium, vidas o temporadas)
				total_monedes++; //...sumalo al total
		
		products = new InAppBase.InAppProduct[total_monedes];
		
		int i = 0;
		//CREANDO NUEVO PRODUCTO
		foreach (InAppBase.InAppProduct inApp in InAppSSAmerica.ProductsList) { //para cada producto de la lista
			if (inApp.monedes > 0) {
				products[i] = inApp;
				i++;
			}
		}
		//CREANDO NUEVO PRODUCTO FIN
		
		//AÑADIENDO PACKS VIDEO i MONEDES GRATUITES
		total_items+= total_monedes;
		//AÑADIENDO PACKS VIDEO i MONEDES GRATUITES FIN
			
		box= new GUIObject[total_items];
		
		tit = new Rect[total_items];
		numgold = new Rect[total_items];
		caracteristicas = new Rect[total_items];
		
		star= new GUIObject[total_items];
		
		goldenball= new GUIObject[total_items];
		icono= new GUIObject[total_items];
		buybuttons= new GUIObject[total_items];
		averagestar= new GUIStars[total_items];
		
		grnames= new String[total_items];
		numgoldballs= new String[total_items];
		caracteristicasdesc= new string[total_items];
		
		players= new Player[total_items];
		not_enough= new GUIPopUp(LocaleManager.getLiteral("Buy_item"), LocaleManager.getLiteral("No_enough_golden_balls"), string.Empty, LocaleManager.getLiteral("OK"), false);
		not_enough_money= new GUIPopUp(LocaleManager.getLiteral("Buy_item"), LocaleManager.getLiteral("No_enough_money"), string.Empty, LocaleManager.getLiteral("OK"), false);
		
		// Tells the base scroller how many boxes there are.
		scrollCount= total_items;
		
		int i_num= 0;
		int i_video= 0;
		
		for(int j=0; j<total_items; j++){
			
			// Each slot is 240 units wide, matching scrollWidth set in CustomStart.
			float pos_x= j*240;
			float pos_y= 0;
			
			box[j]= new GUIObject("newGUI/menu_store2",TextAnchor.UpperLeft, pos_x, pos_y, null);
			
			// These rects are in pixels, scaled by xp and yp and measured from the box's
			// already-placed rect.
			tit[j] = new Rect(box[j].rect.xMin+10*xp,	box[j].rect.yMin+5*yp,	310*xp,	23*yp);
			numgold[j] = new Rect(box[j].rect.xMin+90*xp,	box[j].rect.yMin+6*yp,	150*xp,	680*yp);
			caracteristicas[j] = new Rect(box[j].rect.xMin+15*xp,	box[j].rect.yMin+60*yp,	190*xp,	300*yp);
			
			//si i<Productos.Count, icono del ball.
			star[j]= new GUIObject("newGUI/estrella",TextAnchor.UpperLeft, (pos_x)+80, (pos_y)-55, null);
			averagestar[j]= new GUIStars(TextAnchor.UpperLeft, (pos_x)+40f, (pos_y)+220f, 0);
			
			// Products fill the first slots, so i_num equals j here, and products[i] in CustomGUI
			// lines up with box i.
			if(j < products.Length) {
				InAppBase.InAppProduct product = products[i_num];
				goldenball[j]= new GUIObject("newGUI/golden_ball", TextAnchor.UpperLeft, pos_x+65, pos_y+332, null);
				icono[j]= new GUIObject(product.icon, TextAnchor.UpperLeft, pos_x+45, pos_y+50, null);
				buybuttons[j]= new GUIObject(LocaleManager.getLiteral("BUY"), TextAnchor.UpperLeft, pos_x+31, pos_y+275, default_skin.GetStyle("buttongolden"));
				grnames[j]= LocaleManager.getLiteral("price golden balls", "price_gb", formatNumber(string.Empty+product.monedes));
				
				numgoldballs[j]=string.Empty+product.price;
				caracteristicasdesc[j]= LocaleManager.getLiteral("price golden balls","price_gb",formatNumber(string.Empty+product.monedes));
				 i_num++;
			} else {
				// i_video starts at 0, so the first extra slot reads extra_slots[0].
				loadFreeCoinsSlot(i_video, pos_x, pos_y, total_monedes);
				i_video++;
			}
			
		}
		
	}
	
	public override void CustomStart () {
		
		fletxa_right= new GUIObject("newGUI/fletxaPlayer", TextAnchor.MiddleRight, 10, 0, null);
		fletxa_left= new GUIObject("newGUI/fletxaPlayerleft", TextAnchor.MiddleLeft, 10, 0, null);
		// Base x positions are kept so CustomGUI can swing the arrows around them.
		pos_x_r= fletxa_right.rect.x;
		pos_x_l= fletxa_left.rect.x;
		
		// Set true here, so getExtraStoreSlotsCount adds no entry for the not-underage case.
		underage= true;
		
		game_rated= PlayerPrefs.GetInt("game_rated", 0)==1;
		game_liked_facebook= PlayerPrefs.GetInt("game_liked_facebook", 0)==1;
		game_follow_twitter= PlayerPrefs.GetInt("game_follow_twitter", 0)==1;
		
		default_selected_type = selected_type;

		not_enough_visible= false;
		
		title= LocaleManager.getLiteral("Store");
		
		has_bg= true;
		hasFooter= true;
		title_anim= true;
		
		footerBar.setTexture(2);

		// The scroller moves in 240-unit steps, matching the slot spacing used in loadStore.
		has_scrolling= true;
		scrollWidth= 240;
		scrollLimitLeft= 2;
		scrollOffsetDiff=120;
		
		float st_margin= competition_menu_margin*2;
		// h2 is the vertical space left after the header, the footer and the 380-unit scroll area;
		// half of it centres the scroll area.
		float h2= Screen.height-headerBar1.rect.height-footerBar.rect.height-380*yp;
		
		scrollRect= new Rect(st_margin*xp, headerBar1.rect.height+(h2/2), Screen.width-st_margin*2*xp,380*yp);
		
		loadStore();
		
		botons= new GUIObject[type_names.Length];
		
		float leftofset = competition_menu_margin + 30;
		float topofset = competition_menu_margin/2 + headerBar1.rect.height/yp;
		
		for(int i=0; i<type_names.Length; i++) botons[i]= new GUIObject(LocaleManager.getLiteral(type_names[i]), TextAnchor.UpperLeft, leftofset + i*170, topofset, default_skin.GetStyle("buttontactic"));
		
		back_button= "main_menu";

		// The scroller starts already settled, since scrollDest equals scrollOffset. With xp=1 the
		// value is -(2*240-120) = -360.
		scrollDest= -(scrollLimitLeft*(scrollWidth*xp) - scrollOffsetDiff*xp );
		scrollOffset= scrollDest;
		
	}

	public virtual void startAnimUpdate (float size) {}
	
	public override void CustomUpdate() {}
	
	public override void CustomGUI() {

		// While either popup shows, everything drawn before GUI.enabled is reset ignores input.
		if(not_enough_visible || not_enough_money_visible) GUI.enabled= false;
		
		startScroll();
			
		int i;
		
		int num_product = 0;
		
		for (i=0; i < box.Length; i++) {
			
			box[i].draw ();
			if(selected_type==3) star[i].draw();

			goldenball[i].draw();
			
			GUI.Label (tit[i], grnames [i], "leftlabelwhite");
	
			// Product slots show the product's price; the others show the text loadFreeCoinsSlot
			// stored.
			if (num_product < products.Length) {
				GUI.Label (numgold[i], products[num_product].price, "leftlabelwhite");
				num_product++;

			} else {
				GUI.Label (numgold[i], numgoldballs [i], "leftlabelwhite");
			}
			
			GUI.Label (caracteristicas[i], caracteristicasdesc[i], "centeredlabel");
			
			if(icono[i] != null) icono[i].draw();
			
			if (selected_type == 4)	{
				averagestar [i].draw ();
			}
			
			bool buyvisible = true;
			// In category 4, a player who already belongs to the user's team gets no buy button.
			if (selected_type == 4 && players[i] != null && players[i].id_team_new==GlobalData.currentcompetition.user_team) buyvisible=false;

				// Only category 0 handles a press; for other categories the button is still drawn
				// and polled.
				if(buyvisible && buybuttons[i].button() && selected_type==0) {
				
				// Slots from box.Length minus num_extra_slots onward are extra slots; the ones
				// before are products.
				int iextra = box.Length - num_extra_slots;
				if(i>= iextra) {
					int selected = extra_slots[i-iextra];
					if(selected==EXTRA_SLOT_REMOVE_ADS){
						// The reward callback grants 50 golden balls through gb_rewards_menu.
						if(AdVideoManager.isAwardedVideoAvailable("FreeCoins")) AdVideoManager.ShowAwardedVideo("FreeCoins",delegate(string name, int rewardamount) {
							gb_rewards_menu.showBalones(50, "gf_purchased", "_inapp");
						});
					}
					// Reloading recounts the extra slots, so the video slot disappears if no
					// further video is available.
					loadStore();
					
				} else {
					// i is below iextra, which equals products.Length, so products[i] exists.
					InAppBase.GetInstance().RequestPurchase(products[i].name_id);
					// If the screen was entered on category 0 it closes; otherwise the entry
					// category is restored and the slots are rebuilt.
					if (default_selected_type == 0) {
						goBack();
					} else {
						selected_type = default_selected_type;
					loadStore();

					}
				}
			}
		}
		
		endScroll();

		// Both arrows swing 5*xp pixels around their base positions in opposite directions.
		fletxa_left.rect.x= pos_x_l - Mathf.Cos(Time.time*5f) * 5f*xp;
		fletxa_left.draw();
		fletxa_right.rect.x= pos_x_r + Mathf.Cos(Time.time*5f) * 5f*xp;
		fletxa_right.draw();
		
		GUI.enabled= true;
		
		if(not_enough_visible){
			
			not_enough.draw();
			// Closing either popup switches selected_type and rebuilds the slots for that
			// category.
			if(not_enough.buttonNO()){
				not_enough_visible= false;
				selected_type= 0;
				loadStore();
			}
			
		}else if(not_enough_money_visible){
			not_enough_money.draw();
			if(not_enough_money.buttonNO()){
				not_enough_money_visible= false;
				selected_type= 5;
				loadStore();
			}
		}

	}
	
	public virtual void purchaseItem(int i){
		
	}

	/// <summary>
	/// The back button runs goBack after the main GUI pass.
	/// </summary>
	public override void CustomPostGUI () {
		if(botPrev.button()) goBack();
	}

	/// <summary>
	/// Plays the back-button animation, then jumps to lastSceneStore.
	/// </summary>
	public override void goBack () {
		
		fireButtonAnim("prev", botPrev.rect);
		jumpScene(lastSceneStore, true);
		
	}

}
