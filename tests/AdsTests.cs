using System;
using System.IO;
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
            Assert.Contains("MovieButton is hidden", play.Do("click MovieButton"));
            Assert.Equal(0, Play.Status.RubyNum);
            play.Do("quit");
            play.Start();
            play.Do("SceneManager.TitleMove");
            Assert.Matches("^(29:5.|30:00)$", Play.Text("ADEngine/AdTimeView"));
            Assert.False(Play.Shown("ADEngine/MovieButton"));

            play.Server.AdTimer = 1;
            play.Do("SaveSystem.RubyDebug", "wait 2.5");
            Assert.Equal("00:00", Play.Text("ADEngine/AdTimeView"));
            Assert.True(Play.Shown("ADEngine/ShopPickUpIcon"));
            string output = play.Do("click MovieButton");
            Assert.Contains("ADEngine/ADMoviePopUp shown", output);
            Assert.Contains("ADEngine/MovieButton hidden", output);
            Assert.InRange(Play.Status.RubyNum, 120, 149);
            Assert.Contains("獲得しました", Play.Text("ADEngine/ADMovieText"));
            Assert.Equal(1, Play.Get<ADEngine>().AdTimer);
            Assert.Contains("動画が再生できませんでした", play.Do("MovieButton.Show"));
        }
    }

    [Fact]
    public void PopUpAdsFollowTheRateAndEveryHundredthCount()
    {
        using (var play = new Play())
        {
            var interstitial = Play.Get<AdstirInterstitialPlugin>();
            Play.Get<HttpManager>().PopUpRate = 100;
            play.Do("ADEngine.PopUpPerLot");
            Play.Get<HttpManager>().PopUpRate = 0;
            play.Do("ADEngine.PopUpPerLot");
            Assert.Equal(1, interstitial.Shown);
            for (int i = 0; i < 99; i++) Play.Get<ADEngine>().PopUpCountLot();
            Assert.Equal(1, interstitial.Shown);
            play.Do("ADEngine.PopUpCountLot");
            Assert.Equal(2, interstitial.Shown);
        }
    }

    [Fact]
    public void TheAdSdkConnectsShowsTheBannerAndTheOffer()
    {
        using (var play = new Play())
        {
            Assert.True(VelnelinPassController.Instance.Reconnect);
            Assert.StartsWith("kBanner_360", Velnelin.Instance.Banner);
            play.Do("SceneManager.TitleMove", "TitleController.TitleMove");
            Assert.Null(Velnelin.Instance.Banner);
            Play.Frames(16);
            Assert.True(Play.Shown("SceneManager/VelnelinRubyGetObj"));
            Assert.Contains("OnOffer {\"result\":1}", play.Do("VelnelinPassController.StartRequestOfferwall"));
            Assert.Contains("OnRewardView {\"result\":1}", play.Do("VelnelinPassController.ShowNewRewardLine"));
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
            int shared = SocialConnector.Shared.Count;
            Thread.Sleep(1000);
            play.Do("SNSEngine.OnShareTwitter", "SNSEngine.OnShareTwitter");
            Assert.True(File.Exists(Path.Combine(play.Data, "image.png")));
            Assert.Equal(shared + 1, SocialConnector.Shared.Count);
            play.Do("SNSEngine.OnShareFaceBook");
            Assert.Equal(Application.persistentDataPath + "/image.png", SocialConnector.Shared[shared + 1]);
        }
    }

    [Fact]
    public void SupportMailCarriesTheDeviceAndUser()
    {
        using (var play = new Play())
        {
            string output = play.Do("OpenMaler.OpenMailer");
            Assert.Contains("OpenURL: mailto:support@game.example?subject=", output);
            Assert.Contains(Uri.EscapeDataString("UserID   : 1\n"), output);
            Assert.Contains(Uri.EscapeDataString("Ver      : 1\n"), output);
        }
    }

    [Fact]
    public void TheBackKeyAsksAndGameEndSavesAndQuits()
    {
        using (var play = new Play())
        {
            Assert.Contains("AndroidDialog/DialogWin shown", play.Do("back"));
            play.Do("AndroidDialog.GameEnd");
            Assert.True(play.Runner.Quit);
            Assert.True(File.Exists(Path.Combine(play.Data, "playerprefs.json")));
        }
    }
}
