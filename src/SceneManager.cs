/*
 * Switches the game's screens by turning canvases and panels on and off, and keeps button
 * visibility in step with counters held in StatusEngine. TitleMove picks the first screen from the
 * stored flags. The canvas toggles then chain as NewMonster, NewMonsterStart, ChangeBattle,
 * BattleStart and BattleEnd, which either returns to the Exp screen or shows the death screen that
 * NewMonster later hides. The ReNew methods only read StatusEngine values and set visibility, so
 * they have to be called again after those values change. Each step also swaps the BGM track and
 * starts a one-time tutorial while that tutorial's flag is still 0.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton&lt;SceneManager&gt; supplies the Instance through which ShopPopupManager reaches
/// ShopUpButtonReNew.
/// </summary>
public class SceneManager : Singleton<SceneManager>
{
    public GameObject ExpCanvas;
    public GameObject BattleCanvas;
    /// <summary>
    /// Transition canvas that ChangeBattle shows and BattleStart hides again.
    /// </summary>
    public GameObject BattleCahngeCanvas;
    public GameObject MonsterDeadCanvas;
    public GameObject NewmonsterCanvas;
    public GameObject TitleCanvas;
    public GameObject OpeningCanvas;

    public GameObject MonsterStatus;
    public GameObject Rerick;
    public GameObject PointAssign;
    public GameObject TamerInfo;
    public GameObject Shop;

    /// <summary>
    /// Each tab has an "on" button object and an "Off" counterpart below; BaseRenew shows the on
    /// variant only for the selected tab.
    /// </summary>
    public GameObject MonsterStatusButton;
    public GameObject RerickButton;
    public GameObject PointAssignButton;
    public GameObject TamerInfoButton;
    public GameObject ShopButton;

    public GameObject MonsterStatusButtonOff;
    public GameObject RerickButtonOff;
    public GameObject PointAssignButtonOff;
    public GameObject TamerInfoButtonOff;
    public GameObject ShopButtonOff;

    /// <summary>
    /// Step buttons for spending 1, 10 or 100 points on each stat; PointAssinButtonReNew shows a
    /// step only while StPoint covers it.
    /// </summary>
    public GameObject HpOne;
    public GameObject HpTen;
    public GameObject HpHun;
    public GameObject AtkOne;
    public GameObject AtkTen;
    public GameObject AtkHun;
    public GameObject DefOne;
    public GameObject DefTen;
    public GameObject DefHun;
    public GameObject SpdOne;
    public GameObject SpdTen;
    public GameObject SpdHun;

    public GameObject Rerick1Button;
    public GameObject Rerick2Button;
    public GameObject Rerick3Button;
    public GameObject Rerick4Button;
    public GameObject Rerick5Button;

    /// <summary>
    /// Buy buttons exist for shop items 2 to 5 only, and completion icons only for items 2 and 3.
    /// </summary>
    public GameObject ShopUpBuy2Button;
    public GameObject ShopUpBuy3Button;
    public GameObject ShopUpBuy4Button;
    public GameObject ShopUpBuy5Button;

    public GameObject Item2BuyCompIcon;
    public GameObject Item3BuyCompIcon;

    public GameObject LoadingObj;

    public GameObject ExpMenuObj;

    public GameObject VelnelinRubyGetObj;

    public GameObject RewardWin;

    public GameObject VersionTxt;

    /// <summary>バトル画面の連打時間のしきい値(ms)</summary>
    private int allowTime = 100;
    /// <summary>バトル画面の前回のタップ時間(ms)</summary>
    private long pastTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;

    /// <summary>
    /// Resets the base menu to the MonsterStatus tab: its panel and on-button are shown, the other
    /// four panels and on-buttons are hidden, and their Off buttons are shown. BattleEnd and
    /// TitleReturn call it, so the menu reopens on this tab after either.
    /// </summary>
    public void BaseRenew()
    {
        MonsterStatus.SetActive(true);
        Rerick.SetActive(false);
        PointAssign.SetActive(false);
        TamerInfo.SetActive(false);
        Shop.SetActive(false);

        MonsterStatusButton.SetActive(true);
        RerickButton.SetActive(false);
        PointAssignButton.SetActive(false);
        TamerInfoButton.SetActive(false);
        ShopButton.SetActive(false);

        MonsterStatusButtonOff.SetActive(false);
        RerickButtonOff.SetActive(true);
        PointAssignButtonOff.SetActive(true);
        TamerInfoButtonOff.SetActive(true);
        ShopButtonOff.SetActive(true);

    }

    /// <summary>
    /// For items 2 and 3, a Pram above 100 counts as complete: the buy button hides and the icon
    /// shows whatever the ruby count. Otherwise the button shows only when RubyNum is at least the
    /// price, with equal counting as affordable. Example: RubyNum 5, price 10, Pram 50 hides both
    /// objects.
    /// </summary>
    public void ShopUpButtonReNew()
    {
        if (StatusEngine.Instance.RubyNum >= StatusEngine.Instance.ShopUpItem2Num) {
            if(StatusEngine.Instance.ShopUpItem2Pram >100)
            {
                ShopUpBuy2Button.gameObject.SetActive(false);
                Item2BuyCompIcon.gameObject.SetActive(true);
            }
            else
            {
                ShopUpBuy2Button.gameObject.SetActive(true);
                Item2BuyCompIcon.gameObject.SetActive(false);
            }            
        } else {
            if (StatusEngine.Instance.ShopUpItem2Pram > 100)
            {
                ShopUpBuy2Button.gameObject.SetActive(false);
                Item2BuyCompIcon.gameObject.SetActive(true);
            }
            else
            {
                ShopUpBuy2Button.gameObject.SetActive(false);
                Item2BuyCompIcon.gameObject.SetActive(false);
            }
        }

        if (StatusEngine.Instance.RubyNum >= StatusEngine.Instance.ShopUpItem3Num) {
            if (StatusEngine.Instance.ShopUpItem3Pram > 100)
            {
                ShopUpBuy3Button.gameObject.SetActive(false);
                Item3BuyCompIcon.gameObject.SetActive(true);
            }
            else
            {
                ShopUpBuy3Button.gameObject.SetActive(true);
                Item3BuyCompIcon.gameObject.SetActive(false);
            }
        } else {
            if (StatusEngine.Instance.ShopUpItem3Pram > 100)
            {
                ShopUpBuy3Button.gameObject.SetActive(false);
                Item3BuyCompIcon.gameObject.SetActive(true);
            }
            else
            {
                ShopUpBuy3Button.gameObject.SetActive(false);
                Item3BuyCompIcon.gameObject.SetActive(false);
            }
        }

        // Items 4 and 5 have no completion state and depend on the price check alone.
        if (StatusEngine.Instance.RubyNum >= StatusEngine.Instance.ShopUpItem4Num) {
            ShopUpBuy4Button.gameObject.SetActive(true);
        } else {
            ShopUpBuy4Button.gameObject.SetActive(false);
        }

        if (StatusEngine.Instance.RubyNum >= StatusEngine.Instance.ShopUpItem5Num) {
            ShopUpBuy5Button.gameObject.SetActive(true);
        } else {
            ShopUpBuy5Button.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Thresholds 1, 10 and 100 are checked independently and apply to all four stats at once.
    /// Example: StPoint 37 shows the One and Ten buttons and hides the Hun buttons.
    /// </summary>
    public void PointAssinButtonReNew()
    {
        if (StatusEngine.Instance.StPoint < 1) {
            HpOne.SetActive(false);
            AtkOne.SetActive(false);
            DefOne.SetActive(false);
            SpdOne.SetActive(false);
        } else {
            HpOne.SetActive(true);
            AtkOne.SetActive(true);
            DefOne.SetActive(true);
            SpdOne.SetActive(true);
        }

        if (StatusEngine.Instance.StPoint < 10) {
            HpTen.SetActive(false);
            AtkTen.SetActive(false);
            DefTen.SetActive(false);
            SpdTen.SetActive(false);
        } else {
            HpTen.SetActive(true);
            AtkTen.SetActive(true);
            DefTen.SetActive(true);
            SpdTen.SetActive(true);
        }

        if (StatusEngine.Instance.StPoint < 100) {
            HpHun.SetActive(false);
            AtkHun.SetActive(false);
            DefHun.SetActive(false);
            SpdHun.SetActive(false);
        } else {
            HpHun.SetActive(true);
            AtkHun.SetActive(true);
            DefHun.SetActive(true);
            SpdHun.SetActive(true);
        }
    }

    /// <summary>
    /// Each of the five buttons appears once NowRerickCount reaches its own RerickNum threshold.
    /// Because the checks are independent, the thresholds do not have to be in ascending order.
    /// </summary>
    public void RerickButtonReNew()
    {
        if (StatusEngine.Instance.NowRerickCount >= StatusEngine.Instance.RerickNum1) {
            Rerick1Button.gameObject.SetActive(true);
        }else {
            Rerick1Button.gameObject.SetActive(false);
        }

        if (StatusEngine.Instance.NowRerickCount >= StatusEngine.Instance.RerickNum2) {
            Rerick2Button.gameObject.SetActive(true);
        } else {
            Rerick2Button.gameObject.SetActive(false);
        }

        if (StatusEngine.Instance.NowRerickCount >= StatusEngine.Instance.RerickNum3) {
            Rerick3Button.gameObject.SetActive(true);
        } else {
            Rerick3Button.gameObject.SetActive(false);
        }

        if (StatusEngine.Instance.NowRerickCount >= StatusEngine.Instance.RerickNum4) {
            Rerick4Button.gameObject.SetActive(true);
        } else {
            Rerick4Button.gameObject.SetActive(false);
        }

        if (StatusEngine.Instance.NowRerickCount >= StatusEngine.Instance.RerickNum5) {
            Rerick5Button.gameObject.SetActive(true);
        } else {
            Rerick5Button.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Hides the Exp menu and shows the transition canvas with the appearance BGM. BattleStart
    /// finishes the switch.
    /// </summary>
    public void ChangeBattle()
    {
        ExpMenuObj.SetActive(false);
        BGMPlayer.Instance.EnemyAppearBGMPlay();
        BattleCahngeCanvas.SetActive(true);
    }

    /// <summary>
    /// Also reached from TitleMove on resume, so battle stats are set up on every entry, not only
    /// after ChangeBattle.
    /// </summary>
    public void BattleStart()
    {
        BGMPlayer.Instance.BattleBGMPlay();
        BattleCahngeCanvas.SetActive(false);
        ExpCanvas.SetActive(false);
        BattleCanvas.SetActive(true);
        
        BattleStatusEngine.Instance.BattleStatusSet();
        if(SubtutorialEngine.Instance.FirstBattleFlg == 0)
        {
            SubtutorialEngine.Instance.FirstBattle();
        }
    }

    /// <summary>
    /// バトル終了タップ検知メソッド
    /// </summary>
    public void BattleEndTAP()
    {
        // The time is measured in milliseconds of the whole clock, so only a clock set back gives
        // a negative gap. Taps closer together than allowTime (100 ms) are ignored so a double tap
        // does not end the battle twice.
        if (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond - pastTime >= allowTime)
        {
            // The baseline moves only on an accepted tap. A run of rapid taps therefore gets
            // through once 100 ms have passed since the last accepted one.
            pastTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            BattleEnd();
        }
        else if (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond - pastTime < 0)
        {
            // Takes the new clock reading as the baseline so that later taps are measured against
            // it.
            pastTime = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            BattleEnd();
        }
    }

    /// <summary>
    /// ResultFlg selects the outcome: 1 takes the reward path and 2 the death path. Any other value
    /// only resets the menu, the battle phase and the notification text.
    /// </summary>
    public void BattleEnd()
    {
        BaseRenew();
        BattleStatusEngine.Instance.BattlePhaseReset();
        ExpManager.Instance.notificationTextUpdate();

        if (BattleStatusEngine.Instance.ResultFlg == 1)
        {
            BattleStatusEngine.Instance.ResultFlg = 0;//戻す

            // Each ending with ResultFlg 1 adds one to BreakHerosNum and three rubies, so 10
            // rubies become 13.
            StatusEngine.Instance.BreakHerosNum += 1;
            StatusEngine.Instance.RubyNum += 3;

            StatusEngine.Instance.NextTapNumPlus();
            // Runs again after the counters above have changed, so the text reflects their new
            // values.
            ExpManager.Instance.notificationTextUpdate();

            BGMPlayer.Instance.ExpBGMPlay();

            BattleCanvas.SetActive(false);
            ExpCanvas.SetActive(true);
            ExpKiller.Instance.EXPKill();

            // 新作アプリバナー広告を表示する
            ADEngine.Instance.PopUpPerLot();
		}
		else if (BattleStatusEngine.Instance.ResultFlg == 2)
        {
            // MonsterFlg 0 is saved at once, so the next TitleMove takes its NewMonster branch.
            // ResultFlg stays 2 here, but TitleMove tests MonsterFlg first.
            StatusEngine.Instance.MonsterFlg = 0;
            SaveSystem.Instance.MonsterFlgSaveData();

            MonsterTimeManager.Instance.DeadMonsterTimer();
            MonsterIconImage.Instance.DeathMonsterIcon();
            BGMPlayer.Instance.DeadBGMPlay();
            BattleCanvas.SetActive(false);
            MonsterDeadCanvas.SetActive(true);            
            DeadMonsterView.Instance.UpdateDeadResult();
            if(SubtutorialEngine.Instance.FirstMonsterDeadFlg == 0)
            {
                SubtutorialEngine.Instance.FirstDead();
            }
        }
    }

    /// <summary>
    /// Hides both screens that can lead here, the opening and the death canvas, then sets up a
    /// fresh monster.
    /// </summary>
    public void NewMonster()
    {
        OpeningCanvas.SetActive(false);
        MonsterTimeManager.Instance.StartMonsterTimer();
        MessageEngine.Instance.MonsterMessageSet();

        BGMPlayer.Instance.NewMonsterBGMPlay();
        MonsterDeadCanvas.SetActive(false);
        NewmonsterCanvas.SetActive(true);

        // Stats are reset before the name and status text is refreshed, so the text shows the
        // reset values.
        StatusEngine.Instance.MonsterStatusReset();
        NameSet.Instance.MonsterNewStatusTextUpdate();

        if (SubtutorialEngine.Instance.FirstNewMonsterFlg == 0)
        {
            SubtutorialEngine.Instance.FirstNewMonster();
        }
    }

    /// <summary>
    /// Commits the new monster and moves to the Exp screen.
    /// </summary>
    public void NewMonsterStart()
    {
        MessageEngine.Instance.MonsterMessageSet();

        // Both flags are set to 1 before MonsterDataSave, so the saved state keeps later TitleMove
        // calls out of the opening and NewMonster branches.
        StatusEngine.Instance.FirstFlg = 1;
        StatusEngine.Instance.MonsterFlg = 1;
        SaveSystem.Instance.MonsterDataSave();

        BookManager.Instance.BookButtonView();

        BGMPlayer.Instance.ExpBGMPlay();
        NewmonsterCanvas.SetActive(false);
        ExpCanvas.SetActive(true);
        ExpKiller.Instance.EXPKill();
        // Refreshes the point buttons so they match the StPoint of the new monster.
        PointAssinButtonReNew();
        MonsterIconImage.Instance.MonsterIcon();
        ExpManager.Instance.notificationTextUpdate();
        if (SubtutorialEngine.Instance.FirstExpFlg == 0)
        {
            SubtutorialEngine.Instance.FirstExp();
        }
    }

    /// <summary>
    /// Branch order matters. FirstFlg is tested first, then MonsterFlg, then ResultFlg, and the
    /// flags are read before DataAllLoad runs, so the choice rests on what StatusEngine already
    /// holds. Every branch hides TitleCanvas and LoadingObj.
    /// </summary>
    public void TitleMove()
    {
        if (StatusEngine.Instance.FirstFlg == 0) {//初回ログイン時
            // On first launch the save data is reset instead of loaded, and the opening starts.
            SaveSystem.Instance.DataAllReset();
            TitleCanvas.SetActive(false);
            LoadingObj.SetActive(false);
            OpeningCanvas.SetActive(true);
            OpManager.Instance.StartOP();
        }else if (StatusEngine.Instance.MonsterFlg == 0) {//狩猟承認フェーズ
            SaveSystem.Instance.DataAllLoad();
            TitleCanvas.SetActive(false);
            LoadingObj.SetActive(false);
            NewMonster();
        } else if(BattleStatusEngine.Instance.ResultFlg == 2) {//モンスター討伐直後
            SaveSystem.Instance.DataAllLoad();
            TitleCanvas.SetActive(false);
            LoadingObj.SetActive(false);
            BattleStart();
        } else {
            SaveSystem.Instance.DataAllLoad();
            TitleCanvas.SetActive(false);
            LoadingObj.SetActive(false);
            NewMonsterStart();
        }
    }

    /// <summary>
    /// PlayerPrefs.Save writes pending preference changes to disk before the title screen returns.
    /// </summary>
    public void TitleReturn()
    {
        PlayerPrefs.Save();//セーブ
        ExpCanvas.SetActive(false);
        TitleCanvas.SetActive(true);
        BaseRenew();
    }
}
