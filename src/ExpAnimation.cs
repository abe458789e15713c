/*
 * Each ExpUpdate plays the tap sound, spawns an exp popup under this object showing the scaled
 * gain, and destroys the popup after one second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ExpAnimation : Singleton<ExpAnimation> {

    GameObject GetExp;
	private int ExpNum;

   public void ExpUpdate(){

		GetExp = Resources.Load ("Prefabs/ExpGet") as GameObject;
		Singleton<UISEPlayer>.Instance.TapSEPlay ();
		GameObject go = Instantiate (GetExp);

		go.transform.SetParent (transform,false);

		// GetExp 40, correction 150 and ShopUpItem2Pram 120 give 40*150/100 = 60, then 60*1.2 =
		// 72; the cast drops any fraction.
		ExpNum =  (int)(Singleton<StatusEngine>.Instance.GetExp * Singleton<StatusEngine>.Instance.RerickCorExpNum/100*(Singleton<StatusEngine>.Instance.ShopUpItem2Pram / 100.0));
		go.transform.FindChild ("get_exp_num").GetComponent<Text> ().text = ExpNum.ToString ();
		
		StartCoroutine(DestroyObj (go));

    }



	IEnumerator DestroyObj(GameObject target)
	{
		
		yield return new WaitForSeconds(1.0f);

		Destroy (target);
		
	}

}
