/*
 * Serves a screen's tutorial hints one group at a time. A static table lists every hint with its
 * screen, group, label, anchor and two offsets. getCurrentTutorial picks that screen's next group
 * and returns all hints in it. Progress is saved in PlayerPrefs under "tutorial_group_" plus the
 * screen name, and mirrored in a static dictionary for the session. A group counts as shown as
 * soon as it is fetched.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialBeginner{

    public class TutorialData
    {
        public int id;
        public int group;
        public string scene;
        public string label;
        public TextAnchor anchor;
        public int x_flecha;
        public int y_flecha;

        public TutorialData(int i,int g,string s, string l, TextAnchor a,int x, int y)
        {
            id=i;
            group = g;
            scene=s;
            label = l;
            anchor = a;
            x_flecha = x;
            y_flecha = y;
        }
    }

	/// <summary>
	/// Order matters, because the lookup walks this list top to bottom. For MainMenu the groups run
	/// 1, 12, 12, 13, 14, so successive calls yield id 1, then ids 12 and 13, then 2, then 3, then
	/// null.
	/// </summary>
	private static  List<TutorialData> tutorialData = new List<TutorialData>(){ 
        new TutorialData(15,6,"CompetitionMenuManager", "tutorial_ingame_107", TextAnchor.UpperLeft, 85,200),
		new TutorialData(16,6,"CompetitionMenuManager", "tutorial_ingame_play_game", TextAnchor.LowerRight,52,50),
		new TutorialData(14,11,"CreateCompetition", "tutorial_ingame_continue", TextAnchor.MiddleCenter,240,-160),
        new TutorialData(17,9,"Eventos", "tutorial_ingame_106", TextAnchor.UpperLeft,10000,0),
		//Main_menu
		new TutorialData(1,1,"MainMenu", "tutorial_ingame_1", TextAnchor.MiddleRight,370,-130),                              
        new TutorialData(12,12,"MainMenu", "tutorial_ingame_7", TextAnchor.LowerCenter,0,50),                               
        new TutorialData(13,12,"MainMenu", "tutorial_ingame_8", TextAnchor.LowerCenter,0,50),
        new TutorialData(2,13,"MainMenu", "tutorial_ingame_100", TextAnchor.MiddleRight,152,-130),
        new TutorialData(3,14,"MainMenu", "tutorial_ingame_101", TextAnchor.MiddleRight,450,80),
		//Match_Preview
        new TutorialData(6,3,"MatchPreview", "tutorial_ingame_9", TextAnchor.UpperLeft,10000,0),
        new TutorialData(7,3,"MatchPreview", "tutorial_ingame_10", TextAnchor.LowerCenter,0,140),
        new TutorialData(9,4,"MatchPreview", "tutorial_ingame_12", TextAnchor.UpperLeft,10000,0),
        new TutorialData(11,8,"SelectCards", "tutorial_ingame_105", TextAnchor.UpperLeft,10000,0),
		//Select Compettition
		new TutorialData(4,2,"SelectCompetition", "tutorial_ingame_102", TextAnchor.UpperLeft,10000,0),
		//Select Team
		new TutorialData(5,5,"SelectTeam", "tutorial_ingame_103", TextAnchor.UpperLeft,10000,0),
			//Pantalla upgrades - Seleccionar Jugador
            new TutorialData(10,7,"UpgradeHabilities", "tutorial_ingame_104", TextAnchor.MiddleCenter,10000,-140),
        //SelectLineUp
        new TutorialData(19,20,"SelectLineup", "tutorial_ingame_108", TextAnchor.UpperLeft,10000,0)
        
    };


    /// <summary>
    /// Holds the last group handed out for each screen. It is checked before PlayerPrefs, so once a
    /// screen is cached its saved value is not read again.
    /// </summary>
    private static Dictionary<string,int> last_group_showed= new Dictionary<string,int>();

    public static TutorialData[] getCurrentTutorial(string section)
    {


        int my_group = 0;
        if (last_group_showed.ContainsKey(section))

        {

            my_group = last_group_showed[section];

        }

        else
        {
            my_group = PlayerPrefs.GetInt("tutorial_group_" + section, 0);
        }



        bool found=false;
		List<TutorialData> my_tutorial=new List<TutorialData>();
       
            foreach (TutorialData td in tutorialData)
            {
                if (td.scene == section)
                {
                    // The first entry of this screen with a group above the current one sets the
                    // new group, which is saved at once. Setting found stops later entries from
                    // changing the group again.
                    if (!found && td.group > my_group)
                    {
                        my_group = td.group;
                        PlayerPrefs.SetInt("tutorial_group_" + section, my_group);
                        last_group_showed[section] = my_group;
                        found = true;
                    }
                    // Entries are gathered only from the chosen one onward in list order, since
                    // found is still false before it.
                    if (found && td.group == my_group)
                    {
                        my_tutorial.Add(td); 
                    }
                }
            }
        
		// Null rather than an empty array means nothing is left to show, for example for an
		// unknown screen or one whose last group was already given.
		if(my_tutorial.Count==0){
			return null;	
		}
		else
		{
			return my_tutorial.ToArray();
		}
    }
   
}
