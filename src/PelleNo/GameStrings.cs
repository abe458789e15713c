/*
 * Loads a comma-separated key and text table for the device language from Resources and serves
 * lookups from it; Instance creates a host object on first use, whose Awake fills the table before
 * the getter returns.
 */
using System.Collections.Generic;
using System.IO;

using UnityEngine;

namespace PelleNo {
  public class GameStrings : MonoBehaviour {

    private static GameStrings instance;

    private Dictionary<string, string> csvDic = new Dictionary<string, string>();

    public static GameStrings Instance {
      get {
        if (instance == null) {
          GameObject obj = new GameObject ("GameStrings");
          instance = obj.AddComponent<GameStrings> ();
        }
        return instance;
      }

    }

    public string GetGameStrings(string key) {
      if(!csvDic.ContainsKey(key)) { return string.Empty; }
      return csvDic [key];
    }

    void Awake() {     
      if (instance == null) {
        instance = this;
        DontDestroyOnLoad (gameObject);
      } else {
        Destroy (gameObject);
      }

      // On a device whose system language is English, this loads Text/English/localize.
      TextAsset file = Resources.Load("Text/" + Application.systemLanguage.ToString() + "/localize") as TextAsset;
      // A language with no folder of its own gets the Japanese table.
      if (file == null) { file = Resources.Load("Text/Japanese/localize") as TextAsset; }
      StringReader text = new StringReader(file.text);

      while (text.Peek() > -1) {
        string line = text.ReadLine ();
        // Only the first two fields are used, so "KEY,Foo,Bar" maps KEY to Foo; a repeated key
        // makes Dictionary.Add throw.
        string[] split = line.Split(',');

        csvDic.Add(split[0], split[1]); 
      }
    }

  }
}
