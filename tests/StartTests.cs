/*
 * Tests the first run: a fresh save goes through 19 opening steps to the naming screen with four
 * starting stats from 7 to 12. After naming and quitting, a restart opens training with the same
 * name and stats, and an empty name is replaced by the default.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FreshSaveOpensTheOpeningAndASavedMonsterOpensTraining()
    {
        using (var play = new Play())
        {
            Assert.Contains("SceneManager/OpeningCanvas shown", play.Do("SceneManager.TitleMove"));
            Assert.Contains("はじめまして", play.Do("OpManager.NextScene", "OpManager.NextScene"));
            // Two steps plus these seventeen make the same 19 steps that Play.NewMonster takes.
            for (int i = 0; i < 17; i++) play.Do("OpManager.NextScene");
            Assert.True(Play.Shown("SceneManager/NewmonsterCanvas"));
            int[] stats = { Play.Status.MonsterHp, Play.Status.MonsterAtk, Play.Status.MonsterDef, Play.Status.MonsterSpd };
            Assert.All(stats, s => Assert.InRange(s, 7, 12));
            Assert.Contains("誕生日", Play.Text("NameSet/StartStatusText"));

            play.Do("type inputField Taro", "NameSet.SaveText", "SceneManager.NewMonsterStart", "quit");
            // The restart shows that the name and rolled stats were saved when the monster
            // started.
            play.Start();
            Assert.Contains("SceneManager/ExpCanvas shown", play.Do("SceneManager.TitleMove"));
            Assert.Equal("Taro", Play.Text("Exp/MonsterNameText"));
            Assert.Equal(stats, new[] { Play.Status.MonsterHp, Play.Status.MonsterAtk, Play.Status.MonsterDef, Play.Status.MonsterSpd });
        }
    }

    [Fact]
    public void AnEmptyNameGivesTheDefault()
    {
        using (var play = new Play())
        {
            play.NewMonster("");
            Assert.Equal("名前なしさん", Play.Text("Exp/MonsterNameText"));
        }
    }
}
