// Stand-in for the Unity SQLite plug-in's wrapper (SqliteDatabase, DataTable, DataRow), over Microsoft.Data.Sqlite.
// Values come back as strings. Pending updates are the files <StreamingAssets>/<db>_update_<version>.sql
// above the database's PRAGMA user_version (main.sql sets it).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using UnityEngine;

public class DataRow
{
	Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

	public string this[string column] {
		get { string v; values.TryGetValue(column, out v); return v; }
		set { values[column] = value; }
	}
}

public class DataTable
{
	public List<DataRow> Rows = new List<DataRow>();

	public DataRow this[int i] { get { return Rows[i]; } }
}

public class SqliteDatabase
{
	SqliteConnection conn;
	string sqlBase;

	static SqliteConnection Connect(string path)
	{
		SqliteConnection c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
		c.Open();
		return c;
	}

	public void Open(string file)
	{
		sqlBase = Path.Combine(Application.streamingAssetsPath, Path.ChangeExtension(file, null));
		conn = Connect(Path.Combine(Application.persistentDataPath, file));
	}

	public void Close()
	{
		if (conn != null) conn.Dispose();
		conn = null;
	}

	// Values, when given, are bound to @p0, @p1, ...
	SqliteCommand Command(string sql, object[] values)
	{
		SqliteCommand c = new SqliteCommand(sql, conn);
		for (int i = 0; i < values.Length; i++) c.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
		return c;
	}

	public DataTable ExecuteQuery(string sql, params object[] values)
	{
		DataTable t = new DataTable();
		using (SqliteCommand c = Command(sql, values))
		using (SqliteDataReader r = c.ExecuteReader()) {
			while (r.Read()) {
				DataRow row = new DataRow();
				for (int i = r.FieldCount - 1; i >= 0; i--) // the first column of a name wins
					row[r.GetName(i)] = r.IsDBNull(i) ? null : Convert.ToString(r.GetValue(i), CultureInfo.InvariantCulture);
				t.Rows.Add(row);
			}
		}
		return t;
	}

	public int ExecuteNonQuery(string sql, params object[] values)
	{
		using (SqliteCommand c = Command(sql, values))
			return c.ExecuteNonQuery();
	}

	public static void initializeDB(string name)
	{
		string db = Path.Combine(Application.persistentDataPath, name + ".bytes");
		if (File.Exists(db)) return;
		Directory.CreateDirectory(Application.persistentDataPath);
		string tmp = db + ".tmp";
		File.Delete(tmp);
		using (SqliteConnection c = Connect(tmp))
		using (SqliteCommand cmd = new SqliteCommand("PRAGMA synchronous=OFF;\n" + File.ReadAllText(Path.Combine(Application.streamingAssetsPath, name + ".sql")), c))
			cmd.ExecuteNonQuery();
		File.Move(tmp, db);
	}

	public string[] checkUpdates()
	{
		long current;
		using (SqliteCommand c = Command("PRAGMA user_version;", new object[0]))
			current = (long)c.ExecuteScalar();
		string prefix = Path.GetFileName(sqlBase) + "_update_";
		string[] updates = Directory.GetFiles(Path.GetDirectoryName(sqlBase), prefix + "*.sql")
			.Select(f => new { f, v = long.Parse(Path.GetFileNameWithoutExtension(f).Substring(prefix.Length)) })
			.Where(u => u.v > current).OrderBy(u => u.v)
			.Select(u => File.ReadAllText(u.f) + "\nPRAGMA user_version=" + u.v + ";").ToArray();
		return updates.Length > 0 ? updates : null;
	}
}
