/*
 * Dialog of eight buttons for choosing the web view offer orientation. Start labels ButtonList
 * entries 0 to 6 with orientation strings and entry 7 as cancel, so the serialized array needs at
 * least eight elements. SetButtonActionList then binds caller-supplied callbacks to the buttons by
 * position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace PelleNo
{
	public class SelectwebViewOfferDiaLogManager : MonoBehaviour {

		[SerializeField]
		private GameObject[] ButtonList;
		[SerializeField]
		private Text headerText;

		// Use this for initialization
		void Start () {

			headerText.text = GameStrings.Instance.GetGameStrings("ACOUNT_DIALOG_WEBVIEW_OFFER_ORIENTATION_EDIT_HEADER");
			
			SetButtonStrings(ButtonList[0], GameStrings.Instance.GetGameStrings("ACOUNT_DIALOG_PORTRAIT"));
			SetButtonStrings(ButtonList[1], GameStrings.Instance.GetGameStrings("ACOUNT_DIALOG_LANDSCAPE"));
			SetButtonStrings(ButtonList[2], GameStrings.Instance.GetGameStrings("ACOUNT_DIALOG_REVERSEPORTRAIT"));
			SetButtonStrings(ButtonList[3], GameStrings.Instance.GetGameStrings("ACOUNT_DIALOG_REVERSELANDSCAPE"));
			SetButtonStrings(ButtonList[4], GameStrings.Instance.GetGameStrings("ACOUNT_DIALOG_SENSORPORTRAIT"));
			SetButtonStrings(ButtonList[5], GameStrings.Instance.GetGameStrings("ACOUNT_DIALOG_SENSORLANDSCAPE"));
			SetButtonStrings(ButtonList[6], GameStrings.Instance.GetGameStrings("ACOUNT_DIALOG_SENSOR"));
			SetButtonStrings(ButtonList[7], GameStrings.Instance.GetGameStrings("ACOUNT_DIALOG_CANCEL"));
		}
		
		
		private void SetButtonStrings(GameObject go, string str)
		{
			
			Text text = go.transform.FindChild("Text").gameObject.GetComponent<Text>();
			text.text = str;
		}
		
		
		public void SetButtonActionList(List<Action> list){

			// Action i goes to ButtonList[i], so the list must follow the label order above with
			// cancel last; a list longer than ButtonList throws IndexOutOfRangeException, and a
			// shorter one leaves the trailing buttons without a callback.
			int i = 0;

			foreach ( Action action in list ) {
				ButtonList[i++].GetComponent<Button> ().onClick.AddListener (() =>
				{
					action();
				});
			}
		}
	}
}
