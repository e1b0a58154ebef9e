using System;
using Newtonsoft.Json;
using UnityEngine;

// Service hub: the player's profile and boosts, the server connection, the current event and the saved states.
public static class God
{
	public static GameStates gameStates = new GameStates();

	public static Perfil Perfil = cargarPerfil();

	public static UserBoost userBoost = gameStates.LoadState<UserBoost>("userBoost") ?? new UserBoost();

	public static Evento evento = cargarEvento();

	public static ServerNotifications serverNotifications = new ServerNotifications();

	public static Web web = new Web();

	public static bool hasJustLogedIn = false;

	public static bool hasStartedGoogleSignInProcess = false;

	private static Connection _connection;

	// The connection runs its requests as coroutines on an object kept alive between scenes.
	public static Connection connection
	{
		get
		{
			if (_connection == null)
			{
				GameObject go = new GameObject("Connection");
				UnityEngine.Object.DontDestroyOnLoad(go);
				_connection = go.AddComponent<Connection>();
			}
			return _connection;
		}
	}

	public static void SaveLocalPerfil()
	{
		gameStates.SaveState("perfil", Perfil);
	}

	private static Perfil cargarPerfil()
	{
		Perfil p = gameStates.LoadState<Perfil>("perfil");
		if (p != null) return p;
		p = new Perfil();
		gameStates.SaveState("perfil", p);
		return p;
	}

	// At launch the current event is asked from the server; without an answer the last one saved stays.
	public static Evento cargarEvento()
	{
		Evento ev = gameStates.LoadState<Evento>("eventoActual");
		try
		{
			Evento nuevo = gameStates.LoadStateFromJson<Evento>(HTTPRequest.getResponse(Connection.americaUrl + "evento.php?acc=get&uid=" + Uri.EscapeDataString(Perfil.uid)));
			if (nuevo != null)
			{
				ev = nuevo;
				gameStates.SaveState("eventoActual", ev);
			}
		}
		catch (Exception e)
		{
			Debug.Log("evento: " + e.Message);
		}
		return ev;
	}
}

public class Perfil
{
	public string uid = Guid.NewGuid().ToString("N");

	public string Name = string.Empty;

	public string GoogleID = string.Empty;
}

// Saved game states: JSON values kept in PlayerPrefs under "state_<key>".
public class GameStates
{
	public virtual void SaveState(string key, object value)
	{
		PlayerPrefs.SetString("state_" + key, JsonConvert.SerializeObject(value));
		PlayerPrefs.Save();
	}

	public virtual T LoadState<T>(string key)
	{
		if (!PlayerPrefs.HasKey("state_" + key)) return default(T);
		return LoadStateFromJson<T>(PlayerPrefs.GetString("state_" + key));
	}

	public virtual T LoadStateFromJson<T>(string json)
	{
		return JsonConvert.DeserializeObject<T>(json);
	}
}

// Skill boosts bought with golden balls: each level adds a tenth, up to 1 (stat += (100 - stat) * boost).
public class UserBoost
{
	public float Speed, Shoot, Technique, Defense, Strength;

	private float subir(float v)
	{
		return Mathf.Min(1f, Mathf.Round(v * 10f + 1f) / 10f);
	}

	public virtual void upgradeSpeed() { Speed = subir(Speed); guardar(); }

	public virtual void upgradeShoot() { Shoot = subir(Shoot); guardar(); }

	public virtual void upgradeTechnique() { Technique = subir(Technique); guardar(); }

	public virtual void upgradeDefense() { Defense = subir(Defense); guardar(); }

	public virtual void upgradeStrength() { Strength = subir(Strength); guardar(); }

	private void guardar()
	{
		God.gameStates.SaveState("userBoost", this);
	}
}

// Push-notification tags and purchase tracking: recorded to the log.
public class ServerNotifications
{
	public virtual void sendTag(string key, string value)
	{
		Debug.Log("notifications tag " + key + "=" + value);
	}

	public virtual void trackOnPurchase(float euros)
	{
		Debug.Log("notifications purchase " + euros);
	}
}

public class Web
{
	public virtual void loadSupport()
	{
		Application.OpenURL(Connection.americaUrl + "support.php");
	}
}
