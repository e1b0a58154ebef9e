/*
 * Grants a daily coin reward based on how many whole days have passed since the last stored
 * connection, then shows the row of reward cards with confetti. CustomStart first checks each
 * reward amount against an encrypted copy, zeroing any that doesn't match or doesn't increase. It
 * then picks the reward from PlayerPrefs and sets the static visible flag. CustomGUI draws only
 * while that flag is set, and the next button or the back action clears it.
 */
using UnityEngine;
using System;

[Serializable]
public class DailyRewards : DefaultGUI
{
    /// <summary>
    /// Static, so the flag is shared by every instance.
    /// </summary>
    [NonSerialized]
    public static bool visible;

    private int[] daily_coins_reward;
    private string[] daily_coins_reward_crypt;
    private int first_time_coins_reward;
    string first_time_coins_reward_crypt;
    private DefaultGUI.GUIObject[] box;
    private DefaultGUI.GUILabel[] box_title;
    private DefaultGUI.GUILabel[] box_footer;

    private DefaultGUI.GUIObject confetti;

    private string passkey;
    private int current_dia;

    /// <summary>
    /// Returns valor only if it is nonzero, equals the decrypted text of vcrypt as a decimal
    /// string, and is strictly greater than previus; otherwise returns 0. For example, 150 after 50
    /// passes, while 150 after 150 returns 0.
    /// </summary>
    public virtual int checkValue(int valor, string vcrypt,int previus)
    {
    	var vstr = EncDec.Decrypt(vcrypt, passkey);
    	if ((valor==0) || (vstr!=(""+valor)) || (valor<=previus))
    	{
    		return 0;
    	}
    	else
    	{
    	    return valor;
    	}
    }
    public DailyRewards()
    {
        daily_coins_reward = new int [] {50, 150, 350, 500, 800};
        daily_coins_reward_crypt = new string[] {"o/tm4p/lpnRz+c6sORuyNg==","7NxTPIrA0vkhaJkTmgmWiQ==","XJP16dTZRUtaqnl9o1TkZg==","eQoAwmWJzJ+iHG++ZRLDWg==","u26HCAtKadh/Uju7fhobow=="};
        first_time_coins_reward = 250;
        first_time_coins_reward_crypt = "yPe3LsSREr8plDxG5X4zrA==";
        passkey = "PASSKEY_PLACEHOLDER";
    }

    public override void CustomStart()
    {
    	int i;
    	for (i=0;i<daily_coins_reward.Length;i++)
    	{
    		// Each value is compared with the already checked previous value, so a zeroed entry
    		// lowers the threshold for the next entry to 0.
    		daily_coins_reward[i] = checkValue(daily_coins_reward[i],daily_coins_reward_crypt[i],(i>0)?daily_coins_reward[i-1]:0);
    	}
		first_time_coins_reward = checkValue(first_time_coins_reward,first_time_coins_reward_crypt,0);
		gui_depth = 10;
		has_home_button = false;
		
		hasTitle = false;
		hasFooter = false;
		
		has_bg = false;
		confetti = new DefaultGUI.GUIObject(TextAnchor.LowerLeft, 0,0,1024,512, true);
		var last_time = PlayerPrefs.GetString("LastConnection", "");
		// An empty stored time means there was no earlier connection. The welcome reward is given
		// and the streak starts at day 0, but visible is not set, so the cards are not shown.
		if (last_time == "")
		{
            DefaultGUI.gb_rewards_menu.showBalones(first_time_coins_reward,"welcome_reward","");
			PlayerPrefs.SetInt("RewardDays", 0);
			PlayerPrefs.SetString("LastConnection",System.DateTime.Now.ToString("yyyy-MM-dd H:mm:ss"));
			PlayerPrefs.Save();
		}
		else
		{
			var last_datetime = DateTime.Parse(last_time);
			// Whole days elapsed, rounded down; a gap of 23 hours gives 0 and no reward.
			var diffDateTime = Mathf.Floor((float)System.DateTime.Now.Subtract(last_datetime).TotalDays);
			if (diffDateTime>=1)
			{
				var dia = PlayerPrefs.GetInt("RewardDays", 0);
				// A gap of more than one day restarts the streak, because -1 becomes 0 after the
				// increment. For example, stored day 2 with a one-day gap gives day 3 and 500
				// coins; stored day 4 gives 5, which wraps to 0 and 50 coins.
				if (diffDateTime>1) dia=-1;
				dia++;
				if (dia >= daily_coins_reward.Length) dia=0;
				current_dia = dia;
                DefaultGUI.gb_rewards_menu.showBalones(daily_coins_reward[dia], "welcome_back_reward", "");
				PlayerPrefs.SetInt("RewardDays",dia);
				PlayerPrefs.SetString("LastConnection",System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
				PlayerPrefs.Save();
				
				visible = true;
				// The scene needs an object named Confeti carrying a Confeti component for this
				// call to succeed.
				GameObject.Find("Confeti").GetComponent<Confeti>().CumShot();
			}
		}

	    var size = daily_coins_reward.Length;
		box = new DefaultGUI.GUIObject[size];
		box_title = new DefaultGUI.GUILabel[size];
		box_footer = new DefaultGUI.GUILabel[size];
        for (i=0; i<size; i++)
        {
            // Cards are 190 apart and shifted by two slots, which centers the middle of the five
            // cards: offsets run from -380 to 380.
            box[i] = new DefaultGUI.GUIObject("newGUI/card_coins",TextAnchor.MiddleCenter,(i-2)*190,0,null);
            // Label positions come from the card's corner divided by xp and yp. The title sits 6
            // units below the card top and the footer 245 units below it.
            box_title[i] = new DefaultGUI.GUILabel(TextAnchor.UpperLeft,LocaleManager.getLiteral("day_num","num","" + (i+1)),"centeredlabelwhite",box[i].rect.xMin/xp,box[i].rect.yMin/yp+6,177,27);               
	        box_footer[i] = new DefaultGUI.GUILabel(TextAnchor.UpperLeft,LocaleManager.getLiteral("price golden balls","price_gb","" + daily_coins_reward[i]),"centeredlabelwhite",box[i].rect.xMin/xp,box[i].rect.yMin/yp+245,177,27);               
		}
    }

    public override void CustomUpdate()
    {
    }

    public override void CustomGUI()
    {
    	if (visible)
    	{
	    	fillFondoNegro();
	    	confetti.draw();
	    	var size = daily_coins_reward.Length;
			for (var i=0; i<size; i++)
			{
				// Cards for days not yet reached are greyed and made slightly transparent.
				// GUI.color is reset to white after the loop so later controls are unaffected.
				if (i>current_dia)
				{
					GUI.color = new Color(0.6F,0.6F,0.6F);
					box[i].alpha = 0.8F;
				}
				box[i].draw();
                box_title[i].draw();
                box_footer[i].draw();
			}
			GUI.color = Color.white;
    		hasFooter = true;
    		hasTitle = true;
    		title = LocaleManager.getLiteral("HOME");
    	}
    	else
    	{
    		hasTitle = false;
    		title = "";
    		hasFooter = false;
    	}
    }

    public override void CustomPostGUI()
    {
    	if ((visible) && (botNext.button()))
    	{
    		visible = false;
    	}
    }

    public override void goBack()
    {
    	visible = false;
    }
}
