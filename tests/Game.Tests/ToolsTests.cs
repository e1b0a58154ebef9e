/*
 * Tests of helpers that need no scene: the Keys prefs round trip, UniWebViewMessage URL parsing
 * and the Newtonsoft converters for Unity vectors. Each test gets its own data folder from the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JsonDotNet.Extras.CustomConverters;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class ToolsTests
{
	public ToolsTests()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "tools-" + Guid.NewGuid().ToString("N")));
	}

	[Fact]
	public void KeysSerializedPrefsAreRestoredByParsePrefs()
	{
		Keys.SetInt("tools_goles", 42);
		Keys.SetFloat("tools_volumen", 0.5f);
		Keys.SetString("tools_nombre", "Ana Sol");
		Keys.SetString("tools_equipo", "Sants; Gracia|B 100%");
		// Entries take the form name|value|type, with 0 marking an int and 2 marking a string.
		string s = Keys.SerializePrefs();
		Assert.Contains("tools_goles|42|0", s);
		Assert.Contains("tools_nombre|Ana Sol|2", s);
		foreach (string k in new[] { "tools_goles", "tools_volumen", "tools_nombre", "tools_equipo" }) PlayerPrefs.DeleteKey(k);
		// The appended ";roto" is a malformed entry, and parsing must still restore the good ones.
		Keys.ParsePrefs(s + ";roto", false);
		Assert.Equal(42, PlayerPrefs.GetInt("tools_goles"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("tools_volumen"));
		Assert.Equal("Ana Sol", PlayerPrefs.GetString("tools_nombre"));
		// A value containing the ";" and "|" separators must come back unchanged.
		Assert.Equal("Sants; Gracia|B 100%", PlayerPrefs.GetString("tools_equipo"));
	}

	[Fact]
	public void UniWebViewMessageSplitsSchemePathAndUnescapedArgs()
	{
		// "%20" is unescaped to a space. "sin" has no "=", so it does not appear in args.
		UniWebViewMessage m = new UniWebViewMessage("game://open/store?item=coins%202000&n=3&sin");
		Assert.Equal("game", m.scheme);
		Assert.Equal("open/store", m.path);
		Assert.Equal(new Dictionary<string, string> { { "item", "coins 2000" }, { "n", "3" } }, m.args);
		UniWebViewMessage bad = new UniWebViewMessage("sin esquema");
		Assert.Null(bad.path);
		Assert.Null(bad.args);
	}

	[Fact]
	public void VectorConvertersListTheAxesFirst()
	{
		JsonSerializerSettings set = new JsonSerializerSettings { Converters = { new Vector2Converter(), new Vector3Converter() } };
		string v2 = JsonConvert.SerializeObject(new Vector2(1.5f, -2), set), v3 = JsonConvert.SerializeObject(new[] { Vector3.up }, set);
		// Each vector is written with a Keys array naming its axes before the axis values, and
		// deserializing reads that form back.
		Assert.Equal("{\"Keys\":[\"x\",\"y\"],\"x\":1.5,\"y\":-2.0}", v2);
		Assert.Equal("[{\"Keys\":[\"x\",\"y\",\"z\"],\"x\":0.0,\"y\":1.0,\"z\":0.0}]", v3);
		Assert.Equal(new Vector2(1.5f, -2), JsonConvert.DeserializeObject<Vector2>(v2, set));
		Assert.Equal(Vector3.up, JsonConvert.DeserializeObject<Vector3[]>(v3, set)[0]);
	}
}
