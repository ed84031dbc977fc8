/*
 * Pressing triggerKey moves Localization to the next language in its languages array, wrapping
 * around at the end.
 */
using UnityEngine;

public class LocalizationToggle : MonoBehaviour 
{
	public KeyCode triggerKey = KeyCode.L;

	void Update()
	{
		if( Input.GetKeyDown( triggerKey ) )
		{
			ToggleLanguage();
		}
	}

	private void ToggleLanguage()
	{
		// If the current language is not in the array, the index stays 0, so the next press picks
		// index 1.
		int currentLanguageIndex = 0;
		for ( int i = 0; i < Localization.instance.languages.Length; i++ )
		{
			if ( Localization.instance.languages[i].name == Localization.instance.currentLanguage )
			{
				currentLanguageIndex = i;
				break;
			}
		}

		currentLanguageIndex += 1;
		// With 3 languages, index 2 plus 1 gives 3, and modulo brings it back to 0.
		currentLanguageIndex = currentLanguageIndex % Localization.instance.languages.Length;

		Localization.instance.currentLanguage = Localization.instance.languages[currentLanguageIndex].name;
	}
}
