using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ServerTests
{
    [Fact]
    public void TheMemberRegistersOnceAndUploadsTakeTheAdSettings()
    {
        using (var play = new Play())
        {
            Assert.Equal("1", PlayerPrefs.GetString("memberid"));
            Assert.True(Play.Get<HttpManager>().checkVersion);
            play.Server.AdRate = 30;
            play.Server.AdTimer = 600;
            play.Do("SaveSystem.RubyDebug");
            Assert.Contains("\"RubyNum\":100", play.Server.Uploads[1]);
            Assert.Equal(new[] { 30, 600 }, new[] { Play.Get<HttpManager>().PopUpRate, Play.Get<HttpManager>().DefaultAdtimer });
            play.Do("quit");
            play.Start();
            Assert.Equal("1", PlayerPrefs.GetString("memberid"));
        }
    }

    [Fact]
    public void AGiftIsCreditedOnce()
    {
        using (var play = new Play())
        {
            play.NewMonster();
            play.Server.AddGift(1, 1, 0, 50, "いつもありがとう");
            Play.Frames(61);
            Assert.Equal(50, Play.Status.RubyNum);
            Assert.True(Play.Shown("SceneManager/RewardWin"));
            Assert.Equal("いつもありがとう", Play.Text("SceneManager/RewardWin/Text"));
            Play.Frames(121);
            Assert.Equal(50, Play.Status.RubyNum);
        }
    }

    static Product Pack(int index)
    {
        var controller = (IStoreController)typeof(IAPManager).GetField("m_Controller", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Play.Get<IAPManager>());
        return controller.products.all[index];
    }

    [Fact]
    public void APaidPurchaseIsCreditedOnce()
    {
        using (var play = new Play())
        {
            play.NewMonster();
            StoreStandIn.PayNextPurchase();
            play.Do("IAPManager.Buy 2");
            Play.Frames(1);
            Assert.Equal(600, Play.Status.RubyNum);
            Assert.Contains("monster_coin_3 x1 480 JPY", Partytrack.Payments);
            Assert.Single(StoreStandIn.Confirmed);

            var iap = Play.Get<IAPManager>();
            iap.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = Pack(2) });
            Play.Frames(1);
            Assert.Equal(600, Play.Status.RubyNum);
            Assert.Equal(2, StoreStandIn.Confirmed.Count);

            Product noReceipt = Pack(0);
            noReceipt.transactionID = "GPA.no-receipt";
            iap.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = noReceipt });
            Play.Frames(1);
            Assert.Equal(600, Play.Status.RubyNum);
            Assert.Equal(3, StoreStandIn.Confirmed.Count);

            Play.Get<HttpManager>().HostUrl = "http://127.0.0.1:1";
            noReceipt.receipt = "{}";
            iap.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = noReceipt });
            Play.Frames(1);
            Assert.Equal(3, StoreStandIn.Confirmed.Count);
            Assert.False(Play.Shown("SceneManager/LoadingObj"));
        }
    }

    [Fact]
    public void AnUnpaidPurchaseFailsAndAllowsANewBuy()
    {
        using (var play = new Play())
        {
            play.NewMonster();
            Assert.Contains("Purchase failed: ルピー120個", play.Do("IAPManager.Buy 0"));
            Assert.Contains("No: 1", play.Do("IAPManager.Buy 1"));
            Assert.Equal(0, Play.Status.RubyNum);
            Assert.Empty(StoreStandIn.Confirmed);
        }
    }
}
