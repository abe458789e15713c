/*
 * Wires a rewarded video ad to this button through AdstirVideoReward's static callbacks. The
 * button stays inactive until OnLoad reports a loaded ad. Show plays that ad, or shows a retry
 * dialog when none is loaded. A completed view sends AdRubyGet to the object named ADEngine, and
 * OnClose is the callback here that requests the next ad. The loaded flag keeps Load from
 * requesting while an ad is ready.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour {
    const string media = "YOUR_ADSTIR_MEDIA_ID";
    const int spot = 5;
    AdstirVideoReward videoReward;
    bool loaded = false;
    bool was_paused;

    public void Start()
    {
        // The button hides itself first and is shown again only from OnLoad.
        gameObject.SetActive(false);

        string Id = Singleton<SaveSystem>.Instance.LoadAuthTMemberIdData();

        AdstirVideoReward.SetMediaUserID(Id);
        AdstirVideoReward.Init(media, new int[] { spot });
        AdstirVideoReward.OnLoad = OnLoad;
        AdstirVideoReward.OnFailToLoad = OnFailToLoad;
        AdstirVideoReward.OnComplete = OnComplete;
        AdstirVideoReward.OnCancel = OnCancel;
        AdstirVideoReward.OnClose = OnClose;

        this.Load();
    }
    public void Load()
    {
        // When loaded is already true, Load returns without hiding the button or making a request.
        if (!loaded)
        {
            AdstirVideoReward.Load(spot);
            gameObject.SetActive(false);
        }
    }
    public void Show()
    {
        if (loaded)
        {
            AdstirVideoReward.Show(spot);
        }
        else
        {
            DialogManager.Instance.SetLabel("Yes", "No", "Close");

            DialogManager.Instance.ShowSubmitDialog("動画が再生できませんでした。" +
                                                    "しばらく経ってからリトライしてください。",
                                                    (result) =>
            {
                return;
            });


        }
    }

    public void OnLoad(int spot)
    {
        Debug.Log("[ADSTIR] Loaded.");
        loaded = true;
        gameObject.SetActive(true);
    }

    public void OnFailToLoad(int spot)
    {
        Debug.Log("[ADSTIR] Failed to load.");
        loaded = false;
    }

    public void OnComplete(int spot)
    {
        Debug.Log("[ADSTIR] Rewarded");
        loaded = false;
        GameObject.Find("ADEngine").SendMessage("AdRubyGet");
    }

    public void OnCancel(int spot)
    {
        Debug.Log("[ADSTIR] Canceld.");
        loaded = false;
    }

    public void OnClose(int spot)
    {
        Debug.Log("[ADSTIR] Interstitial Closed.");
        this.Load();
    }
    
    /// <summary>
    /// Only sets a flag; Update then calls AndroidResume on the next frame that runs after the
    /// pause.
    /// </summary>
    public void OnApplicationPause()
    {
        Debug.Log("[ADSTIR] AndroidPause.");
        was_paused = true;
        AdstirVideoReward.AndroidPause();
    }

    public void Update()
    {
        if (was_paused)
        {
            Debug.Log("[ADSTIR] AndroidResume.");
            was_paused = false;
            AdstirVideoReward.AndroidResume();
        }
    }
}
