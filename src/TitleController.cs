/*
 * Drives the title screen. Start shows the bundle version; Update waits for HttpManager's version
 * check, then connects once and requests a banner once. TitleMove closes that banner and hides
 * VelnelinRubyGetObj when the server or the offer is unavailable.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleController : MonoBehaviour
{
    bool mBanner = false; // 遷移バナー表示フラグ
    bool mConnect = false; // 接続フラグ
    float timeElapsed = 0; // 通信約10秒

	public void Start()
	{
        var version = PluginManager.GetBundleVersion();
        Singleton<SceneManager>.Instance.VersionTxt.GetComponent<Text>().text = version;
	}

    public void Update()
    {
        timeElapsed += Time.deltaTime; // 通信時間
        // Loading is hidden only on a 10-second tick, so a check that finishes at 3 seconds leaves
        // LoadingObj visible until the 10-second mark.
        if (timeElapsed >= 10)
        {
            timeElapsed = 0; // タイマーリセット
            if (Singleton<HttpManager>.Instance.checkVersion)
            {
                Singleton<SceneManager>.Instance.LoadingObj.SetActive(false); //　ロード停止
            }
        }
        if (Singleton<HttpManager>.Instance.checkVersion && !mConnect)
        { // 通信完了後１回
            // mConnect keeps Connection from being called again on later frames.
            mConnect = true;
            Singleton<VelnelinPassController>.Instance.Connection(); // サーバ接続
        }

        if (Singleton<VelnelinPassController>.Instance.Reconnect && !mBanner)
        { // サーバ通信完了後１回
            mBanner = true;            

            // バナー背景用
            Singleton<VelnelinPassController>.Instance.StartRequestShowBanner();            
        }

    }

    public void TitleMove()
    { //　ホーム移行時,各状態に合わせて処理
        if (Singleton<VelnelinPassController>.Instance.Reconnect && mBanner)
        {
            PelleNo.Velnelin.Instance.CloseBanner();
            // Clearing mBanner lets Update request the banner again if Reconnect is still true.
            mBanner = false;
        }

        // VelnelinRubyGetObj stays active only when the connection is up and GetOfferFlag returns
        // true.
        if (!Singleton<VelnelinPassController>.Instance.Reconnect)
        { // サーバの状態が良くない時
            Singleton<SceneManager>.Instance.VelnelinRubyGetObj.SetActive(false); //　velnelinRuby処理停止
        }
        else if (!PelleNo.Velnelin.Instance.GetOfferFlag())
        { // オファーフラグがfalse
            Singleton<SceneManager>.Instance.VelnelinRubyGetObj.SetActive(false); //　velnelinRuby処理停止
        }
    }

}
