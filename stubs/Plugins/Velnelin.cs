// Stand-in for the ad network SDK (native plugin): each call answers the way the native side would,
// with a message to the handler on the GameObject named "Velnelin" on the next frame; the handler's
// base hands a Hashtable with "result" to the call's callback. Connect succeeds with non-empty keys;
// other calls answer Unconnected until a connect succeeded.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PelleNo
{
    public static class VelnelinPlugin
    {
        public delegate void ConnectCallback(Hashtable hashTable);
        public delegate void CommitCallback(Hashtable hashTable);
        public delegate void GUIDCallback(Hashtable hashTable);
        public delegate void ShowBannerViewCallback(Hashtable hashTable);
        public delegate void OfferCallback(Hashtable hashTable);
        public delegate void ReviewCallback(Hashtable hashTable);
        public delegate void ShowRewardViewCallback(Hashtable hashTable);
        public delegate void GetPointCallback(Hashtable hashTable);
        public delegate void DeleteCallback(Hashtable hashTable);
    }

    public class Velnelin
    {
        public enum ResultState { ResultState_Failure, ResultState_Success, ResultState_Unconnected, ResultState_Ok, ResultState_Close, ResultState_Change, ResultState_CommitOver }
        public enum BannerSize { kBanner_50, kBanner_100, kBanner_168, kBanner_360, kBanner_50x2, kBanner_100x2, kBanner_168x2, kBanner_360x2 }
        public enum Orientation { kOrientationPortrait, kOrientationLandscape, kOrientationReversePortrait, kOrientationReverseLandscape, kOrientationSensorPortrait, kOrientationSensorLandscape, kOrientationSensor }
        public enum RewardEffect { kRewardEffectNewLine, kRewardEffectDownward, kRewardEffectUpward }
        public enum BannerEffect { kBannerEffectDownward, kBannerEffectUpward }
        public enum ImageColor { kColorWhite, kColorBlack, kColorRed, kColorBlue, kColorGray }

        static Velnelin instance = new Velnelin();
        public static Velnelin Instance { get { return instance; } }
        internal static void Reset() { instance = new Velnelin(); }

        bool connected, committed, debugMode, https = true, suspended;
        string guid;
        Orientation offerOrientation;

        public static ResultState ConvertResultState(int value) { return (ResultState)value; }

        void Answer(string message, Delegate callback, ResultState result, string extra = "")
        {
            VelnelinHandler.Expect(message, callback);
            string arg = "{\"result\":" + (int)result + extra + "}";
            Engine.Defer(() =>
            {
                GameObject handler = GameObject.Find("Velnelin");
                if (handler != null) handler.SendMessage(message, arg);
            });
        }

        ResultState Connected(ResultState ok) { return connected && !suspended ? ok : ResultState.ResultState_Unconnected; }

        public void Connect(string consumerKey, string secretKey, VelnelinPlugin.ConnectCallback callback)
        {
            connected = !string.IsNullOrEmpty(consumerKey) && !string.IsNullOrEmpty(secretKey);
            Answer("OnConnect", callback, connected ? ResultState.ResultState_Success : ResultState.ResultState_Failure);
        }

        public void Connect(string consumerKey, string secretKey, string actionId, VelnelinPlugin.ConnectCallback callback)
        {
            connected = !string.IsNullOrEmpty(consumerKey) && !string.IsNullOrEmpty(secretKey);
            Answer("OnConnect", callback, connected ? CommitResult(actionId) : ResultState.ResultState_Failure);
        }

        ResultState CommitResult(string actionId)
        {
            if (string.IsNullOrEmpty(actionId)) return ResultState.ResultState_Failure;
            if (committed) return ResultState.ResultState_CommitOver;
            committed = true;
            return ResultState.ResultState_Success;
        }

        public void Commit(string actionId, VelnelinPlugin.CommitCallback callback)
        {
            Answer("OnCommit", callback, connected && !suspended ? CommitResult(actionId) : ResultState.ResultState_Unconnected);
        }

        public void SetGUID(string userId, VelnelinPlugin.GUIDCallback callback)
        {
            ResultState r = Connected(string.IsNullOrEmpty(userId) ? ResultState.ResultState_Failure : ResultState.ResultState_Success);
            if (r == ResultState.ResultState_Success) guid = userId;
            Answer("OnGUID", callback, r);
        }

        public void ShowBannerView(BannerSize size, float x, float y, VelnelinPlugin.ShowBannerViewCallback callback) { ShowBannerView(size, x, y, null, callback); }
        public void ShowBannerView(BannerSize size, float x, float y, string tag, VelnelinPlugin.ShowBannerViewCallback callback)
        {
            ResultState r = Connected(ResultState.ResultState_Success);
            if (r == ResultState.ResultState_Success) Debug.Log("[velnelin stand-in] banner " + size + " at " + x + "," + y + (tag == null ? "" : " tag " + tag));
            Answer("OnBannerView", callback, r);
        }
        public void GetBannerView(BannerSize size, float x, float y, VelnelinPlugin.ShowBannerViewCallback callback) { ShowBannerView(size, x, y, callback); }
        public void CloseBanner() { Debug.Log("[velnelin stand-in] banner closed"); }
        public void SetBannerEffect(BannerEffect effect) { Debug.Log("[velnelin stand-in] banner effect " + effect); }

        public void ShowBannerWall(Orientation orientation, string tag, VelnelinPlugin.ShowBannerViewCallback callback)
        {
            Answer("OnBannerView", callback, Connected(ResultState.ResultState_Success));
        }

        public void SetOfferOrientation(Orientation orientation) { offerOrientation = orientation; }
        public void Offer(string userId, VelnelinPlugin.OfferCallback callback) { Offer(userId, offerOrientation, null, callback); }
        public void Offer(string userId, Orientation orientation, VelnelinPlugin.OfferCallback callback) { Offer(userId, orientation, null, callback); }
        public void Offer(string userId, Orientation orientation, string tag, VelnelinPlugin.OfferCallback callback)
        {
            Answer("OnOffer", callback, Connected(string.IsNullOrEmpty(userId) ? ResultState.ResultState_Failure : ResultState.ResultState_Success));
        }
        public void ShowOfferImage(ImageColor color, VelnelinPlugin.OfferCallback callback) { Answer("OnOffer", callback, Connected(ResultState.ResultState_Success)); }
        public void ShowNewOfferBadge(ImageColor color, VelnelinPlugin.OfferCallback callback) { Answer("OnOffer", callback, Connected(ResultState.ResultState_Success)); }
        /// <summary>Offers are there once connected.</summary>
        public bool GetOfferFlag() { return connected && !suspended; }

        public void Review(string tag, VelnelinPlugin.ReviewCallback callback) { Answer("OnReview", callback, Connected(ResultState.ResultState_Ok)); }

        public void SetRewardEffect(RewardEffect effect) { Debug.Log("[velnelin stand-in] reward effect " + effect); }
        public void ShowRewardView(float x, float y, VelnelinPlugin.ShowRewardViewCallback callback) { Answer("OnRewardView", callback, Connected(ResultState.ResultState_Success)); }

        public void GetPoint(VelnelinPlugin.GetPointCallback callback) { Answer("OnGetPoint", callback, Connected(ResultState.ResultState_Success), ",\"point\":0"); }
        public void DeleteUserData(VelnelinPlugin.DeleteCallback callback)
        {
            guid = null;
            committed = false;
            Answer("OnDelete", callback, Connected(ResultState.ResultState_Success));
        }

        public void SetDebugMode(bool debug) { debugMode = debug; }
        public bool GetDebugMode() { return debugMode; }
        public void SetHttps(bool useHttps) { https = useHttps; }
        public string GetDebugInfo()
        {
            return string.Format("connected={0} guid={1} debug={2} https={3} orientation={4}", connected, guid, debugMode, https, offerOrientation);
        }
        public void Suspend() { suspended = true; }
        public void Resume() { suspended = false; }
    }

    /// <summary>Base of the handler on the "Velnelin" object: keys shared by the app, and the receivers.</summary>
    public class VelnelinHandler : MonoBehaviour
    {
        public static string consumer_key, secret_key, action_id, app_name;
        public static bool VelnelinDebug;
        static readonly Dictionary<string, Queue<Delegate>> callbacks = new Dictionary<string, Queue<Delegate>>();

        internal static void Expect(string message, Delegate callback)
        {
            if (!callbacks.ContainsKey(message)) callbacks[message] = new Queue<Delegate>();
            callbacks[message].Enqueue(callback);
        }
        internal static void Reset() { callbacks.Clear(); }

        void Deliver(string message, string arg)
        {
            Queue<Delegate> queue;
            if (!callbacks.TryGetValue(message, out queue) || queue.Count == 0) return;
            Delegate callback = queue.Dequeue();
            var table = new Hashtable();
            foreach (var p in System.Text.Json.JsonDocument.Parse(arg).RootElement.EnumerateObject()) table[p.Name] = p.Value.ToString();
            Debug.Log("[velnelin stand-in] " + message + " " + arg);
            if (callback != null) callback.DynamicInvoke(table);
        }

        public void Awake() { DontDestroyOnLoad(gameObject); }
        public void OnDestroy() { }
        public void On15minutes() { }
        public void OnCommit(string arg) { Deliver("OnCommit", arg); }
        public void OnConnect(string arg) { Deliver("OnConnect", arg); }
        public void OnDelete(string arg) { Deliver("OnDelete", arg); }
        public void OnGetPoint(string arg) { Deliver("OnGetPoint", arg); }
        public void OnGUID(string arg) { Deliver("OnGUID", arg); }
        public void OnPurchased(string arg) { }
        public void OnUsedPoint(string arg) { }
        public void OnBannerView(string arg) { Deliver("OnBannerView", arg); }
        public void OnReview(string arg) { Deliver("OnReview", arg); }
        public void OnRewardView(string arg) { Deliver("OnRewardView", arg); }
        public void OnOffer(string arg) { Deliver("OnOffer", arg); }
        public void OnShop(string arg) { }
        public void VelnelinBannerWallViewControllerDidFnish(string arg) { }
        public void VelnelinOfferViewControllerDidDisappear(string arg) { }
    }
}
