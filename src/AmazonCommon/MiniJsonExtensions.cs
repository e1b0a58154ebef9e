/*
 * Extension methods that let a Hashtable or a string-keyed dictionary serialize itself with
 * MiniJSON.jsonEncode, and that decode a JSON string into an ArrayList or a Hashtable.
 */
using System.Collections.Generic;
using System.Collections;



namespace AmazonCommon
{
    public static class MiniJsonExtensions
    {
        public static string toJson(this Hashtable obj)
        {
            return MiniJSON.jsonEncode(obj);
        }

        public static string toJson(this Dictionary<string, string> obj)
        {
            return MiniJSON.jsonEncode(obj);
        }

        public static string toJson(this Dictionary<string, double> obj)
        {
            return MiniJSON.jsonEncode(obj);
        }

        public static ArrayList arrayListFromJson(this string json)
        {
            // The as cast returns null instead of throwing when the decoded value is not an
            // ArrayList, and the Hashtable variant below behaves the same way.
            return MiniJSON.jsonDecode(json) as ArrayList;
        }

        public static Hashtable hashtableFromJson(this string json)
        {
            return MiniJSON.jsonDecode(json) as Hashtable;
        }
    }
}
