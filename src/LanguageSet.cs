/*
 * On Awake, sets the Localization language from the device language: Serbian for Serbo-Croatian,
 * and English for every other language.
 */
using UnityEngine;

public class LanguageSet : MonoBehaviour
{
    void Awake()
    {
        SetLanguage();
    }

    void SetLanguage()
    {
        SystemLanguage inputLanguage = Application.systemLanguage;
        switch (inputLanguage)
        {
            case SystemLanguage.SerboCroatian:
                Localization.instance.currentLanguage = "Serbian";
                break;

            default:
                Localization.instance.currentLanguage = "English";
                break;
        }
    }
}
