/*
 * Runs six one-time tutorial overlays (new monster, experience, level up, rank up, battle, death),
 * each as a pair: a First* method opens it and a matching *TAP method moves it on one page per
 * tap. Opening a sequence does four things: it sets the first text, turns off raycasts on that
 * screen's own controls, resets the shared StepID to 0 and binds the shared animator to the
 * sequence's panel, then shows SubtutoBase and the panel. Each later tap fires the trigger step_N
 * and swaps the text. The tap after the last page sets that sequence's flag to 1, calls
 * SaveSystem.SubTutorialSaveData, hides both panels and restores the raycasts.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubtutorialEngine : Singleton<SubtutorialEngine>
{
    /// <summary>
    /// Completion flags, one per sequence: each stays 0 until its sequence's closing tap sets it to
    /// 1. Nothing in this class resets them or checks them before opening a sequence.
    /// </summary>
    public int FirstNewMonsterFlg = 0;
    public int FirstExpFlg = 0;
    public int FirstLevelUpFlg = 0;
    public int FirstRankUpFlg = 0;
    public int FirstBattleFlg = 0;
    public int FirstMonsterDeadFlg = 0;

    /// <summary>
    /// Page counter shared by all six sequences. Each First* method resets it to 0 and each tap
    /// raises it by one up to the sequence's limit, so only one sequence's progress is held at a
    /// time.
    /// </summary>
    public int StepID;
    /// <summary>
    /// Last trigger name built from StepID, e.g. StepID 3 gives "step_3". It must match a trigger
    /// in the bound Animator for that page's animation to play.
    /// </summary>
    public string MoveName;

    /// <summary>
    /// Experience-screen Images whose raycasts are switched off while the experience, level-up and
    /// rank-up overlays are open. Each of these objects must carry an Image component.
    /// </summary>
    public GameObject ExpBg;
    public GameObject ExpBookBtn;
    public GameObject ExpMenuBtn;
    public GameObject ExpTweetBtn;

    public GameObject ExpTab1;
    public GameObject ExpTab2;
    public GameObject ExpTab3;
    public GameObject ExpTab4;
    public GameObject ExpTab5;

    /// <summary>
    /// Battle-screen Images blocked only by the battle sequence.
    /// </summary>
    public GameObject BattleMenu;
    public GameObject BattleCommand1;
    public GameObject BattleCommand2;
    public GameObject BattleCommand3;

    /// <summary>
    /// Blocked only during the death sequence.
    /// </summary>
    public GameObject DeadBG;

    /// <summary>
    /// Blocked only during the new-monster sequence.
    /// </summary>
    public GameObject NewMonsterNameBtn;
    public GameObject NewMonsterAutoBtn;

    /// <summary>
    /// SubtutoBase is shown with every sequence and hidden when it closes. The other six are the
    /// per-sequence panels, each expected to carry an Animator.
    /// </summary>
    public GameObject SubtutoBase;
    public GameObject NewMonsterSubTuto;
    public GameObject ExpSubTuto;
    public GameObject LevelUpSubTuto;
    public GameObject RankUpSubTuto;
    public GameObject BattleSubTuto;
    public GameObject MonsterDeadSubTuto;

    /// <summary>
    /// Bound by whichever First* method ran last, and every *TAP method sends its trigger here. A
    /// tap handler called before any First* method finds this null.
    /// </summary>
    Animator animator;

    //エキスパート
    public Text SubtutoExpText;
    //レベルアップ
    public Text SubtutoLvUpText;
    //ランクアップ
    public Text SubtutoRankUpText;
    //バトル
    public Text SubtutoBattleText;
    //死亡
    public Text SubtutoDeadText;
    //新規モンスター
    public Text SubtutoNewMonsterText;

    //raycastOFF
    public void ExpRayCastOff()
    {
        // Clearing raycastTarget makes the UI event system ignore these Images, so taps on them do
        // nothing while an overlay is open. ExpRayCastOn reverses all nine settings.
        ExpBg.GetComponent<Image>().raycastTarget = false;
        ExpBookBtn.GetComponent<Image>().raycastTarget = false;
        ExpMenuBtn.GetComponent<Image>().raycastTarget = false;
        ExpTweetBtn.GetComponent<Image>().raycastTarget = false;

        ExpTab1.GetComponent<Image>().raycastTarget = false;
        ExpTab2.GetComponent<Image>().raycastTarget = false;
        ExpTab3.GetComponent<Image>().raycastTarget = false;
        ExpTab4.GetComponent<Image>().raycastTarget = false;
        ExpTab5.GetComponent<Image>().raycastTarget = false;
    }

    //raycastON
    public void ExpRayCastOn()
    {
        ExpBg.GetComponent<Image>().raycastTarget = true;
        ExpBookBtn.GetComponent<Image>().raycastTarget = true;
        ExpMenuBtn.GetComponent<Image>().raycastTarget = true;
        ExpTweetBtn.GetComponent<Image>().raycastTarget = true;

        ExpTab1.GetComponent<Image>().raycastTarget = true;
        ExpTab2.GetComponent<Image>().raycastTarget = true;
        ExpTab3.GetComponent<Image>().raycastTarget = true;
        ExpTab4.GetComponent<Image>().raycastTarget = true;
        ExpTab5.GetComponent<Image>().raycastTarget = true;
    }

    //バトル中raycastOFF
    public void BattleRayCastOff()
    {
        // Same blocking for the battle menu and its three command Images, undone by
        // BattleRayCastOn.
        BattleMenu.GetComponent<Image>().raycastTarget = false;
        BattleCommand1.GetComponent<Image>().raycastTarget = false;
        BattleCommand2.GetComponent<Image>().raycastTarget = false;
        BattleCommand3.GetComponent<Image>().raycastTarget = false;
    }
    //バトル中raycastON
    public void BattleRayCastOn()
    {
        BattleMenu.GetComponent<Image>().raycastTarget = true;
        BattleCommand1.GetComponent<Image>().raycastTarget = true;
        BattleCommand2.GetComponent<Image>().raycastTarget = true;
        BattleCommand3.GetComponent<Image>().raycastTarget = true;
    }

    //死亡時raycastOFF
    public void DeadRayCastOff()
    {
        DeadBG.GetComponent<Image>().raycastTarget = false;
    }

    //死亡時raycastON
    public void DeadRayCastOn()
    {
        DeadBG.GetComponent<Image>().raycastTarget = true;
    }

    //新規モンスター時raycastOFF
    public void NewMonsterRayCastOff()
    {
        NewMonsterNameBtn.GetComponent<Image>().raycastTarget = false;
        NewMonsterAutoBtn.GetComponent<Image>().raycastTarget = false;
    }

    //新規モンスター時ON
    public void NewMonsterRayCastOn()
    {
        NewMonsterNameBtn.GetComponent<Image>().raycastTarget = true;
        NewMonsterAutoBtn.GetComponent<Image>().raycastTarget = true;
    }

    //初NewMonster
    public void FirstNewMonster()
    {
        // Page 0 is set here before any tap; FirstNewMonsterTAP supplies pages 1 to 4.
        SubtutoNewMonsterText.text = "新たなモンスターとの\n" +
        "出会いです";

        // Controls are blocked before the overlay appears and are restored only by the closing
        // tap.
        NewMonsterRayCastOff();
        StepID = 0;
        // Points the shared animator at this panel so the triggers fired by later taps reach it.
        animator = NewMonsterSubTuto.GetComponent<Animator>();
        SubtutoBase.SetActive(true);
        NewMonsterSubTuto.SetActive(true);
    }

    //初NewMonsterTAP
    public void FirstNewMonsterTAP()
    {
        // The page-turn sound plays on every tap, including the closing one.
        Singleton<UISEPlayer>.Instance.TextNextSEPlay();

        // With limit 4, taps one to four raise StepID to 1..4, fire step_1..step_4 and show those
        // pages. The fifth tap finds StepID at 4, not below it, and closes, so the sequence shows
        // five pages in all.
        if (StepID < 4)
        {
            StepID = StepID + 1;
            MoveName = "step_" + StepID;
            animator.SetTrigger(MoveName);

            if (StepID == 1)
            {
                SubtutoNewMonsterText.text = "私たちの元には\n" +
                "数え切れない程の\n" +
                "モンスターがいます";
            }
            else if (StepID == 2)
            {
                SubtutoNewMonsterText.text = "ですが\n" +
                "どのモンスターも\n" +
                "特に訓練は\n" +
                "されていません";
            }
            else if (StepID == 3)
            {
                SubtutoNewMonsterText.text = "そして･･･\n" +
                "育成するモンスターは\n" +
                "魔王様の気まぐれで\n" +
                "決定されます";
            }
            else
            {
                // Reached only at StepID 4, the last page.
                SubtutoNewMonsterText.text = "今回は\n" +
                "このモンスターです\n" +
                "大切に育てて\n" +
                "あげてください";
            }
        }
        else
        {
            // The flag is set before the save call, so it is already 1 when SubTutorialSaveData
            // runs.
            FirstNewMonsterFlg = 1;

            Singleton<SaveSystem>.Instance.SubTutorialSaveData();
            SubtutoBase.SetActive(false);
            NewMonsterSubTuto.SetActive(false);
            // Raycasts come back last, after both panels are hidden.
            NewMonsterRayCastOn();
        }


    }

    //初Exp
    public void FirstExp()
    {
        // Page 0 of the experience sequence; pages 1 to 4 come from FirstExpTAP.
        SubtutoExpText.text = "ようこそです！\n" +
        "ここはモンスター牧場\n" +
        "あなたがモンスターを\n" +
        "育成する場所です";

        Debug.Log("サブチュート");

        ExpRayCastOff();
        StepID = 0;
        animator = ExpSubTuto.GetComponent<Animator>();
        SubtutoBase.SetActive(true);
        ExpSubTuto.SetActive(true);
    }

    //初ExpTAP
    public void FirstExpTAP()
    {
        Singleton<UISEPlayer>.Instance.TextNextSEPlay();

        // Same limit of 4 as the new-monster sequence: five pages, closing on the fifth tap.
        if (StepID < 4)
        {
            StepID = StepID + 1;
            MoveName = "step_" + StepID;
            animator.SetTrigger(MoveName);

            if (StepID == 1)
            {
                SubtutoExpText.text = "では、さっそく\n" +
                "モンスターの育成に\n" +
                "ついて説明します";
            }
            else if (StepID == 2)
            {
                SubtutoExpText.text = "とにかく\n" +
                "TAPすることで\n" +
                "モンスターは経験値を\n" +
                "得て強くなります";
            }
            else if (StepID == 3)
            {
                SubtutoExpText.text = "まずは\n" +
                "とにかくTAPです！\n" +
                "こんなので育つのか？\n" +
                "と最初はわたしも\n" +
                "疑ったのですが\n" +
                "なぜか育つんです･･･";
            }
            else
            {
                SubtutoExpText.text = "えっと･･･\n" +
                "説明は以上です\n" +
                "習うより慣れろです\n" +
                "さっそくTAPして\n" +
                "育ててみ下さい!\n";
            }
        }
        else
        {
            FirstExpFlg = 1;
            Singleton<SaveSystem>.Instance.SubTutorialSaveData();
            SubtutoBase.SetActive(false);
            ExpSubTuto.SetActive(false);
            ExpRayCastOn();
        }
    }

    //初LvUp
    public void FirstLevelUp()
    {
        // Page 0 of the level-up sequence.
        SubtutoLvUpText.text = "レベルアップ\n" +
        "おめでとうございます\n" +
        "このようにTAPすると\n" +
        "モンスターはどんどん\n" +
        "レベルアップします";

        // Level up blocks the same nine experience-screen Images as FirstExp.
        ExpRayCastOff();
        StepID = 0;
        animator = LevelUpSubTuto.GetComponent<Animator>();
        SubtutoBase.SetActive(true);
        LevelUpSubTuto.SetActive(true);
    }

    //初LvUpTAP
    public void FirstLevelUpTAP()
    {
        Singleton<UISEPlayer>.Instance.TextNextSEPlay();

        // Limit 5: taps one to five fire step_1..step_5, and the else page shows at StepID 5. The
        // sixth tap closes, giving six pages.
        if (StepID < 5)
        {
            StepID = StepID + 1;
            MoveName = "step_" + StepID;
            animator.SetTrigger(MoveName);

            if (StepID == 1)
            {
                SubtutoLvUpText.text = "ただ、モンスターは\n" +
                "レベルアップする\n" +
                "だけじゃ強く\n" +
                "ならないんです･･･";
            }
            else if (StepID == 2)
            {
                SubtutoLvUpText.text = "あなたのモンスターは\n" +
                "レベルアップする\n" +
                "ことで割り振りPtを\n" +
                "獲得します";
            }
            else if (StepID == 3)
            {
                SubtutoLvUpText.text = "こちらのPtを\n" +
                "ポイント割り振りから\n" +
                "あなた好みに\n" +
                "割り振って強く\n" +
                "してあげてください";
            }
            else if (StepID == 4)
            {
                SubtutoLvUpText.text = "いつ何時でも\n" +
                "勇者と戦えるように\n" +
                "事前に割り振って\n" +
                "おくのがお勧めです";
            }
            else
            {
                SubtutoLvUpText.text = "説明は以上です\n" +
                "それでは引き続き\n" +
                "頑張って下さい！";
            }
        }
        else
        {
            FirstLevelUpFlg = 1;
            Singleton<SaveSystem>.Instance.SubTutorialSaveData();
            SubtutoBase.SetActive(false);
            LevelUpSubTuto.SetActive(false);
            // Restores the same Images that FirstLevelUp blocked.
            ExpRayCastOn();
        }
    }

    //初RankUp
    public void FirstRankUp()
    {
        SubtutoRankUpText.text = "育成ランクアップ\n" +
        "おめでとうございます!";

        // Rank up also blocks the experience-screen Images.
        ExpRayCastOff();
        StepID = 0;
        animator = RankUpSubTuto.GetComponent<Animator>();
        SubtutoBase.SetActive(true);
        RankUpSubTuto.SetActive(true);
    }

    //初RankUpTAP
    public void FirstRankUpTAP()
    {
        Singleton<UISEPlayer>.Instance.TextNextSEPlay();

        // Limit 4, like the experience sequence, so the fifth tap closes.
        if (StepID < 4)
        {
            StepID = StepID + 1;
            MoveName = "step_" + StepID;
            animator.SetTrigger(MoveName);

            if (StepID == 1)
            {
                SubtutoRankUpText.text = "育成ランクが\n" +
                "アップすることで\n" +
                "1回のTAPで多くの\n" +
                "経験をモンスターに\n" +
                "積ませる事ができます";
            }
            else if (StepID == 2)
            {
                SubtutoRankUpText.text = "モンスターだけでなく\n" +
                "あなた自身も\n" +
                "モンスターの育成を\n" +
                "通じて成長する\n" +
                "ということです";
            }
            else if (StepID == 3)
            {
                SubtutoRankUpText.text = "ここを見れば\n" +
                "どれぐらい育成すれば\n" +
                "育成ランクが\n" +
                "アップするか確認\n" +
                "することができます";
            }
            else
            {
                SubtutoRankUpText.text = "説明は以上です\n" +
                "それでは引き続き\n" +
                "頑張って下さい！";
            }
        }
        else
        {
            FirstRankUpFlg = 1;
            Singleton<SaveSystem>.Instance.SubTutorialSaveData();
            SubtutoBase.SetActive(false);
            RankUpSubTuto.SetActive(false);
            ExpRayCastOn();
        }
    }

    //初Battle
    public void FirstBattle()
    {
        SubtutoBattleText.text = "そうなんです･･･\n" +
        "実は勇者たちは\n" +
        "突然やってくるのです!";

        // Battle blocks only the battle menu and its commands.
        BattleRayCastOff();
        StepID = 0;
        animator = BattleSubTuto.GetComponent<Animator>();
        SubtutoBase.SetActive(true);
        BattleSubTuto.SetActive(true);
    }

    //初BattleTAP
    public void FirstBattleTAP()
    {
        Singleton<UISEPlayer>.Instance.TextNextSEPlay();

        // Limit 6, the longest sequence: pages step_1..step_6, with the else page at StepID 6. The
        // seventh tap closes.
        if (StepID < 6)
        {
            StepID = StepID + 1;
            MoveName = "step_" + StepID;
            animator.SetTrigger(MoveName);

            if (StepID == 1)
            {
                SubtutoBattleText.text = "今から戦い方を\n" +
                "教えるので\n" +
                "よく聞いてください";
            }
            else if (StepID == 2)
            {
                SubtutoBattleText.text = "バトルは3つの\n" +
                "コマンドを駆使して\n" +
                "戦います。";
            }
            else if (StepID == 3)
            {
                SubtutoBattleText.text = "まずは攻撃です\n" +
                "敵にダメージを\n" +
                "与える通常攻撃と\n" +
                "なります";
            }
            else if (StepID == 4)
            {
                SubtutoBattleText.text = "そして必殺技\n" +
                "敵に大ダメージを\n" +
                "与えるのですが\n" +
                "相手がカウンターを\n" +
                "使った場合\n" +
                "大ダメージを受けます";
            }
            else if (StepID == 5)
            {
                SubtutoBattleText.text = "最後にカウンター\n" +
                "カウンターは\n" +
                "相手の必殺技を\n" +
                "かわして反撃を行い\n" +
                "強力なダメージを\n" +
                "与えます";
            }
            else
            {
                SubtutoBattleText.text = "戦況に応じて\n" +
                "うまくコマンドを\n" +
                "生かしてください\n" +
                "それではご武運を\n" +
                "お祈りしています";
            }
        }
        else
        {
            FirstBattleFlg = 1;
            Singleton<SaveSystem>.Instance.SubTutorialSaveData();
            SubtutoBase.SetActive(false);
            BattleSubTuto.SetActive(false);
            BattleRayCastOn();
        }
    }

    //初Dead
    public void FirstDead()
    {
        SubtutoDeadText.text = "死んじゃいましたね･･･\n" +
        "せっかくここまで\n" +
        "強くなったのに･･･";

        // Death blocks only DeadBG.
        DeadRayCastOff();
        StepID = 0;
        animator = MonsterDeadSubTuto.GetComponent<Animator>();
        SubtutoBase.SetActive(true);
        MonsterDeadSubTuto.SetActive(true);
    }
    //初DeadTAP
    public void FirstDeadTap()
    {

        Singleton<UISEPlayer>.Instance.TextNextSEPlay();

        // Limit 5, as with level up: six pages, closing on the sixth tap.
        if (StepID < 5)
        {
            StepID = StepID + 1;
            MoveName = "step_" + StepID;
            animator.SetTrigger(MoveName);

            if (StepID == 1)
            {
                SubtutoDeadText.text = "当然の事なのですが\n" +
                "一度死んだ\n" +
                "モンスターが蘇る\n" +
                "事はありません･･･";
            }
            else if (StepID == 2)
            {
                SubtutoDeadText.text = "あなたはそれを\n" +
                "背負い続けながら\n" +
                "勇者との戦いを\n" +
                "乗り越えて行く\n" +
                "ことになります";
            }
            else if (StepID == 3)
            {
                SubtutoDeadText.text = "あなたが背負った\n" +
                "悲しみは\n" +
                "レリックとなり\n" +
                "自身の力となります";
            }
            else if (StepID == 4)
            {
                SubtutoDeadText.text = "その悲しみで\n" +
                "あなたが育てた\n" +
                "モンスターに\n" +
                "力を与えることが\n" +
                "できます";
            }
            else
            {
                SubtutoDeadText.text = "悲しみを乗り越えて\n" +
                "一緒に頑張って\n" +
                "行きましょう";
            }
        }
        else
        {
            FirstMonsterDeadFlg = 1;
            Singleton<SaveSystem>.Instance.SubTutorialSaveData();
            SubtutoBase.SetActive(false);
            MonsterDeadSubTuto.SetActive(false);
            DeadRayCastOn();
        }
    }
}
