/*
 * Screen that draws a background, logo, message text and a skip button, and leaves for
 * GlobalData.nextScene. CustomStart jumps there as soon as the screen starts, and a skip press or
 * interstitialDismissed do the same.
 */
using UnityEngine;

[System.Serializable]
public class Interstitial : DefaultGUI
{
    public GUIObject bg = null;
    public GUIObject logo = null;
    public GUIObject rik = null;
    public GUIObject bot_skip = null;
    public GUIObject bot_buy = null;
    
    public Rect r;
		public GUIStyle gs;

    public override void CustomStart()
		{
			DefaultGUI.jumpScene(GlobalData.nextScene);
		}
		
		public virtual void startAnimUpdate(float size)
  	{
  		this.bot_buy.animAlpha(size);
  	}
  	
  	public virtual void startSkipUpdate(float size)
  	{
  		this.bot_skip.animAlpha(size);
  	}
		
		public override void CustomUpdate()
    {
    
    }
		
		public override void CustomGUI()
    {
    	// Nothing is drawn once a scene jump is under way.
    	if(DefaultGUI.jumpingScene)
    		return;
    		
    	GUI.enabled = true;
    
    	this.bg.draw();
    	this.logo.drawShrink(110);
    	this.rik.draw();
    	if(this.bot_skip.button())
    	{
    		this.fireButtonAnim("skip", this.bot_skip.rect);
    		DefaultGUI.jumpScene(GlobalData.nextScene);
    	}
    	
    	this.drawText(this.bg.rect.xMin+60*DefaultGUI.xp, this.bg.rect.yMin+40*DefaultGUI.yp, 350*DefaultGUI.xp, 300*DefaultGUI.yp, GlobalData.interstitialMsg+LocaleManager.getLiteral("intersitial_message"), Color.black, TextAnchor.MiddleLeft);
		}
		
		public virtual void interstitialDismissed(string data)
		{
			DefaultGUI.jumpScene(GlobalData.nextScene);
		}
		
		/// <summary>
		/// Reuses the r and gs fields, so the colour and alignment set here stay on gs after the
		/// call.
		/// </summary>
		public virtual void drawText(float x, float y, float w, float h, string t, Color c, TextAnchor a)
    {
      this.r.xMin=x;
      this.r.yMin=y;
      this.r.xMax=x+w;
      this.r.yMax=y+h;
      this.gs.normal.textColor=c;
      this.gs.alignment=a;

    	GUI.Label(this.r,t,this.gs);
    }
    
    /// <summary>
    /// Button-animation callback: the rectangle goes to whichever button fireButtonAnim named, so
    /// that button follows the animation.
    /// </summary>
    public override void buttonUpdate(Rect r)
    {
    	base.buttonUpdate(r);
    	if(anim_button_name == "skip")
    		this.bot_skip.rect = r;
    	else if(anim_button_name == "buy")
    		this.bot_buy.rect = r;
    }
}
