/*
 * Receives Velnelin SDK events as a VelnelinHandler subclass. Start turns on the SDK's debug mode
 * when GameSettings.isDebug is set. The pause handler closes the banner and suspends the SDK, and
 * on return it resumes and restarts the connection chain only if VelnelinPassController's
 * Reconnect flag is set. The other handlers log some events and pass the argument to the base
 * class unchanged.
 */
using UnityEngine;
using System;
using PelleNo;

public class VelnelinPassHandler : VelnelinHandler
{
  public void Awake(){
    base.Awake();
  }
    
    public void Start(){
        if(GameSettings.isDebug){
            Velnelin.Instance.SetDebugMode (true);
        }
    }
    

  // 中断・復元時の処理
  public void OnApplicationPause(bool _pause){
    if (_pause){
      // 一時中断
      Velnelin.Instance.CloseBanner();
      Velnelin.Instance.Suspend();
    } else {
      // When Reconnect is false, neither Resume nor ReConnection is called here.
      if (VelnelinPassController.Instance.Reconnect){
          // 復元
          Velnelin.Instance.Resume();
          // ReConnection refills all three retry counters before connecting, so each return from
          // pause gets a full retry budget.
          VelnelinPassController.Instance.ReConnection();
      }
    }
  }

  // このクラスが消去される時の処理。
  public void OnDestroy(){
    base.OnDestroy();
  }

  /**
   * 15分アラート
   */
  public void On15minutes(){
    base.On15minutes();
  }


  // 以下はVelnelinSDKのOverride //
  public void OnCommit(String arg){
       Debug.Log("[velnelin]---- OnCommit ----");
    base.OnCommit(arg);
  }
  public void OnConnect(String arg){
      Debug.Log("[velnelin]---- OnConnect ----");
    base.OnConnect(arg);
  }
  public void OnDelete(String arg){
    base.OnDelete(arg);
  }
  public void OnGetPoint(String arg){
    base.OnGetPoint(arg);
  }
  public void OnGUID(String arg){
      Debug.Log("[velnelin]---- OnGUID ----");
    base.OnGUID(arg);
  }
  public void OnPurchased(String arg){
    base.OnPurchased(arg);
  }
  public void OnUsedPoint(String arg){
    base.OnUsedPoint(arg);
  }
  public void OnBannerView(String arg){
    base.OnBannerView(arg);
  }
  public void OnReview(String arg){
    base.OnReview(arg);
  }
  public void OnRewardView(String arg){
    base.OnRewardView(arg);
  }
  public void OnOffer(String arg){
    base.OnOffer(arg);
  }
  public void OnShop(String arg){
    base.OnShop(arg);
  }

  // velnelinの予期せぬ終了への対応
  public void VelnelinBannerWallViewControllerDidFnish(string arg) {
    base.VelnelinBannerWallViewControllerDidFnish(arg);
  }
  public void VelnelinOfferViewControllerDidDisappear(string arg) {
    base.VelnelinOfferViewControllerDidDisappear(arg);
  }
}
