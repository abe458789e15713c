/*
 * Dialog offering HTTP, HTTPS or cancel, with the header and button labels taken from GameStrings
 * in Start. The dialog holds no choice state; SetButtonAction binds each button to a callback
 * supplied by the caller.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace PelleNo
{
	public class SelectHttpsDiaLogManager : MonoBehaviour {

		[SerializeField]
		private GameObject httpButton;
		[SerializeField]
		private GameObject httpsButton;
		[SerializeField]
		private GameObject cancelButton;

		[SerializeField]
		private Text headerText;

		// Use this for initialization
		void Start () {

			headerText.text = GameStrings.Instance.GetGameStrings("ACOUNT_DIALOG_HTTP_EDIT_HEADER");
		
			SetButtonStrings(httpButton, GameStrings.Instance.GetGameStrings("ACOUNT_DIALOG_HTTP"));
			SetButtonStrings(httpsButton, GameStrings.Instance.GetGameStrings("ACOUNT_DIALOG_HTTPS"));
			SetButtonStrings(cancelButton, GameStrings.Instance.GetGameStrings("ACOUNT_DIALOG_CANCEL"));
		}


		private void SetButtonStrings(GameObject go, string str)
		{

			Text text = go.transform.FindChild("Text").gameObject.GetComponent<Text>();
			text.text = str;
		}


		/// <summary>
		/// Each call adds listeners rather than replacing them, so calling it twice makes one click
		/// run both sets of callbacks; a null action throws only when its button is clicked.
		/// </summary>
		public void SetButtonAction(Action httpAction, Action httpsAction, Action cancelAction ){

			httpButton.GetComponent<Button> ().onClick.AddListener (() =>
				{
					httpAction();
				});
			httpsButton.GetComponent<Button> ().onClick.AddListener (() =>
				{
					httpsAction();
				});
			cancelButton.GetComponent<Button> ().onClick.AddListener (() =>
				{
					cancelAction();
				});
		}
	}
}
