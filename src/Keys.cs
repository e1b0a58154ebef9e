/*
 * Mirrors every PlayerPrefs read and write made through these static methods in an in-memory
 * dictionary of key name, type and last seen value, so the known settings can be listed later.
 * Each accessor calls Refresh. On first use Refresh loads the persisted key list, then updates or
 * adds the entry, and on Set or Delete rewrites that list under "Keys List". SerializePrefs packs
 * the tracked entries into one string, and ParsePrefs writes such a string back into PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Keys {
    private static bool keys_loaded = false;
    private static string delimiter = ";";
    private static string delimiter2 = "|";
    /// <summary>
    /// Keyed by setting name; each Key holds the type and the value as text from the most recent
    /// call.
    /// </summary>
    private static Dictionary<string, Key> keys = new Dictionary<string, Key>(); // Every key/value that we know of
    private enum Action {
        Set,
        Get,
        Delete,
        Event,
    }

	public static void SetInt(string key, int value) {
        // The tracked value is the text form, e.g. 42 becomes "42", and it is recorded before
        // PlayerPrefs is written.
        Refresh(key, Key.Type.Int, value.ToString(), Action.Set);
        PlayerPrefs.SetInt(key, value);
    }

    public static int GetInt(string key) {
        // Reading also registers the key, so an unknown name is tracked with the value PlayerPrefs
        // returned for it.
        int value = PlayerPrefs.GetInt(key);
        Refresh(key, Key.Type.Int, value.ToString(), Action.Get);
        return value;
    }

    public static int GetInt(string key, int default_value) {
        int value = PlayerPrefs.GetInt(key, default_value);
        Refresh(key, Key.Type.Int, value.ToString(), Action.Get);
        return value;
    }

	public static void SetFloat(string key, float value) {
        Refresh(key, Key.Type.Float, value.ToString(), Action.Set);
        PlayerPrefs.SetFloat(key, value);
    }

    public static float GetFloat(string key) {
        float value = PlayerPrefs.GetFloat(key);
        Refresh(key, Key.Type.Float, value.ToString(), Action.Get);
        return value;
    }

    public static float GetFloat(string key, float default_value) {
        float value = PlayerPrefs.GetFloat(key, default_value);
        Refresh(key, Key.Type.Float, value.ToString(), Action.Get);
        return value;
    }

	public static void SetString(string key, string value) {
        Refresh(key, Key.Type.String, value, Action.Set);
        PlayerPrefs.SetString(key, value);
    }

    public static string GetString(string key) {
		string value = PlayerPrefs.GetString(key);
        Refresh(key, Key.Type.String, value, Action.Get);
        return value;
    } 

    public static string GetString(string key, string default_value) {
		string value = PlayerPrefs.GetString(key, default_value);
        Refresh(key, Key.Type.String, value, Action.Get);
        return value;
    }

	/// <summary>
	/// Queries PlayerPrefs only and leaves the dictionary untouched.
	/// </summary>
	public static bool HasKey(string key) {
		return PlayerPrefs.HasKey(key);
	}

	public static void DeleteKey(string key) {
        // For a tracked key Refresh drops its entry and rewrites the stored list; an untracked key
        // is not added.
        Refresh(key, Key.Type.String, string.Empty, Action.Delete);
        PlayerPrefs.DeleteKey(key);
    }

    public static void DeleteAll() {
        // PlayerPrefs.DeleteAll also clears "Keys List", and keys_loaded stays true, so the empty
        // dictionary is not reloaded.
        keys = new Dictionary<string, Key>();
        PlayerPrefs.DeleteAll();
    }

    public static void Save() {
        PlayerPrefs.Save();
    }

    private static void StoreKeys() {
        string store = string.Empty;
        int count = 0;

        foreach(string key in keys.Keys) {
            Key k = keys[key];
            count++;

            store += k.key + delimiter;
            store += (int)k.type;

            // count lets the last pair skip the trailing delimiter, so two keys give e.g.
            // "score;0;name;2".
            if (count != keys.Count) {
                store += delimiter;
            }

        }

        // With no tracked keys the earlier list is removed, so it is not reloaded.
        if (store == string.Empty) {
            PlayerPrefs.DeleteKey("Keys List");
            return;
        }

        PlayerPrefs.SetString("Keys List", store);
    }


    /* Retrieve all keys from playerprefs that we know of */
    private static void LoadKeys() {
        // Set before the loop because the getters below go through Refresh, which would otherwise
        // call LoadKeys again.
        keys_loaded = true;

        if (PlayerPrefs.HasKey("Keys List")) {
            string store = PlayerPrefs.GetString("Keys List");

            string[] keys = store.Split(delimiter[0]); // Keys_List -> Key;Type;Key;Type

            // Pieces alternate name and type number, so "score;0;name;2" yields score as Int and
            // name as String.
            for (int i = 0; i < keys.Length; i += 2) { // This steps by 2
                Key key = new Key();
                key.key = keys[i];
                key.type = (Key.Type)(int.Parse(keys[i+1]));
				
				if (!Keys.keys.ContainsKey(key.key)) {
                	Keys.keys[key.key] = key;
				}

                // Reading each key through its typed getter fills in its current value via
                // Refresh.
                switch(key.type) {
                    case Key.Type.Int:    GetInt(key.key);    break;
                    case Key.Type.Float:  GetFloat(key.key);  break;
                    case Key.Type.String: GetString(key.key); break;
                }
            }
        }
    }


    /* Refresh any key when we get it and store these locally */
    private static void Refresh(string key, Key.Type type, string value, Action action) {
        if (!keys_loaded) {
            LoadKeys();
            keys_loaded = true;
        }

        bool found = false;
        // DelKey starts with a null key, so the removal below runs only when a Delete matched a
        // tracked entry.
        Key DelKey = new Key();

        foreach(string k in keys.Keys) {
            Key current = keys[k];
            if (current.key == key) {
                current.value = value; // We only refresh the value as the type won't change
                found = true;

                if (action == Action.Delete) {
                    DelKey = current;
                }

                break;
            }
        }

        // Removal happens after the loop because changing the dictionary while enumerating
        // keys.Keys would throw.
        if (DelKey.key != null) {
            keys.Remove(DelKey.key);
        }

        if (!found && action != Action.Delete) {
            Key newKey = new Key();
            newKey.key = key;
            newKey.type = type;
            newKey.value = value;

            if (!Keys.keys.ContainsKey(newKey.key)) {
                Keys.keys[newKey.key] = newKey;
            }
        }
	
        // Only Set and Delete rewrite the stored list; keys first met by a Get stay in memory
        // until a later Set or Delete.
        if (action == Action.Set || action == Action.Delete) {
            StoreKeys();
        }
    }
	
	private class Key {
		public enum Type { Int, Float, String };
		
		public string key;
		public string value;
		public Type type;
		
		public string serialize () {
            // Produces name|value|type, e.g. "score|42|0" for an Int; "%", ";" and "|" in the value
            // are escaped as %25, %3B and %7C.
            return key + "|" + value?.Replace("%", "%25").Replace(";", "%3B").Replace("|", "%7C") + "|" + (int)type;
        }
		
		public static Key deserialize (string data) {
            string[] keys = data.Split("|".ToCharArray());
            // Any text that does not split into exactly three parts, such as an empty piece,
            // yields null.
            if (keys.Length != 3) {
                return null;
            }
            return new Keys.Key() { key = keys[0], type = (Keys.Key.Type)(int.Parse(keys[2])), value = Uri.UnescapeDataString(keys[1]) };
        }
	}

