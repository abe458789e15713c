/*
 * Tests battles by bringing a named monster's tap count up to the next-enemy quota, so one tap
 * opens the battle-change canvas, and then ending the wipe animation to start the fight. Tests set
 * fields on the live BattleStatusEngine and StatusEngine directly, then step turns with typed
 * lines and read damage, HP and result fields back. The Thread.Sleep calls space the steps in real
 * time; the tests depend on those gaps (1050 ms between turn steps, 110 ms before taps and end
 * taps).
 */
using System.Threading;
using UnityEngine;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// Returns the output of the wipe end so a caller can inspect how the battle opened.
    /// </summary>
    static string StartBattle(Play play)
    {
        play.NewMonster();
        // Meeting the quota exactly is what makes the next tap start a battle instead of only
        // giving experience.
        Play.Status.MonsterTapCount = Play.Status.NextEnemyTapCount;
        Assert.Contains("SceneManager/BattleCahngeCanvas shown", play.Tap(1));
        return play.Do("WipeEngine.WipeAnimEndBattleStart");
    }

    [Fact]
    public void TheWipeStartsABattleAgainstTheHeroOfTheDay()
    {
        using (var play = new Play())
        {
            play.NewMonster();
            // A relic HP correction of 150 scales the monster's battle HP to HP*150/100; for
            // example, HP 10 becomes 15.
            Play.Status.RerickCorHpNum = 150;
            Play.Status.MonsterAtk = 1;
            Play.Status.MonsterTapCount = Play.Status.NextEnemyTapCount;
            play.Tap(1);
            string output = play.Do("WipeEngine.WipeAnimEndBattleStart");
            Assert.Contains("SceneManager/BattleCanvas shown", output);
            Assert.Contains("SubtutorialEngine/BattleSubTuto shown", output);
            Assert.Contains("animator CharaObj: battle_start", output);
            Assert.Equal("勇者スライム", Play.Battle.EnemyNameText.text);
            // The enemy of the day is expected at level 2 with 10 HP.
            Assert.Equal(new[] { 2, 10 }, new[] { Play.Battle.EnemyLv, Play.Battle.EnemyBattleHp });
            Assert.Equal(Play.Status.MonsterHp * 150 / 100, Play.Battle.MonsterNowBattleHp);
            // With attack 1, both the normal and special damage come out as 1.
            Assert.Equal(new[] { 1, 1 }, new[] { Play.Battle.MonsterAttackDamage, Play.Battle.MonsterSpecialDamage });
        }
    }

    [Fact]
    public void TurnsFollowSpeedAndACounterBeatsASpecial()
    {
        using (var play = new Play())
        {
            StartBattle(play);
            var battle = Play.Battle;
            // Speed 100 makes the monster act first, and enemy command 1 makes the enemy answer
            // with a plain attack.
            battle.MonsterBattleSpd = 100;
            battle.EnemyCommand = 1;
            battle.MonsterNowBattleHp = 100;
            int enemyHp = battle.EnemyNowBattleHp, monsterHp = battle.MonsterNowBattleHp;
            Thread.Sleep(1050);
            Assert.Contains("monster_attack", play.Do("BattleStatusEngine.SerectAttack"));
            Assert.Equal(enemyHp - battle.MonsterAttackDamage, battle.EnemyNowBattleHp);
            Assert.Contains("ダメージを与えた", play.Do("BattleViewManager.BattleMonsterAttackMessage2"));
            // The bar value is the remaining enemy HP fraction with two decimals in invariant
            // culture; for example, 9 of 10 HP gives "0.90".
            string bar = ((float)battle.EnemyNowBattleHp / battle.EnemyBattleHp).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
            Assert.Contains("BattleViewManager/EnemyHpBar: bar " + bar, play.Do("BattleViewManager.MonsterBarSet"));
            Thread.Sleep(1050);
            Assert.Contains("enemy_attack", play.Do("BattleStatusEngine.NextTurn"));
            Assert.Equal(monsterHp - battle.EnemyAttackDamage, battle.MonsterNowBattleHp);
            Thread.Sleep(1050);
            Assert.Contains("turn_end", play.Do("BattleStatusEngine.NextTurn"));

            // Enemy command 3 is answered by choosing counter, which goes through a wait step
            // before the counter animation.
            battle.EnemyCommand = 3;
            enemyHp = battle.EnemyNowBattleHp;
            Thread.Sleep(1050);
            Assert.Contains("monster_counter_wait", play.Do("BattleStatusEngine.SerectCounter"));
            Thread.Sleep(1050);
            Assert.Contains("animator CharaObj: monster_counter", play.Do("BattleStatusEngine.NextTurn"));
            // Max(0, …) matches the counter damage being clamped so enemy HP never goes below
            // zero.
            Assert.Equal(System.Math.Max(0, enemyHp - battle.MonsterSpecialDamage), battle.EnemyNowBattleHp);
            // Forcing enemy HP to zero makes the next turn end the battle as a win, with ResultFlg
            // 1.
            battle.EnemyNowBattleHp = 0;
            Thread.Sleep(1050);
            Assert.Contains("enemy_dead", play.Do("BattleStatusEngine.NextTurn"));
            Assert.Equal(1, battle.ResultFlg);
        }
    }

    [Fact]
    public void AWinGivesRubiesAndRaisesTheQuota()
    {
        using (var play = new Play())
        {
            StartBattle(play);
            // Setting ResultFlg to 1 makes the end screen follow the win path.
            Play.Battle.ResultFlg = 1;
            Assert.Contains("ルビーを3個手に入れた", play.Do("BattleViewManager.WinJingle"));
            Thread.Sleep(110);
            Assert.Contains("SceneManager/ExpCanvas shown", play.Do("SceneManager.BattleEndTAP"));
            // A win gives 3 rubies, counts one hero beaten and raises the tap quota to 125.
            Assert.Equal(new[] { 3, 1, 125 }, new[] { Play.Status.RubyNum, Play.Status.BreakHerosNum, Play.Status.NextEnemyTapCount });
        }
    }

    [Fact]
    public void DeathGivesRelicsARecordAndANewMonster()
    {
        using (var play = new Play())
        {
            play.NewMonster();
            Play.Status.RubyNum = 100;
            // Item 3 is bought with 100 rubies before the battle; its effect shows later as the
            // item-use text on the death screen.
            play.Do("ShopPopupManager.ShopItemBuy3");
            Play.Status.MonsterTapCount = Play.Status.NextEnemyTapCount;
            play.Tap(1);
            // Giving up and quitting before the end tap shows that the battle state was saved,
            // since the restart goes straight back to the battle canvas.
            play.Do("WipeEngine.WipeAnimEndBattleStart", "BattleStatusEngine.GiveUp", "quit");
            play.Start();
            Assert.Contains("SceneManager/BattleCanvas shown", play.Do("SceneManager.TitleMove"));
            Thread.Sleep(110);
            string output = play.Do("SceneManager.BattleEndTAP");
            Assert.Contains("SceneManager/MonsterDeadCanvas shown", output);
            Assert.Contains("SubtutorialEngine/MonsterDeadSubTuto shown", output);
            Assert.Contains("DeadMonsterView/ItemUseText shown", output);
            // Death pays out 6 relics and adds a book record numbered from 1.
            Assert.Equal("×6獲得!!", Play.Text("DeadMonsterView/MonsterDeadRerickText"));
            Assert.StartsWith("No.1", Play.Text("DeadMonsterView/MonsterDeadStatusText"));
            Assert.Equal(6, Play.Status.NowRerickCount);
            Assert.Equal(1, Play.Get<BookManager>().BookNum[1]);
            play.Do("quit");
            // After the death has been handled, another restart leads to the new-monster canvas
            // instead of the old monster.
            play.Start();
            Assert.Contains("SceneManager/NewmonsterCanvas shown", play.Do("SceneManager.TitleMove"));
            Assert.Contains("BookManager/BookBtnObj shown", play.Do("SceneManager.NewMonsterStart"));
        }
    }

    [Fact]
    public void TheBookPagesByNineAndKeepsFifty()
    {
        using (var play = new Play())
        {
            play.NewMonster();
            var book = Play.Get<BookManager>();
            // Ten recorded deaths are listed newest first, nine per page, so page 1 runs from 10
            // down to 2 and page 2 holds only 1.
            for (int i = 1; i <= 10; i++) { Play.Status.DeadMonsterCount = i; book.BookRecord(); }
            Thread.Sleep(110);
            Assert.Contains("BookManager/BookCanvas shown", play.Do("TriggerEngine.BookCall"));
            Assert.Equal(new[] { "10", "2" }, new[] { Play.Text("BookManager/BookListViewNum1"), Play.Text("BookManager/BookListViewNum9") });
            Assert.True(Play.Shown("BookManager/NextBtnObj"));
            Assert.Contains("BookManager/BookListWinObj2 hidden", play.Do("BookManager.BookListNext"));
            Assert.Equal("1", Play.Text("BookManager/BookListViewNum1"));
            play.Do("BookManager.BookList1Tap");
            Assert.Equal("No.1", Play.Text("BookManager/BookInfoNum"));
            // Going back and forth and then closing leaves the list on its first page, so it shows
            // 10 at the top again.
            play.Do("BookManager.BookListPrev", "BookManager.BookListNext", "BookManager.CloseBookList");
            Assert.Equal("10", Play.Text("BookManager/BookListViewNum1"));
            Assert.Contains("BookManager/BookCanvas hidden", play.Do("BookCanvas.SetActive false"));
            // The book keeps 50 entries, so after 51 deaths the oldest is gone: the first slot
            // holds death 2 and slot 50 holds death 51.
            for (int i = 11; i <= 51; i++) { Play.Status.DeadMonsterCount = i; book.BookRecord(); }
            Assert.Equal(new[] { 2, 51 }, new[] { book.BookNum[1], book.BookNum[50] });
        }
    }
}
