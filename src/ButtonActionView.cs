/*
 * Shows its own game object only while StatusEngine's StPoint is at least UpNum, checked on Awake
 * and on each UpdateButton call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonActionView : Singleton<ButtonActionView>
{
	
	[SerializeField]
	private int UpNum;
	
	// START
	void Awake () {
		UpdateButton();
	}
	
	//「味方かエサ」「取立」「店」のボタンを出現＆削除する
	public void UpdateButton(){
		if(Singleton<StatusEngine>.Instance.StPoint >= UpNum){
			this.gameObject.SetActive(true);
		}else{
			this.gameObject.SetActive(false);
		}
	}
}
