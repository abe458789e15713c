/*
 * Builds the account selection screen with one button per stored app key record, a debug-mode
 * toggle, an add-account button and a back button. Records come from AppDataList.LoadAppData, and
 * when nothing is stored they come from the referenced AppDataList's inspector list. Each record's
 * button puts that record into AppDataList.editAppData and opens the dialog through
 * SelectAcountDialogManager. The add button sets saveType to INSERT before loading the addacount
 * scene. Start also resets editAppData, so no earlier selection carries over.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

namespace PelleNo
{
	public class KeySetButtonListManager : MonoBehaviour {
			
		[SerializeField]
		private GameObject button;
		[SerializeField]
		private GameObject backButton;
		[SerializeField]
		private GameObject dialogBack;
		[SerializeField]
		private GameObject createAcountButton;
		
		[SerializeField]
		private AppDataList appDataList;

		void Start () {
			CreateButtonList ();
			CreateAddAcountButton ();
			AppDataList.ClearEditAppData ();
		}
			
		void CreateAddAcountButton () {
			Button _createButton = createAcountButton.GetComponent<Button> ();
			#pragma warning disable
			// INSERT is set before the scene change so that the next SaveAppData appends the new
			// record.
			_createButton.onClick.AddListener ((new UnityEngine.Events.UnityAction (()=>{
				AppDataList.saveType = AppDataList.SaveType.INSERT;
				Application.LoadLevel ("addacount");
			})));
			#pragma warning restore
			Text _buttonText = createAcountButton.transform.FindChild ("Text").gameObject.GetComponent<Text> ();
			_buttonText.text = GameStrings.Instance.GetGameStrings("CREATE_ACOUNT_BUTTON");


			Button _backButton = backButton.GetComponent<Button> ();
			#pragma warning disable
			_backButton.onClick.AddListener (new UnityEngine.Events.UnityAction(()=>{
				#pragma warning restore
				Application.LoadLevel ("sample");
			}));
			
			_buttonText = backButton.transform.FindChild ("Text").gameObject.GetComponent<Text> ();
			_buttonText.text = GameStrings.Instance.GetGameStrings ("BACK_BUTTON");
		}
			
		void ButtonSettingButtonList(AppDataList.AppData app, Button _button)
		{
			// The dialog works from the shared editAppData, so it is set before the dialog is
			// shown; the dialog also receives the pressed Button.
			AppDataList.editAppData = app;
			dialogBack.SetActive(true);
			dialogBack.GetComponent<SelectAcountDialogManager>().SetTargetButton(_button);
			AppDataList.saveType = AppDataList.SaveType.INSERT;
		}
			
		void CreateButtonList ()
		{
			
			List<AppDataList.AppData> list = AppDataList.LoadAppData ();
			
			if (list != null && list.Count > 0) {
				foreach (var pair in list) {
					// Each closure captures this record and its own button object.
					var myPair = pair;
					
						GameObject objectLoop = CreateButtonObject ();
						#pragma warning disable
						// The label shows name, consumer key, secret key, action id and debug
						// flag, one per line; a false DebugMode prints False.
						SetButtonOnClick (myPair.AppName + "\n" + myPair.ConsumerKey + "\n" + myPair.SecretKey + "\n" + myPair.ActionId + "\n" + myPair.DebugMode, () => {
							ButtonSettingButtonList (myPair, objectLoop.GetComponent<Button> ());
						}, objectLoop);
						#pragma warning restore
				}
			} else {
				// Used when nothing is stored or the file held no list, so the inspector defaults
				// appear instead.
				foreach (var pair in appDataList.AppKeyList) {
					var myPair = pair;
					
						GameObject objectLoop = CreateButtonObject ();
						#pragma warning disable
						SetButtonOnClick (myPair.AppName + "\n" + myPair.ConsumerKey + "\n" + myPair.SecretKey + "\n" + myPair.ActionId + "\n" + myPair.DebugMode, () => {
							ButtonSettingButtonList (myPair, objectLoop.GetComponent<Button> ());
						}, objectLoop);
						#pragma warning restore
				}
			}
			
			
			// Added after all record buttons; it flips VelnelinHandler.VelnelinDebug and reloads
			// the sample scene.
			SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_DEBUG_MODE"), () => {
				VelnelinHandler.VelnelinDebug = !VelnelinHandler.VelnelinDebug;
				Application.LoadLevel ("sample");
			}, CreateButtonObject ());
		}
			
		GameObject CreateButtonObject()
		{
			GameObject go = GameObject.Instantiate (button);
			// Passing false keeps the prefab's local layout under this container instead of its
			// world position.
			go.transform.SetParent (this.transform, false);
			return go;
		}
			
		void SetButtonOnClick(string str,Action action, GameObject go)
		{
			Button _button = go.GetComponent<Button> ();
			#pragma warning disable
			_button.onClick.AddListener (new UnityEngine.Events.UnityAction (()=>{
				#pragma warning restore
				action ();
			}));
			// The prefab must have a child named Text that carries a Text component.
			Text _buttonText = go.transform.FindChild ("Text").gameObject.GetComponent<Text> ();
			_buttonText.text = str;
		}
			
	}
}
