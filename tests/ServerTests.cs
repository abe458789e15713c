/*
 * Tests the game's traffic with its own server: member registration, uploads that return ad
 * settings, gifts and store purchases. Purchase tests make the store pay or leave unpaid, then
 * replay purchase events by hand to check that rubies are credited once and that a purchase is
 * confirmed only after the server has answered. Pack reads the IAPManager's private store
 * controller through reflection to reach product objects, so tests can change their availability,
 * transaction ID and receipt.
 */
using System.Reflection;
using System.Text.RegularExpressions;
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
            // The first start registers member 1 and passes the version check.
            Assert.Equal("1", PlayerPrefs.GetString("memberid"));
            Assert.True(Play.Get<HttpManager>().checkVersion);
            play.Server.AdRate = 30;
            play.Server.AdTimer = 600;
            play.Do("SaveSystem.RubyDebug");
            // Index 1 is the upload made by RubyDebug, which carries the 100 rubies it set.
            Assert.Contains("\"RubyNum\":100", play.Server.Uploads[1]);
            Assert.Equal(new[] { 30, 600 }, new[] { Play.Get<HttpManager>().PopUpRate, Play.Get<HttpManager>().DefaultAdtimer });
            play.Do("quit");
            // With the server shut down, the restart still has member ID 1 from PlayerPrefs and
            // keeps checkVersion true.
            play.Server.Dispose();
            play.Start();
            Assert.Equal("1", PlayerPrefs.GetString("memberid"));
            Assert.True(Play.Get<HttpManager>().checkVersion);
        }
    }

    [Fact]
    public void AGiftIsCreditedOnce()
    {
        using (var play = new Play())
        {
            play.NewMonster();
            play.Server.AddGift(1, 1, 0, 50, "いつもありがとう");
            // Sixty-one seconds of game time let the gift poll pick up the 50 rubies and show the
            // message.
            Play.Frames(61);
            Assert.Equal(50, Play.Status.RubyNum);
            Assert.True(Play.Shown("SceneManager/RewardWin"));
            Assert.Equal("いつもありがとう", Play.Text("SceneManager/RewardWin/Text"));
            // Another 121 seconds leave the total at 50, so the gift is not credited again.
            Play.Frames(121);
            Assert.Equal(50, Play.Status.RubyNum);
        }
    }

    static Product Pack(int index)
    {
        // m_Controller is private, so reflection is the only way to reach the products.
        var controller = (IStoreController)typeof(IAPManager).GetField("m_Controller", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Play.Get<IAPManager>());
        return controller.products.all[index];
    }

    [Fact]
    public void APaidPurchaseIsCreditedOnce()
    {
        using (var play = new Play())
        {
            play.NewMonster();
            // Buy 2 is the 480 JPY pack, which gives 600 rubies and is confirmed to the store
            // once.
            StoreStandIn.PayNextPurchase();
            string output = play.Do("IAPManager.Buy 2", "wait 0.3");
            Assert.Equal(600, Play.Status.RubyNum);
            Assert.Contains("payment monster_coin_3 x1 480 JPY", output);
            Assert.Single(Regex.Matches(output, "store: confirmed"));

            var iap = Play.Get<IAPManager>();
            // Replaying the same purchase is confirmed again but does not add rubies.
            iap.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = Pack(2) });
            Assert.Contains("store: confirmed", play.Do("wait 0.3"));
            Assert.Equal(600, Play.Status.RubyNum);

            // A product with no receipt is confirmed so it stops pending, but it credits nothing.
            Product noReceipt = Pack(0);
            noReceipt.transactionID = "GPA.no-receipt";
            iap.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = noReceipt });
            Assert.Contains("store: confirmed", play.Do("wait 0.3"));
            Assert.Equal(600, Play.Status.RubyNum);

            // Port 1 cannot be reached, so the purchase is left unconfirmed and the loading
            // overlay is hidden again.
            Play.Get<HttpManager>().HostUrl = "http://127.0.0.1:1";
            noReceipt.receipt = "{}";
            iap.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = noReceipt });
            Assert.DoesNotContain("store: confirmed", play.Do("wait 0.3"));
            Assert.False(Play.Shown("SceneManager/LoadingObj"));
        }
    }

    [Fact]
    public void AnUnpaidPurchaseFailsAndAllowsANewBuy()
    {
        using (var play = new Play())
        {
            play.NewMonster();
            // An unpaid buy fails, and the following buy still receives the next number.
            string output = play.Do("IAPManager.Buy 0");
            Assert.Contains("Purchase failed: ルピー120個", output);
            Assert.Contains("No: 1", play.Do("IAPManager.Buy 1"));
            Assert.Equal(0, Play.Status.RubyNum);
            Assert.DoesNotContain("store: confirmed", output);

            // Marking the pack unavailable makes Buy report ProductUnavailable; once it is
            // available again, it can be bought.
            Pack(2).availableToPurchase = false;
            Assert.Contains("ProductUnavailable", play.Do("IAPManager.Buy 2"));
            Pack(2).availableToPurchase = true;
            Assert.Contains("No: 2", play.Do("IAPManager.Buy 2"));
        }
    }
}
