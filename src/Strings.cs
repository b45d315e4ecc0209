/*
 * Holds the localized text for the selected language in an array indexed by StringName. The table
 * is read from an XML resource for that language. The language is stored in PlayerPrefs. Changing
 * it reloads the table and then raises OnLanguageChanged.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

[Serializable]
public class KeyString
{
	public StringName Key;
	public string     Value;

	/// <summary>
	/// XmlSerializer needs a parameterless constructor.
	/// </summary>
	public KeyString()
	{
	}
	
	public KeyString(StringName key, string value)
	{
		Key   = key;
		Value = value;
	}
}
[Serializable]
public class ListKeyString : List<KeyString>
{
	public ListKeyString()
	{
	}
	
	/// <summary>
	/// Places each value at the index of its key. If a key appears twice, an error is logged and
	/// the later value wins. Keys that are absent stay null.
	/// </summary>
	public string[] GetAsEnumArray()
	{
		int last = (int)StringName.Count;

		string[] dst = new string[last];

		int count = Count;
		for (int i = 0; i < count; i++)
		{
			KeyString item = this[i];
			if (dst[(int)item.Key] != null)
			{
				Debug.Log("error: " + item.Value);
			}

			dst[(int)this[i].Key] = this[i].Value;
		}

		return dst;
	}
}

public static class Strings
{
    public delegate void Action();
    public static Action OnLanguageChanged; 

	private static string PrefsKey = "LanguageType";

    private static LanguageType _Language;

    private static bool Initialized;

    private static string[] _Strings;

    /// <summary>
    /// If no key exists, this also writes the current language. As a result, only the first call
    /// ever returns false.
    /// </summary>
    public static bool HasLanguage()
    {
        bool hasKey = PlayerPrefs.HasKey(PrefsKey);

        if (!hasKey)
        {
            PlayerPrefs.SetInt(PrefsKey, (int)_Language);
            PlayerPrefs.Save();
        }

        return hasKey;
    }

    public static LanguageType Language 
	{
		get
		{
			return _Language;
		}
		
		set
		{
			// Setting the same language again skips the reload and the event.
			if (_Language != value)
			{
				_Language = value;

                PlayerPrefs.SetInt(PrefsKey, (int)_Language);
                PlayerPrefs.Save();

				Load();
				
				if (OnLanguageChanged != null)
				{
					OnLanguageChanged();
				}
			}
		}
	}
		
	public static void Init()
	{
		if (Initialized)
		{
			return;
		}
		
		Initialized = true;

        // If nothing is stored, the value 0 selects the first entry in languageFiles.
        _Language = (LanguageType)PlayerPrefs.GetInt(PrefsKey, 0);

        Load();

	}
	
    private static void Load()
	{
        // The order must match the LanguageType values, because the resource is chosen by
        // (int)_Language.
        string[] languageFiles = new string[] 
		{
            "Localization/English",
            "Localization/Russian",
            "Localization/German",
            "Localization/Spanish",
            "Localization/French",
            "Localization/Italian",
            "Localization/Dutch",
 		};
 
        TextAsset languageFile = Resources.Load(languageFiles[(int)_Language]) as TextAsset;
        byte[] fileContents = languageFile.bytes;
        ListKeyString dstStrings = null;
		try
		{
			dstStrings = XML.Parse<ListKeyString>(fileContents);
		}
		catch (Exception ex)
		{
			Debug.Log(_Language.ToString());
			Debug.Log(ex.ToString());
		}
		

		_Strings = dstStrings.GetAsEnumArray();

		int count = _Strings.Length;
		// Logs every StringName that has no text in this language.
		for (int i = 0; i < count; i++)
		{
			if (_Strings[i] == null)
			{
				Debug.Log("no string " + (StringName)i);				
			}
		}
	}
	
	public static string Get(StringName name)
	{
		// Returns null for any name that the loaded file did not define.
		return _Strings[(int) name];
	}
}
