/*
 * Builds a menu of 64 buttons at start-up. Start calls SetButtonOnClick once per entry, and
 * SetButtonOnClick clones the button prefab under this object, labels it with the localized string
 * that GameStrings returns for a key, and hooks its click to one SampleGUI method. SampleGUI does
 * all the work on a click; this class only creates and wires the buttons. Each clone is appended
 * as the last child, so the order of the calls in Start is the order of the buttons under this
 * object.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

namespace PelleNo {
  public class ButtonListManager : MonoBehaviour {

    /// <summary>
    /// Prefab cloned once per entry. It must carry a Button component and a direct child named
    /// "Text" with a Text component; otherwise SetButtonOnClick throws on that entry, which aborts
    /// Start and leaves every later button uncreated.
    /// </summary>
    [SerializeField]
    private GameObject button;

    /// <summary>
    /// Target of every click handler. The lambdas in Start capture this instance and read this
    /// field only when a button is clicked, not when Start runs, so it must be assigned by the time
    /// a button is pressed.
    /// </summary>
    [SerializeField]
    private SampleGUI sampleGUI;

    /// <summary>
    /// Runs once before the first frame. The first GetGameStrings call goes through
    /// GameStrings.Instance, which creates a GameStrings object if none exists yet, and that
    /// object's Awake fills the table before the getter returns, so every label is ready here. Keys
    /// are looked up case-sensitively and must match the first column of the language file exactly.
    /// A missing key yields an empty string, and the button is still created and still works.
    /// </summary>
    void Start() {

      // 特集リスト取得API
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SET"),  () => {
        // Only stored here; it runs on each click of this button, and the same holds for every
        // lambda below. The label key and the called method are independent, so renaming a
        // SampleGUI method touches only this line, while renaming a key also means changing every
        // language file.
        sampleGUI.ButtonSettingListType ();
      });

      // 接続確認API
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_CONNECT"),  () => {
        sampleGUI.ButtonConnection ();
      });
      // 接続確認＆広告申請お知らせAPI
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_CONNECT_COMMIT_OFFER"),  () => {
        sampleGUI.ButtonConnectionAndCommit ();
      });
      // 広告申請お知らせAPI
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_COMMIT"),  () => {
        sampleGUI.ButtonCommit ();
      });
      //  ユーザー識別コード発行API
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SETGUIID"),  () => {
        sampleGUI.ButtonSetGUID ();
      });
      // HTTPS通信/HTTP通信切替
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_HTTP_CHOICE"),  () => {
        sampleGUI.ButtonHttpChoice ();
      });
      // WebView上での分岐
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_WEBVIEW_OFFER_ORIENTATION"),  () => {
        sampleGUI.ButtonWebviewOfferOrientation ();
      });
      #region バナー表示
      // バナー表示 - バナー表示 - 標準サイズ
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_BANNER_STANDARD_SIZE"),  () => {
        // First of twelve banner-display entries, six in this group and six in the X2 group, each
        // calling its own SampleGUI method.
        sampleGUI.ButtonShowBannerStandardSize ();
      });
      // バナー表示 - バナー表示 - ワイドサイズ
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_BANNER_WIDE_SIZE"),  () => {
        sampleGUI.ButtonShowBannerWideSize ();
      });
      // バナー表示 - バナー表示 - ラージバナーサイズ（縦）
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_BANNER_LARGE_PORTRAIT"),  () => {
        sampleGUI.ButtonShowBannerLargePortraitr ();
      });
      // バナー表示 - バナー表示 - ラージバナーサイズ（横）
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_BANNER_LARGE_LANDSCAPE"),  () => {
        sampleGUI.ButtonShowBannerLargeLandscaper ();
      });
      // バナー表示 - バナー表示 - 標準サイズ - 中央
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_BANNER_STANDARD_CENTER"),  () => {
        sampleGUI.ButtonShowBannerStandardCenter ();
      });
      // バナー表示 - バナー表示 - ワイドサイズ - 中央
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_BANNER_WIDE_CENTER"),  () => {
        sampleGUI.ButtonShowBannerWideCenter ();
      });
      #endregion
      #region バナー表示X2
      // バナー表示 - バナー表示X2 - 標準バナー
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_BANNER_STANDARD_X2_SIZE"),  () => {
        sampleGUI.ButtonShowBannerStandardX2Size ();
      });
      // バナー表示 - バナー表示X2 - ワイドサイズ
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_BANNER_WIDE_X2_SIZE"),  () => {
        sampleGUI.ButtonShowBannerWideX2Size ();
      });
      // バナー表示 - バナー表示X2 - ラージバナー縦
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_BANNER_LARGE_PORTRAIT_X2"),  () => {
        sampleGUI.ButtonShowBanneLargePortraitX2R ();
      });
      // バナー表示 - バナー表示X2 - ラージバナー横
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_BANNER_LARGE_LANDSCAPE_X2"),  () => {
        sampleGUI.ButtonShowBanneLargeLandscapeX ();
      });
      // バナー表示 - バナー表示X2 - 標準サイズ - 中央
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_BANNER_STANDARD_CENTER_X2"),  () => {
        sampleGUI.ButtonShowBannerStandardCenterX2 ();
      });
      // バナー表示 - バナー表示X2 - ワイドサイズ - 中央
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_BANNER_WIDE_CENTER_X2"),  () => {
        sampleGUI.ButtonShowBannerWideCenterX2 ();
      });
      #endregion
      // 「バナーを消す」ボタン
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_CLOSE_BANNER"),  () => {
        // Created after both banner groups, so it follows the twelve banner-display buttons as the
        // 20th child.
        sampleGUI.ButtonCloseBanner ();
      });
      // 「バナー表示エフェクト」ボタン  - 下に移動
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SET_BANNER_EFFECT_DOWNWARD"),  () => {
        sampleGUI.ButtonSetBannerEffectDownward ();
      });
      // 「バナー表示エフェクト」ボタン  - 上に移動
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SET_BANNER_EFFECT_UPWARD"),  () => {
        sampleGUI.ButtonSetBannerEffectUpward ();
      });
      #region バナーウォール
      // バナー標準タグ
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_BANNER_STANDARD_TAG"),  () => {
        // First of eleven entries in the banner wall group.
        sampleGUI.ButtonShowBannerStandardTag ();
      });
      // バナーワイドタグ
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_BANNER_WIDE_TAG"), () => {
        sampleGUI.ButtonShowBannerWideTag ();
      });
      // 「バナー一覧」ボタン - Portrait
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_BANNER_WALL_PORTRAIT"),  () => {
        sampleGUI.ButtonOpenBannerWallPortrait ();
      });
      // 「バナー一覧」ボタン - Landscape
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_BANNER_WALL_LANDSCAPE"),  () => {
        sampleGUI.ButtonOpenBannerWallLandscape ();
      });
      // バナーウォール標準タグ,縦
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_BANNER_WALL_PORTRAIT_TAG"), () => {
        sampleGUI.ButtonOpenBannerWallPortraitWithTag ();
      });
      // バナーウォール標準タグ,横
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_BANNER_WALL_LANDSCAPE_TAG"), () => {
        sampleGUI.ButtonOpenBannerWallLandscapeWithTag ();
      });
      // 「バナー一覧」ボタン - Portrait - Reverse
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_BANNER_WALL_REVERSE_PORTRAIT"),  () => {
        sampleGUI.ButtonOpenBannerWallReversePortrait ();
      });
      // 「バナー一覧」ボタン - Landscape - Reverse
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_BANNER_WALL_REVERSE_LANDSCAPE"),  () => {
        sampleGUI.ButtonOpenBannerWallReverseLandscape ();
      });
      // 「バナー一覧」ボタン - Portrait - Sensor
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_BANNER_WALL_SENSOR_PORTRAIT"), () => {
        sampleGUI.ButtonOpenBannerWallSensorPortrait ();
      });
      // 「バナー一覧」ボタン - Landscape - Sensor
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_BANNER_WALL_SENSOR_LANDSCAPE"),  () => {
        sampleGUI.ButtonOpenBannerWallSensorLandscape ();
      });
      // 「バナー一覧」ボタン - 4Way
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_BANNER_WALL_SENSOR"),  () => {
        sampleGUI.ButtonOpenBannerWallSensor ();
      });
      #endregion バナーウォール
      #region 広告の一覧
      // 「広告一覧」ボタン - 白背景
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_OFFER_IMAGE_WHITE"),  () => {
        // First of nineteen entries in the offer list group, the largest block of buttons.
        sampleGUI.ButtonShowOfferImageWhite ();
      });
      // 「広告一覧」ボタン - 黒背景
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_OFFER_IMAGE_BLACK"), () => {
        sampleGUI.ButtonShowOfferImageBlack ();
      });

      // 広告ウォール - Portrait
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_OFFER_LIST_PORTRAIT"),  () => {
        sampleGUI.ButtonOpenOfferListPortrait ();
      });
      // 広告ウォール- Landscape
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_OFFER_LIST_LANDSCAPE"),  () => {
        sampleGUI.ButtonOpenOfferListLandscape ();
      });
      // 広告ウォール - Portrait with tag
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_OFFER_LIST_PORTRAIT_TAG"),  () => {
        sampleGUI.ButtonOpenOfferListPortraitWithTag ();
      });
      // 広告ウォール- Landscape with tag
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_OFFER_LIST_LANDSCAPE_TAG"),  () => {
        sampleGUI.ButtonOpenOfferListLandscapeWithTag ();
      });
      // 広告ウォール - Portrait - Reverse
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_OFFER_LIST_PORTRAIT_REVERSE"),  () => {
        sampleGUI.ButtonOpenOfferListPortraitReverse ();
      });
      // 広告ウォール- Landscape - Reverse
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_OFFER_LIST_LANDSCAPE_REVERSE"),  () => {
        sampleGUI.ButtonOpenOfferListLandscapeReverse ();
      });
      // 広告ウォール - Sensor - Portrait
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_OFFER_LIST_SENSOR_PORTRAIT"), () => {
        sampleGUI.ButtonOpenOfferListSensorPortrait ();
      });
      // 広告ウォール - Sensor - Landscape
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_OFFER_LIST_SENSOR_LANDSCAPE"),  () => {
        sampleGUI.ButtonOpenOfferListSensorLandscape ();
      });
      // 広告ウォール - 4Way
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_OFFER_LIST_SENSOR_4_WAY"),  () => {
        sampleGUI.ButtonOpenOfferListSensor4Way ();
      });
      // 広告ウォール - グローバル向き - Portrait
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_OFFER_LIST_GLOBAL_ORIENTATION_PORTRAIT"),  () => {
        sampleGUI.ButtonOpenOfferListGlobalOrientationPortrait ();
      });
      // 広告ウォール - グローバル向き - Landscape
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_OFFER_LIST_GLOBAL_ORIENTATION_LANDSCAPE"),  () => {
        sampleGUI.ButtonOpenOfferListGlobalOrientationLandscape ();
      });
      // 広告ウォール - グローバル向き - Portrait - Reverse
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_OFFER_LIST_GLOBAL_ORIENTATION_PORTRAIT_REVERSE"),  () => {
        sampleGUI.ButtonOpenOfferListGlobalOrientationReversePortrait ();
      });
      // 広告ウォール - グローバル向き - Landscape - Reverse
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_OFFER_LIST_GLOBAL_ORIENTATION_LANDSCAPE_REVERSE"),  () => {
        sampleGUI.ButtonOpenOfferListGlobalOrientationReverseLandscape ();
      });
      // 広告ウォール - グローバル向き - Sensor - Portrait
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_OFFER_LIST_GLOBAL_ORIENTATION_SENSOR_PORTRAIT"),  () => {
        sampleGUI.ButtonOpenOfferListGlobalOrientationSensorPortrait ();
      });
      // 広告ウォール - グローバル向き - Sensor - Landscape
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_OFFER_LIST_GLOBAL_ORIENTATION_SENSOR_LANDSCAPE"),  () => {
        sampleGUI.ButtonOpenOfferListGlobalOrientationSensorLandscape ();
      });
      // 広告ウォール - グローバル向き - 4Way
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_OFFER_LIST_GLOBAL_ORIENTATION_SENSOR"), () => {
        sampleGUI.ButtonOpenOfferListGlobalOrientationSensore ();
      });
      // 広告ウォール - グローバル向き
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_OPEN_OFFER_LIST_GLOBAL_ORIENTATION_CHOICE"), () => {
        sampleGUI.ButtonOpenOfferListGlobalOrientation ();
      });
      #endregion 広告の一覧
      #region 【iOS】App Review Prompt
      // 【iOS】App Review Prompt
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_REVIEW_DIALOG"), () => {
        // Registered on every platform; nothing in this class restricts these two entries to any
        // particular platform.
        sampleGUI.ButtonShowReviewDialog ();
      });
      // 【iOS】App Review Prompt with tag
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_REVIEW_DIALOG_TAG"), () => {
        sampleGUI.ButtonShowReviewDialogWithTag ();
      });
      #endregion
      #region リワード報酬予定取得API
      // リワード報酬予定取得API
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_NUMBER_REWARDS"), () => {
        sampleGUI.ButtonShowNumberOfRewards ();
      });
      // 「リワード報酬予定取得API」ボタン - 下に移動
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SET_REWAERD_DISPLAY_EFFECT_DOWNWARD"), () => {
        sampleGUI.ButtonSetRewaerdDisplayEffectDownward ();
      });
      // 「リワード報酬予定取得API」ボタン  - 上に移動
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SET_REWAERD_DISPLAY_EFFECT_UPWARD"),  () => {
        sampleGUI.ButtonSetRewaerdDisplayEffectUpward ();
      });
      #endregion リワード報酬予定取得API
      #region New offer API
      // New offer API - 赤背景
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_NEW_OFFER_BADGE_IMAGE_RED"), () => {
        sampleGUI.ButtonShowNewOfferBadgeImageRed ();
      });
      // New offer API - 青背景
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_NEW_OFFER_BADGE_IMAGE_BLUE"),  () => {
        sampleGUI.ButtonShowNewOfferBadgeImageBlue ();
      });
      // New offer API - 灰色背景
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_NEW_OFFER_BADGE_IMAGE_GREY"),  () => {
        sampleGUI.ButtonShowNewOfferBadgeImageGray ();
      });
      // 新着広告有無判定API
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_CHECK_NEW_OFFER"),  () => {
        sampleGUI.ButtonCheckNewOffer ();
      });
      #endregion New offer API
      // ポイント獲得API
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_GET_POINT"),  () => {
        sampleGUI.ButtonGetPoint ();
      });
      // velnelin SDKデバッグ情報表示
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_SHOW_DEBUG_INFO"),  () => {
        sampleGUI.ButtonShowDebugInfo ();
      });
      // velnelin SDKユーザ情報リセット
      SetButtonOnClick (GameStrings.Instance.GetGameStrings ("BUTTON_CLEAR_USER_DATA"), () => {
        // Last call, so this button is the last child of this object and ends the menu.
        sampleGUI.ButtonClearUserData ();
      });
    }

    /// <summary>
    /// Clones the prefab and attaches it under this object's transform; nothing else is configured
    /// here, so all look and layout come from the prefab and the parent.
    /// </summary>
    private GameObject CreateButtonObject() {
      GameObject buttonObj = Instantiate (button);
      // With worldPositionStays false, the clone keeps the prefab's local position, rotation and
      // scale instead of being adjusted to preserve its world placement. The call also appends it
      // as the last sibling, which is why the buttons follow the call order.
      buttonObj.transform.SetParent (this.transform, false);
      return buttonObj;
    }

    /// <summary>
    /// Creates one menu entry whose label is str and whose click runs action. Nothing checks for
    /// repeats, so two calls with the same key produce two separate buttons.
    /// </summary>
    private void SetButtonOnClick(string str, Action action) {
      GameObject buttonObj = CreateButtonObject ();
      
      // Button
      Button btn = buttonObj.GetComponent<Button> ();
      // Adds one runtime listener to this fresh clone; the wrapper only forwards to action. A null
      // action is not rejected here and would only throw when the button is clicked.
      btn.onClick.AddListener(() => {
        action();
      });
      
      // Text
      Text text = buttonObj.transform.FindChild ("Text").gameObject.GetComponent<Text> ();
      // An empty str, as returned for a missing key, leaves the button blank rather than failing.
      text.text = str;
    }

  }
}
