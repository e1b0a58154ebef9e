/*
 * Replaces a UI Text's content once at Start with a localised literal from LocaleManager. The
 * lookup uses the Text's current content, key and value, and the result is wrapped in prefix and
 * sufix before the chosen case format is applied.
 */
using UnityEngine;

public class LocaleTextReplacer : MonoBehaviour
{
	public TextFormat format;
	public string prefix;
	public string sufix;
	public string key;
	public string value;
	
	private bool parsed = false;

	public enum TextFormat{
		Normal , 
		UpperCase , 
		LowerCase , 
		Capitalize ,
		UpperCaseFirst
	};
	
	void Start ()
	{
		if(parsed == true)
			return;

		parsed = true;

		UnityEngine.UI.Text uiText = gameObject.GetComponent<UnityEngine.UI.Text>();
		
		if(uiText != null)
		{
			// A null key or value is passed to the lookup as an empty string.
			if(key == null)
				key = string.Empty;

			if(value == null)
				value = string.Empty;

			uiText.text = prefix + LocaleManager.getLiteral( uiText.text , key , value ) + sufix;

			switch(format)
			{
				case TextFormat.UpperCase:
					uiText.text = uiText.text.ToUpperInvariant();
					break;
				case TextFormat.LowerCase:
					uiText.text = uiText.text.ToLowerInvariant();
					break;
				case TextFormat.Capitalize:
					uiText.text = uiText.text.ToLowerInvariant();
					// The text is lowered first because ToTitleCase leaves all-caps words
					// unchanged; this case uses the current culture, while the others use the
					// invariant one.
					uiText.text = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(uiText.text);
					break;
				case TextFormat.UpperCaseFirst:
					// Empty text is skipped, because Substring(0,1) would throw on it.
					if(uiText.text.Length > 0)
					{
						uiText.text = uiText.text.ToLowerInvariant();
						string _upper = uiText.text.Substring(0,1).ToUpperInvariant();
						// For example, "hELLO world" becomes "Hello world".
						uiText.text = _upper + uiText.text.Substring(1);
					}
					break;
				default:
					//Normal
					break;
			}
		}
	}
	

}
