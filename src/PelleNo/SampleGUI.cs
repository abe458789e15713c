/*
 * Drives the SDK sample's buttons: each public Button method makes one Velnelin call and logs,
 * through LogListManager, either the result state converted from the answer's "result" entry or,
 * for setters, what was set. Keys, action id and debug flag come from VelnelinHandler's statics,
 * and Start passes the debug flag before any button is pressed. A successful Connect, or a
 * ConnectAndCommit ending in success or commit-over, sets the static reconnect flag. The two
 * choice dialogs get their button actions on their first opening only, and every action hides its
 * dialog again.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace PelleNo {
  /// <summary>
  /// The SDK sample's demo screen: every button makes its SDK call with that button's parameters and
  /// writes what came back into the log list.
  /// </summary>
  public class SampleGUI : MonoBehaviour {

    /// <summary>Set once a connection succeeded; SampleVelnelinHandler reconnects on resume when set.</summary>
    public static bool reconnect = false;

    /// <summary>
    /// Passed as the tag by the "Tag"/"WithTag" buttons; the other variants pass null.
    /// </summary>
    private const string TAG = "sample";

    /// <summary>
    /// Serialized so the scene can fill it; Scenes.Fill resolves it to the scene's one
    /// LogListManager.
    /// </summary>
    [SerializeField]
    private LogListManager logListManager;
    [SerializeField]
    private SelectHttpsDiaLogManager selectHttpsDiaLogManager;
    [SerializeField]
    private SelectwebViewOfferDiaLogManager selectwebViewOfferDiaLogManager;

    /// <summary>
    /// Set on first opening, so each dialog's actions are registered once and later presses only
    /// show it.
    /// </summary>
    private bool httpsDialogReady = false;
    private bool webviewDialogReady = false;

    // シーン開始時にデバッグモードをSDKへ反映
    void Start() {
      Velnelin.Instance.SetDebugMode (VelnelinHandler.VelnelinDebug);
    }

    private void Log(string str) {
      logListManager.SetLogText (str);
    }

    private void Result(string api, Hashtable hashTable) {
      // The "result" entry is read through its string form and int.Parse, then converted, e.g. a
      // log line "Connect : ResultState_Success".
      Velnelin.ResultState state = Velnelin.ConvertResultState (int.Parse (hashTable ["result"].ToString ()));
      Log (api + " : " + state);
    }

    private string Guid() {
      // The device's unique identifier, passed to SetGUID and Offer.
      return SystemInfo.deviceUniqueIdentifier;
    }

    // 特集リスト取得API
    public void ButtonSettingListType() {
      // Loads the "acountlist" scene; in the host, Runner notices the changed level and reports
      // the new scene.
      Application.LoadLevel ("acountlist");
    }

    // 接続確認API
    public void ButtonConnection() {
      Velnelin.Instance.Connect (VelnelinHandler.consumer_key, VelnelinHandler.secret_key, (hashTable) => {
        Result ("Connect", hashTable);
        // Only a success state sets reconnect; a failure leaves the flag as it was.
        if (Velnelin.ConvertResultState (int.Parse (hashTable ["result"].ToString ())) == Velnelin.ResultState.ResultState_Success) {
          reconnect = true;
        }
      });
    }

    // 接続確認＆広告申請お知らせAPI
    public void ButtonConnectionAndCommit() {
      Velnelin.Instance.Connect (VelnelinHandler.consumer_key, VelnelinHandler.secret_key, VelnelinHandler.action_id, (hashTable) => {
        Result ("ConnectAndCommit", hashTable);
        Velnelin.ResultState state = Velnelin.ConvertResultState (int.Parse (hashTable ["result"].ToString ()));
        // Commit-over counts as connected here as well.
        if (state == Velnelin.ResultState.ResultState_Success || state == Velnelin.ResultState.ResultState_CommitOver) {
          reconnect = true;
        }
      });
    }

    // 広告申請お知らせAPI
    public void ButtonCommit() {
      Velnelin.Instance.Commit (VelnelinHandler.action_id, (hashTable) => Result ("Commit", hashTable));
    }

    // ユーザー識別コード発行API
    public void ButtonSetGUID() {
      Velnelin.Instance.SetGUID (Guid (), (hashTable) => Result ("SetGUID", hashTable));
    }

    // HTTPS通信/HTTP通信切替
    public void ButtonHttpChoice() {
      if (!httpsDialogReady) {
        httpsDialogReady = true;
        // Actions are handed over in the order HTTP, HTTPS, close.
        selectHttpsDiaLogManager.SetButtonAction (() => ChooseHttps (false), () => ChooseHttps (true), () => {
          selectHttpsDiaLogManager.gameObject.SetActive (false);
        });
      }
      selectHttpsDiaLogManager.gameObject.SetActive (true);
    }

    private void ChooseHttps(bool https) {
      Velnelin.Instance.SetHttps (https);
      Log (https ? "HTTPS" : "HTTP");
      selectHttpsDiaLogManager.gameObject.SetActive (false);
    }

    // WebView上での分岐
    public void ButtonWebviewOfferOrientation() {
      if (!webviewDialogReady) {
        webviewDialogReady = true;
        List<Action> actions = new List<Action> ();
        // One action per Orientation value, in Enum.GetValues order, followed by a close action;
        // the list is therefore one longer than the enum.
        foreach (Velnelin.Orientation orientation in Enum.GetValues (typeof(Velnelin.Orientation))) {
          // Each action captures its own copy of the orientation.
          Velnelin.Orientation chosen = orientation;
          actions.Add (() => {
            Velnelin.Instance.SetOfferOrientation (chosen);
            Log ("WebviewOfferOrientation : " + chosen);
            selectwebViewOfferDiaLogManager.gameObject.SetActive (false);
          });
        }
        actions.Add (() => {
          selectwebViewOfferDiaLogManager.gameObject.SetActive (false);
        });
        selectwebViewOfferDiaLogManager.SetButtonActionList (actions);
      }
      selectwebViewOfferDiaLogManager.gameObject.SetActive (true);
    }

    #region バナー表示
    private void ShowBanner(Velnelin.BannerSize size, bool center, string tag = null) {
      // Centered banners go to the screen midpoint, e.g. (540, 960) on a 1080x1920 screen; the
      // others go to (0, 0).
      float x = center ? Screen.width / 2.0f : 0.0f;
      float y = center ? Screen.height / 2.0f : 0.0f;
      // The size name is part of the log line, e.g. "ShowBannerView kBanner_50 : ...".
      Velnelin.Instance.ShowBannerView (size, x, y, tag, (hashTable) => Result ("ShowBannerView " + size, hashTable));
    }

    /// <summary>
    /// Size buttons pass position (0, 0), the Center buttons the midpoint; only the 50 and 100
    /// sizes have centered and tagged variants.
    /// </summary>
    public void ButtonShowBannerStandardSize() { ShowBanner (Velnelin.BannerSize.kBanner_50, false); }
    public void ButtonShowBannerWideSize() { ShowBanner (Velnelin.BannerSize.kBanner_100, false); }
    public void ButtonShowBannerLargePortraitr() { ShowBanner (Velnelin.BannerSize.kBanner_360, false); }
    public void ButtonShowBannerLargeLandscaper() { ShowBanner (Velnelin.BannerSize.kBanner_168, false); }
    public void ButtonShowBannerStandardCenter() { ShowBanner (Velnelin.BannerSize.kBanner_50, true); }
    public void ButtonShowBannerWideCenter() { ShowBanner (Velnelin.BannerSize.kBanner_100, true); }
    public void ButtonShowBannerStandardX2Size() { ShowBanner (Velnelin.BannerSize.kBanner_50x2, false); }
    public void ButtonShowBannerWideX2Size() { ShowBanner (Velnelin.BannerSize.kBanner_100x2, false); }
    public void ButtonShowBanneLargePortraitX2R() { ShowBanner (Velnelin.BannerSize.kBanner_360x2, false); }
    public void ButtonShowBanneLargeLandscapeX() { ShowBanner (Velnelin.BannerSize.kBanner_168x2, false); }
    public void ButtonShowBannerStandardCenterX2() { ShowBanner (Velnelin.BannerSize.kBanner_50x2, true); }
    public void ButtonShowBannerWideCenterX2() { ShowBanner (Velnelin.BannerSize.kBanner_100x2, true); }
    public void ButtonShowBannerStandardTag() { ShowBanner (Velnelin.BannerSize.kBanner_50, false, TAG); }
    public void ButtonShowBannerWideTag() { ShowBanner (Velnelin.BannerSize.kBanner_100, false, TAG); }

    // 「バナーを消す」ボタン
    public void ButtonCloseBanner() {
      Velnelin.Instance.CloseBanner ();
      Log ("CloseBanner");
    }

    /// <summary>
    /// The effect is set without a callback, so only the chosen value is logged.
    /// </summary>
    private void BannerEffect(Velnelin.BannerEffect effect) {
      Velnelin.Instance.SetBannerEffect (effect);
      Log ("SetBannerEffect : " + effect);
    }

    public void ButtonSetBannerEffectDownward() { BannerEffect (Velnelin.BannerEffect.kBannerEffectDownward); }
    public void ButtonSetBannerEffectUpward() { BannerEffect (Velnelin.BannerEffect.kBannerEffectUpward); }
    #endregion

    #region バナーウォール
    /// <summary>
    /// The tag stays null unless a WithTag button passes TAG.
    /// </summary>
    private void BannerWall(Velnelin.Orientation orientation, string tag = null) {
      Velnelin.Instance.ShowBannerWall (orientation, tag, (hashTable) => Result ("BannerWall " + orientation, hashTable));
    }

    public void ButtonOpenBannerWallPortrait() { BannerWall (Velnelin.Orientation.kOrientationPortrait); }
    public void ButtonOpenBannerWallLandscape() { BannerWall (Velnelin.Orientation.kOrientationLandscape); }
    public void ButtonOpenBannerWallPortraitWithTag() { BannerWall (Velnelin.Orientation.kOrientationPortrait, TAG); }
    public void ButtonOpenBannerWallLandscapeWithTag() { BannerWall (Velnelin.Orientation.kOrientationLandscape, TAG); }
    public void ButtonOpenBannerWallReversePortrait() { BannerWall (Velnelin.Orientation.kOrientationReversePortrait); }
    public void ButtonOpenBannerWallReverseLandscape() { BannerWall (Velnelin.Orientation.kOrientationReverseLandscape); }
    public void ButtonOpenBannerWallSensorPortrait() { BannerWall (Velnelin.Orientation.kOrientationSensorPortrait); }
    public void ButtonOpenBannerWallSensorLandscape() { BannerWall (Velnelin.Orientation.kOrientationSensorLandscape); }
    public void ButtonOpenBannerWallSensor() { BannerWall (Velnelin.Orientation.kOrientationSensor); }
    #endregion

    #region 広告の一覧
    private void OfferImage(Velnelin.ImageColor color) {
      Velnelin.Instance.ShowOfferImage (color, (hashTable) => Result ("OfferImage " + color, hashTable));
    }

    public void ButtonShowOfferImageWhite() { OfferImage (Velnelin.ImageColor.kColorWhite); }
    public void ButtonShowOfferImageBlack() { OfferImage (Velnelin.ImageColor.kColorBlack); }

    /// <summary>
    /// Sends the device identifier with the orientation and optional tag.
    /// </summary>
    private void OfferList(Velnelin.Orientation orientation, string tag = null) {
      Velnelin.Instance.Offer (Guid (), orientation, tag, (hashTable) => Result ("Offer " + orientation, hashTable));
    }

    public void ButtonOpenOfferListPortrait() { OfferList (Velnelin.Orientation.kOrientationPortrait); }
    public void ButtonOpenOfferListLandscape() { OfferList (Velnelin.Orientation.kOrientationLandscape); }
    public void ButtonOpenOfferListPortraitWithTag() { OfferList (Velnelin.Orientation.kOrientationPortrait, TAG); }
    public void ButtonOpenOfferListLandscapeWithTag() { OfferList (Velnelin.Orientation.kOrientationLandscape, TAG); }
    public void ButtonOpenOfferListPortraitReverse() { OfferList (Velnelin.Orientation.kOrientationReversePortrait); }
    public void ButtonOpenOfferListLandscapeReverse() { OfferList (Velnelin.Orientation.kOrientationReverseLandscape); }
    public void ButtonOpenOfferListSensorPortrait() { OfferList (Velnelin.Orientation.kOrientationSensorPortrait); }
    public void ButtonOpenOfferListSensorLandscape() { OfferList (Velnelin.Orientation.kOrientationSensorLandscape); }
    public void ButtonOpenOfferListSensor4Way() { OfferList (Velnelin.Orientation.kOrientationSensor); }

    // グローバル向きを設定してから広告ウォールを開く
    private void GlobalOrientationOffer(Velnelin.Orientation orientation) {
      Velnelin.Instance.SetOfferOrientation (orientation);
      ButtonOpenOfferListGlobalOrientation ();
    }

    public void ButtonOpenOfferListGlobalOrientationPortrait() { GlobalOrientationOffer (Velnelin.Orientation.kOrientationPortrait); }
    public void ButtonOpenOfferListGlobalOrientationLandscape() { GlobalOrientationOffer (Velnelin.Orientation.kOrientationLandscape); }
    public void ButtonOpenOfferListGlobalOrientationReversePortrait() { GlobalOrientationOffer (Velnelin.Orientation.kOrientationReversePortrait); }
    public void ButtonOpenOfferListGlobalOrientationReverseLandscape() { GlobalOrientationOffer (Velnelin.Orientation.kOrientationReverseLandscape); }
    public void ButtonOpenOfferListGlobalOrientationSensorPortrait() { GlobalOrientationOffer (Velnelin.Orientation.kOrientationSensorPortrait); }
    public void ButtonOpenOfferListGlobalOrientationSensorLandscape() { GlobalOrientationOffer (Velnelin.Orientation.kOrientationSensorLandscape); }
    public void ButtonOpenOfferListGlobalOrientationSensore() { GlobalOrientationOffer (Velnelin.Orientation.kOrientationSensor); }

    /// <summary>
    /// Calls the Offer overload that takes only the identifier and callback, with no orientation or
    /// tag argument.
    /// </summary>
    public void ButtonOpenOfferListGlobalOrientation() {
      Velnelin.Instance.Offer (Guid (), (hashTable) => Result ("Offer", hashTable));
    }
    #endregion

    #region 【iOS】App Review Prompt
    public void ButtonShowReviewDialog() {
      // The untagged review passes null for the tag and logs as plain "Review".
      Velnelin.Instance.Review (null, (hashTable) => Result ("Review", hashTable));
    }

    public void ButtonShowReviewDialogWithTag() {
      Velnelin.Instance.Review (TAG, (hashTable) => Result ("Review " + TAG, hashTable));
    }
    #endregion

    #region リワード報酬予定取得API
    public void ButtonShowNumberOfRewards() {
      // The reward view is requested at position (0, 0).
      Velnelin.Instance.ShowRewardView (0.0f, 0.0f, (hashTable) => Result ("ShowRewardView", hashTable));
    }

    private void RewardEffect(Velnelin.RewardEffect effect) {
      Velnelin.Instance.SetRewardEffect (effect);
      Log ("SetRewardEffect : " + effect);
    }

    public void ButtonSetRewaerdDisplayEffectDownward() { RewardEffect (Velnelin.RewardEffect.kRewardEffectDownward); }
    public void ButtonSetRewaerdDisplayEffectUpward() { RewardEffect (Velnelin.RewardEffect.kRewardEffectUpward); }
    #endregion

    #region New offer API
    private void NewOfferBadge(Velnelin.ImageColor color) {
      Velnelin.Instance.ShowNewOfferBadge (color, (hashTable) => Result ("NewOfferBadge " + color, hashTable));
    }

    public void ButtonShowNewOfferBadgeImageRed() { NewOfferBadge (Velnelin.ImageColor.kColorRed); }
    public void ButtonShowNewOfferBadgeImageBlue() { NewOfferBadge (Velnelin.ImageColor.kColorBlue); }
    public void ButtonShowNewOfferBadgeImageGray() { NewOfferBadge (Velnelin.ImageColor.kColorGray); }

    // 新着広告有無判定API
    public void ButtonCheckNewOffer() {
      // GetOfferFlag returns its value directly, so it is logged without a callback.
      Log ("GetOfferFlag : " + Velnelin.Instance.GetOfferFlag ());
    }
    #endregion

    // ポイント獲得API
    public void ButtonGetPoint() {
      // Logged as "GetPoint" with the converted result state.
      Velnelin.Instance.GetPoint ((hashTable) => Result ("GetPoint", hashTable));
    }

    // velnelin SDKデバッグ情報表示
    public void ButtonShowDebugInfo() {
      // The SDK's debug text is logged as it is returned.
      Log (Velnelin.Instance.GetDebugInfo ());
    }

    // velnelin SDKユーザ情報リセット
    public void ButtonClearUserData() {
      // Logged as "DeleteUserData" with the converted result state.
      Velnelin.Instance.DeleteUserData ((hashTable) => Result ("DeleteUserData", hashTable));
    }
  }
}
