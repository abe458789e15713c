/*
 * Drives a Velnelin SDK session as a chain of callbacks. A successful connect leads to Commit.
 * Commit Success, CommitOver, or exhausted Failure retries lead to SetGUID. A GUID success or a
 * missing member id raises the Reconnect flag. Each stage has its own retry counter, decremented
 * before it is tested, and ReConnection refills all three. Init runs from Start and fills both
 * m_appData and the static VelnelinHandler fields, so request methods need Start to have run.
 * Banner, offerwall and reward view requests are separate entry points that read the screen size,
 * the saved member id and the debug setting.
 */
using UnityEngine;
using System;
using System.Collections;
using PelleNo;

/// <summary>
/// Keeps one Velnelin connection per process: connect, then commit the action, then register the saved
/// member id as GUID, each step retried a bounded number of times.
/// </summary>
public class VelnelinPassController : Singleton<VelnelinPassController>
{
	/// <summary>
	/// Holds the SDK credentials and settings in one object. Init assigns every field except
	/// AppName, which stays null and is copied to VelnelinHandler.app_name as null.
	/// </summary>
	public class AppData {
		public string ConsumerKey;       // Velnelin管理画面のconsumer_key
		public string SecretKey;         // Velnelin管理画面のsecret_key
		public string ActionId;          // Velnelin管理画面のaction_id
		public bool DebugMode;
		public string AppName;           // Velnelin管理画面のアプリ名 [ Null可 ]
		
		public AppData()
		{}
	};

    private bool m_isConnectionSucessFull;
    public bool IsConnectionSucessFull { get { return m_isConnectionSucessFull; }
                                         set { m_isConnectionSucessFull = value; } }

    /// <summary>
    /// Set true when SetGUID finds no saved member id or when a GUID registration succeeds;
    /// VelnelinPassHandler reads it on return from pause to decide whether to resume and reconnect.
    /// </summary>
    private bool m_reconnect;
    public bool Reconnect { get { return m_reconnect; } set { m_reconnect = value; } }

    private AppData m_appData;

    /// <summary>
    /// Retry budgets, one per stage, each starting at 3 and refilled only by ReConnection.
    /// </summary>
    private int m_retryConnectionNum = 3;
    private int m_retryCommitNum = 3;
    private int m_retrySetGuidNum = 3;
		
    /// <summary>
    /// Called from Start. Until then m_appData is null, so Connection, ConnectionAndCommit and
    /// StartRequestOfferwall would throw as soon as they read it.
    /// </summary>
    private void Init()
    {
        this.m_appData = new AppData();
        this.m_appData.ConsumerKey = VelnelinPassData.GetConsumerKey();        // Velnelin管理画面のconsumer_key
        this.m_appData.SecretKey = VelnelinPassData.GetSecretKey();            // Velnelin管理画面のsecret_key
        this.m_appData.ActionId = VelnelinPassData.GetActionId();
        this.m_appData.DebugMode = GameSettings.isDebug;    // サンドボックス使用時は　true
        
        // The delayed reconnect coroutines read these static VelnelinHandler fields, not m_appData, so
        // both must be kept in step.
        VelnelinHandler.consumer_key = m_appData.ConsumerKey;
        VelnelinHandler.secret_key = m_appData.SecretKey;
        VelnelinHandler.action_id = m_appData.ActionId;
        VelnelinHandler.app_name = m_appData.AppName;
        VelnelinHandler.VelnelinDebug = m_appData.DebugMode;
    }

