/*
 * Drives the shop's confirmation and result popups for items 2 to 5. A View method opens the
 * shared window with one item panel, the current ruby count and the price. Close hides the window.
 * A Buy method hands the purchase to StatusEngine, hides the window and shows a result popup. The
 * values in the result text are read after StatusEngine's call returns, so any change that call
 * makes to them shows in the text. Closing the result asks SceneManager to recheck the shop
 * buttons against the new state.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton&lt;ShopPopupManager&gt; provides the shared instance, matching how the other managers
/// here are reached.
/// </summary>
public class ShopPopupManager : Singleton<ShopPopupManager>
{
	/// <summary>
	/// Shows the ruby count as it stands when a popup opens.
	/// </summary>
	public Text PopUpRubyNum;
    public Text ShopConfText;
    public GameObject ShopPopUp2;
    public GameObject ShopPopUp3;
    public GameObject ShopPopUp4;
    public GameObject ShopPopUp5;
    public GameObject ShopPopUpWin;
    public Text ShopResultText;
    public GameObject ItemBuyResultPopUp;

    /// <summary>
    /// The View methods differ only in which panel is left visible and which price is shown.
    /// Exactly one of the four panels is active afterwards.
    /// </summary>
    public void ShopPopUpView2()
    {
        UISEPlayer.Instance.DecisionSEPlay();
        PopUpRubyNum.text = string.Format("{0}個", StatusEngine.Instance.RubyNum);
        ShopPopUpWin.gameObject.SetActive(true);
        ShopPopUp2.gameObject.SetActive(true);
        ShopPopUp3.gameObject.SetActive(false);
        ShopPopUp4.gameObject.SetActive(false);
        ShopPopUp5.gameObject.SetActive(false);
        ShopConfText.text = string.Format("ルビーを{0}個消費して下記を購入します。\nよろしいですか？", StatusEngine.Instance.ShopUpItem2Num);
    }

    public void ShopPopUpView3()
    {
        UISEPlayer.Instance.DecisionSEPlay();
        PopUpRubyNum.text = string.Format("{0}個", StatusEngine.Instance.RubyNum);
        ShopPopUpWin.gameObject.SetActive(true);
        ShopPopUp2.gameObject.SetActive(false);
        ShopPopUp3.gameObject.SetActive(true);
        ShopPopUp4.gameObject.SetActive(false);
        ShopPopUp5.gameObject.SetActive(false);
        ShopConfText.text = string.Format("ルビーを{0}個消費して下記を購入します。\nよろしいですか？", StatusEngine.Instance.ShopUpItem3Num);
    }

    public void ShopPopUpView4()
    {
        UISEPlayer.Instance.DecisionSEPlay();
        PopUpRubyNum.text = string.Format("{0}個", StatusEngine.Instance.RubyNum);
        ShopPopUpWin.gameObject.SetActive(true);
        ShopPopUp2.gameObject.SetActive(false);
        ShopPopUp3.gameObject.SetActive(false);
        ShopPopUp4.gameObject.SetActive(true);
        ShopPopUp5.gameObject.SetActive(false);
        ShopConfText.text = string.Format("ルビーを{0}個消費して下記を購入します。\nよろしいですか？", StatusEngine.Instance.ShopUpItem4Num);
    }

    public void ShopPopUpView5()
    {
        UISEPlayer.Instance.DecisionSEPlay();
        PopUpRubyNum.text = string.Format("{0}個", StatusEngine.Instance.RubyNum);
        ShopPopUpWin.gameObject.SetActive(true);
        ShopPopUp2.gameObject.SetActive(false);
        ShopPopUp3.gameObject.SetActive(false);
        ShopPopUp4.gameObject.SetActive(false);
        ShopPopUp5.gameObject.SetActive(true);
        ShopConfText.text = string.Format("ルビーを{0}個消費して下記を購入します。\nよろしいですか？", StatusEngine.Instance.ShopUpItem5Num);
    }

    /// <summary>
    /// Hides the window and all four panels, so the next View starts from a clean state.
    /// </summary>
    public void ShopPopUpClose()
    {
        UISEPlayer.Instance.CancelSEPlay();
        ShopPopUpWin.gameObject.SetActive(false);
        ShopPopUp2.gameObject.SetActive(false);
        ShopPopUp3.gameObject.SetActive(false);
        ShopPopUp4.gameObject.SetActive(false);
        ShopPopUp5.gameObject.SetActive(false);
    }

    /// <summary>
    /// Purchase logic and ruby deduction live in StatusEngine.ShopItemBuy2. This method handles
    /// only sound and popups.
    /// </summary>
    public void ShopItemBuy2()
    {
        UISEPlayer.Instance.DecisionSEPlay();
        StatusEngine.Instance.ShopItemBuy2();
        ShopPopUpWin.gameObject.SetActive(false);
        ShopPopUp2.gameObject.SetActive(false);
        ShopPopUp3.gameObject.SetActive(false);
        ShopPopUp4.gameObject.SetActive(false);
        ShopPopUp5.gameObject.SetActive(false);
        // Item 2's result text reports raised EXP and item 3's reports raised relics. Items 4 and
        // 5 also show the points granted from their Pram values.
        ShopResultText.text = string.Format("ルビーを{0}個消費し\nこのモンスターが獲得するEXPが\nアップしました", StatusEngine.Instance.ShopUpItem2Num);
        ItemBuyResultPopUp.gameObject.SetActive(true);
    }

    public void ShopItemBuy3()
    {
        UISEPlayer.Instance.DecisionSEPlay();
        StatusEngine.Instance.ShopItemBuy3();
        ShopPopUpWin.gameObject.SetActive(false);
        ShopPopUp2.gameObject.SetActive(false);
        ShopPopUp3.gameObject.SetActive(false);
        ShopPopUp4.gameObject.SetActive(false);
        ShopPopUp5.gameObject.SetActive(false);
        ShopResultText.text = string.Format("ルビーを{0}個消費し\nこのモンスターが獲得するレリックが\nアップしました", StatusEngine.Instance.ShopUpItem3Num);
        ItemBuyResultPopUp.gameObject.SetActive(true);
    }

    public void ShopItemBuy4()
    {
        UISEPlayer.Instance.DecisionSEPlay();
        StatusEngine.Instance.ShopItemBuy4();
        ShopPopUpWin.gameObject.SetActive(false);
        ShopPopUp2.gameObject.SetActive(false);
        ShopPopUp3.gameObject.SetActive(false);
        ShopPopUp4.gameObject.SetActive(false);
        ShopPopUp5.gameObject.SetActive(false);
        // The Pram value fills the {1} slot as the number of points gained.
        ShopResultText.text = string.Format("ルビーを{0}個消費し\nこのモンスターの割り振りを\n{1}pt獲得しました", StatusEngine.Instance.ShopUpItem4Num, StatusEngine.Instance.ShopUpItem4Pram);
        ItemBuyResultPopUp.gameObject.SetActive(true);
    }
    public void ShopItemBuy5()
    {
        UISEPlayer.Instance.DecisionSEPlay();
        StatusEngine.Instance.ShopItemBuy5();
        ShopPopUpWin.gameObject.SetActive(false);
        ShopPopUp2.gameObject.SetActive(false);
        ShopPopUp3.gameObject.SetActive(false);
        ShopPopUp4.gameObject.SetActive(false);
        ShopPopUp5.gameObject.SetActive(false);
        ShopResultText.text = string.Format("ルビーを{0}個消費し\nこのモンスターの割り振りを\n{1}pt獲得しました", StatusEngine.Instance.ShopUpItem5Num, StatusEngine.Instance.ShopUpItem5Pram);
        ItemBuyResultPopUp.gameObject.SetActive(true);
    }

    /// <summary>
    /// Calling ShopUpButtonReNew after a purchase hides buttons that can no longer be afforded and
    /// shows the completion icon once item 2's or item 3's Pram exceeds 100.
    /// </summary>
    public void ShopUpResultClose()
    {
        UISEPlayer.Instance.CancelSEPlay();
        ItemBuyResultPopUp.gameObject.SetActive(false);
        SceneManager.Instance.ShopUpButtonReNew();
    }
}
