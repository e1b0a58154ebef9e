/*
 * Shows a credits screen that cycles through a fixed list of localized entries, sliding each one
 * across the background panel while fading it in. CustomStart builds the list and GUI objects,
 * then starts two iTween value tweens: one for horizontal position and one for alpha. Their
 * callbacks write anim_pos, anim_alpha and the current index, and CustomGUI reads these each frame
 * through drawText. When the position tween completes, startAnimComplete advances the index and
 * schedules the next pair of tweens, so the cycle repeats indefinitely. The back button returns to
 * the main menu.
 */
using UnityEngine;
using System;

[Serializable]
public class Credits : DefaultGUI
{
	public DefaultGUI.GUIObject bg;
	public DefaultGUI.GUIObject logo;
	public DefaultGUI.GUIObject player;
	public Rect r;
	public GUIStyle gs;
	public float anim_pos;
	public float anim_alpha;
	/// <summary>
	/// current is the entry being drawn; next is the entry that takes over on the first update of
	/// the following slide tween.
	/// </summary>
	public int current;
	public int next;
	
	public DefaultGUI.GUIObject bot_eula;
	public DefaultGUI.GUIObject bot_tos;
	public DefaultGUI.GUIObject bot_privacy;
	public DefaultGUI.GUIObject bot_corporativa;
	
	private GameObject playerobject;
	
	/// <summary>
	/// Entries are indexed by current and next. Headings are wrapped in rich-text color tags so the
	/// label renders them in a different color from the lines below.
	/// </summary>
	private string[] credits;
	
	public Credits()
	{
	}
	
	public override void CustomStart()
	{
		credits = new String[]{
		LocaleManager.getLiteral("a RenmeTra online production"),
		"<color=#1b4592>" + LocaleManager.getLiteral("CEO") + ":</color>\nAlan Grey",
		"<color=#1b4592>" + LocaleManager.getLiteral("Game Design") + ":</color>\nBen Hollow",
		"<color=#1b4592>" + LocaleManager.getLiteral("Production") + ":</color>\nCarl Reed",
		"<color=#1b4592>" + LocaleManager.getLiteral("Programming") + ":</color>\nDan Frost\nEli Stone\nFinn Marsh\nGus Wells",
		"<color=#1b4592>" + LocaleManager.getLiteral("2D art") + ":</color>\nHal Brook\nIvan North",
		"<color=#1b4592>" + LocaleManager.getLiteral("3D art") + ":</color>\nJack Vale",
		"<color=#1b4592>" + LocaleManager.getLiteral("Animation") + ":</color>\nKen Ashford\nLeo Dunn",
		"<color=#1b4592>" + LocaleManager.getLiteral("Music & Sound effects") + ":</color>\nMax Field",
		"<color=#1b4592>" + LocaleManager.getLiteral("Database") + ":</color>\nHal Brook\nBen Hollow\nIvan North",
		"<color=#1b4592>" + LocaleManager.getLiteral("QA Testers") + ":</color>\nCarl Reed\nBen Hollow\nNed Lowe",
		"<color=#1b4592>" + LocaleManager.getLiteral("Marketing") + ":</color>\nAlan Grey",
		"<color=#1b4592>" + LocaleManager.getLiteral("Community & Support") + ":</color>\nOlive Ward",
		"Powered by Unity3D",
		"<color=#1b4592>" + LocaleManager.getLiteral("Special thanks") +":</color>\n"+ LocaleManager.getLiteral("to all the fans of Striker products"),
		"2010-2015 RenmeTra online"
		
		};
		has_bg = true;
		
		hasFooter = true;
		
		has_home_button = false;
		
		DefaultGUI.footerBar.setTexture(2);
		
		bg = new DefaultGUI.GUIObject("newGUI/pastilla_tria_camisetas",TextAnchor.MiddleCenter,0,0,null,960);
		logo = new DefaultGUI.GUIObject("newGUI/logo_striker_soccer",TextAnchor.UpperCenter,0,-30,null);
		
		player = new DefaultGUI.GUIObject(TextAnchor.MiddleRight,60,-20,300,600,false);
		playerobject = GameObject.Find("player 1/player_normal_mesh");
		
		bot_eula = new GUIObject(LocaleManager.getLiteral("EULA"),TextAnchor.LowerCenter,-300,100,default_skin.GetStyle("buttontacticxl"));
		bot_tos = new GUIObject(LocaleManager.getLiteral("TOS"),TextAnchor.LowerCenter,0,100,default_skin.GetStyle("buttontacticxl"));
		bot_privacy = new GUIObject(LocaleManager.getLiteral("Privacy"),TextAnchor.LowerCenter,300,100,default_skin.GetStyle("buttontacticxl"));
		bot_corporativa = new GUIObject(LocaleManager.getLiteral("Support"),TextAnchor.LowerCenter,-300,100,default_skin.GetStyle("buttontacticxl"));
		
		gs = new GUIStyle();
		gs.font = default_skin.font;
		gs.wordWrap = true;
		
		r=new Rect( 0,0,10,10);
		
		anim_pos = 1;
		// Tweens from 1 to 0 over two seconds with an elastic ease. anim_pos scales the background
		// width, so the text starts one panel width to the right and settles at its resting
		// position. Completing this tween is what chains the next entry.
		iTween.ValueTo(gameObject, iTween.Hash("from", 1F, "to", 0F, "onupdate", "startAnimUpdate", "onstart", "start2AnimAlpha","oncomplete", "startAnimComplete", "time", 2, "delay", 0, "easetype", iTween.EaseType.easeOutElastic));
		anim_alpha = 0;
		// The fade starts half a second later and lasts one second, so the text is fully opaque
		// before the elastic slide settles.
		iTween.ValueTo(gameObject, iTween.Hash("from",0F,"to",1F, "onstart", "start2AnimAlpha", "onupdate", "startAnimAlpha", "time", 1, "delay", 0.5F, "easetype", iTween.EaseType.easeOutQuad));
	}
	
