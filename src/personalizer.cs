/*
 * Controls which hair mesh and material show on a player model and swaps the goalkeeper texture
 * per team. Start rolls a random hair style and material for each of two teams and shows team 0's;
 * keeperChangeTexture reapplies the stored pair. Hair calls recurse through children, enabling the
 * named mesh and hiding other "hair" children.
 */
using UnityEngine;

public class personalizer : MonoBehaviour {

	public Material[] hairMaterial;
	private static string[] hairNames = new string[] {"hair0","hair1","hair2","hair3","hair4","hair5","hair6","hair7","asdasd"};
	
	public bool doautotexture=true;

	public bool darkSkin;
	public int teamTexture;	
	
	private Texture2D gk0Text;
	private Texture2D gk1Text;

	private int hair0,hair1;
	private int hairMaterial0,hairMaterial1;

	public void ShowHair ( int id,int mat )
	{
		if (id < 0) id = 0; else if (id > hairNames.Length-1) id = hairNames.Length-1;
		
		if (mat < 0) mat = 0; else if (mat > hairMaterial.Length-1) mat = hairMaterial.Length-1;
		
		ShowHair(this.transform,hairNames[id],mat);
	}
	
	public void ShowHair (int id)
	{
		// 8 is the last of the nine hair names; material -1 makes the recursive overload pick one
		// at random.
		if (id < 0) id = 0;
		else if (id > 8) id = 8;
		ShowHair(this.transform,hairNames[id],-1);
	}
	
	private int calculateRandomHair()
	{
		// Random.value*100 truncates to 0..100, so the remainder lies in 0..8; for dark skin,
		// rolls 3 and 5 move to 4 and 6.
		int rnd = (int)(Random.value *100) % 9;
		if(darkSkin){
			if(rnd ==3 || rnd==5 ||rnd==9)
				rnd++;
		}
		
		return rnd;
	}
	
	private int calculateRandomHairMaterial()
	{
		// Yields 0..4, so hairMaterial needs at least five entries; dark skin moves 1 to 2 and 3
		// to 4.
		int rnd = (int)(Random.value *100) % 5;
		if(darkSkin){
			if(rnd ==1 || rnd==3 )
				rnd++;
		}
		return rnd;
	}
	
	public void ShowHair (Transform obj,string mesh,int materialNum)
	{
		foreach (Transform subObj in obj)
		{
			// A matched or hair-named child is not searched further; only other children are
			// recursed into.
			if(subObj.name == mesh) 
			{
				subObj.renderer.enabled = true;
				subObj.renderer.material = hairMaterial[(materialNum==-1)?calculateRandomHairMaterial():materialNum];
			}
			else if(subObj.name.Contains("hair"))
				subObj.renderer.enabled = false;
			else
				ShowHair(subObj,mesh,materialNum);
		}
	}
	
	public void SetBald ()
	{
		SetBald(this.transform);
	}

	public void SetBald (Transform obj) 
	{
		foreach (Transform subObj in obj)
		{
			if(subObj.name.Contains("hair")) 
				subObj.renderer.enabled = false;
			else
				SetBald(subObj);
		}
	}
	
	 public void keeperChangeTexture(int team)
	{
		foreach (Transform subObj in transform)
		{
			if(subObj.name=="striker3d_avatar_GK_01")
			{
				if(team==0)
				{
					subObj.renderer.material.mainTexture = gk0Text; 
					ShowHair(this.transform, hairNames[hair0],hairMaterial0);
				}
				else
				{
					subObj.renderer.material.mainTexture = gk1Text; 
					ShowHair(this.transform, hairNames[hair1],hairMaterial1);
				}
			}
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		gk0Text = (Texture2D) Resources.Load("player_textures/avatar_full_Czechrepublic_gk_df",typeof(Texture2D));
		gk1Text = (Texture2D) Resources.Load("player_textures/avatar_full_denmark_gk_df",typeof(Texture2D));
		
		hair0 = calculateRandomHair();
		hair1 = calculateRandomHair();
		hairMaterial0 = calculateRandomHairMaterial();
		hairMaterial1 = calculateRandomHairMaterial();
		
		ShowHair(this.transform, hairNames[hair0],hairMaterial0);
		
		if(this.gameObject.tag.Equals("referee"))
			return;
		
		if(!doautotexture)
			return;
		
		keeperChangeTexture(0);
	}
}
