// Stand-in for the MiniJSON plug-in class (jsonEncode/jsonDecode into Hashtable and ArrayList), over System.Text.Json.
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.Json;

public static class MiniJSON
{
	public static object jsonDecode(string json)
	{
		try {
			using (JsonDocument d = JsonDocument.Parse(json))
				return FromJson(d.RootElement, false);
		} catch (JsonException) {
			return null;
		}
	}

	// Objects become Hashtable (or, for fastJSON, Dictionary<string,object>), arrays ArrayList.
	internal static object FromJson(JsonElement e, bool fast)
	{
		switch (e.ValueKind) {
			case JsonValueKind.Object:
				IDictionary d = fast ? new System.Collections.Generic.Dictionary<string, object>() : new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) d[p.Name] = FromJson(p.Value, fast);
				return d;
			case JsonValueKind.Array:
				ArrayList a = new ArrayList();
				foreach (JsonElement x in e.EnumerateArray()) a.Add(FromJson(x, fast));
				return a;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number:
				long l;
				if (fast && e.TryGetInt64(out l)) return l;
				return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}

	public static string jsonEncode(object value)
	{
		StringBuilder sb = new StringBuilder();
		Encode(value, sb);
		return sb.ToString();
	}

	static void Encode(object v, StringBuilder sb)
	{
		if (v == null) sb.Append("null");
		else if (v is string || v is char) sb.Append(JsonSerializer.Serialize(v.ToString()));
		else if (v is bool) sb.Append((bool)v ? "true" : "false");
		else if (v is IDictionary) {
			sb.Append('{');
			bool first = true;
			foreach (DictionaryEntry en in (IDictionary)v) {
				if (!first) sb.Append(',');
				first = false;
				Encode(en.Key.ToString(), sb);
				sb.Append(':');
				Encode(en.Value, sb);
			}
			sb.Append('}');
		} else if (v is IEnumerable) {
			sb.Append('[');
			bool first = true;
			foreach (object x in (IEnumerable)v) {
				if (!first) sb.Append(',');
				first = false;
				Encode(x, sb);
			}
			sb.Append(']');
		} else if (v is IConvertible) sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture));
		else Encode(v.ToString(), sb);
	}
}
