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

		UnityEngine.UI.Text _component = gameObject.GetComponent<UnityEngine.UI.Text>();
		
		if(_component != null)
		{
			// A null key or value is passed to the lookup as an empty string.
			if(key == null)
				key = string.Empty;

			if(value == null)
				value = string.Empty;

			_component.text = prefix + LocaleManager.getLiteral( _component.text , key , value ) + sufix;

			switch(format)
			{
				case TextFormat.UpperCase:
					_component.text = _component.text.ToUpperInvariant();
					break;
				case TextFormat.LowerCase:
					_component.text = _component.text.ToLowerInvariant();
					break;
				case TextFormat.Capitalize:
					_component.text = _component.text.ToLowerInvariant();
					// The text is lowered first because ToTitleCase leaves all-caps words
					// unchanged; this case uses the current culture, while the others use the
					// invariant one.
					_component.text = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(_component.text);
					break;
				case TextFormat.UpperCaseFirst:
					// Empty text is skipped, because Substring(0,1) would throw on it.
					if(_component.text.Length > 0)
					{
						_component.text = _component.text.ToLowerInvariant();
						string _upper = _component.text.Substring(0,1).ToUpperInvariant();
						// For example, "hELLO world" becomes "Hello world".
						_component.text = _upper + _component.text.Substring(1);
					}
					break;
				default:
					//Normal
					break;
			}
		}
	}
	

}
