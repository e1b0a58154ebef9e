/*
 * Runs a reward screen where the user taps one of three face-down cards, a random prize is drawn,
 * animated and paid out, and a replay can then be taken. A tap in CustomGUI starts two iTween
 * tweens and calls lottery(), which sets the prize through setLotteryValues. When the bounce tween
 * ends it calls startAnimUpdate2, which either tweens the win text and then calls PayLottery, or
 * calls PayLottery at once. PayLottery applies the prize and calls startGoAway, whose tween ends
 * in finishGoAway, which enables the replay button. lottery_type is the state every stage branches
 * on: 0 before a draw, then 1 to 5 for the prize kind. A free or bought replay calls CustomStart
 * again to reset that state.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Lottery:DefaultGUI
{
	public string lottery_name=string.Empty;
	public int lottery_type;
	public int lottery_val;
	public string lottery_icon=string.Empty;
	public GUIObject gui_icon;
	public GUIObject translate_icon;
	public GUILabel gui_name;
	public GUIObject relottery;
	public GUIObject relottery_label;
	public GUIObject playerback;
	public GUIObject gamesup;
	public GUIPlayer playerup;
	public GUILabel playername;
	public GUILabel winText;
	public bool has_free_shot=false;
	public GUIObject confetti;
	public GUIObject increase_expl;
	
	public bool lottery_done=false;
	
	public bool can_replay=false;
	
	public float shrinkVal=100f;
	public float shrinkValTranslate;
	
	
	public Hashtable powercards;
	public Powercard power;
	
	public GUIObject[] baraja;
	public int num_cartas;
	
	public GUIObject[] trilero;
	
	public GUILabel choose_label;
	
	
	public GUIPopupIAP popupRetry;
	
	public Player player;
	
	public int animation_index;
	
	public float relottery_srink=0;
	

	/// <summary>
	/// Builds the screen and resets the draw state. It runs again on every replay, so the flags it
	/// clears are what allow a new pick.
	/// </summary>
	public override void CustomStart ()
	{
		powercards=Powercards.loadPowercards();
		has_bg=true;
		hasFooter=true;
		hasTitle=true;
		has_corners=true;
		title=LocaleManager.getLiteral("power_cards");
		confetti=new GUIObject(TextAnchor.UpperLeft,0,0,1024,512,true);
		increase_expl=new GUIObject(TextAnchor.MiddleCenter,353,0,512,512,true,"newGUI/renderTextMedium");
		
		winText=new GUILabel(TextAnchor.UpperCenter,"0","centeredlabel",344,-300,50,50);
		
		
		lottery_done=false;
		can_replay=false;
		
		// Setting this back to 0 re-arms the three card buttons in CustomGUI, which react only
		// while lottery_type is 0 or less.
		lottery_type=0;
		
		relottery.alpha=0;
		
		translate_icon.alpha=0;
		
		relottery_label.alpha=0;
		
		
		//CARTAS
		
		string[] samples=Powercards.imagenesBaraja(powercards);
		num_cartas=samples.Length;
		
		// The deck always has ten slots and the loop reads samples[0] to samples[9], so
		// imagenesBaraja must return at least ten entries.
		baraja=new GUIObject[10];
		for(int i=0;i<10;i++)
		{
			createCard(i,samples[i]);
		}
		
		// Both popup variants charge Coins.loteria with the referer "loteria", the value
		// balonesCallback checks before restarting.
		if (!VideoHelper.IsThereAwardVideo())
		{
			popupRetry=popupBalonesRich(Coins.loteria,"loteria",0,"coins","lottery/button_retry2");
		}
		else
		{
			popupRetry=popupVolverTirarRuleta(Coins.loteria,"loteria",0,"coins","lottery/button_retry2");
		}
		
		popupRetry.visible=false;
			
		//TRILERO
		
		trilero=new GUIObject[3];
		
		// Places the three cards at x = -200, 10 and 220.
		float coor_x=-200;
		
		for (int i=0;i<trilero.Length;i++)
		{
			trilero[i]=new GUIObject("powercards/card_0",TextAnchor.MiddleCenter,coor_x,0);
			coor_x+=210;
		}
		
		choose_label=new GUILabel(TextAnchor.MiddleCenter,LocaleManager.getLiteral("choose_your_reward"),"centeredlabel",0,150,600,50);
		
		
		playerup=null;
		gamesup=null;
		
		if (commingFromStore) jumpScene(GlobalData.exit_scene);

	}
	

	public virtual void createCard(int i, string img)
	{
		// An empty image name falls back to the card back.
		if (img==string.Empty) img="powercards/card_0";
		// Even indices give y = -50+15 = -35 and odd ones give y = 50+15 = 65. In x, card 0 is at
		// -65, card 1 at -55, card 2 at -10 and card 9 at 165, so each pair forms a column 55
		// apart, with the lower card shifted 10 to the right.
		int sum_y=((i%2)*2-1)*50+15;
		int sum_x=((i/2)-1)*55+(i%2)*10-10;
		baraja[i]=new GUIObject(img,TextAnchor.MiddleLeft,sum_x,sum_y);
	}
	
	
	public virtual void animUpdate(float size)
	{
		// size runs from -0.2 to 1 with a bounce ease, so shrinkVal goes from 60 down to 0 and the
		// prize icon grows to full size.
		shrinkVal=50f-size*50f;
		playerback.animAppearRight(size);
	
	}
	
	public virtual void animUpdateTrilero(float size)
	{
		for (int i=0;i<trilero.Length;i++) trilero[i].alpha=size;
		
		// On each frame the icon moves by a part of its remaining distance to translate_icon. As
		// size falls from 1 to 0, the step grows, so the icon glides back from the tapped card's
		// x.
		float dif_x=translate_icon.rect.x-gui_icon.rect.x;
		gui_icon.rect.x+=dif_x*(1-size);
	
	}
	
	public virtual void startAnimUpdate2()
	{
		
		// Only player (1) and games (3) prizes show a "+N" text and wait for its tween. The other
		// types pay at once.
		bool isValue=false;
		
		if (lottery_type==1) //jugador
		{
			isValue=true;
			winText.text="+"+lottery_val;
		
			if (GlobalData.currentcompetition!=null)
			{
				// Picks one random player from the user's team who has no power-up yet. If there
				// is no competition or no such player, playerup stays null and PayLottery skips
				// the stat update.
				DataTable res=database.ExecuteQuery("select * from players_stats ps,players p where ps.id_team="+Convert.ToInt64(GlobalData.currentcompetition.user_team)+" and ps.powerup=0 and ps.id=p.id order by random() limit 1;");
				if (res.Rows.Count>0) 
				{
					
					player=Player.loadPlayer(res.Rows[0]);
					player.loadStats(database,GlobalData.currentcompetition.id);

					// The rect values are divided by xp and yp to turn scaled screen coordinates
					// back into the base units the constructor expects.
					playerup=new GUIPlayer(player,playername.rect.x/xp+38,playername.rect.y/yp-138,TextureFaceGen.getCached(player.id,GlobalData.currentcompetition.id));
					playername.text=player.name;
				}
			}
		}
		else if (lottery_type==2) //knock coins
		{
		}
		else if (lottery_type==3) //games
		{
			isValue=true;
			winText.text="+"+lottery_val;
			
			gamesup=new GUIObject("newGUI/boton_ball",TextAnchor.UpperLeft,playername.rect.x/xp+62,playername.rect.y/yp-105);

			playername.text=LocaleManager.getLiteral("games")+": "+GlobalData.getCurrentGamesLeft();
		}
		else if (lottery_type==4) //powerball
		{
		}

		// winText drops from just above the top to 272 scaled units over 1.2 s, and then
		// PayLottery runs.
		if (isValue) iTween.ValueTo(gameObject,iTween.Hash("from",-0.01f,"to",1.0f,"onupdate","animUpdate2","onComplete","PayLottery","time",1.2f,"easetype","easeInCubic"));
		else PayLottery();
	
		// Set after PayLottery may already have run synchronously. From here on the prize name is
		// drawn.
		lottery_done=true;
	

	}
	
	public virtual void animUpdate2(float size)
	{
		winText.rect.y=272*yp*size;
	}

	
	public override void CustomUpdate ()
	{
	}
	
	public override void CustomGUI()
	{


		// While the retry popup is open, the widgets below are drawn but take no input. GUI is
		// re-enabled before popupRetry.draw so that the popup itself stays clickable.
		if (popupRetry.visible) GUI.enabled=false;
		
		if (playerup!=null)
		{
			playerback.draw();
			playername.draw();
			playerup.draw();
		}
		
		if (gamesup!=null)
		{
			playerback.draw();
			playername.draw();
			gamesup.draw();
		}

		for (int i=0;i<trilero.Length;i++)
		{
			
			// buttonShrink is evaluated first, so the cards are still drawn after the draw, but
			// their taps are ignored.
			if (trilero[i].buttonShrink(50) && lottery_type<=0)
			{								
				
				
				
				
				iTween.ValueTo(gameObject,iTween.Hash("from",-0.2f,"to",1f,"onupdate","animUpdate","onComplete","startAnimUpdate2","time",1.8f,"easetype","easeOutBounce"));
				
				iTween.ValueTo(gameObject,iTween.Hash("from",1f,"to",0f,"onupdate","animUpdateTrilero","time",1f,"easetype","linear"));
				
				lottery();
				
				
				// lottery() has just built a new gui_icon, so it is moved to the tapped card here
				// and animUpdateTrilero slides it back.
				gui_icon.rect.x=trilero[i].rect.x;
				choose_label.alpha=0;
			}
			
			
		}
		
		if (!(choose_label.alpha<=0.1f))
		{
			GuiStaticFunctions.default_color=Color.white;
			GuiStaticFunctions.showLabel(choose_label.rect.x,choose_label.rect.y,choose_label.rect.width,choose_label.rect.height,40,choose_label.text);
		}
		
		confetti.draw();
		increase_expl.draw();
		
		gui_icon.drawShrink(shrinkVal);
		translate_icon.drawShrink(shrinkValTranslate);
		
		if (lottery_done)
		{
			GuiStaticFunctions.default_color=Color.white;
			GuiStaticFunctions.showLabel(gui_name.rect.x,gui_name.rect.y-20*yp,gui_name.rect.width,gui_name.rect.height,40,gui_name.text);

		}
		
		GuiStaticFunctions.default_color=Color.black;
		GuiStaticFunctions.showLabel(winText.rect.x,winText.rect.y,winText.rect.width,winText.rect.height,40,winText.text,true,GuiStaticFunctions.style_40);
		
		
		highlightRelottery();
		relottery_label.draw();
		
		if (!(relottery_label.alpha<=0))
		{
			GuiStaticFunctions.default_color=Color.black;
			GuiStaticFunctions.showLabel(relottery_label.rect.x,relottery_label.rect.y,relottery_label.rect.width,relottery_label.rect.height,26,LocaleManager.getLiteral("Vuelve a tirar"),true,GuiStaticFunctions.style_24);
			
		}

		// relottery_srink pulses only while a free shot is available. can_replay becomes true only
		// in finishGoAway.
		if (relottery.buttonShrink(relottery_srink) && can_replay)
		{
			if (has_free_shot)
			{
				has_free_shot=false;
			    Missions.addMission(Missions.lottery_replay,1);
				// A free replay resets straight away and counts the replay mission. Otherwise the
				// paid popup is shown.
				CustomStart ();
					
			}
			else
			{
				popupRetry.visible=true;
			}
		}




		
		GUI.enabled=true;
		
		// A successful purchase in the popup goes through balonesCallback.
		if (popupRetry.draw() && popupRetry.canRetry) balonesCallback();
		
	}
	
	public override void CustomPostGUI()
	{
		// Leaving is blocked until the prize animation has finished.
		if (botNext.button() && can_replay)
		{
			jumpScene(GlobalData.exit_scene);
	
		}
		
	}

	public virtual void lottery()
	{

		
		// Arriving from the store forces type 5 with value 0, and PayLottery does nothing for that
		// type.
		if (commingFromStore) setLotteryValues("nothing",5,0,"lottery/antismile01");
		else
		{

		
		// Both arguments are ints, so the values are integers from 0 to 99.
		float rand_1=UnityEngine.Random.Range(0,100);
		float rand_2=UnityEngine.Random.Range(0,100);
		
		
		

		// rand_1 from 81 to 99 (19 in 100) gives a player prize, but only in the Tabs state.
		// Otherwise the same values fall through to coins, which then cover 51 to 99. Games take
		// 41 to 50 and power cards take 0 to 40.
		if (rand_1>80 && GlobalData.state==GameState.Tabs) //jugador
		{
			
		
			// The tiers are 26 to 99 for +1 (74%), 5 to 25 for +2 (21%) and 0 to 4 for +5 (5%).
			if (rand_2>25)
			{
				setLotteryValues("average +1",1,1,"lottery/average01");
			}
			else if (rand_2>4)
			{
				setLotteryValues("average +2",1,2,"lottery/average02");
			}
			else
			{
				setLotteryValues("average +5",1,5,"lottery/average03");
			}
			
			
			Missions.addMission(Missions.lottery_upgrade,1);
		}
		else	if (rand_1>50) //knock coins
		{
			

			// The tiers are 26 to 99 for 10 coins (74%), 6 to 25 for 20 (20%) and 0 to 5 for 100
			// (6%).
			if (rand_2>25)
			{
				setLotteryValues("+10 coins",2,10,"lottery/coins01");
			}
			else if (rand_2>5)
			{
				setLotteryValues("+20 coins",2,20,"lottery/coins02");
			}
			else
			{
				setLotteryValues("+100 coins",2,100,"lottery/coins03");
			}
				
			
			
			
		}
		else if (rand_1>40)
		{
			
			
			if (rand_2>25)
			{
				setLotteryValues("+1 game",3,1,"lottery/juegos01");
			}
			else
			{
				setLotteryValues("+2 games",3,2,"lottery/juegos02");
			}
				
			
			

		}
		else //powerball
		{
			// Power cards are looked up by the int keys 61 to 70 in the loaded table. Each branch
			// below takes one band of rand_2.
			power=(Powercard)powercards[61];
			
			if (rand_2>85) //extra max
			{
				power=(Powercard)powercards[61];
			}
			else if (rand_2>80) //cutre average
			{
				power=(Powercard)powercards[62];
			}
			else if (rand_2>65) //cutre overall
			{
				power=(Powercard)powercards[63];
			}
			else if (rand_2>60) //cutre TA
			{
				power=(Powercard)powercards[64];
			}
			else if (rand_2>45) //croquetas
			{
				power=(Powercard)powercards[65];
			}
			else if (rand_2>40) //estrella
			{
				power=(Powercard)powercards[66];
			}
			else if (rand_2>25) //T protocolos
			{
				power=(Powercard)powercards[67];
			}
			else if (rand_2>20) //T psicologia
			{
				power=(Powercard)powercards[68];
			}
			else if (rand_2>5) //mv25
			{
				power=(Powercard)powercards[69];
			}
			else //legi
			{
				power=(Powercard)powercards[70];
			}
			
			// The card's own value and icon become the prize, so PayLottery can call inc() on this
			// same object.
			setLotteryValues(LocaleManager.getLiteral(power.name),4,power.val,power.icon);
			
			Missions.addMission(Missions.lottery_caracteristica,1);
			
		}
		
		}
		
	}
	
	
	public virtual void PayLottery()
	{
		if (lottery_type==1) //jugador
		{
			if (playerup!=null)
			{
				// Raises the bonus, rebuilds the widget so it shows the new value, and stores the
				// bonus in players_stats.
				player.average_plus+=lottery_val;
				
				playerup=new GUIPlayer(player,playername.rect.x/xp+38,playername.rect.y/yp-138,TextureFaceGen.getCached(player.id,GlobalData.currentcompetition.id));
				
				database.ExecuteNonQuery("update players_stats set average_plus="+Convert.ToInt64(player.average_plus)+" where id="+Convert.ToInt64(player.id)+";");
			}
			
			GameObject.Find("explosion").GetComponent<Confeti>().CumShot();
			
		}
		else if (lottery_type==2) //knock coins
		{
			
			// Coin prizes are handed to the rewards menu, which shows and grants them.
			gb_rewards_menu.showBalones(lottery_val,"lotery_reward","_"+lottery_val);
			
		}
		else if (lottery_type==3) //games
		{
			GlobalData.addGamesLeft(lottery_val);
			GameObject.Find("explosion").GetComponent<Confeti>().CumShot();
			
			playername.text=LocaleManager.getLiteral("games")+": "+GlobalData.getCurrentGamesLeft();

		}
		else if (lottery_type==4) //powerball
		{
			
			
			power.inc();
			
		}
		else if (lottery_type==5)
		{
			
		}
		
		// Moves the win text off screen.
		winText.rect.y=-500;
		
		startGoAway();
	}
	
	public virtual void startGoAway()
	{
		gui_icon.alpha=0;
		
		shrinkValTranslate=shrinkVal;
		
		translate_icon.alpha=1;
		
		if (lottery_type==4)
		{	createCard(Powercards.getIndexType(power.type),power.icon);
			animation_index=Powercards.getIndexType(power.type);
		}
		
		iTween.ValueTo(gameObject,iTween.Hash("from",0.0f,"to",4.0f,"onupdate","animUpdateGoAway","onComplete","finishGoAway","time",1.6f,"easetype","easeOutCubic"));
	
	}
	
	public virtual void animUpdateGoAway(float newval)
	{
	  if (lottery_type==4)
	  {
		// newval runs from 0 to 4, which gives four cosine cycles. Alpha swings between 1.0 at
		// whole values and 0.6 at half values, for example 0.5 gives cos(π) = -1 and alpha 0.6.
		float a=(Mathf.Cos(newval*2*Mathf.PI)+1)/2f*0.4f+0.6f;
		baraja[animation_index].alpha=a;
		
		
	  }
	}
	
	public virtual void finishGoAway()
	{
	   // Leaves the blinking card fully opaque whatever the last tween frame was.
	   if (lottery_type==4) baraja[animation_index].alpha=1;
		can_replay=true;
		relottery.alpha=1;
		relottery_label.alpha=1;
	
	}
	
	public virtual void highlightRelottery()
	{
	   // The value swings between 0 and -16 about every 0.42 s (2π/15), which makes the replay
	   // button pulse.
	   if (has_free_shot) relottery_srink=-8f*(Mathf.Cos(Time.time*15f)+1f); else relottery_srink=0f;
	}
	
	public virtual void setLotteryValues(string s,int t,int v,string ic)
	{
		lottery_name=s;
		
		lottery_type=t;
		lottery_val=v;
		lottery_icon=ic;
		
		
		// All prize widgets are rebuilt from scratch. Clearing playerup and gamesup hides the
		// previous prize panel.
		gui_icon=new GUIObject(lottery_icon,TextAnchor.MiddleCenter,0,-10);
		translate_icon=new GUIObject(lottery_icon,TextAnchor.MiddleCenter,0,-10);
		translate_icon.alpha=0;
		gui_name=new GUILabel(TextAnchor.MiddleCenter,LocaleManager.getLiteral(lottery_name),"centeredlabelwhite",0,200,400,40);
		
		relottery=new GUIObject("lottery/button_retry2",TextAnchor.MiddleCenter,80,100);
		relottery.alpha=0;
		
		relottery_label=new GUIObject("lottery/label_retry",TextAnchor.MiddleCenter,220,120);
		relottery_label.alpha=0;
		
		playerback=new GUIObject("lottery/player_lottery01",TextAnchor.MiddleRight,-90,-40);
		
		playerup=null;
		gamesup=null;
		
		playername=new GUILabel(TextAnchor.MiddleCenter,string.Empty,"centeredlabel",343,36,200,30);
		
		GameObject.Find("Confeti").GetComponent<Confeti>().CumShot();
	}
	
	
	public override void balonesCallback()
	{
		
		Debug.Log("balonesCallback "+referer_popGoldenBalls);
		// Only a purchase made from this screen's retry popup restarts the draw.
		if (referer_popGoldenBalls=="loteria")
		{
			CustomStart();
			Missions.addMission(Missions.lottery_replay,1);
		}
		base.balonesCallback();
	}



}
