/*
 * Scales its button with iTween: to 1.1 on press, back to 1.0 on release or exit. Exiting also
 * lowers input_count by one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonAnimation : Singleton<ButtonAnimation>
{
	public int input_count;
	
	/*ボタンアクション*/
	public void PointUP(){
		iTween.ScaleTo(this.gameObject, Vector3.one * 1.0f, 0.2f);
	}

	public void PointDown(){
		iTween.ScaleTo(this.gameObject, Vector3.one * 1.1f, 0.1f);
	}
	
	public void PointExit(){
		iTween.ScaleTo(this.gameObject, Vector3.one * 1.0f, 0.1f);
		input_count--;
	}
}
