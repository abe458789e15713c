/*
 * Tests the SDK sample level instead of the game. Sample clears the static state that lives on in
 * the test process (the private load list, edit data, save type, handler keys and debug flag)
 * before each start so that one test's accounts and keys cannot leak into the next. Open clicks a
 * label and then runs half a second of game time so that screen changes and level loads finish.
 * Entries collects the cloned list buttons, and Saved reads the account file back with
 * BinaryFormatter and returns its app names in order.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using PelleNo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SampleTests
{
    static Play Sample()
    {
        // The load list is private, so it is replaced through reflection with an empty list.
        typeof(AppDataList).GetField("appDataLoadList", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new List<AppDataList.AppData>());
        AppDataList.ClearEditAppData();
        AppDataList.saveType = AppDataList.SaveType.NONE;
        // With no keys set, the connect check fails until a test assigns them.
        VelnelinHandler.consumer_key = VelnelinHandler.secret_key = VelnelinHandler.action_id = null;
        VelnelinHandler.VelnelinDebug = false;
        return new Play("sample");
    }

    static string Open(Play play, string label)
    {
        string output = play.Do("click " + label);
        // Half a second of frames lets the opened screen or level finish switching before the next
        // step.
        Play.Frames(0.5f);
        return output;
    }

    static Button[] Entries<T>() where T : Component
    {
        // Only children named button(Clone) are counted, which leaves out any template objects
        // under the same parent.
        return Play.Get<T>().transform.Cast<Transform>().Where(t => t.name == "button(Clone)").Select(t => t.gameObject.GetComponent<Button>()).ToArray();
    }

    static string[] Saved()
    {
        using (var file = File.OpenRead(Path.Combine(Application.persistentDataPath, "playerInfo.dat")))
#pragma warning disable SYSLIB0011
            return ((List<AppDataList.AppData>)new BinaryFormatter().Deserialize(file)).Select(a => a.AppName).ToArray();
#pragma warning restore SYSLIB0011
    }

    [Fact]
    public void TheDemoButtonsCallTheSdkAndLogTheAnswer()
    {
        using (var play = Sample())
        {
            // All 64 demo buttons must carry a non-empty label.
            var labels = Play.Get<ButtonListManager>().transform.Cast<Transform>().Select(t => t.Find("Text").gameObject.GetComponent<Text>().text).ToArray();
            Assert.Equal(64, labels.Length);
            Assert.DoesNotContain(string.Empty, labels);
            // Without keys, connect fails and the notice call reports that it is unconnected.
            Assert.Contains("Connect : ResultState_Failure", play.Do("click 接続確認API"));
            Assert.Contains("Commit : ResultState_Unconnected", play.Do("click 広告申請お知らせAPI"));
            // Once the keys are set, the same click succeeds and sets the sample's reconnect flag.
            VelnelinHandler.consumer_key = "key";
            VelnelinHandler.secret_key = "secret";
            Assert.Contains("Connect : ResultState_Success", play.Do("click 接続確認API"));
            Assert.True(SampleGUI.reconnect);
            Assert.Contains("ShowBannerView kBanner_50 : ResultState_Success", play.Do("click バナー表示 - 標準サイズ"));
            Assert.Contains("SetGUID : ResultState_Success", play.Do("click ユーザー識別コード発行API"));

            // The protocol dialog logs the chosen option in quotes and hides itself once a choice
            // is made.
            Assert.Contains("SelectHttpsDiaLogManager shown", play.Do("click HTTPS通信/HTTP通信切替"));
            Assert.Equal("通信方式の選択", Play.Text("SelectHttpsDiaLogManager/headerText"));
            string output = play.Do("click HTTP");
            Assert.Contains("\"HTTP\"", output);
            Assert.Contains("SelectHttpsDiaLogManager hidden", output);
            play.Do("click WebView上での分岐");
            Assert.Contains("WebviewOfferOrientation : kOrientationLandscape", play.Do("click Landscape"));
            // Opening the list loads a separate level, which Engine.LoadedLevel shows.
            Open(play, "特集リスト取得API");
            Assert.Equal("acountlist", Engine.LoadedLevel);
        }
    }

    [Fact]
    public void ALanguageWithNoTableGetsTheJapaneseLabels()
    {
        // English has no label table, so the Japanese labels still work; finally puts the language
        // back so later tests keep Japanese.
        Application.systemLanguage = SystemLanguage.English;
        try
        {
            using (var play = Sample())
                Assert.Contains("Connect : ResultState_Failure", play.Do("click 接続確認API"));
        }
        finally { Application.systemLanguage = SystemLanguage.Japanese; }
    }

    [Fact]
    public void TheSampleScreenTrailsTouchesAndTurnsTheCube()
    {
        using (var play = Sample())
        {
            // A tap spawns a trail object that is removed within 0.3 s.
            Assert.Contains("+ targetObject(Clone)", play.Do("tap"));
            Assert.Contains("- targetObject(Clone)", play.Do("wait 0.3"));
            Assert.NotEqual(0, Play.Get<PelleNo.RatateCube>().transform.eulerAngles.y);
        }
    }

    /// <summary>
    /// Opens the account list, picks the given entry, confirms it and returns the printed debug
    /// info.
    /// </summary>
    static string Choose(Play play, string entry)
    {
        Open(play, "特集リスト取得API");
        Open(play, entry);
        Open(play, "選択");
        return play.Do("click velnelin SDKデバッグ情報表示");
    }

    [Fact]
    public void TheAccountListChoosesAnAccountAndSwitchesDebugMode()
    {
        using (var play = Sample())
        {
            Assert.Contains("debug=False", play.Do("click velnelin SDKデバッグ情報表示"));
            Open(play, "特集リスト取得API");
            // The debug toggle goes back to the sample level and flips the flag each time it is
            // used.
            Open(play, "デバッグモード切替");
            Assert.Equal("sample", Engine.LoadedLevel);
            Assert.Contains("debug=True", play.Do("click velnelin SDKデバッグ情報表示"));
            Open(play, "特集リスト取得API");
            Open(play, "デバッグモード切替");
            Assert.Contains("debug=False", play.Do("click velnelin SDKデバッグ情報表示"));

            Open(play, "特集リスト取得API");
            Open(play, "アカウントを追加");
            // Entry labels are built as "name / key / secret / action / debug", which is how
            // Choose finds them later.
            play.Do("type appName New", "type appId key2", "type secretKey secret2", "type actionId action2", "click toggle");
            Assert.Contains("\"New / key2 / secret2 / action2 / True\"", play.Do("click InputPanelManager/addAcountButton"));
            // Choosing an account sets the handler's consumer key and debug mode from that entry.
            Assert.Contains("debug=False", Choose(play, "Sample / YOUR_CONSUMER_KEY / YOUR_SECRET_KEY / YOUR_ACTION_ID / False"));
            Assert.Equal("YOUR_CONSUMER_KEY", VelnelinHandler.consumer_key);
            Assert.Contains("debug=True", Choose(play, "New / key2 / secret2 / action2 / True"));
            Assert.Equal("key2", VelnelinHandler.consumer_key);
        }
    }

    [Fact]
    public void AccountsAreAddedEditedAndDeletedInTheFile()
    {
        using (var play = Sample())
        {
            Open(play, "特集リスト取得API");
            Open(play, "アカウントを追加");
            play.Do("type appName New", "type appId key2", "type secretKey secret2");
            // The add button stays non-interactable until all four fields are filled.
            Assert.Contains("not interactable", play.Do("click InputPanelManager/addAcountButton"));
            play.Do("type actionId action2");
            Open(play, "InputPanelManager/addAcountButton");
            Assert.Equal(new[] { "Sample", "New" }, Saved());

            // After a restart the list is rebuilt from the file; entry 1 is the added account, and
            // editing it shows its key.
            play.Start();
            Open(play, "特集リスト取得API");
            Entries<KeySetButtonListManager>()[1].onClick.Invoke();
            Play.Frames(0.5f);
            Open(play, "編集");
            Assert.Equal("key2", Runner.Find("InputPanelManager/appId").GetComponent<InputField>().text);
            play.Do("type appName Renamed");
            Open(play, "InputPanelManager/addAcountButton");
            Assert.Equal(new[] { "Sample", "Renamed" }, Saved());

            // Deleting entry 0 removes the built-in account and leaves only the renamed one in the
            // file.
            Entries<KeySetButtonListManager>()[0].onClick.Invoke();
            Play.Frames(0.5f);
            play.Do("click 削除");
            Assert.Equal(new[] { "Renamed" }, Saved());
        }
    }

    [Fact]
    public void AFileHoldingAnotherTypeFallsBackToTheInspectorList()
    {
        using (var play = Sample())
        {
            // An array is written where a List is expected, so loading cannot use the file and the
            // list falls back to its two entries starting with Sample.
            using (var file = File.Create(Path.Combine(play.Data, "playerInfo.dat")))
#pragma warning disable SYSLIB0011
                new BinaryFormatter().Serialize(file, new AppDataList.AppData[0]);
#pragma warning restore SYSLIB0011
            Open(play, "特集リスト取得API");
            Assert.Equal(2, Entries<KeySetButtonListManager>().Length);
            Assert.StartsWith("Sample", Entries<KeySetButtonListManager>()[0].transform.Find("Text").gameObject.GetComponent<Text>().text);
        }
    }
}
