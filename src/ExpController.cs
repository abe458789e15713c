/*
 * Runs two timers in Update. One asks HttpManager for presents at growing intervals. The other
 * polls a limited number of times for a Velnelin offer and shows the ruby-get object when one is
 * found. Resuming the app moves the present timer forward.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;
using PelleNo;

public class ExpController : MonoBehaviour {

	private float runningTime;	//runnning time
	
	private float runningMulti;

	private float velnelinCheckTime;
	private float velnelinCheckMulti;
	private bool velnelinCheckFlg;
	
	public void Awake () {
	}
		
	// initialize
	public void Start () {
		runningTime = 0;
		velnelinCheckTime = 0;
		velnelinCheckMulti = 1;
		//Runnning Time Init
		runningMulti = 1;
		//Velnelin Wall check
		velnelinCheckFlg = true;
	}
	
	//update
	public void Update () {
		runningTime += Time.deltaTime;
		// The interval grows by a minute each time, so requests go out at 60, 180 and 360 seconds
		// of running.
		if (runningTime >= (runningMulti*1.0f * 60)) {
			runningTime = 0;
			runningMulti += 1;
			Singleton<HttpManager> .Instance.GetPresent ();

		}

		if (velnelinCheckFlg == true) {
			velnelinCheckTime += Time.deltaTime;
			}
			// Checks fall at 15, 45, 90 and 150 seconds; after the fourth the multiplier is 5, so
			// checking stops.
			if((velnelinCheckTime >= (velnelinCheckMulti*1.0f *15)) && velnelinCheckFlg == true) {
				velnelinCheckTime = 0;
				velnelinCheckMulti += 1;
				if(Singleton<VelnelinPassController>.Instance.Reconnect == true && Velnelin.Instance.GetOfferFlag ())
				{
					velnelinCheckFlg =false;
					Singleton<SceneManager>.Instance.VelnelinRubyGetObj.SetActive(true);

				}
				else if(velnelinCheckMulti > 4)
				{
					velnelinCheckFlg =false;
				}
			}

		
	
	}


	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus)
		{
			Debug.Log("[pause exp] applicationWillResignActive or onPause");
			
		}
		else
		{
			Debug.Log("[pause exp] applicationDidBecomeActive or onResume");
			// 前回の復帰値から45秒(ドラクエ式施策)未満だったら保障値をいれる
			if (runningTime < 45) {
				runningTime = 45 + 10;
			}
		}
		
	}



	
}
