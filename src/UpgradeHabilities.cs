/*
 * Shows five player-boost abilities with progress bars and upgrade prices, and buys an upgrade
 * with coins through a popup. updateView reads each ability from God.userBoost,
 * OnButtonBuyHability opens the coin popup for the chosen row, and balonesCallback applies the
 * matching upgrade and refreshes the view.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class UpgradeHabilities : DefaultGUI
{

	#region implemented abstract members

	public Transform guideTransform;
	public Image[] fillRects;
	public Button[] payButtons;
	public Text[] payTexts;
	private int[] prices;
	public GUIPopupIAP popupBuyStarPlayer;

	public override void CustomStart ()
	{
		this.has_bg = false;
		this.hasFooter = true;
		hasTitle = true;
		has_corners = false;
		this.title = LocaleManager.getLiteral("_upgrade_habilities");
		updateView();
	}

	public virtual void updateView()
	{
		// Indexes 0 to 4 are Speed, Shoot, Technique, Defense and Strength, and the three UI
		// arrays must follow that order. A fresh array on each call leaves maxed abilities at
		// price 0.
		prices = new int[5];
		for (int i=0; i<5; i++)
		{
			float currentProgress = 0;
			switch(i)
			{
				case 0: currentProgress = God.userBoost.Speed; break;
				case 1: currentProgress = God.userBoost.Shoot; break;
				case 2: currentProgress = God.userBoost.Technique; break;
				case 3: currentProgress = God.userBoost.Defense; break;
				case 4: currentProgress = God.userBoost.Strength; break;
			}

			//player has hability maxed
			if (currentProgress >= 1)
			{
				// A progress of 1 or more counts as maxed: the price text shows 0, the buy button
				// is hidden and the bar is full.
				payTexts[i].text = "0";
				payButtons[i].gameObject.SetActive(false);
				fillRects[i].fillAmount = 1;
			}
			else
			{
				// Below 1, the price comes from the current progress and the bar is filled by that
				// fraction, so 0.4 fills 40% of it.
				prices[i] = Coins.getUpgradePrice(currentProgress);

				payTexts[i].text = Utils.formatNumber(prices[i]);
				fillRects[i].fillAmount = currentProgress;
			}
		}
	}


	public override void CustomUpdate ()
	{

	}

	public override void CustomGUI ()
	{
		if (popupBuyStarPlayer.visible) GUI.enabled = false;
	}

	public override void CustomPostGUI ()
	{
		// Disabling GUI while the popup is visible makes the back button inert; GUI is re-enabled
		// before the popup draws so the popup stays clickable.
		if (popupBuyStarPlayer.visible) GUI.enabled = false;
		if (botPrev.button()) goBack ();
		GUI.enabled = true;
		if (popupBuyStarPlayer.draw()){}

	}

	public virtual void OnButtonBuyHability(int idh)
	{
		// The referer is built from idh+1, so row 0 gives compra_habilities_1, which
		// balonesCallback turns into upgradeSpeed.
		popupBuyStarPlayer = popupBalonesRich(prices [idh], "compra_habilities_" + (idh+1), 0, "coins", "inapp/upgrade_player");
	}

	#endregion
	
	public override void goBack ()
	{
		jumpScene (previous_scene);
	}

	public override void balonesCallback ()
	{
		if (referer_popGoldenBalls == "compra_habilities_1")
		{
			God.userBoost.upgradeSpeed();
		}else if (referer_popGoldenBalls == "compra_habilities_2")
		{
			God.userBoost.upgradeShoot();
		}else if (referer_popGoldenBalls == "compra_habilities_3")
		{
			God.userBoost.upgradeTechnique();
		}else if (referer_popGoldenBalls == "compra_habilities_4")
		{
			God.userBoost.upgradeDefense();
		}else if (referer_popGoldenBalls == "compra_habilities_5")
		{
			God.userBoost.upgradeStrength();
		}
		
		// The view is refreshed before the base callback runs, so the new prices and bars already
		// reflect the upgrade.
		updateView();
		base.balonesCallback ();
	}
}
