/*
 * Holds the player's monster stats, experience, tamer rank, currency and upgrade levels as public
 * fields, and changes them when the UI calls in. On Awake it either fills in defaults or asks
 * SaveSystem to load everything, depending on FirstFlg read from PlayerPrefs. A tap goes through
 * AddNowExp, which adds experience and then runs LevelUp and TamerRankUp, or switches to battle
 * once the current monster's tap budget is used up. Stat assignment, Rerick purchases and shop
 * buys each spend one counter, raise another, refresh a notification text through ExpManager and
 * save through a matching SaveSystem method. Many methods write through
 * Singleton<StatusEngine>.Instance rather than this, so both name the same data only when this
 * component is that instance.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StatusEngine : Singleton<StatusEngine>
{
    public int MonsterFlg;
    /// <summary>
    /// Zero means no saved game is assumed, so Awake loads defaults instead of calling SaveSystem.
    /// </summary>
    public int FirstFlg;
    public Text MonsterNameText;
   
    public int MonsterID;
    public int MonsterLv=1;
    /// <summary>
    /// Unspent stat points, gained 5 per monster level and from shop items 4 and 5, and spent by
    /// the Assign methods.
    /// </summary>
    public int StPoint;
    public int MonsterHp = 10;
    public int MonsterAtk =10;
    public int MonsterDef=10;
    public int MonsterSpd=10 ;
    public int TamerRank=1;
    public int NowExp;
    /// <summary>
    /// Experience per tap before the Rerick 5 and shop item 2 multipliers. TamerRankUp scales it by
    /// 1.2 each rank.
    /// </summary>
    public int GetExp = 10;
    /// <summary>
    /// Experience needed for the next monster level. LevelUp multiplies it by 1.4 on each level,
    /// and MonsterStatusReset sets it back to 100.
    /// </summary>
    public int NextExp=100;
    /// <summary>
    /// Taps counted toward the next tamer rank. They reset to 0 on each rank up, unlike
    /// TotalTapCount.
    /// </summary>
    public int NowTapCount = 0;
    public int NextTapCount = 20;
    /// <summary>
    /// Currency spent by the five Rerick purchases. Each RerickNum field is the current price of
    /// its purchase.
    /// </summary>
    public int NowRerickCount =0;
    public int Rerick1Lv = 1;
    public int RerickNum1 = 10;
    public int Rerick2Lv = 1;
    public int RerickNum2 = 10;
    public int Rerick3Lv = 1;
    public int RerickNum3 = 10;
    public int Rerick4Lv = 1;
    public int RerickNum4 = 10;
    public int Rerick5Lv = 1;
    public int RerickNum5 = 10;
    public int TotalTapCount;
    /// <summary>
    /// Percentage points added to one RerickCor field per Rerick purchase.
    /// </summary>
    public int RerickPalNum = 20;
    public int RerickCorHpNum = 100;
    public int RerickCorAtkNum = 100;
    public int RerickCorDefNum = 100;
    public int RerickCorSpdNum = 100;
    /// <summary>
    /// Percentage multiplier on experience per tap. At 100, GetExp passes through unchanged, and
    /// each Rerick 5 purchase adds RerickPalNum to it.
    /// </summary>
    public int RerickCorExpNum = 100;
    public int RubyNum = 200;
    /// <summary>
    /// The ShopUpItemNum fields are ruby prices that the ShopItemBuy methods subtract from RubyNum.
    /// </summary>
    public int ShopUpItem1Num = 0;
    public int ShopUpItem2Num = 100;
    public int ShopUpItem3Num = 100;
    public int ShopUpItem4Num = 100;
    public int ShopUpItem5Num = 300;
    /// <summary>
    /// Taps the current monster may earn experience from before AddNowExp switches to battle
    /// instead.
    /// </summary>
    public int NextEnemyTapCount = 50;
    public int DeadMonsterCount;
    public int MonsterTapCount;
    public int BreakHerosNum;
    public int MonsterPersona;
    /// <summary>
    /// ShopUpItem2Pram is read as a percentage in AddNowExp (100 gives ×1.0, 150 gives ×1.5). Items
    /// 4 and 5 add their Pram values straight to StPoint.
    /// </summary>
    public int ShopUpItem1Pram = 100;
    public int ShopUpItem2Pram = 100;
    public int ShopUpItem3Pram = 100;
    public int ShopUpItem4Pram = 20;
    public int ShopUpItem5Pram = 100;
    public int SEVolume = 1;//0;ナシ１;小さめ　２;普通３;大きめ
    public int BGMVolume = 1;//0;ナシ１;小さめ　２;普通３;大きめ
    
    
    
    /// <summary>
    /// Number of levels gained in the latest LevelUp call, used to build the level-up message.
    /// </summary>
    public int LevelUpCount;
    public Text LevelUpText;
    

    void Awake()
    {

        // PlayerPrefs.GetInt returns 0 when the key has never been stored, so a fresh install
        // takes the default branch.
        FirstFlg = PlayerPrefs.GetInt("FirstFlg");
        Debug.Log(FirstFlg);
        if (FirstFlg == 0)
        {
            // Defaults are set in code here and are not saved at this point.
            GetDefaultData();
        }
        else
        {
            Singleton<SaveSystem>.Instance.DataAllLoad();
        }
    }

    /// <summary>
    /// Maps the 0–3 setting to an audio volume. Any value other than 0, 1 or 2, including
    /// negatives, falls through to full volume 1.
    /// </summary>
    public float GetSEVolume()
    {
        if (SEVolume == 0)
        {
            return 0;
        }
        else if(SEVolume == 1)
        {
            return 0.3f;
        }
        else if (SEVolume == 2)
        {
            return 0.7f;
        }
        else
        {
            return 1;
        }
    }
    public float GetBGMVolume()
    {
        if (BGMVolume == 0)
        {
            return 0;
        }
        else if (BGMVolume == 1)
        {
            return 0.3f;
        }
        else if (BGMVolume == 2)
        {
            return 0.7f;
        }
        else
        {
            return 1;
        }
    }
    /// <summary>
    /// Resets all progress to a new-game state. It also restarts the ad and monster timers and
    /// clears every SubtutorialEngine first-time flag, so those tutorials show again. MonsterID,
    /// MonsterLv and ShopUpItem1, 4 and 5 Pram are not touched here. RubyNum becomes 0 even though
    /// its field initializer is 200.
    /// </summary>
    public void GetDefaultData()
    {
        SEVolume = 3;
        BGMVolume = 3;
        MonsterFlg = 0;
        FirstFlg = 0;
        StPoint = 0;
        MonsterHp = 10;
        MonsterAtk = 10;
        MonsterDef = 10;
        MonsterSpd = 10;
        TamerRank = 1;
        NowExp = 0;
        GetExp = 10;
        NextExp = 100;
        NextTapCount = 20;
        NowTapCount = 0;
        NowRerickCount = 0;
        RerickNum1 = 10;
        RerickNum2 = 10;
        RerickNum3 = 10;
        RerickNum4 = 10;
        RerickNum5 = 10;
        Rerick1Lv = 1;
        Rerick2Lv = 1;
        Rerick3Lv = 1;
        Rerick4Lv = 1;
        Rerick5Lv = 1;
        TotalTapCount = 0;
        RerickPalNum = 20;
        RerickCorHpNum = 100;
        RerickCorAtkNum = 100;
        RerickCorDefNum = 100;
        RerickCorSpdNum = 100;
        RerickCorExpNum = 100;
        RubyNum = 0;
        ShopUpItem1Num = 0;
        ShopUpItem2Num = 100;
        ShopUpItem3Num = 100;
        ShopUpItem4Num = 100;
        ShopUpItem5Num = 300;
        DeadMonsterCount =0;
        MonsterTapCount = 0;
        NextEnemyTapCount = 50;
        BreakHerosNum = 0;
        MonsterPersona = 0;
        ShopUpItem2Pram = 100;
        ShopUpItem3Pram = 100;
        // Both timers start from the current clock so that elapsed time is measured from this
        // reset.
        Singleton<ADEngine>.Instance.StartAdTime = DateTime.Now;
        Singleton<ADEngine>.Instance.AdTimer = 1800;
        Singleton<MonsterTimeManager>.Instance.StartTime = DateTime.Now;
        Singleton<SubtutorialEngine>.Instance.FirstNewMonsterFlg = 0;
        Singleton<SubtutorialEngine>.Instance.FirstExpFlg = 0;
        Singleton<SubtutorialEngine>.Instance.FirstLevelUpFlg = 0;
        Singleton<SubtutorialEngine>.Instance.FirstRankUpFlg = 0;
        Singleton<SubtutorialEngine>.Instance.FirstBattleFlg = 0;
        Singleton<SubtutorialEngine>.Instance.FirstMonsterDeadFlg = 0;
    }
    /// <summary>
    /// Replaces the current monster with a new random one while keeping tamer-wide progress:
    /// TamerRank, GetExp, Rerick levels, RubyNum and TotalTapCount stay. Shop items 2 and 3 go back
    /// to 100, so their boosts end with the old monster. It saves last, after the message and
    /// notification updates have run.
    /// </summary>
    public void MonsterStatusReset()
    {
        
        Singleton<StatusEngine>.Instance.ShopUpItem2Pram = 100;
        Singleton<StatusEngine>.Instance.ShopUpItem3Pram = 100;
        Singleton<StatusEngine>.Instance.BreakHerosNum = 0;
        Singleton<StatusEngine>.Instance.MonsterNameText = Singleton<NameSet>.Instance.NewNameText;
        // Unity's integer Random.Range excludes its upper bound, so the ID is 1–85, each base stat
        // below is 7–12, and MonsterPersona is 1–10.
        Singleton<StatusEngine>.Instance.MonsterID = UnityEngine.Random.Range(1, 86);
        Singleton<StatusEngine>.Instance.MonsterLv = 1;
        Singleton<StatusEngine>.Instance.StPoint = 0;
        Singleton<StatusEngine>.Instance.MonsterHp = UnityEngine.Random.Range(7, 13);        
        Singleton<StatusEngine>.Instance.MonsterAtk = UnityEngine.Random.Range(7, 13); 
        Singleton<StatusEngine>.Instance.MonsterDef = UnityEngine.Random.Range(7, 13);        
        Singleton<StatusEngine>.Instance.MonsterSpd = UnityEngine.Random.Range(7, 13);
        Singleton<StatusEngine>.Instance.NowExp = 0;
        Singleton<StatusEngine>.Instance.NextExp = 100;
        Singleton<StatusEngine>.Instance.MonsterTapCount = 0;
        // The tap budget returns to its starting 50 regardless of BreakHerosNum. NextTapNumPlus is
        // what raises it.
        NextEnemyTapCount = 50;
        MonsterPersona = UnityEngine.Random.Range(1,11);
        Singleton<MessageEngine>.Instance.MonsterMessageSet();
        Singleton<ExpManager>.Instance.notificationMonsterResetTextUpdate();
        // Clears the battle result so that the next battle starts without one.
        Singleton<BattleStatusEngine>.Instance.ResultFlg = 0;
        Singleton<SaveSystem>.Instance.MonsterDataSave();
        
    }
    /// <summary>
    /// Handles one tap on the monster. While MonsterTapCount is below NextEnemyTapCount, the tap
    /// counts and earns experience. Once the budget is reached, every further tap only requests the
    /// battle scene until something resets MonsterTapCount or raises NextEnemyTapCount.
    /// </summary>
    public void AddNowExp()
    {
        if (MonsterTapCount < NextEnemyTapCount)
        {
            
            Singleton<ExpAnimation>.Instance.ExpUpdate();
            Singleton<StatusEngine>.Instance.MonsterTapCount++;
            Singleton<StatusEngine>.Instance.TotalTapCount++;
            // Integer math runs first and the shop factor is applied last, with each step
            // truncated. For example, GetExp 12 and RerickCorExpNum 120 give 1440 / 100 = 14. With
            // ShopUpItem2Pram 150, GetExp 10 at 100% gives 10 × 1.5 = 15.
            Singleton<StatusEngine>.Instance.NowExp = Singleton<StatusEngine>.Instance.NowExp + (int)(Singleton<StatusEngine>.Instance.GetExp * Singleton<StatusEngine>.Instance.RerickCorExpNum / 100 * (ShopUpItem2Pram/100.0));
            Singleton<StatusEngine>.Instance.NowTapCount++;
            // The tap is saved before LevelUp and TamerRankUp, and each of those saves its own
            // changes again if it fires.
            Singleton<SaveSystem>.Instance.MonsterTapDataSave();
            LevelUp();
            TamerRankUp();
            Singleton<ExpManager>.Instance.notificationTapTextUpdate();
           
        }
        else if (MonsterTapCount >= NextEnemyTapCount)
        {
          
            Singleton<SceneManager>.Instance.ChangeBattle();
        }

    }

    /// <summary>
    /// Consumes experience in a loop, so one large gain can give several levels. For example,
    /// NowExp 250 with NextExp 100 becomes 150 with NextExp 140, then 10 with NextExp 196: two
    /// levels and 10 stat points. Leftover experience carries over.
    /// </summary>
    public void LevelUp()
    {
        if (Singleton<StatusEngine>.Instance.NextExp <= Singleton<StatusEngine>.Instance.NowExp)
        {
            LevelUpCount = 0;
            while (Singleton<StatusEngine>.Instance.NextExp <= Singleton<StatusEngine>.Instance.NowExp)
            {
                Singleton<StatusEngine>.Instance.NowExp = Singleton<StatusEngine>.Instance.NowExp - Singleton<StatusEngine>.Instance.NextExp;
                // Each threshold is 1.4 times the previous one, truncated to an int.
                Singleton<StatusEngine>.Instance.NextExp = (int)(Singleton<StatusEngine>.Instance.NextExp * 1.4);
                Singleton<StatusEngine>.Instance.MonsterLv++;
                Singleton<StatusEngine>.Instance.StPoint += 5;
                LevelUpCount++;
            }
            // The message reports the levels gained and the points earned, which is LevelUpCount
            // times the 5 added per level in the loop.
            LevelUpText.text = string.Format("モンスターのレベルが{0}アップ!\n{1}ptの割り振りptを獲得した!", LevelUpCount, LevelUpCount * 5);
            Singleton<ADEngine>.Instance.PopUpCountLot();
            Singleton<ExpManager>.Instance.notificationLvUpTextUpdate();
            Singleton<SaveSystem>.Instance.LevelUpDataSave();
            // The first-level-up tutorial runs only while its flag is still 0.
            if (Singleton<SubtutorialEngine>.Instance.FirstLevelUpFlg == 0)
            {
                Singleton<SubtutorialEngine>.Instance.FirstLevelUp();
            }
        }
    }
    /// <summary>
    /// Fires at most once per tap, because NowTapCount resets to 0 instead of carrying over.
    /// Thresholds grow 20, 30, 45 and so on (×1.5, truncated). Experience per tap grows 10, 12, 14
    /// (×1.2, truncated from 14.4).
    /// </summary>
    public void TamerRankUp()
    {
        if (Singleton<StatusEngine>.Instance.NowTapCount >= Singleton<StatusEngine>.Instance.NextTapCount)
        {
            Singleton<StatusEngine>.Instance.NowTapCount = 0;
            Singleton<StatusEngine>.Instance.GetExp = (int)(Singleton<StatusEngine>.Instance.GetExp * 1.2);
            Singleton<StatusEngine>.Instance.NextTapCount = (int)(Singleton<StatusEngine>.Instance.NextTapCount * 1.5);
            Singleton<StatusEngine>.Instance.TamerRank++;
            Singleton<ADEngine>.Instance.PopUpCountLot();
            Singleton<ExpManager>.Instance.notificationRankUpTextUpdate();
            Singleton<SaveSystem>.Instance.RankUpDataSave();
            if (Singleton<SubtutorialEngine>.Instance.FirstRankUpFlg == 0)
            {
                Singleton<SubtutorialEngine>.Instance.FirstRankUp();
            }

        }
    }
    /// <summary>
    /// Sets the tap budget from the number of heroes beaten. BreakHerosNum 0 gives 62 (62.5
    /// truncated), 1 gives 125 and 2 gives 187.
    /// </summary>
    public void NextTapNumPlus()
    {
        NextEnemyTapCount = (int)((BreakHerosNum + 1) * 50 * 1.25);
        Singleton<SaveSystem>.Instance.NextEnemyTapCountSaveData();        
    }
    /// <summary>
    /// Each Assign method spends stat points only when enough are available. The 1-point versions
    /// check &gt; 0 and the 10- and 100-point versions check &gt;= 10 or &gt;= 100, so these
    /// methods never push StPoint below zero.
    /// </summary>
    public void AssignHp1()
    {
        if (Singleton<StatusEngine>.Instance.StPoint > 0)
        {
            Singleton<StatusEngine>.Instance.MonsterHp++;
            Singleton<StatusEngine>.Instance.StPoint--;
            Singleton<ExpManager>.Instance.notificationHpTextUpdate();
            Singleton<SaveSystem>.Instance.PowerUpDataSave();
        }
    }
    public void AssignHp10()
    {
        if (Singleton<StatusEngine>.Instance.StPoint >= 10)
        {
            Singleton<StatusEngine>.Instance.MonsterHp += 10;
            Singleton<StatusEngine>.Instance.StPoint -= 10;
            Singleton<ExpManager>.Instance.notificationHpTextUpdate();
            Singleton<SaveSystem>.Instance.PowerUpDataSave();
        }
    }
    public void AssignHp100()
    {
        if (Singleton<StatusEngine>.Instance.StPoint >= 100)
        {
            Singleton<StatusEngine>.Instance.MonsterHp += 100;
            Singleton<StatusEngine>.Instance.StPoint -= 100;
            Singleton<ExpManager>.Instance.notificationHpTextUpdate();
            Singleton<SaveSystem>.Instance.PowerUpDataSave();
        }
    }
    public void AssignAtk1()
    {
        if (Singleton<StatusEngine>.Instance.StPoint > 0)
        {
            Singleton<StatusEngine>.Instance.MonsterAtk++;
            Singleton<StatusEngine>.Instance.StPoint--;
            Singleton<ExpManager>.Instance.notificationAtkTextUpdate();
            Singleton<SaveSystem>.Instance.PowerUpDataSave();
        }
    }
    public void AssignAtk10()
    {
        if (Singleton<StatusEngine>.Instance.StPoint >= 10)
        {
            Singleton<StatusEngine>.Instance.MonsterAtk += 10;
            Singleton<StatusEngine>.Instance.StPoint -= 10;
            Singleton<ExpManager>.Instance.notificationAtkTextUpdate();
            Singleton<SaveSystem>.Instance.PowerUpDataSave();
        }
    }
    public void AssignAtk100()
    {
        if (Singleton<StatusEngine>.Instance.StPoint >= 100)
        {
            Singleton<StatusEngine>.Instance.MonsterAtk += 100;
            Singleton<StatusEngine>.Instance.StPoint -= 100;
            Singleton<ExpManager>.Instance.notificationAtkTextUpdate();
            Singleton<SaveSystem>.Instance.PowerUpDataSave();
        }
    }
    public void AssignDef1()
    {
        if (Singleton<StatusEngine>.Instance.StPoint > 0)
        {
            Singleton<StatusEngine>.Instance.MonsterDef++;
            Singleton<StatusEngine>.Instance.StPoint--;
            Singleton<ExpManager>.Instance.notificationDefTextUpdate();
            Singleton<SaveSystem>.Instance.PowerUpDataSave();
        }
    }
    public void AssignDef10()
    {
        if (Singleton<StatusEngine>.Instance.StPoint >= 10)
        {
            Singleton<StatusEngine>.Instance.MonsterDef += 10;
            Singleton<StatusEngine>.Instance.StPoint -= 10;
            Singleton<ExpManager>.Instance.notificationDefTextUpdate();
            Singleton<SaveSystem>.Instance.PowerUpDataSave();
        }

    }
    public void AssignDef100()
    {
        if (Singleton<StatusEngine>.Instance.StPoint >= 100)
        {
            Singleton<StatusEngine>.Instance.MonsterDef += 100;
            Singleton<StatusEngine>.Instance.StPoint -= 100;
            Singleton<ExpManager>.Instance.notificationDefTextUpdate();
            Singleton<SaveSystem>.Instance.PowerUpDataSave();
        }

    }
    public void AssignSpd1()
    {
        if (Singleton<StatusEngine>.Instance.StPoint > 0)
        {
            Singleton<StatusEngine>.Instance.MonsterSpd++;
            Singleton<StatusEngine>.Instance.StPoint--;
            Singleton<ExpManager>.Instance.notificationSpdTextUpdate();
            Singleton<SaveSystem>.Instance.PowerUpDataSave();
        }
    }
    public void AssignSpd10()
    {
        if (Singleton<StatusEngine>.Instance.StPoint >= 10)
        {
            Singleton<StatusEngine>.Instance.MonsterSpd += 10;
            Singleton<StatusEngine>.Instance.StPoint -= 10;
            Singleton<ExpManager>.Instance.notificationSpdTextUpdate();
            Singleton<SaveSystem>.Instance.PowerUpDataSave();
        }

    }
    public void AssignSpd100()
    {
        if (Singleton<StatusEngine>.Instance.StPoint >= 100)
        {
            Singleton<StatusEngine>.Instance.MonsterSpd += 100;
            Singleton<StatusEngine>.Instance.StPoint -= 100;
            Singleton<ExpManager>.Instance.notificationSpdTextUpdate();
            Singleton<SaveSystem>.Instance.PowerUpDataSave();
        }

    }
    /// <summary>
    /// Each Rerick purchase needs NowRerickCount at least equal to its price. It then raises the
    /// price by 1.4 (10, 14, 19…), adds RerickPalNum to its percentage, and increases its level.
    /// The five purchases differ only in which price, level and RerickCor field they use: HP, Atk,
    /// Def, Spd and Exp, in that order.
    /// </summary>
    public void Rerick1Buy()
    {
        if(Singleton<StatusEngine>.Instance.NowRerickCount >= Singleton<StatusEngine>.Instance.RerickNum1)
        {
            Singleton<StatusEngine>.Instance.NowRerickCount = Singleton<StatusEngine>.Instance.NowRerickCount - Singleton<StatusEngine>.Instance.RerickNum1;
            // The price is truncated after multiplying, so 14 × 1.4 = 19.6 becomes 19.
            Singleton<StatusEngine>.Instance.RerickNum1 = (int)(Singleton<StatusEngine>.Instance.RerickNum1 * 1.4);
            Singleton<StatusEngine>.Instance.RerickCorHpNum = Singleton<StatusEngine>.Instance.RerickCorHpNum + Singleton<StatusEngine>.Instance.RerickPalNum;
            Singleton<StatusEngine>.Instance.Rerick1Lv++;
            Singleton<ExpManager>.Instance.notificationRerickHpNumTextUpdate();
            Singleton<SaveSystem>.Instance.RerickBuyDataSave();
        }
    }
    public void Rerick2Buy()
    {
        if (Singleton<StatusEngine>.Instance.NowRerickCount >= Singleton<StatusEngine>.Instance.RerickNum2)
        {
            Singleton<StatusEngine>.Instance.NowRerickCount = Singleton<StatusEngine>.Instance.NowRerickCount - Singleton<StatusEngine>.Instance.RerickNum2;
            Singleton<StatusEngine>.Instance.RerickNum2 = (int)(Singleton<StatusEngine>.Instance.RerickNum2 * 1.4);
            Singleton<StatusEngine>.Instance.RerickCorAtkNum = Singleton<StatusEngine>.Instance.RerickCorAtkNum + Singleton<StatusEngine>.Instance.RerickPalNum;
            Singleton<StatusEngine>.Instance.Rerick2Lv++;
            Singleton<ExpManager>.Instance.notificationRerickAtkNumTextUpdate();
            Singleton<SaveSystem>.Instance.RerickBuyDataSave();
        }
    }
    public void Rerick3Buy()
    {
        if (Singleton<StatusEngine>.Instance.NowRerickCount >= Singleton<StatusEngine>.Instance.RerickNum3)
        {
            Singleton<StatusEngine>.Instance.NowRerickCount = Singleton<StatusEngine>.Instance.NowRerickCount - Singleton<StatusEngine>.Instance.RerickNum3;
            Singleton<StatusEngine>.Instance.RerickNum3 = (int)(Singleton<StatusEngine>.Instance.RerickNum3 * 1.4);
            Singleton<StatusEngine>.Instance.RerickCorDefNum = Singleton<StatusEngine>.Instance.RerickCorDefNum + Singleton<StatusEngine>.Instance.RerickPalNum;
            Singleton<StatusEngine>.Instance.Rerick3Lv++;
            Singleton<ExpManager>.Instance.notificationRerickDefNumTextUpdate();
            Singleton<SaveSystem>.Instance.RerickBuyDataSave();
        }
    }
    public void Rerick4Buy()
    {
        if (Singleton<StatusEngine>.Instance.NowRerickCount >= Singleton<StatusEngine>.Instance.RerickNum4)
        {
            Singleton<StatusEngine>.Instance.NowRerickCount = Singleton<StatusEngine>.Instance.NowRerickCount - Singleton<StatusEngine>.Instance.RerickNum4;
            Singleton<StatusEngine>.Instance.RerickNum4 = (int)(Singleton<StatusEngine>.Instance.RerickNum4 * 1.4);
            Singleton<StatusEngine>.Instance.RerickCorSpdNum = Singleton<StatusEngine>.Instance.RerickCorSpdNum + Singleton<StatusEngine>.Instance.RerickPalNum;
            Singleton<StatusEngine>.Instance.Rerick4Lv++;
            Singleton<ExpManager>.Instance.notificationRerickSpdNumTextUpdate();
            Singleton<SaveSystem>.Instance.RerickBuyDataSave();
        }

    }
    public void Rerick5Buy()
    {
        if (Singleton<StatusEngine>.Instance.NowRerickCount >= Singleton<StatusEngine>.Instance.RerickNum5)
        {
            Singleton<StatusEngine>.Instance.NowRerickCount = Singleton<StatusEngine>.Instance.NowRerickCount - Singleton<StatusEngine>.Instance.RerickNum5;
            Singleton<StatusEngine>.Instance.RerickNum5 = (int)(Singleton<StatusEngine>.Instance.RerickNum5 * 1.4);
            Singleton<StatusEngine>.Instance.RerickCorExpNum = Singleton<StatusEngine>.Instance.RerickCorExpNum + Singleton<StatusEngine>.Instance.RerickPalNum;
            Singleton<StatusEngine>.Instance.Rerick5Lv++;
            Singleton<ExpManager>.Instance.notificationRerickExpNumTextUpdate();
            Singleton<SaveSystem>.Instance.RerickBuyDataSave();
        }
    }
    /// <summary>
    /// Subtracts the item 1 price, which is 0 by default, and then adds ADEngine's ADRubyNum. The
    /// net result can be a gain.
    /// </summary>
    public void ShopItemBuy1()
    {
        Singleton<StatusEngine>.Instance.RubyNum = Singleton<StatusEngine>.Instance.RubyNum - Singleton<StatusEngine>.Instance.ShopUpItem1Num;
        RubyNum = RubyNum + Singleton<ADEngine>.Instance.ADRubyNum;
        Singleton<ExpManager>.Instance.notificationShopUPBuyTextUpdate();
        Singleton<SaveSystem>.Instance.ShopItemBuyDataSave();

    }
    /// <summary>
    /// Sets the experience multiplier to 150%, as a fixed value rather than an added one, so buying
    /// it again does not stack. MonsterStatusReset returns it to 100.
    /// </summary>
    public void ShopItemBuy2()
    {
        Singleton<StatusEngine>.Instance.RubyNum = Singleton<StatusEngine>.Instance.RubyNum - Singleton<StatusEngine>.Instance.ShopUpItem2Num;
        ShopUpItem2Pram = 150;
        Singleton<ExpManager>.Instance.notificationShopUPBuyTextUpdate();
        Singleton<SaveSystem>.Instance.ShopItemBuyDataSave();

    }
    /// <summary>
    /// Sets ShopUpItem3Pram to a fixed 200, so a repeat purchase leaves it unchanged.
    /// MonsterStatusReset returns it to 100.
    /// </summary>
    public void ShopItemBuy3()
    {
        Singleton<StatusEngine>.Instance.RubyNum = Singleton<StatusEngine>.Instance.RubyNum - Singleton<StatusEngine>.Instance.ShopUpItem3Num;
        ShopUpItem3Pram = 200;
        Singleton<ExpManager>.Instance.notificationShopUPBuyTextUpdate();
        Singleton<SaveSystem>.Instance.ShopItemBuyDataSave();

    }
    /// <summary>
    /// Converts rubies into ShopUpItem4Pram stat points, 20 by default.
    /// </summary>
    public void ShopItemBuy4()
    {
        
        RubyNum = RubyNum-  Singleton<StatusEngine>.Instance.ShopUpItem4Num;
        StPoint = Singleton<StatusEngine>.Instance.StPoint + ShopUpItem4Pram;
        Singleton<ExpManager>.Instance.notificationShopUPBuyTextUpdate();
        Singleton<SaveSystem>.Instance.ShopItemBuyDataSave();
    }
    /// <summary>
    /// Converts rubies into ShopUpItem5Pram stat points, 100 by default.
    /// </summary>
    public void ShopItemBuy5()
    {
        Singleton<StatusEngine>.Instance.RubyNum = Singleton<StatusEngine>.Instance.RubyNum - Singleton<StatusEngine>.Instance.ShopUpItem5Num;
        StPoint = StPoint+ Singleton<StatusEngine>.Instance.ShopUpItem5Pram;
        Singleton<ExpManager>.Instance.notificationShopUPBuyTextUpdate();
        Singleton<SaveSystem>.Instance.ShopItemBuyDataSave();
    }
    /// <summary>
    /// Adds rubies without any cost and saves through the same path as the other shop purchases.
    /// </summary>
    public void ShopItemBuy(int addNum)
    {
        RubyNum = RubyNum + addNum;
        Singleton<ExpManager>.Instance.notificationShopUPBuyTextUpdate();
        Singleton<SaveSystem>.Instance.ShopItemBuyDataSave();
    }

   
}
