// Stand-in for the fastJSON plug-in's JsonParser: objects decode to Dictionary<string,object>, arrays to ArrayList.
using System.Text.Json;

namespace fastJSON
{
	public static class JsonParser
	{
		public static object JsonDecode(string json, ref bool success)
		{
			try {
				using (JsonDocument d = JsonDocument.Parse(json)) {
					success = true;
					return MiniJSON.FromJson(d.RootElement, true);
				}
			} catch (JsonException) {
				success = false;
				return null;
			}
		}

		public static object JsonDecode(string json)
		{
			bool success = false;
			return JsonDecode(json, ref success);
		}
	}
}
