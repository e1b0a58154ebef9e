// Plays a scene from a script of commands, 30 frames per game second, as fast as the machine goes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.Data.Sqlite;
using UnityEngine;

namespace Host
{
	public static class Runner
	{
		const int DefaultFrames = 300;

		// For tests: everything the run printed.
		public static string Run(string scene, string script)
		{
			var sb = new StringBuilder();
			Run(scene, script, script == null ? DefaultFrames : 0, line => sb.AppendLine(line));
			return sb.ToString();
		}

		public static void Run(string scene, string script, int frames) => Run(scene, script, frames, Console.WriteLine);

		public static void Run(string scene, string script, int frames, Action<string> output)
		{
			EngineHost.Reset();
			EngineHost.Out = output;
			EngineHost.SceneBuilder = Scenes.Build;
			EngineHost.ArtSize = Scenes.ArtSize;
			// Unity writes PlayerPrefs to disk on its own when the application quits, but here the
			// finally calls PlayerPrefs.Save at the end of each run, even one that throws.
			try
			{
				EngineHost.LoadScene(scene ?? "splash");
				foreach (string cmd in (script ?? "").Split(new[] { ';', '\n' }).Select(c => c.Trim()).Where(c => c.Length > 0 && !c.StartsWith("#")))
				{
					if (Application.isQuitting) break;
					try { Do(cmd, output); }
					catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is InvalidCastException) { output("bad command: " + cmd + " (" + e.Message + ")"); }
				}
				Frames(frames);
			}
			finally { PlayerPrefs.Save(); }
		}

		static void Frames(int n) { for (int i = 0; i < n && !Application.isQuitting; i++) EngineHost.Frame(); }
		static void Gesture() { do EngineHost.Frame(); while (EngineHost.InputPending && !Application.isQuitting); }
		static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

		static void Do(string cmd, Action<string> output)
		{
			int sp = cmd.IndexOf(' ');
			string verb = (sp < 0 ? cmd : cmd.Substring(0, sp)).ToLowerInvariant(), arg = sp < 0 ? "" : cmd.Substring(sp + 1).Trim();
			string[] a = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			switch (verb)
			{
				// A game second is a fixed 30 frames here, while Unity's frames follow real time:
				// wait 0.5 runs 15 frames, and wait 0.01 rounds to 0.
				case "wait": Frames((int)Math.Round(F(arg) * 30)); break;
				case "frames": Frames(int.Parse(arg)); break;
				case "click":
					if (a.Length == 2 && float.TryParse(a[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x) && float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
						EngineHost.Click(x, y);
					else if (!ClickText(arg)) { output("click: nothing holds \"" + arg + "\""); break; }
					Gesture();
					break;
				case "swipe": EngineHost.Swipe(F(a[0]), F(a[1]), F(a[2]), F(a[3])); Gesture(); break;
				case "key": EngineHost.Key(arg); Gesture(); break;
				case "type": EngineHost.Type(arg); EngineHost.Frame(); break;
				case "dump":
					foreach (GUIDraw d in EngineHost.Draws) output(d.ToString());
					foreach (string t in EngineHost.UITexts()) output("text \"" + t + "\"");
					break;
				case "load": EngineHost.LoadScene(arg); break;
				case "prefs": foreach (var kv in EngineHost.Prefs.OrderBy(k => k.Key, StringComparer.Ordinal)) output(kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)); break;
				case "sql": Sql(arg, output); break;
				case "set": Set(a[0], arg.Substring(a[0].Length).Trim()); break;
				default: output("unknown command: " + cmd); break;
			}
		}

		// Clicks the middle of the button (else any draw) of the last frame whose text or texture holds the text; else presses a uGUI Button.
		static bool ClickText(string text)
		{
			if (EngineHost.Draws.Count == 0) EngineHost.Frame();
			bool Holds(GUIDraw d) => (d.Text ?? "").IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0 || (d.Texture ?? "").IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
			GUIDraw hit = EngineHost.Draws.FirstOrDefault(d => d.Clickable && Holds(d)) ?? EngineHost.Draws.LastOrDefault(Holds);
			if (hit != null) { EngineHost.Click(hit.Rect.center.x, hit.Rect.center.y); return true; }
			return EngineHost.ClickUI(text);
		}

		// Sets a static field or property path of a game class (Class.member.member...), as a scene not in this code would.
		static void Set(string path, string value)
		{
			string[] p = path.Split('.');
			Type t = typeof(GlobalData).Assembly.GetType(p[0]) ?? throw new ArgumentException("no class " + p[0]);
			object o = null;
			for (int i = 1; i < p.Length; i++)
			{
				BindingFlags b = BindingFlags.Public | BindingFlags.NonPublic | (o == null ? BindingFlags.Static : BindingFlags.Instance);
				FieldInfo f = t.GetField(p[i], b);
				PropertyInfo pr = f == null ? t.GetProperty(p[i], b) ?? throw new ArgumentException("no member " + p[i] + " in " + t.Name) : null;
				t = f?.FieldType ?? pr.PropertyType;
				if (i < p.Length - 1) { o = f != null ? f.GetValue(o) : pr.GetValue(o); if (o == null) throw new ArgumentException(p[i] + " is null"); continue; }
				object v = t.IsEnum ? Enum.Parse(t, value) : Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
				if (f != null) f.SetValue(o, v); else pr.SetValue(o, v);
			}
		}

		static void Sql(string query, Action<string> output)
		{
			try
			{
				SqliteDatabase.initializeDB("main");
				using var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = Path.Combine(Application.persistentDataPath, "main.bytes"), Pooling = false }.ToString());
				c.Open();
				using var cmd = new SqliteCommand(query, c);
				using SqliteDataReader r = cmd.ExecuteReader();
				if (r.FieldCount > 0) output(string.Join(" | ", Enumerable.Range(0, r.FieldCount).Select(r.GetName)));
				while (r.Read()) output(string.Join(" | ", Enumerable.Range(0, r.FieldCount).Select(i => r.IsDBNull(i) ? "NULL" : Convert.ToString(r.GetValue(i), CultureInfo.InvariantCulture))));
				if (r.FieldCount == 0) output(r.RecordsAffected + " rows changed");
			}
			catch (Exception e) { output("sql error: " + e.Message); }
		}
	}
}
