/*
 * Sets up the store's eight in-app products and decides what each one grants once the base class
 * reports a purchase or a restore. Start fills the static ProductsList and hands it to Init. After
 * that, a completed purchase runs AwardProduct and then reports the price for tracking, while a
 * completed restore runs AwardProduct alone. AwardProduct matches the product's name_id against
 * the static SKU strings: coin packs show a coin reward, the limit and editor products set stored
 * flags, and the refill reloads the current scene.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[System.Serializable]
public class InAppSSAmerica : InAppCore {
	
	/// <summary>
	/// Holds the coin amount of the most recent coin pack granted; AwardProduct sets it just before
	/// passing it to the reward popup.
	/// </summary>
	[NonSerialized]
	public static int lastCompletePaymentAmount = 0;

	[NonSerialized]
	public static string lastCompletePaymentCode = string.Empty;

	/// <summary>
	/// These SKU strings are both the ids registered in Start and the values AwardProduct compares
	/// name_id against, so changing one field changes both uses.
	/// </summary>
	[NonSerialized]
	public static string increase_limit = "socceramerica.increase_limit";
	[NonSerialized]
	public static string buy_2000_coins = "socceramerica.buy_2000_coins";
	[NonSerialized]
	public static string buy_5000_coins = "socceramerica.buy_5000_coins";
	[NonSerialized]
	public static string buy_12000_coins = "socceramerica.buy_12000_coins";
	[NonSerialized]
	public static string buy_28000_coins = "socceramerica.buy_28000_coins";
	[NonSerialized]
	public static string buy_62000_coins = "socceramerica.buy_62000_coins";
	[NonSerialized]
	public static string refill_games = "socceramerica.refill_games";
	[NonSerialized]
	public static string compra_editor = "socceramerica.compra_editor";

	/// <summary>
	/// Static, so one list is shared by every instance of this class.
	/// </summary>
	[NonSerialized]
	public static List<InAppBase.InAppProduct> ProductsList = new List<InAppBase.InAppProduct>();

	
	//RECEIPT CHECK
	public string iOS_url_inapp_reciept = "http://s2.receipts.example/validate_ios.php?debug=%@&r=%@";


	[NonSerialized]
	public static Action eventPricesShoulUpdate;
	[NonSerialized]
	public static Action eventCurrencyShouldUpdate;
	
	public override void  Start (){
		//1 increase_limit
		ProductsList.Add(new InAppProduct(1,increase_limit,"inapp_increase_limit_title","inapp_increase_limit_desc","...","inapp/limit_increase",true,0,3.49f));

		//2 buy_2000_coins
		ProductsList.Add(new InAppProduct(2,buy_2000_coins,"2000_coins","2000_coins_desc","...","store/golden_01",false,1000,1.99f));
		//3 buy_5000_coins
		ProductsList.Add(new InAppProduct(3,buy_5000_coins,"5000_coins","5000_coins_desc","...","store/golden_02",false,3000,3.99f));
		//4 buy_12000_coins
		ProductsList.Add(new InAppProduct(4,buy_12000_coins,"12000_coins","12000_coins_desc","...","store/golden_03",false,10000,11.99f));
		//5 buy_28000_coins
		ProductsList.Add(new InAppProduct(5,buy_28000_coins,"28000_coins","28000_coins_desc","...","store/golden_04",false,25000,27.99f));
		//6 buy_62000_coins
		ProductsList.Add(new InAppProduct(6,buy_62000_coins,"62000_coins","62000_coins_desc","...","store/golden_05",false,60000,59.99f));

		//28 refill_games
		ProductsList.Add(new InAppProduct(28,refill_games,"inapp_fill_games_title","inapp_fill_games_desc","...","inapp/no_game",false,0,0.99f));
		//29 buy editor unlock
		ProductsList.Add(new InAppProduct(29,compra_editor,"compra_editor_title","compra_editor_desc","...","inapp/editor",true,0,2.49f));

		// Init receives the list only after all eight products have been added.
		Init(ProductsList);
	}
	
	protected override void RequestPurchaseNative(string sku)
	{
		base.RequestPurchaseNative(sku);
	}
	
	protected override void RequestRestoreNative(bool auto)
	{
		base.RequestRestoreNative(auto);
	}

	protected override void eventPricesRetrieved(){
	}

	
	protected override void eventPurchaseCompleted(InAppProduct product)
	{
		// The product is granted before tracking runs, so the reward is applied even if a tracking
		// call fails afterwards.
		this.AwardProduct(product);

		//tracking
		God.serverNotifications.trackOnPurchase(product.price_euros);
		// The price is sent in hundredths and truncated to long, so 2.49 becomes 249.
		Tracker.trackIAPs("Complete",product.name_id,(long)(product.price_euros*100));
	}
	
	/// <summary>
	/// A name_id that matches none of the SKUs grants nothing.
	/// </summary>
	private void AwardProduct(InAppBase.InAppProduct product){
		string name_id = product.name_id;

		if (name_id == buy_2000_coins){
			lastCompletePaymentAmount = 1000;
			DefaultGUI.gb_rewards_menu.showBalones(lastCompletePaymentAmount,"gf_purchased","_inapp");
		}else if (name_id == buy_5000_coins){
			lastCompletePaymentAmount = 3000;
			DefaultGUI.gb_rewards_menu.showBalones(lastCompletePaymentAmount,"gf_purchased","_inapp");
		}else if (name_id == buy_12000_coins){
			lastCompletePaymentAmount = 10000;
			DefaultGUI.gb_rewards_menu.showBalones(lastCompletePaymentAmount,"gf_purchased","_inapp");
		}else if (name_id == buy_28000_coins){
			lastCompletePaymentAmount = 25000;
			DefaultGUI.gb_rewards_menu.showBalones(lastCompletePaymentAmount,"gf_purchased","_inapp");
		}else if (name_id == buy_62000_coins){
			lastCompletePaymentAmount =	60000;
			DefaultGUI.gb_rewards_menu.showBalones(lastCompletePaymentAmount,"gf_purchased","_inapp");
		}else if (name_id == increase_limit){
		
			// Besides setting the limit to 10, this branch sets the product's price text to "0"
			// and stores 1 under a PlayerPrefs key equal to the SKU.
			MainMenu.update_games_limit=true;
			GlobalData.setGamesLeftLimit(10);

			product.price = "0";
			PlayerPrefs.SetInt(product.name_id, 1);

		}else if (name_id == refill_games){
			
			GlobalData.addGamesLeft();

			// The reload comes after addGamesLeft, so the reloaded scene starts with the new games
			// count.
			Application.LoadLevel(Application.loadedLevelName);
			
		}else if (name_id == compra_editor){

			// The flag is stored before the state and scene change, so it is already written when
			// the next scene loads.
			PlayerPrefs.SetInt("editor_unlocked",1);
			GlobalData.state = GameState.PLAYING_EDITOR;
			DefaultGUI.jumpScene("select_competition");

		}

	}

	protected override void eventRestoreCompleted(InAppBase.InAppProduct product)
	{
		// A restore with no product does nothing; any other restored product is granted as a
		// purchase would be, but without the tracking calls.
		if (product == null)
			return;
		
		this.AwardProduct(product);
	}
	
	protected override void eventPurchaseCancelled(InAppBase.InAppProduct prod)
	{
	}
	
	protected override void eventPurchaseError(InAppBase.InAppProduct prod)
	{
	}


	/// <summary>
	/// Returns null whatever playerId is.
	/// </summary>
	public static object getInAppProductPlayer (int playerId) {
		return null;
	}
}
