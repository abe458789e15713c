/*
 * Tests the training screen: taps giving experience and levels, rank goals, stat points, relics,
 * the ruby shop, volumes, help pages, tutorials, save and reload, and sprite effects. Play.Tap and
 * the 110 ms sleeps keep taps outside the 100 ms tap guard, while Play.Frames moves game time
 * without waiting. Tests set StatusEngine fields directly to reach thresholds, then check
 * counters, costs and which buttons are shown.
 */
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrainingTests
{
    [Fact]
    public void TapsGiveExpWithAPopUpAndLevelUp()
    {
        using (var play = new Play())
        {
            play.NewMonster();
            // Each tap gives 10 experience and spawns a popup, which is removed after 1.5 s of
            // frames.
            Assert.Contains("ExpAnimation/ExpGet(Clone)/get_exp_num \"10\"", play.Tap(1));
            Play.Frames(1.5f);
            Assert.Empty(Play.Get<ExpAnimation>().transform.Cast<Transform>());
            // Ten taps in total (100 experience) reach level 2, set the next goal to 140 and grant
            // 5 stat points.
            string output = play.Tap(9);
            Assert.Equal(2, Play.Status.MonsterLv);
            Assert.Equal(140, Play.Status.NextExp);
            Assert.Equal(5, Play.Status.StPoint);
            Assert.Contains("sound SEPlayer: LvUpSE", output);
            Assert.Contains("SubtutorialEngine/LevelUpSubTuto shown", output);
            Assert.Contains("モンスターのレベルが1アップ", Play.Text("StatusEngine/LevelUpText"));
        }
    }

    [Fact]
    public void TapsCloserThan100msAreDropped()
    {
        using (var play = new Play())
        {
            play.NewMonster();
            play.Tap(1);
            // This tap comes right after Play.Tap's, inside 100 ms, so it is dropped and the count
            // stays at 1.
            play.Do("TriggerEngine.TapGetExp");
            Assert.Equal(1, Play.Status.TotalTapCount);
        }
    }

    [Fact]
    public void RankRisesAtTheTapGoal()
    {
        using (var play = new Play())
        {
            play.NewMonster();
            // At 19 of 20, one tap reaches the goal: rank 2, 12 experience per tap and a next goal
            // of 30.
            Play.Status.NowTapCount = 19;
            play.Tap(1);
            Assert.Equal(new[] { 2, 12, 30 }, new[] { Play.Status.TamerRank, Play.Status.GetExp, Play.Status.NextTapCount });
        }
    }

    [Fact]
    public void StatPointsAreSpentOnlyWhenThereAreEnough()
    {
        using (var play = new Play())
        {
            play.NewMonster();
            // Twelve points are enough for the +10 HP button, so the refresh shows it.
            Play.Status.StPoint = 12;
            int hp = Play.Status.MonsterHp;
            Assert.Contains("SceneManager/HpTen shown", play.Do("SceneManager.PointAssinButtonReNew"));
            Thread.Sleep(110);
            Assert.Contains("SceneManager/HpTen hidden", play.Do("TriggerEngine.TapAssignHp10"));
            Thread.Sleep(110);
            // With only 2 points left, the second +10 tap changes nothing.
            play.Do("TriggerEngine.TapAssignHp10");
            Assert.Equal(new[] { hp + 10, 2 }, new[] { Play.Status.MonsterHp, Play.Status.StPoint });
            Thread.Sleep(110);
            // After spending 1 on speed, the refresh keeps the +1 button and hides the +10 button.
            play.Do("TriggerEngine.TapAssignSpd1", "SceneManager.PointAssinButtonReNew");
            Assert.Equal(1, Play.Status.StPoint);
            Assert.True(Play.Shown("SceneManager/SpdOne"));
            Assert.False(Play.Shown("SceneManager/SpdTen"));
        }
    }

    [Fact]
    public void RelicsAreBoughtWhenAffordable()
    {
        using (var play = new Play())
        {
            play.NewMonster();
            // Fifteen relics pay for relic 1, leaving 5, raising the HP correction to 120 and its
            // level to 2.
            Play.Status.NowRerickCount = 15;
            Thread.Sleep(110);
            play.Do("TriggerEngine.TapRerick1Buy");
            Assert.Equal(new[] { 5, 14, 120, 2 }, new[] { Play.Status.NowRerickCount, Play.Status.RerickNum1, Play.Status.RerickCorHpNum, Play.Status.Rerick1Lv });
            Thread.Sleep(110);
            // Five relics cannot pay for relic 2, so attack stays at 100 and its button is hidden.
            play.Do("TriggerEngine.TapRerick2Buy", "SceneManager.RerickButtonReNew");
            Assert.Equal(100, Play.Status.RerickCorAtkNum);
            Assert.False(Play.Shown("SceneManager/Rerick2Button"));
        }
    }

    [Fact]
    public void TheRubyShopSellsItemsOnce()
    {
        using (var play = new Play())
        {
            play.NewMonster();
            // Item 2 costs 100 of the 250 rubies, leaving 150.
            Play.Status.RubyNum = 250;
            Thread.Sleep(110);
            Assert.Contains("ShopPopupManager/ShopPopUpWin shown", play.Do("TriggerEngine.ShopPopUpView2"));
            Assert.Contains("ルビーを100個消費", Play.Text("ShopPopupManager/ShopConfText"));
            play.Do("ShopPopupManager.ShopItemBuy2", "ShopPopupManager.ShopUpResultClose");
            Assert.Equal(150, Play.Status.RubyNum);
            Assert.True(Play.Shown("SceneManager/Item2BuyCompIcon"));
            Assert.False(Play.Shown("SceneManager/ShopUpBuy2Button"));
            Assert.False(Play.Shown("SceneManager/ShopUpBuy5Button"));
            // Once item 2 is bought, a tap gives 15 experience instead of 10.
            Assert.Contains("get_exp_num \"15\"", play.Tap(1));
        }
    }

    [Fact]
    public void MenuSetsAndSavesTheVolumes()
    {
        using (var play = new Play())
        {
            play.NewMonster();
            Thread.Sleep(110);
            Assert.Contains("SceneManager/ExpMenuObj shown", play.Do("TriggerEngine.MenuCall"));
            string output = play.Do("MenuButtonEngine.BGM01Set", "MenuButtonEngine.SE00Set", "UISEPlayer.TapSEPlay");
            // BGM01 sets the volume to 0.3, while SE00 makes sounds play at 0.0.
            Assert.Equal(0.3f, Play.Get<BGMPlayer>().GetComponent<AudioSource>().volume);
            Assert.Contains("MenuButtonEngine/BGM01 hidden", output);
            Assert.Contains("sound UISEPlayer: TapSE at 0.0", output);
            Assert.Contains("SceneManager/TitleCanvas shown", play.Do("SceneManager.TitleReturn"));
            // Returning to the title saved the settings; after the restart the stored levels read
            // SE 0 and BGM 1.
            play.Start();
            Assert.Equal(new[] { 0, 1 }, new[] { Play.Status.SEVolume, Play.Status.BGMVolume });
        }
    }

    [Fact]
    public void HelpPagesTurn()
    {
        using (var play = new Play())
        {
            play.NewMonster();
            Thread.Sleep(110);
            play.Do("TriggerEngine.MenuCall");
            // Opening help hides the menu, and the page counter runs to 7.
            Assert.Contains("SceneManager/ExpMenuObj hidden", play.Do("HeplEngine.HelpOpen"));
            Assert.True(Play.Shown("HeplEngine/HelpCanvas"));
            string output = play.Do("HeplEngine.HelpNextTap", "HeplEngine.HelpNextView");
            Assert.Contains("animator HelpCanvas: page2_go", output);
            Assert.Equal("2/7", Play.Text("HeplEngine/HelpPageNumText"));
            play.Do("HeplEngine.HelpPrevTap", "HeplEngine.HelpNextView");
            Assert.Equal("1/7", Play.Text("HeplEngine/HelpPageNumText"));
            // Closing help shows the menu again and resets the counter to page 1.
            Assert.Contains("SceneManager/ExpMenuObj shown", play.Do("HeplEngine.HelpNextTap", "HeplEngine.HelpNextView", "HeplEngine.HelpClose"));
            Assert.Equal("1/7", Play.Text("HeplEngine/HelpPageNumText"));
            Assert.Contains("SceneManager/ExpMenuObj hidden", play.Do("WipeEngine.EXPMenuVanish"));
        }
    }

    [Fact]
    public void ATutorialStepsThroughAndLiftsTheTapBlock()
    {
        using (var play = new Play())
        {
            play.NewMonster();
            // While the tutorial runs, the background does not take raycasts; five steps finish it
            // and turn them back on.
            Assert.False(Runner.Find("SubtutorialEngine/ExpBg").GetComponent<Image>().raycastTarget);
            for (int i = 0; i < 4; i++) play.Do("SubtutorialEngine.FirstExpTAP");
            Assert.Contains("説明は以上です", Play.Text("SubtutorialEngine/SubtutoExpText"));
            Assert.Contains("SubtutorialEngine/ExpSubTuto hidden", play.Do("SubtutorialEngine.FirstExpTAP"));
            Assert.True(Runner.Find("SubtutorialEngine/ExpBg").GetComponent<Image>().raycastTarget);
            // Pausing saves the finished tutorial, so the restart does not show it again.
            play.Do("pause");
            play.Start();
            Assert.DoesNotContain("ExpSubTuto shown", play.Do("SceneManager.TitleMove"));
        }
    }

    [Fact]
    public void PauseSavesResumeReloadsAndTheDebugButtonsSave()
    {
        using (var play = new Play())
        {
            play.NewMonster();
            // The debug buttons set rubies and relics to 100 each, and pause saves them.
            play.Do("SaveSystem.RubyDebug", "SaveSystem.RerickDebug", "pause");
            // The 999 exists only in memory; resume reloads the save and brings back 100.
            Play.Status.RubyNum = 999;
            play.Do("resume");
            Assert.Equal(new[] { 100, 100 }, new[] { Play.Status.RubyNum, Play.Status.NowRerickCount });
            // After a full reset is saved, the restart begins with the opening again.
            play.Do("SaveSystem.DataAllReset", "pause");
            play.Start();
            Assert.Contains("SceneManager/OpeningCanvas shown", play.Do("SceneManager.TitleMove"));
        }
    }

    [Fact]
    public void SpritesAndSmallEffects()
    {
        using (var play = new Play())
        {
            play.NewMonster();
            // Monster sprite names use a three-digit ID, while the enemy sprite for ID 7 is named
            // 07_9.
            string id = Play.Status.MonsterID.ToString("D3");
            Assert.Equal(id, Runner.Find("MonsterIconImage/ownerMonsterIcon").GetComponent<Image>().sprite.name);
            Assert.Contains("sprite " + id + "_0", play.Do("MonsterImage.MonsterWait01"));
            Assert.Contains("sprite " + id + "_1", play.Do("MonsterImage.MonsterWait02"));
            Play.Battle.EnemyID = 7;
            Assert.Contains("sprite 07_9", play.Do("EnemyImage.EnemyWait01", "EnemyImage.EnemyAttack04"));
            Assert.Contains("animator MonsterAnimation: vibelation", play.Do("MonsterAnimation.MonsterTap"));
            Assert.Contains("scale (1.1, 1.1, 1.1)", play.Do("ButtonAnimation.PointDown"));
            Assert.Contains("+ TapEffect/Prefab(Clone)", play.Do("tap"));
            // The tap effect is removed within 0.7 s, and the cube has turned by then.
            Assert.Contains("- TapEffect/Prefab(Clone)", play.Do("wait 0.7"));
            Assert.NotEqual(0, Play.Get<RatateCube>().transform.eulerAngles.y);
            play.Tap(2);
            // EXPKill removes an experience popup that the two taps spawned.
            Assert.Contains("- ExpAnimation/ExpGet(Clone)", play.Do("ExpKiller.EXPKill"));
        }
    }
}
