/*
 * Parses a URL-style message from a web view into scheme, path and query arguments, all within the
 * constructor.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Present the received message from web.
/// </summary>
public struct UniWebViewMessage
{
	/// <summary>
	/// The raw message received from native plugin.
	/// </summary>
	/// <value>The full message comes from web.</value>
	public string rawMessage { get; private set; }

	/// <summary>
	/// The scheme of the request URL.
	/// </summary>
	/// <value>The scheme part in the request URL.</value>
	public string scheme { get; private set; }

	/// <summary>
	/// The path of the request URL.
	/// </summary>
	/// <value>The path part in request URL, used to specified a send message action.</value>
	public string path { get; private set; }

	/// <summary>
	/// The arguments parsed from request URL.
	/// </summary>
	/// <value>The arguments binded with the message.</value>
	public Dictionary<string, string> args { get; private set; }
	
	/// <summary>
	/// Initializes a new instance of the <see cref="UniWebViewMessage"/> struct with passed value by native plugin.
	/// </summary>
	/// <param name="rawMessage">Raw message.</param>
	public UniWebViewMessage(string rawMessage) : this()
	{
		this.rawMessage = rawMessage;
		
		var comp = rawMessage.Split(new string[] {"://"}, System.StringSplitOptions.None);
		if(comp.Length >= 2) 
		{
			scheme = comp[0];
			
			string fullPath = string.Empty;
			for(int i=1; i<comp.Length ; i++) {
				fullPath += (i > 1 ? "://" : "") + comp[i];
			}
			
			var pathComp = fullPath.Split('?');
			
			path = pathComp[0];
			args = new Dictionary<string, string>();
			
			if(pathComp.Length > 1) 
			{
				var pairs = pathComp[1].Split('&');
				foreach(var pair in pairs) 
				{
					// Only the text between the first and second "=" is kept, so "a=b=c" stores
					// "b". A repeated key keeps its last value.
					var kv = pair.Split('=');
					if(kv.Length > 1) 
					{
						args[kv[0]] = WWW.UnEscapeURL(kv[1]);
					}
				}
			}
		}
		else
		{
			// Without "://" only rawMessage is set, and scheme, path and args stay null.
			Debug.LogError("Bad url scheme. Can not be parsed to UniWebViewMessage: " + rawMessage);
			return;
		}
	}
}