    /// <summary>
    /// When Singleton's Instance is a different object, this duplicate destroys its whole
    /// GameObject and stops; the surviving instance is kept across scene loads.
    /// </summary>
    public void Awake(){
        if (this != Singleton<VelnelinPassController>.Instance){
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }
    private void Start(){
        Init();
    }

    /**
     * 接続
     */
    public void Connection () {
        Debug.Log("[velnelin]---- Connection ----");
        Debug.Log("[velnelin]---- ConsumerKey:"+m_appData.ConsumerKey);

        Velnelin.Instance.Connect(m_appData.ConsumerKey, m_appData.SecretKey,
                              new VelnelinPlugin.ConnectCallback(ConnectCallBack));
    }

    /// <summary>
    /// Refills all three budgets before connecting, so a chain started here gets fresh retries even
    /// if an earlier chain used them up.
    /// </summary>
    public void ReConnection () {
        m_retryConnectionNum = 3;
        m_retryCommitNum = 3;
        m_retrySetGuidNum = 3;

        Debug.Log("[velnelin]---- Connection ----");
        Debug.Log("[velnelin]---- ConsumerKey:"+m_appData.ConsumerKey);

        Velnelin.Instance.Connect(m_appData.ConsumerKey, m_appData.SecretKey,
                              new VelnelinPlugin.ConnectCallback(ConnectCallBack));
    }

    /**
     * 送客
     */
    public void ConnectionAndCommit () {
        Debug.Log("[velnelin]---- ConnectionAndCommit ----");
        Debug.Log("[velnelin]---- ConsumerKey:"+m_appData.ConsumerKey);
        Debug.Log("[velnelin]---- ActionId:"+m_appData.ActionId);

        Velnelin.Instance.Connect(m_appData.ConsumerKey,
                              m_appData.SecretKey,
                              m_appData.ActionId,
                              new VelnelinPlugin.ConnectCallback(CommitCallBack));
    }

    /**
     * 送客
     */
    public void Commit(){
        Debug.Log("[velnelin]---- Commit ----");
        Debug.Log("[velnelin]---- action_id:"+VelnelinHandler.action_id);

        Velnelin.Instance.Commit(VelnelinHandler.action_id,
                             new VelnelinPlugin.CommitCallback(CommitCallBack));
    }

    /// <summary>
    /// PlayerPrefs.GetString returns an empty string for a missing key, so an unsaved member id and
    /// an empty one both skip registration and only raise the Reconnect flag.
    /// </summary>
    public void SetGUID(){
        Debug.Log("[velnelin]---- SetGUID ----");

        string memberid = PlayerPrefs.GetString("memberid");
        if(memberid == string.Empty){
            Debug.Log("[velnelin]---- SetGUID NGGGG ----");
            m_reconnect = true;
        }else{
            Debug.Log("[velnelin]---- SetGUID OKOKOK ----");
            Velnelin.Instance.SetGUID(memberid,
                                  new VelnelinPlugin.GUIDCallback(GUIDCallBack));
        }
    }
  
    /// <summary>
    /// Suspends the SDK, waits half a second of scaled game time, resumes, then connects with the
    /// static handler credentials. The result goes through ConnectCallBack and its retry counter.
    /// It runs only when started as a coroutine.
    /// </summary>
    public IEnumerator DelayConnection () {
        Velnelin.Instance.Suspend();
        yield return new WaitForSeconds(0.5f);
        Velnelin.Instance.Resume();
        Velnelin.Instance.Connect(VelnelinHandler.consumer_key, VelnelinHandler.secret_key,
                              new VelnelinPlugin.ConnectCallback(ConnectCallBack));
    }

    /// <summary>
    /// Does the same pause and resume as DelayConnection, but connects with the action id and
    /// routes the result to CommitCallBack.
    /// </summary>
    public IEnumerator DelayConnectionAndCommit(){
        Velnelin.Instance.Suspend();
        yield return new WaitForSeconds(0.5f);
        Velnelin.Instance.Resume();
        Velnelin.Instance.Connect(VelnelinHandler.consumer_key, VelnelinHandler.secret_key,
                              VelnelinHandler.action_id,
                              new VelnelinPlugin.ConnectCallback(CommitCallBack));
    }
    

    public void StartRequestShowBanner(){
        Debug.Log("[screen]:"+Screen.width+", "+Screen.height);
        
        // The pixel diagonal divided by dots per inch gives the diagonal in inches. Example:
        // 1536x2048 at 264 dpi gives 2560 / 264, about 9.7, so kBanner_168; 1080x1920 at 440 dpi
        // gives about 2203 / 440, about 5.0, so kBanner_360.
        float size_inch = Mathf.Sqrt(Screen.width*Screen.width + Screen.height*Screen.height);
        size_inch = size_inch / Screen.dpi;
        Debug.Log("[screen DPI]:"+Screen.dpi);
        Debug.Log("[screen inch]:"+size_inch);
        
        Debug.Log("[velnelin]---- StartRequestShowBanner ----");
        if (Velnelin.Instance.GetDebugMode()) {
            Debug.Log("[velnelin DebugMode]---- True ----");
        } else {
            Debug.Log("[velnelin DebugMode]---- False ----");
        }
        
        // If Screen.dpi reports 0, the float division yields infinity and this first branch is
        // taken.
        if (size_inch >= 7) {
            Debug.Log("[velnelin] --- ShowBannerView ---");
            Velnelin.Instance.ShowBannerView(Velnelin.BannerSize.kBanner_168,
                                         0.0f, 0.0f,
                                         new VelnelinPlugin.ShowBannerViewCallback(ShowBannerViewCallBack));
        } else {
            Debug.Log("[velnelin] --- ShowBannerView ---");
            Velnelin.Instance.ShowBannerView(Velnelin.BannerSize.kBanner_360,
                                     0.0f, 0.0f,
                                     new VelnelinPlugin.ShowBannerViewCallback(ShowBannerViewCallBack));
        }
    }

    /// <summary>
    /// Requests a kBanner_50 view at 0,0 with no callback, so its result is not handled in this
    /// class.
    /// </summary>
    public void StartRequestBanner(){
        Debug.Log("[velnelin]---- StartRequestBanner ----");
        Velnelin.Instance.GetBannerView(Velnelin.BannerSize.kBanner_50, 0, 0, null);
    }
    
    /// <summary>
    /// Returns before any SDK call when no member id is saved. In debug mode the offer request
    /// passes the tag string debug,offer; otherwise it uses the overload without tags.
    /// </summary>
    public void StartRequestOfferwall(){
        Debug.Log("[velnelin-offerwall]---- StartRequestOfferwall ----");
        
        string memberid = PlayerPrefs.GetString("memberid");
        if(memberid == string.Empty){
            Debug.Log("[velnelin-offerwall]---- NO GUID !!! ----");
            return;
        }
        Debug.Log("[velnelin-offerwall]---- guid:"+memberid);
         if(m_appData.DebugMode){
          // tagを'お問い合わせメーラー'に変える場合は"offer"を"sandbox_mail"に変える
             Velnelin.Instance.Offer(memberid,
             Velnelin.Orientation.kOrientationPortrait,
             "debug,offer",
             new VelnelinPlugin.OfferCallback(OfferCallBack));
         }else{
             Velnelin.Instance.Offer(memberid,
             Velnelin.Orientation.kOrientationPortrait,
             new VelnelinPlugin.OfferCallback(OfferCallBack));
         }
    }

   

    /// <summary>
    /// A null table ends the chain without a retry. A missing result key or a non-numeric result
    /// throws before the switch. Success goes on to Commit, and states not listed are ignored.
    /// </summary>
    private void ConnectCallBack(Hashtable _hashTable){
        Debug.Log("[velnelin]---- ConnectCallBack ----");
        if(_hashTable == null){
            Debug.Log("[velnelin]---- RESULT null ----");
            return ;
        }
        Debug.Log("[velnelin]---- RESULT ----");
        string result = _hashTable["result"].ToString ();
        Velnelin.ResultState resultState = Velnelin.ConvertResultState(
                                       Int32.Parse(result));
        switch (resultState){
            case Velnelin.ResultState.ResultState_Unconnected:
            case Velnelin.ResultState.ResultState_Failure:
                Debug.Log("[velnelin]---- RESULT Unconnected or Failure ----");
                // Example with a budget of 3: the first failure leaves 2 and reconnects, the
                // second leaves 1 and reconnects, and the third leaves 0, so the chain stops
                // there.
                if(--m_retryConnectionNum > 0){
                    Connection();
                    break;
                }
                break;
            case Velnelin.ResultState.ResultState_Success:
                Debug.Log("[velnelin]---- RESULT Success ----");
                Commit();
                break;
        }
        
    }
    
    /// <summary>
    /// Handles both connect-with-action results and plain commit results. Unconnected and Failure
    /// share m_retryCommitNum, so a mix of both draws on a single budget of three attempts.
    /// </summary>
    private void CommitCallBack(Hashtable hashTable){
        Debug.Log("[velnelin]---- CommitCallBack ----");
        if (hashTable == null){
            Debug.Log("[velnelin]---- RESULT null ----");
            return ;
        }
        Debug.Log("[velnelin]---- RESULT ----");
        string result = hashTable["result"].ToString ();
        Velnelin.ResultState resultState = Velnelin.ConvertResultState(
                                       Int32.Parse(result));
        switch (resultState){
            case Velnelin.ResultState.ResultState_Unconnected:
                Debug.Log("[velnelin]---- RESULT Unconnected ----");
                // A commit needs a connection, so the retry connects with the action id again.
                if(--m_retryCommitNum > 0){
                    ConnectionAndCommit();
                }
                break;
            // When Failure retries run out, the chain still moves on to SetGUID, whereas exhausted
            // Unconnected retries end the chain.
            case Velnelin.ResultState.ResultState_Failure:
                Debug.Log("[velnelin]---- RESULT Failure ----");
                if(--m_retryCommitNum > 0){
                    Commit();
                }else{
                    this.SetGUID();
                }
                break;
            case Velnelin.ResultState.ResultState_Success:
                Debug.Log("[velnelin]---- RESULT Success ----");
                this.SetGUID();
                break;
            // CommitOver is treated like Success and continues to GUID registration.
            case Velnelin.ResultState.ResultState_CommitOver:
                Debug.Log("[velnelin]---- RESULT CommitOver ----");
                this.SetGUID();
                break;
        }
        
    }  
    
     /// <summary>
     /// A Success raises the Reconnect flag; after the GUID retries run out, the flag is left as it
     /// was. A null table returns without retrying.
     /// </summary>
     private void GUIDCallBack(Hashtable hashTable){
        Debug.Log("[velnelin]---- GUIDCallBack ----");
        if (hashTable == null)
        {
            return ;
        }
        string result = hashTable["result"].ToString();
        Velnelin.ResultState resultState = Velnelin.ConvertResultState(
                                       Int32.Parse(result));
        switch (resultState)
        {
            case Velnelin.ResultState.ResultState_Unconnected:
            case Velnelin.ResultState.ResultState_Failure:
                Debug.Log("[velnelin guid]---- RESULT Unconnected or Failure ----");
                if(--m_retrySetGuidNum > 0){
                    SetGUID();
                }
                break;
            case Velnelin.ResultState.ResultState_Success:
                Debug.Log("[velnelin guid]---- RESULT Success ----");
                m_reconnect = true;
                break;
        }
        
    }

    /// <summary>
    /// Only logs which state came back; no state changes or retries happen here.
    /// </summary>
    private void ShowBannerViewCallBack(Hashtable hashTable)
    {
        Debug.Log("[velnelin]---- ShowBannerViewCallBack ----");
        if (hashTable == null)
            return ;
        string result = hashTable["result"].ToString();
        Velnelin.ResultState resultState = Velnelin.ConvertResultState(Int32.Parse(result));
        switch (resultState)
        {
            case Velnelin.ResultState.ResultState_Unconnected:
                Debug.Log("[velnelin ShowBannerViewCallBack]---- RESULT Unconnected ----");
                break;
            case Velnelin.ResultState.ResultState_Failure:
                Debug.Log("[velnelin ShowBannerViewCallBack]---- RESULT Failure ----");
                break;
            case Velnelin.ResultState.ResultState_Success:
                Debug.Log("[velnelin ShowBannerViewCallBack]---- RESULT Success ----");
                break;
            case Velnelin.ResultState.ResultState_Ok:
                Debug.Log("[velnelin ShowBannerViewCallBack]---- RESULT Ok ----");
                break;
            case Velnelin.ResultState.ResultState_Close:
                Debug.Log("[velnelin ShowBannerViewCallBack]---- RESULT Close ----");
                break;
            case Velnelin.ResultState.ResultState_Change:
                Debug.Log("[velnelin ShowBannerViewCallBack]---- RESULT Change ----");
                break;
        }
    }

    /// <summary>
    /// A null table returns early. Otherwise the result is parsed as in the other callbacks, with
    /// the same exception on a missing or non-numeric result.
    /// </summary>
    private void OfferCallBack(Hashtable hashTable){
        if (hashTable == null){
            return ;
        }
        string result = hashTable["result"].ToString();
        Velnelin.ResultState resultState = Velnelin.ConvertResultState(Int32.Parse(result));
        switch (resultState){
            case Velnelin.ResultState.ResultState_Success:
                break;
            case Velnelin.ResultState.ResultState_Close:
                break;
        }
    }

    private void ReviewCallBack(Hashtable hashTable){
        if (hashTable == null){
            return ;
        }
        string result = hashTable["result"].ToString();
        Velnelin.ResultState resultState = Velnelin.ConvertResultState(Int32.Parse(result));
        switch (resultState)
        {
            case Velnelin.ResultState.ResultState_Unconnected:
                break;
            case Velnelin.ResultState.ResultState_Failure:
                break;
            case Velnelin.ResultState.ResultState_Success:
                break;
            case Velnelin.ResultState.ResultState_Ok:
                break;
            case Velnelin.ResultState.ResultState_Close:
                break;
        }
    }

    private void ShowRewardViewCallBack(Hashtable hashTable){
        if (hashTable == null){
            return ;
        }
        string result = hashTable["result"].ToString();
        Velnelin.ResultState resultState = Velnelin.ConvertResultState(Int32.Parse(result));
        switch (resultState){
            case Velnelin.ResultState.ResultState_Unconnected:
                break;
            case Velnelin.ResultState.ResultState_Failure:
                break;
            case Velnelin.ResultState.ResultState_Success:
                break;
        }
    }

    private void OnDelete(Hashtable hashTable){
        if (hashTable == null){
            return ;
        }
        string result = hashTable["result"].ToString();
        Velnelin.ResultState resultState = Velnelin.ConvertResultState(Int32.Parse(result));
        switch (resultState)
        {
            case Velnelin.ResultState.ResultState_Unconnected:
                break;
            case Velnelin.ResultState.ResultState_Failure:
                break;
            case Velnelin.ResultState.ResultState_Success:
                break;
        }
    }
    
    /// <summary>
    /// Sets the new-line reward effect before showing the reward view at 0,0. No callback is
    /// passed, so the outcome is not handled here.
    /// </summary>
    public void ShowNewRewardLine(){
        Debug.Log("[velnelin]---- ShowNewRewardLine ----");
        Velnelin.Instance.SetRewardEffect(Velnelin.RewardEffect.kRewardEffectNewLine);
        Velnelin.Instance.ShowRewardView(0.0f, 0.0f, null);
    }
}

/// <summary>
/// Fixed credential getters read by Init, whose values go both into AppData and into the static
/// VelnelinHandler fields.
/// </summary>
public static class VelnelinPassData{
	/** Velnelin SDK 機能連携ID */
	static public string	GetConsumerKey(){ return "YOUR_CONSUMER_KEY"; }
	static public string	GetSecretKey(){ return "YOUR_SECRET_KEY";	}
	static public string	GetActionId(){ return "YOUR_ACTION_ID"; }
}
