using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class PluginsTests
{
	// The database is built once from the .sql, values come back and go in as strings, pending updates are run once.
	[Fact]
	public void SqliteBuildsFromSqlAndRunsUpdatesOnce()
	{
		string dir = Path.Combine(Path.GetTempPath(), "plugins-db-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		string name = Path.Combine(dir, "t"); // absolute: beside neither persistentDataPath nor StreamingAssets
		File.WriteAllText(name + ".sql", "PRAGMA user_version=5;\nCREATE TABLE store_products(id INTEGER, price_dolars REAL, icon TEXT);\nINSERT INTO store_products VALUES(7, 1.99, 'a;b');");
		SqliteDatabase.initializeDB(name);
		File.WriteAllText(name + ".sql", "CREATE TABLE other(x);");
		SqliteDatabase.initializeDB(name); // already built: left as it is
		SqliteDatabase db = new SqliteDatabase();
		db.Open(name + ".bytes");
		Assert.Null(db.checkUpdates());
		DataRow row = db.ExecuteQuery("select * from store_products;").Rows[0];
		Assert.Equal(7, int.Parse(row["id"]));
		Assert.Equal("1.99", row["price_dolars"]);
		Assert.Equal("a;b", row["icon"]);
		row["price_dolars"] = "0";
		Assert.True(row["price_dolars"] == "0");

		File.WriteAllText(name + "_update_6.sql", "UPDATE store_products SET icon='c';");
		File.WriteAllText(name + "_update_4.sql", "UPDATE store_products SET icon='old';");
		string[] updates = db.checkUpdates();
		Assert.Single(updates);
		db.ExecuteNonQuery(updates[0]);
		Assert.Null(db.checkUpdates());
		Assert.Equal("c", db.ExecuteQuery("select icon from store_products where id=@p0;", 7)[0]["icon"]);
		db.Close();
		Directory.Delete(dir, true);
	}

	public class TweenReceiver : MonoBehaviour
	{
		public List<string> calls = new List<string>();
		public float last;
		void begin() { calls.Add("start"); }
		void step(float v) { last = v; }
		void done() { calls.Add("complete at " + last); }
	}

	// As the lottery pays its prize: the tween reaches "to" and then calls its "onComplete" (any case) once.
	[Fact]
	public void ITweenReachesToThenCallsComplete()
	{
		EngineHost.Reset();
		TweenReceiver r = new GameObject("tween").AddComponent<TweenReceiver>();
		iTween.ValueTo(r.gameObject, iTween.Hash("from", -0.2f, "to", 1f, "onstart", "begin", "onupdate", "step", "onComplete", "done", "time", 1, "delay", 0.5f, "easetype", "easeOutBounce"));
		for (int i = 0; i < 20; i++) EngineHost.Frame();
		Assert.Equal(new[] { "start" }, r.calls);
		for (int i = 0; i < 40; i++) EngineHost.Frame();
		Assert.Equal(new[] { "start", "complete at 1" }, r.calls);
		Assert.Null(r.GetComponent<iTween>());
	}

	// Billing answers {sku: price} read as Dictionary, restores as ArrayList; MiniJSON gives back what it was given.
	[Fact]
	public void JsonDecodesToTheTypesCallersCast()
	{
		bool ok = false;
		Dictionary<string, object> prices = (Dictionary<string, object>)fastJSON.JsonParser.JsonDecode("{\"a.b\":\"1,99 \u20ac\",\"n\":1}", ref ok);
		Assert.True(ok);
		Assert.Equal("1,99 \u20ac", prices["a.b"].ToString());
		Assert.Equal("1", prices["n"].ToString());
		Assert.Equal("x", ((ArrayList)fastJSON.JsonParser.JsonDecode("[\"x\"]"))[0].ToString());
		fastJSON.JsonParser.JsonDecode("{bad", ref ok);
		Assert.False(ok);

		Hashtable h = new Hashtable { { "s", "q\"uote" }, { "l", new ArrayList { 1, true, null } } };
		Hashtable back = (Hashtable)MiniJSON.jsonDecode(MiniJSON.jsonEncode(h));
		Assert.Equal("q\"uote", back["s"]);
		Assert.Equal(new ArrayList { 1.0, true, null }, (ArrayList)back["l"]);
	}
}
