/*
 * Appends one text prefab clone per log message under this object and scrolls the parent
 * ScrollRect to its bottom end.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PelleNo {
  public class LogListManager : MonoBehaviour {

    [SerializeField]
    private GameObject TextObj;

    private ScrollRect scrollRect;

    void Start() {
      // The parent must carry a ScrollRect, and Start must run before SetLogText uses it.
      scrollRect = gameObject.transform.parent.GetComponent<ScrollRect>();
    }

    public void SetLogText(string str) {
      GameObject textObj = CreateLogText ();
      textObj.GetComponent<Text> ().text = str;
      scrollRect.verticalNormalizedPosition = 0;
      
    }

    private GameObject CreateLogText() {
      GameObject text = Instantiate (TextObj);
      text.transform.SetParent (this.transform, false);
      return text;
    }
  }
}
