/*
 * Lets the user fill in an app name, app id, secret key and action id plus a debug toggle, and
 * prefills them from AppDataList.editAppData when that entry has a non-empty ConsumerKey. Start
 * wires the back and add buttons and sets their labels from GameStrings. Update keeps the add
 * button interactable only while all four text fields hold text. Pressing add pushes the field
 * values into VelnelinHandler's static settings and passes them to AppDataList.SaveAppData; then,
 * as with back, the edit entry is cleared and the "acountlist" scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace PelleNo
{
/// <summary>
/// Form for adding or editing one configuration; saving also makes it the live VelnelinHandler setting.
/// </summary>
public class InputPanelManager : MonoBehaviour {

	[SerializeField]
	private GameObject backButton;
	[SerializeField]
	private GameObject addAcountButton;
	[SerializeField]
	private InputField appName;
	[SerializeField]
	private InputField appId;
	[SerializeField]
	private InputField secretKey;
	[SerializeField]
	private InputField actionId;
	[SerializeField]
	private Toggle toggle;

	Button addAcountButtonObject;
	
	void Start () {
		// SetButton assigns addAcountButtonObject, which Update reads every frame, so it has to
		// run before the first Update.
		SetButton();
		SetEditText();
	}


	void SetEditText()
	{
		// An entry that is null or has a null or empty ConsumerKey counts as a new account, so the
		// fields keep whatever the scene gave them.
		if (AppDataList.editAppData == null || AppDataList.editAppData.ConsumerKey == null || AppDataList.editAppData.ConsumerKey == string.Empty) {
			return;		
		}

		appId.text = AppDataList.editAppData.ConsumerKey;
		secretKey.text = AppDataList.editAppData.SecretKey;
		actionId.text = AppDataList.editAppData.ActionId;
		appName.text = AppDataList.editAppData.AppName;
		toggle.isOn = AppDataList.editAppData.DebugMode;

	
	}
	
	void Update(){
		// Rechecked every frame, so emptying any required field disables saving at once; the debug
		// toggle is never required.
		addAcountButtonObject.interactable = CheckInput ();
	}


	void SetButton(){

		Button button = backButton.GetComponent<Button> ();
		button.onClick.AddListener (() => {
			SceneChange();
		});

		Text text = backButton.transform.FindChild("Text").gameObject.GetComponent<Text>();
		text.text = GameStrings.Instance.GetGameStrings("BACK_BUTTON");

		Button addButton = addAcountButton.GetComponent<Button> ();
		// AddAcount must read the fields before SceneChange clears the edit entry and leaves the
		// scene.
		addButton.onClick.AddListener (() => {
			AddAcount();
			SceneChange();
		});
		
		addAcountButtonObject = addButton;

		
		text = addAcountButton.transform.FindChild("Text").gameObject.GetComponent<Text>();
		text.text = GameStrings.Instance.GetGameStrings("ADD_ACOUNT_BUTTON");
	}

	void AddAcount(){

		VelnelinHandler.consumer_key = appId.text;
		VelnelinHandler.secret_key = secretKey.text;
		VelnelinHandler.action_id = actionId.text;
		VelnelinHandler.app_name = appName.text;
		VelnelinHandler.VelnelinDebug = toggle.isOn;

		
		// The stored entry copies the values just pushed to VelnelinHandler, so both always match
		// after a save.
		var data = new AppDataList.AppData ();
		data.ConsumerKey = VelnelinHandler.consumer_key;
		data.SecretKey = VelnelinHandler.secret_key;
		data.ActionId = VelnelinHandler.action_id;
		data.AppName = VelnelinHandler.app_name;
		data.DebugMode = VelnelinHandler.VelnelinDebug;
		// SaveAppData receives a single-element list holding only this entry.
		List<AppDataList.AppData> newdata = new List<AppDataList.AppData>();
		newdata.Add(data);
		AppDataList.SaveAppData (newdata);
	}
	

	void SceneChange(){
		// Both back and save clear the edit entry before loading the account list scene.
		AppDataList.ClearEditAppData();
		Application.LoadLevel ("acountlist");
	}
	
	
	bool CheckInput()
	{
		// Only an exact empty string fails, so a field holding just spaces counts as filled.
		return appName.text != string.Empty && appId.text != string.Empty && secretKey.text != string.Empty && actionId.text != string.Empty; 
	
	}


	
}
}
