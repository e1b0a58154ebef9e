// The engine stand-in is one process-wide world, as Unity is: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Datos
{
	// A fresh data folder with the game database built in it, opened as the game opens it.
	public static SqliteDatabase BaseNueva(string prefijo)
	{
		System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", System.IO.Path.Combine(System.IO.Path.GetTempPath(), prefijo + "-" + System.Guid.NewGuid().ToString("N")));
		UnityEngine.EngineHost.Reset();
		SqliteDatabase.initializeDB("main");
		SqliteDatabase db = new SqliteDatabase();
		db.Open("main.bytes");
		GlobalData.database = DefaultGUI.database = db;
		return db;
	}
}

// What a screen opened straight from the host would otherwise inherit from an earlier test's match:
// the finished missions and their panel over the screen, or mid-animation (a scene jump in the game hides the panel).
static class Pantalla
{
	public static void SinMisionesPendientes()
	{
		Missions.misiones_cumplidas.Clear();
		System.Reflection.FieldInfo f = typeof(DefaultGUI).GetField("mission_menu", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
		if (f.GetValue(null) == null) return;
		DefaultGUI.GUIMenuMission menu = new DefaultGUI.GUIMenuMission();	// as the game's first screen makes it
		menu.init();
		f.SetValue(null, menu);
	}
}
