/*
 * Runs the first scene: chooses a graphics quality level, applies the saved mute setting, loads
 * the locale, opens the main database and reads any pending update statements. Update runs one
 * statement per frame and shows the progress as a percentage. OnGUI fades out the splash texture
 * over its second second, then shows the loading label. It loads intro_sequence once the updates
 * are done and no expansion download is pending, closing the database first.
 */
using UnityEngine;

public class SplashScreen : UnityEngine.MonoBehaviour {

	public UnityEngine.Texture renmetra;
	private int state;
	private float time;
	private UnityEngine.Rect rectuplay;
	public UnityEngine.GUIStyle gui;
	private string loading_label = string.Empty;
	private string[] updates;
	private bool hay_updates = false;
	private int current_update;
	
	private void Awake () {
		Debug.Log("memory="+SystemInfo.systemMemorySize+ " cpus=" + SystemInfo.processorCount + " screen=" + Screen.height);
        int memory    = UnityEngine.SystemInfo.systemMemorySize;
		int CPU_cores = UnityEngine.SystemInfo.processorCount;//4 cores ok

		// Fewer than 4 cores or under 1024 MB gives level 0, a width under 1280 gives level 1,
		// otherwise level 2; e.g. 4 cores, 2048 MB and 1080 pixels wide give level 1.
		if(CPU_cores < 4)
			SplashScreen.SetGraphicsQuality(0);
		else if(memory<1024)
			SplashScreen.SetGraphicsQuality(0);
		else if(Screen.width<1280)
			SplashScreen.SetGraphicsQuality(1);
		else
			SplashScreen.SetGraphicsQuality(2);
		
		
		
		// A missing GameAudio key counts as 1, so sound stays on unless 0 was saved.
		int audio = PlayerPrefs.GetInt("GameAudio", 1);
				
		if(audio == 0)
		{
			UnityEngine.AudioListener.volume = 0;
			UnityEngine.AudioListener.pause = true;
		}
    }
	
	static public void SetGraphicsQuality(int n){
		
		// The second argument also applies expensive settings such as anti-aliasing at once.
		QualitySettings.SetQualityLevel(n, true);
		PlayerPrefs.SetInt("GRAPHCIS_QUALITY", n);
		
	}
	
	private void Start () {
		LocaleManager.loadCurrentLocale();
		SqliteDatabase.initializeDB("main");//Initialize DB
		GlobalData.database = new SqliteDatabase();
		GlobalData.database.Open("main.bytes");//open database
		GlobalData.loadGoldenBalls();
		
		//apply update DB
		this.updates = GlobalData.database.checkUpdates();
		if(this.updates != null)
		{
			this.hay_updates = true;
			this.current_update = 0;
		}
		
		float width = UnityEngine.Screen.width;
		// Scale the texture to full screen width, keeping its aspect ratio, and center it
		// vertically; e.g. 1024x512 on an 800x480 screen becomes 400 high at y 40.
		float height = (this.renmetra.height * width) / this.renmetra.width;
		float y = (UnityEngine.Screen.height - height)/2;
		this.rectuplay = new UnityEngine.Rect((UnityEngine.Screen.width - width)/2,y,width,height);
        this.time = UnityEngine.Time.realtimeSinceStartup;
        this.state = 0;

		this.gui.fontSize = (int)UnityEngine.Mathf.Round((float)UnityEngine.Screen.width*24f/800);
		this.loading_label = LocaleManager.getLiteral("Loading");
	}
	
	private void Update () {			
		//apply update DB
		if(this.hay_updates)
		{
			if(this.current_update < this.updates.Length)
			{
				GlobalData.database.ExecuteNonQuery(this.updates[current_update]);
				this.current_update++;
				// With 4 statements, the label reads 25, 50, 75 and then 100 percent.
				int percent = this.current_update * 100 / this.updates.Length;
				this.loading_label = LocaleManager.getLiteral("Loading") + " " + percent + "%";
			}else{
				// Cleared one frame after the last statement, which lets OnGUI move on.
				this.hay_updates = false;
			}
		}
		
	}

    private void jumpNext() {
		// OnGUI can call this several times per frame, so it skips once a level is already
		// loading.
		if(Application.isLoadingLevel) return;
		GlobalData.database.Close();//close it before all
		GlobalData.database = null;
		Application.LoadLevel("intro_sequence");
    }
	
	private void OnGUI () {
		UnityEngine.GUI.depth = 100;
		float time = 0;
        if (this.state == 0) {
            time = UnityEngine.Time.realtimeSinceStartup - this.time;

            // After 2 seconds, move to state 3 and restart the timer; between 1 and 2 seconds the
            // alpha falls from 1 to 0, e.g. 1.25 s gives 0.75.
            if (time >= 2) {
                this.state = 3;
                this.time = UnityEngine.Time.realtimeSinceStartup;
            }
            else if (time > 1) {
                time--;
                UnityEngine.Color c = UnityEngine.Color.white;
                c.a = 1 - time;
                UnityEngine.GUI.color = c;
            }

            UnityEngine.GUI.DrawTexture(this.rectuplay, this.renmetra);
           
        }
        else if (this.state > 0) {
            time = UnityEngine.Time.realtimeSinceStartup - this.time;
            if (time > 0) {
                if (this.state >= 3) {
						UnityEngine.GUI.color =  UnityEngine.Color.white;
						UnityEngine.GUI.Label(new UnityEngine.Rect(0, Screen.height*0.85f, UnityEngine.Screen.width, Screen.height*0.1f), 
						                      this.loading_label,
						                      this.gui);
					
						if(!Application.isLoadingLevel && !this.hay_updates)
						{
							// Proceed when the downloader is off, or when it is on but not
							// downloading.
							if(!GPlayDownloader.downloader || 
								(GPlayDownloader.downloader && !GPlayDownloader.downloading))
							{
                                this.jumpNext();
							}
						}
                        
                }
            }
        }
	}
}
