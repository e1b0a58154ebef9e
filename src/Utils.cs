// Utilidades de formato (numeros, fechas de los eventos en segundos Unix, cuentas atras) y lectura de JSON.
using System;
using System.Globalization;
using Newtonsoft.Json;

public static class Utils
{
	public static T GetFromJson<T>(string json)
	{
		return JsonConvert.DeserializeObject<T>(json);
	}

	public static string formatNumber(long n)
	{
		return DefaultGUI.formatNumber(n.ToString(CultureInfo.InvariantCulture));
	}

	public static DateTime formatTime(long segundos)
	{
		return DateTimeOffset.FromUnixTimeSeconds(segundos).LocalDateTime;
	}

	public static DateTime getNow()
	{
		return DateTime.Now;
	}

	public static string formatLongTime(int segundos)
	{
		return formatTime(segundos).ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture);
	}

	public static TimeSpan getTiempoRestante(int fin)
	{
		TimeSpan t = formatTime(fin) - getNow();
		return t < TimeSpan.Zero ? TimeSpan.Zero : t;
	}

	// "2d 03:04:05", o "03:04:05" si queda menos de un dia.
	public static string formatTimeCounter(TimeSpan t)
	{
		return (t.Days > 0 ? t.Days + "d " : string.Empty) + t.ToString(@"hh\:mm\:ss", CultureInfo.InvariantCulture);
	}
}

// Respuesta de set.php: dos enteros; var2 es la puntuacion para el ranking.
public class TwoIntClass
{
	public long var1;
	public long var2;
}
