// Stand-ins for the game's plugins: Adstir video reward and interstitial ads, Partytrack (analytics),
// SocialConnector (share sheet), iTween (tweens) and DialogManager (native dialog). Each answers from
// what it is given and logs it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AdstirVideoReward
{
    public static Action<int> OnLoad, OnFailToLoad, OnComplete, OnCancel, OnClose;
    static int[] spots = new int[0];
    static readonly HashSet<int> loaded = new HashSet<int>();

    internal static void Reset() { spots = new int[0]; loaded.Clear(); OnLoad = OnFailToLoad = OnComplete = OnCancel = OnClose = null; }
    public static void SetMediaUserID(string id) { Debug.Log("[adstir stand-in] media user " + id); }
    public static void Init(string media, int[] spotIds) { spots = spotIds; }

    /// <summary>A spot given to Init loads; any other fails.</summary>
    public static void Load(int spot)
    {
        Engine.Defer(() =>
        {
            if (spots.Contains(spot)) { loaded.Add(spot); OnLoad?.Invoke(spot); }
            else OnFailToLoad?.Invoke(spot);
        });
    }

    /// <summary>Plays a loaded ad to the end, then closes it.</summary>
    public static void Show(int spot)
    {
        Engine.Defer(() =>
        {
            if (!loaded.Remove(spot)) { OnFailToLoad?.Invoke(spot); return; }
            OnComplete?.Invoke(spot);
            OnClose?.Invoke(spot);
        });
    }

    public static void AndroidPause() { Debug.Log("[adstir stand-in] paused"); }
    public static void AndroidResume() { Debug.Log("[adstir stand-in] resumed"); }
}

public class AdstirInterstitialPlugin : MonoBehaviour
{
    public void ShowAd() { Debug.Log("[adstir stand-in] interstitial shown"); }
}

public static class Partytrack
{
    public static void sendPayment(string itemName, int itemNum, string currency, double itemPrice)
    {
        Debug.Log("[partytrack stand-in] payment " + itemName + " x" + itemNum + " " + itemPrice + " " + currency);
    }
}

public static class SocialConnector
{
    public static void Share(string text, string url, string textureUrl)
    {
        Debug.Log("[share stand-in] " + text.Split('\n')[0] + " image=" + textureUrl);
    }
}

public class iTween
{
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { target.transform.localScale = scale; }
}

public class DialogManager
{
    public static readonly DialogManager Instance = new DialogManager();
    public void SetLabel(string decide, string cancel, string close) { }
    public void ShowSubmitDialog(string message, Action<bool> callback) { Debug.Log("[dialog stand-in] " + message); }
}
