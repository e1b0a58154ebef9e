using System;
using System.Net.Http;

// Synchronous HTTP GET; failures are thrown to the caller.
public static class HTTPRequest
{
	private static HttpClient cliente = new HttpClient() { Timeout = TimeSpan.FromSeconds(5) };

	public static string getResponse(string url)
	{
		return cliente.GetStringAsync(url).GetAwaiter().GetResult();
	}
}
