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
		string s = Keys.SerializePrefs();
		Assert.Contains("tools_goles|42|0", s);
		Assert.Contains("tools_nombre|Ana Sol|2", s);
		foreach (string k in new[] { "tools_goles", "tools_volumen", "tools_nombre" }) PlayerPrefs.DeleteKey(k);
		Keys.ParsePrefs(s + ";roto", false);
		Assert.Equal(42, PlayerPrefs.GetInt("tools_goles"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("tools_volumen"));
		Assert.Equal("Ana Sol", PlayerPrefs.GetString("tools_nombre"));
	}

	[Fact]
	public void UniWebViewMessageSplitsSchemePathAndUnescapedArgs()
	{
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
		// JToken.FromObject meets Vector.normalized again and again: the caller lets Json.NET skip that loop.
		Func<JsonSerializerSettings> prev = JsonConvert.DefaultSettings;
		JsonConvert.DefaultSettings = () => new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore };
		try {
			JsonSerializerSettings set = new JsonSerializerSettings { Converters = { new Vector2Converter(), new Vector3Converter() } };
			Assert.StartsWith("{\"Keys\":[\"x\",\"y\"],\"x\":1.5,\"y\":-2.0,", JsonConvert.SerializeObject(new Vector2(1.5f, -2), set));
			Assert.StartsWith("[{\"Keys\":[\"x\",\"y\",\"z\"],\"x\":0.0,\"y\":1.0,\"z\":0.0,", JsonConvert.SerializeObject(new[] { Vector3.up }, set));
		}
		finally {
			JsonConvert.DefaultSettings = prev;
		}
	}
}
