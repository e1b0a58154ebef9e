// The player's scene table: static methods marked [Scene("name")] build what a scene holds; a game class name builds that component alone.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Host
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class SceneAttribute : Attribute
	{
		public string Name { get; }
		public SceneAttribute(string name) { Name = name; }
	}

	public static class Scenes
	{
		static Dictionary<string, MethodInfo> table;
		public static IEnumerable<string> Names => Table.Keys;
		static Dictionary<string, MethodInfo> Table => table ??= typeof(Scenes).Assembly.GetTypes()
			.SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.SelectMany(m => m.GetCustomAttributes<SceneAttribute>().Select(a => (a.Name, m)))
			.ToDictionary(x => x.Name, x => x.m);

		// The size of the art that the game shrinks its buttons from, where a 2x2 blank would shrink them away.
		static readonly (string path, int size)[] artSizes = { ("competitions/", 400), ("powercards/", 200), ("newGUI/boton_next", 80) };
		public static int? ArtSize(string path) => artSizes.Where(a => a.path.EndsWith("/") ? path.StartsWith(a.path) : path == a.path).Select(a => (int?)a.size).FirstOrDefault();

		// As Unity's serializer does, a screen's public GUI objects left null get a blank one.
		public static T Screen<T>(GameObject g) where T : Component
		{
			T c = g.AddComponent<T>();
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.GetValue(c) == null && f.FieldType.DeclaringType == typeof(DefaultGUI))
					f.SetValue(c, RuntimeHelpers.GetUninitializedObject(f.FieldType));
			return c;
		}

		// EngineHost.SceneBuilder: false when the name is neither a scene entry nor a game class.
		public static bool Build(string name)
		{
			if (Table.TryGetValue(name, out MethodInfo m)) { m.Invoke(null, null); return true; }
			Type t = typeof(DefaultGUI).Assembly.GetType(name);
			if (t == null || !typeof(MonoBehaviour).IsAssignableFrom(t) || t.IsAbstract) return false;
			new GameObject(name).AddComponent(t);
			return true;
		}
	}
}
