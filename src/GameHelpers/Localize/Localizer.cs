using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Linq;

namespace GameHelpers.Localize
{
  /// <summary>
  /// Singleton mapping keys to strings from XML TextAssets in Resources, one file per language
  /// name.
  /// </summary>
  public sealed class Localizer
  {

    public class item
    {
      [XmlAttribute]
      public string key;

      [XmlAttribute]
      public string value;
    }
    // Localizer instance
    private static Localizer instance;
    // the logical Localization dictionary
    private Dictionary<string, string> dict = new Dictionary<string, string>();

    private Dictionary<string, string> defaultDict = new Dictionary<string, string>();

    // Private constructor (Singelton pattern)
    private Localizer()
    {
      string currLanguage = null;
      // All Chinese variants share the single file named Chinese.
      if (Application.systemLanguage == SystemLanguage.Chinese ||
         Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
      {
        currLanguage = SystemLanguage.Chinese.ToString();
      }
      else
        currLanguage = Application.systemLanguage.ToString();

      var textAsset = (TextAsset)Resources.Load(currLanguage, typeof(TextAsset));
      // English is always loaded separately to cover keys that are missing or empty in the current
      // language.
      var defaultTxtAsset = (TextAsset)Resources.Load("English", typeof(TextAsset));
      if (textAsset == null)
      {
        // If the device language has no file, English also serves as the primary dictionary.
        textAsset = (TextAsset)Resources.Load("English", typeof(TextAsset));
      }
      if (defaultTxtAsset != null)
      {
        var items = XElement.Parse(defaultTxtAsset.text);
        // ToDictionary throws on a duplicate key or an item without a key attribute.
        defaultDict = items.Descendants("item").ToDictionary(x => (string)x.Attribute("key"),
                         x => (string)x.Attribute("value"));
      }
      if (textAsset != null)
      {
        var items = XElement.Parse(textAsset.text);
        dict = items.Descendants("item").ToDictionary(x => (string)x.Attribute("key"),
                         x => (string)x.Attribute("value"));
      }
      else
        Debug.Log(dict);

    }

    // Public implementation of Singelton pattern
    public static Localizer Instance
    {
      get
      {
        // Created lazily on first access. Resources.Load must run on Unity's main thread.
        if (instance == null)
        {
          instance = new Localizer();
        }
        return instance;
      }
    }

    public string GetString(string key)
    {
      string result = null;
      // Empty values count as missing. Order is current language, then English, then the key
      // itself; a key absent from both comes back unchanged.
      if (dict.TryGetValue(key, out result) && !string.IsNullOrEmpty(result))
      {
        return result;
      }
      if (defaultDict.TryGetValue(key, out result) && !string.IsNullOrEmpty(result))
      {
        return result;
      }
      return key;
    }
  }
}
