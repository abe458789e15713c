/*
 * Runs the rewarded-video cooldown and the interstitial popup ads. Start ticks AdCountDown once a
 * second. It compares the seconds since StartAdTime with HttpManager's DefaultAdtimer, shows the
 * time left as mm:ss, and hides the movie button and shop icon until it runs out. AdRubyGet grants
 * the reward and restarts the clock. The two popup methods send ShowAd to the scene object
 * AdstirInterstitialPlugin, either by chance or on every hundredth call.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
//広告受け渡し
public class ADEngine : Singleton<ADEngine>
{
    //広告時間管理
    public GameObject MovieButton; //動画ボタン
    public GameObject ADMoviePopUp;
    public GameObject ShopPickUpIcon;
    public float rotationTime = 30;//次の宝箱などの広告が流れてくる時間
    public int DefaultAdtimer = 1800; //広告までの時間 初期値＝１８００秒（30分）が非表示になる時間
    public int AdTimer; //広告までの時間
    public Text AdTimeView; //広告が見れるまでの時間を表示
    public DateTime StartAdTime;　//開始時間
    public DateTime NowAdTime;    //終了時間
    public int TimeRagNum;    //時間
    public int Adminute; //分
    public int Adsecond; //秒
    public int PopUpCount;//ポップアップ広告までのカウント
    public int PopUpRate = 50;
    public int ADRubyNum;
    public Text ADMovieText;

    /// <summary>
    /// With a delay of 0 the first tick runs at once, then every second.
    /// </summary>
    void Start()
    {
        // 1秒ごとに AdCountDown() を実行
        InvokeRepeating("AdCountDown", 0, 1);
    }

    //ポップアップガチャ
    public void PopUpPerLot()
    {
        // Integer Range excludes the upper bound, so Count is 0 to 99 and a rate of 50 (read from
        // HttpManager) shows the ad on 50 of 100 draws.
        int Count = UnityEngine.Random.Range(0, 100);
        if (Count < Singleton<HttpManager>.Instance.PopUpRate) //PopUpRateの確率でポップアップ広告を出す
        {
            Debug.Log("ポップアップ広告（ランダム）");
            GameObject.Find("AdstirInterstitialPlugin").SendMessage("ShowAd");
        }
    }

    //カウントポップアップ
    public void PopUpCountLot()
    {
        PopUpCount++;
        Debug.Log(PopUpCount);
        // On every 100th call this shows the ad, sends UploadMember to HttpManager and resets the
        // count to zero.
        if (PopUpCount >= 100)
        {
            PopUpCount = 0;
            Debug.Log("ポップアップ広告（カウント）");
            GameObject.Find("AdstirInterstitialPlugin").SendMessage("ShowAd");
            GameObject.Find("HttpManager").SendMessage("UploadMember");
        }
    }

    private void AdCountDown()
    {
        // Once AdTimer is zero or below, nothing here recomputes it, so the button and icon stay
        // shown until AdRubyGet restarts the clock.
        if (AdTimer <= 0)
        {
            if (!MovieButton.gameObject.activeSelf)
            {
                MovieButton.gameObject.SetActive(true);
            }
            if (!ShopPickUpIcon.gameObject.activeSelf)
            {
                ShopPickUpIcon.gameObject.SetActive(true);
            }
        }
        else
        {
            if (MovieButton.gameObject.activeSelf)
            {
                MovieButton.gameObject.SetActive(false);
            }
            if (ShopPickUpIcon.gameObject.activeSelf)
            {
                ShopPickUpIcon.gameObject.SetActive(false);
            }
            NowAdTime = System.DateTime.Now;
            TimeSpan CheckTimer = NowAdTime - StartAdTime;
            TimeRagNum = (int)CheckTimer.TotalSeconds;//経過時間が計算される
            // Example: a DefaultAdtimer of 1800 with 75 seconds elapsed gives 1725, shown as
            // 28:45.
            AdTimer = Singleton<HttpManager>.Instance.DefaultAdtimer - TimeRagNum; //秒単位まで計算する
            Debug.Log("[ADTIMER] : " + AdTimer);
            Debug.Log("[ADTIMER H] : " + Singleton<HttpManager>.Instance.DefaultAdtimer);
            Adminute = AdTimer / 60;
            Adsecond = AdTimer - (Adminute * 60); ;//残り秒数をだす
            // On the tick where time runs out AdTimer can be negative. Integer division truncates
            // toward zero, so -3 gives 0 minutes and -3 seconds, which is clamped here to show
            // 00:00.
            if (Adminute < 0) { //0に処理を戻す
                Adminute = 0;
            }
            if (Adsecond < 0) { //0に処理を戻す
                Adsecond = 0;
            }
            AdTimeView.text = string.Format("{0}:{1}", Adminute.ToString("D2"), Adsecond.ToString("D2"));　//テキスト表示
        }
    }

    public void AdRubyGet()
    {
        // The reward is 20 to 49, since the upper bound is excluded.
        ADRubyNum = UnityEngine.Random.Range(20, 50);
        ADMovieText.text = "動画を視聴し\n" + ADRubyNum + "個のルビーを\n獲得しました。";
        // Both times are taken now, so the elapsed seconds truncate to 0 and AdTimer restarts at
        // the full DefaultAdtimer.
        StartAdTime = System.DateTime.Now;
        NowAdTime = System.DateTime.Now;
        TimeSpan CheckTimer = NowAdTime - StartAdTime;
        TimeRagNum = (int)CheckTimer.TotalSeconds;//経過時間が計算される
        AdTimer = Singleton<HttpManager>.Instance.DefaultAdtimer - TimeRagNum; //秒単位まで計算する
        Singleton<StatusEngine>.Instance.ShopItemBuy1();
        Singleton<SaveSystem>.Instance.ADTimerSave();//広告までのタイマーの管理
        MovieButton.gameObject.SetActive(false);
        ShopPickUpIcon.SetActive(false);
        ADMoviePopUp.SetActive(true);
    }
}
