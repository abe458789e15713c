/*
 * Dialog for the account held in AppDataList.editAppData, which must be set before the dialog
 * starts or is re-enabled, because both read its AppName. Choose copies the entry into
 * VelnelinHandler and loads "sample". Edit marks the save type as UPDATE and loads "addacount".
 * Delete removes the entry through AppDataList, disables the button passed to SetTargetButton and
 * hides the dialog. Cancel clears the entry and hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PelleNo
{
	public class SelectAcountDialogManager : MonoBehaviour
	{

		[SerializeField]
		private GameObject acceptButton;
		[SerializeField]
		private GameObject cancelButtonButton;
		[SerializeField]
		private GameObject deleteButton;
		[SerializeField]
		private GameObject editButton;
		[SerializeField]
		private Text headerText;

		private Button targetButton;

	
		void Start ()
		{
			headerText.text = AppDataList.editAppData.AppName;

			System.Action LoadSampleSceneAction = () => 
			{
				VelnelinHandler.consumer_key = AppDataList.editAppData.ConsumerKey;
				VelnelinHandler.secret_key = AppDataList.editAppData.SecretKey;
				VelnelinHandler.action_id = AppDataList.editAppData.ActionId;
				VelnelinHandler.app_name = AppDataList.editAppData.AppName;
				VelnelinHandler.VelnelinDebug = AppDataList.editAppData.DebugMode;
				Application.LoadLevel ("sample");
			};
			
			
			SetButtonOnClick(acceptButton, GameStrings.Instance.GetGameStrings("ACOUNT_DIALOG_CHOICE"), LoadSampleSceneAction);

			System.Action OpenEditViewAction = () => 
			{		
				AppDataList.saveType = AppDataList.SaveType.UPDATE;
				Application.LoadLevel ("addacount");
			};

			SetButtonOnClick(editButton, GameStrings.Instance.GetGameStrings("ACOUNT_DIALOG_EDIT"), OpenEditViewAction);

			System.Action DeleteAccountAndCloseDialogAction = () => 
			{
				AppDataList.ListDeleteFromEditAppData();
				// SetTargetButton must have been called before delete is pressed, otherwise
				// targetButton is null here.
				targetButton.enabled = false;
				gameObject.SetActive(false);
			};

			SetButtonOnClick(deleteButton, GameStrings.Instance.GetGameStrings("ACOUNT_DIALOG_DELETE"), DeleteAccountAndCloseDialogAction);


			System.Action CloseDialogAction = () => 
			{
				AppDataList.ClearEditAppData();
				gameObject.SetActive(false);
			};

			SetButtonOnClick(cancelButtonButton, GameStrings.Instance.GetGameStrings("ACOUNT_DIALOG_CANCEL"), CloseDialogAction);


		}

		void OnEnable()
		{
			// Start runs only once, so this refreshes the header when the same dialog is shown
			// again for another account.
			headerText.text = AppDataList.editAppData.AppName;
		}

		private void SetButtonOnClick(GameObject go, string str, System.Action action)
		{
			Button button = go.GetComponent<Button> ();
			// Listeners are added, not replaced, so calling this twice for one button would run
			// its action twice per click.
			button.onClick.AddListener (() => {
				action();
			});

			Text text = go.transform.FindChild("Text").gameObject.GetComponent<Text>();
			text.text = str;
		}

		public void SetTargetButton(Button _button)
		{
			targetButton = _button;
		}
	}
}