	public virtual void startAnimUpdate(float size)
	{
		// current is copied from next here rather than in startAnimComplete. This keeps the old
		// entry on screen through the three-second delay and swaps it only when the new slide
		// begins.
		current = next;
		anim_pos = size;
	}
	
	public virtual void start2AnimAlpha()
	{
		anim_alpha = 0;
	}
	
	public virtual void startAnimAlpha(float size)
	{
		anim_alpha = size;
	}
	
	public virtual void startAnimComplete()
	{
		// Wraps to the first entry after the last one; with 16 entries, index 15 is followed by 0.
		next = current +1;
		if (next >= (credits).Length)
			next = 0;
		// The three-second delay is how long the entry just shown stays on screen. Both tweens
		// reset alpha to 0 when they start, which hides the new entry until its fade begins.
		iTween.ValueTo(gameObject, iTween.Hash("from",1F,"to",0F, "onupdate", "startAnimUpdate","oncomplete", "startAnimComplete", "onstart", "start2AnimAlpha", "time", 2, "delay", 3, "easetype", iTween.EaseType.easeOutElastic));
		iTween.ValueTo(gameObject, iTween.Hash("from",0F,"to",1F, "onupdate", "startAnimAlpha", "onstart", "start2AnimAlpha", "time", 1, "delay", 3, "easetype", iTween.EaseType.easeOutQuad));
	}
	
	public override void CustomUpdate()
	{
	}
	
	public override void CustomGUI()
	{
		bg.draw();
		logo.drawShrink(40);
		// x is measured from 0, not from bg.rect.x. At anim_pos 0 the label rectangle starts at x
		// 0, with bg's y, width and height.
		drawText( 0 + bg.rect.width * anim_pos,bg.rect.y,bg.rect.width,bg.rect.height,current, Color.black,TextAnchor.MiddleCenter);
		
		player.draw();
		
		if (bot_corporativa.button())
		{
			God.web.loadSupport();
		}
	}
	
	public override void CustomPostGUI()
	{
		if (botPrev.button())
		{
			goBack();
		}
	}
	
	public virtual void drawText(float x,float y,float w,float h,int t,Color c,TextAnchor a)
	{
		r.xMin = x;
		r.yMin = y;
		r.xMax = x + w;
		r.yMax = y + h;
		gs.alignment=a;
		gs.normal.textColor = c;
		// GUI.color is global GUI state, so it is saved and restored around the label; otherwise
		// the fade alpha would also apply to every control drawn after it.
		Color oldcolor = GUI.color;
		Color color = GUI.color;
		
		color.a = anim_alpha;
		
		GUI.color = color;
		GUI.Label(r,credits[t],gs);
		GUI.color = oldcolor;
	}
	
	public override void goBack()
	{
		fireButtonAnim("prev", botPrev.rect);
		DefaultGUI.jumpScene("main_menu");
		GlobalData.state = GameState.NORMAL;
	}
}