// MARK: Cloud -------------------------------------------- Cloud

    public static void LoadCloudState() {

    }

    public static void SaveCloudState() {
    }


    public static string SerializePrefs() {
        string data = string.Empty;

        // serialize dictionary of keys
        foreach (string key in keys.Keys) {
            Key k = keys[key];
            // Entries are joined with ";", e.g. "score|42|0;name|Ann|2".
            if (data != string.Empty) {
                data += delimiter;
            }
            data += k.serialize();
        }

        return data;
    }

    public static void ParsePrefs(string serial, bool conflict) {
        // parse serialized dictionary of keys
        string[] data = serial.Split(delimiter.ToCharArray());
        // Each piece is one serialized Key; pieces that fail to deserialize are skipped.
        foreach (string s in data) {
            Key k = Key.deserialize(s);
            if (k == null) {
                continue;
            }
            // A key already tracked keeps its existing entry, while PlayerPrefs below always
            // receives the parsed value.
            if (!keys.ContainsKey(k.key)) {
                keys[k.key] = k;
            }

            switch (k.type) {
                case Key.Type.Int:
                    PlayerPrefs.SetInt(k.key, int.Parse(k.value));
                    break;

                case Key.Type.Float:
                    PlayerPrefs.SetFloat(k.key, float.Parse(k.value));
                    break;

                case Key.Type.String:
                    PlayerPrefs.SetString(k.key, k.value);
                    break;
            }
        }

        // Flushes all values written above to disk in one step.
        PlayerPrefs.Save();
    }
}
