/*
 * Drives a help screen labelled out of 7 pages with Animator triggers. A Next or Prev tap fires
 * the current page's pageN_end trigger and stores the step in PagePlus. HelpNextView then applies
 * the step, updates the "N/7" label and fires pageN_go for the new page. Open and close swap the
 * help and menu canvases and return to page 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;

public class HeplEngine : Singleton<HeplEngine> {

	public int NowPageNum = 1;
	public Text HelpPageNumText;

	public GameObject HelpCanvas;
	public GameObject MenuCanvas;
	Animator animator;

	int PagePlus = 0;
	public string HelpMoveName;

	public void HelpNextTap(){

		Singleton<UISEPlayer>.Instance.TabSEPlay ();

		animator = HelpCanvas.GetComponent<Animator> ();

		HelpMoveName = string.Format ("page{0}_end", NowPageNum);
		PagePlus = 1;
		animator.SetTrigger (HelpMoveName);
	}

	public void HelpPrevTap(){

		Singleton<UISEPlayer>.Instance.TabSEPlay ();

		animator = HelpCanvas.GetComponent<Animator> ();
		
		HelpMoveName = string.Format ("page{0}_end", NowPageNum);
		PagePlus = -1;
		animator.SetTrigger (HelpMoveName);
	}

	/// <summary>
	/// Relies on an earlier tap, open or close for animator and on a Next or Prev tap for PagePlus.
	/// From page 3 after Next, it shows "4/7" and fires page4_go.
	/// </summary>
	public void HelpNextView(){

    	NowPageNum = NowPageNum + PagePlus;
		HelpPageNumText.text = string.Format("{0}/7", NowPageNum);

		HelpMoveName = string.Format ("page{0}_go", NowPageNum);
		animator.SetTrigger (HelpMoveName);
	}

	public void HelpClose(){
		HelpCanvas.SetActive (false);
		MenuCanvas.SetActive (true);

		animator = HelpCanvas.GetComponent<Animator> ();

		NowPageNum = 1;
		HelpPageNumText.text = string.Format("{0}/7", NowPageNum);		
		HelpMoveName = string.Format ("page_reset");
		animator.SetTrigger (HelpMoveName);
	}

	public void HelpOpen(){

		animator = HelpCanvas.GetComponent<Animator> ();
		
		HelpMoveName = string.Format ("page_reset");
		animator.SetTrigger (HelpMoveName);

		HelpCanvas.SetActive (true);
		MenuCanvas.SetActive (false);

		NowPageNum = 1;
		HelpPageNumText.text = string.Format("{0}/7", NowPageNum);	

	}

}
