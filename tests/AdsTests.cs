/*
 * Tests the ad, share, support-mail and back-key features through the Play helper, which starts
 * the game on a fresh save folder with its own game server and returns whatever each typed host
 * line printed. Several tests quit and call Start again on the same save folder, so values checked
 * after a restart, such as rubies, the ad timer and tap counts, come from what was saved rather
 * than from memory. Assertions combine printed output, UI text and shown flags looked up by scene
 * path, and fields on live components.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using PelleNo;
using UnityEngine;
using Xunit;

public class AdsTests
{
    [Fact]
    public void TheVideoButtonWaitsForTheCountdownThenGivesRubiesAndRestartsIt()
    {
        using (var play = new Play())
        {
            play.NewMonster();
            // Before the countdown has run out the movie button is hidden, so the click does
            // nothing and the ruby count stays at zero.
            Assert.Contains("MovieButton is hidden", play.Do("click MovieButton"));
            Assert.Equal(0, Play.Status.RubyNum);
            play.Do("quit");
            play.Start();
            play.Do("SceneManager.TitleMove");
            // The pattern accepts 29:5x as well as 30:00 because a little time can pass between
            // the title move and reading the countdown text.
            Assert.Matches("^(29:5.|30:00)$", Play.Text("ADEngine/AdTimeView"));
            Assert.False(Play.Shown("ADEngine/MovieButton"));

            // RubyDebug makes the game upload, and the server's reply carries this one-second ad
            // timer; the 2.5 s wait then lets the countdown reach 00:00.
            play.Server.AdTimer = 1;
            play.Do("SaveSystem.RubyDebug", "wait 2.5");
            Assert.Equal("00:00", Play.Text("ADEngine/AdTimeView"));
            Assert.True(Play.Shown("ADEngine/ShopPickUpIcon"));
            string output = play.Do("click MovieButton");
            Assert.Contains("ADEngine/ADMoviePopUp shown", output);
            Assert.Contains("ADEngine/MovieButton hidden", output);
            // A range is checked instead of an exact total because the reward amount can vary.
            Assert.InRange(Play.Status.RubyNum, 120, 149);
            Assert.Contains("獲得しました", Play.Text("ADEngine/ADMovieText"));
            // After the video is watched, the timer is set back to the one-second value taken from
            // the server.
            Assert.Equal(1, Play.Get<ADEngine>().AdTimer);
            // Showing the button again right after use reports that no video could be played, not
            // a second reward.
            Assert.Contains("動画が再生できませんでした", play.Do("MovieButton.Show"));
        }
    }

    [Fact]
    public void PopUpAdsFollowTheRateAndEveryHundredthCount()
    {
        using (var play = new Play())
        {
            const string shown = "interstitial shown";
            // The rate acts as a percentage: at 100 the interstitial always shows and at 0 it
            // never shows from PopUpPerLot.
            Play.Get<HttpManager>().PopUpRate = 100;
            Assert.Contains(shown, play.Do("ADEngine.PopUpPerLot"));
            Play.Get<HttpManager>().PopUpRate = 0;
            Assert.DoesNotContain(shown, play.Do("ADEngine.PopUpPerLot"));
            // The count lot ignores the rate: 99 calls show nothing and the 100th call shows the
            // interstitial, even with the rate at 0.
            Assert.DoesNotContain(shown, play.Do(Enumerable.Repeat("ADEngine.PopUpCountLot", 99).ToArray()));
            Assert.Contains(shown, play.Do("ADEngine.PopUpCountLot"));
        }
    }

    [Fact]
    public void TheAdSdkConnectsShowsTheBannerAndTheOffer()
    {
        using (var play = new Play())
        {
            // The first start has already connected the ad SDK and opened the 360 banner, which
            // Opened captured.
            Assert.True(VelnelinPassController.Instance.Reconnect);
            Assert.Contains("banner kBanner_360", play.Opened);
            Assert.Contains("banner closed", play.Do("SceneManager.TitleMove", "TitleController.TitleMove"));
            // Sixteen seconds of game time, with no real waiting, bring up the ruby-get object
            // once the title has been left.
            Play.Frames(16);
            Assert.True(Play.Shown("SceneManager/VelnelinRubyGetObj"));
            Assert.Contains("OnOffer {\"result\":1}", play.Do("VelnelinPassController.StartRequestOfferwall"));
            Assert.Contains("OnRewardView {\"result\":1}", play.Do("VelnelinPassController.ShowNewRewardLine"));
            // Pausing clears the offer flag, and resuming reconnects and sets it again.
            play.Do("pause");
            Assert.False(Velnelin.Instance.GetOfferFlag());
            Assert.Contains("OnConnect {\"result\":1}", play.Do("resume"));
            Assert.True(Velnelin.Instance.GetOfferFlag());
        }
    }

    [Fact]
    public void ShareCapturesTheScreenOncePerSecond()
    {
        using (var play = new Play())
        {
            // The one-second wait gets past the capture guard from the start, so the first share
            // is allowed to capture.
            Thread.Sleep(1000);
            string output = play.Do("SNSEngine.OnShareTwitter", "SNSEngine.OnShareTwitter");
            Assert.True(File.Exists(Path.Combine(play.Data, "image.png")));
            // Two shares in quick succession produce only one share, because the second falls
            // inside the same second.
            Assert.Single(Regex.Matches(output, "share stand-in"));
            output = play.Do("SNSEngine.OnShareFaceBook", "wait 0.1");
            Assert.Contains("image=" + Application.persistentDataPath + "/image.png", output);
            // The screenshot is written before the share is started.
            Assert.True(output.IndexOf("Screenshot: image.png") < output.IndexOf("share stand-in"));
        }
    }

    [Fact]
    public void SupportMailCarriesTheDeviceAndUser()
    {
        using (var play = new Play())
        {
            string output = play.Do("OpenMaler.OpenMailer");
            Assert.Contains("OpenURL: mailto:support@game.example?subject=", output);
            // Body lines are compared in their escaped form because the mail body goes out inside
            // the mailto URL.
            Assert.Contains(Uri.EscapeDataString("UserID   : 1\n"), output);
            Assert.Contains(Uri.EscapeDataString("Ver      : 1\n"), output);
        }
    }

    [Fact]
    public void TheBackKeyAsksAndGameEndSavesAndQuits()
    {
        using (var play = new Play())
        {
            play.NewMonster();
            play.Tap(1);
            // The back key opens a confirmation dialog rather than quitting directly.
            Assert.Contains("AndroidDialog/DialogWin shown", play.Do("back"));
            Play.Get<AndroidDialog>().GameEnd();
            Assert.True(Engine.QuitRequested);
            // The restart reads back the single tap, showing that GameEnd saved before it
            // requested the quit.
            play.Start();
            play.Do("SceneManager.TitleMove");
            Assert.Equal(1, Play.Status.TotalTapCount);
        }
    }
}
