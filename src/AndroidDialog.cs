/*
 * Opens a confirmation dialog when the Android back key (seen as Escape) is pressed, and offers a
 * save-then-quit action.
 */
using UnityEngine;
using UnityEngine.UI;

// アンドロイドの戻るボタン用のダイアログ処理
public class AndroidDialog : MonoBehaviour {

	// Yes、Noなどの選択肢がついたダイアログの親
	public GameObject DialogWin;

	//デバッグ用起動時には実状しない
	void Update()
	{
		if (Application.platform == RuntimePlatform.Android) 
		{
			if (Input.GetKey(KeyCode.Escape)) //Androidの場合（キー判定がEscapeなんだそうです）
			{
				DialogWin.SetActive(true);
			}
		}
	}

	public void GameEnd() {
		PlayerPrefs.Save (); //Androidでアプリケーションを終了する時の処理
		Application.Quit (); //セーブして終了
	}
}
