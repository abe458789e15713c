using UnityEngine;
using PelleNo;
using UnityEngine.UI;

namespace PelleNo {
public class SampleVelnelinHandler : VelnelinHandler {
	public SampleVelnelinHandler() {
	}

	public void Awake() {
		GameObject velnelinObject = GameObject.Find ("Velnelin");
		// If another object named "Velnelin" already exists, this copy destroys itself and skips base
		// setup, so only one handler keeps receiving callbacks.
		if (velnelinObject != null && velnelinObject != gameObject) {
			Destroy (this.gameObject);
		} else {
			// Reached when no "Velnelin" object exists or the one found is this object.
			base.Awake ();
		}
	}

	public void Start() {
	}

	/// <summary>
	/// MonoBehaviour's OnApplicationPause method
	/// </summary>
	/// <param name='flag'>
	/// Flag enabling you to tell whether the app is paused or resumed.
	/// </param>
	public void OnApplicationPause (bool flag) {
		// true means the app is pausing. The banner is closed before the session is suspended.
		if (flag) {
			Velnelin.Instance.CloseBanner();
			Velnelin.Instance.Suspend ();
		} else {
			Velnelin.Instance.Resume ();
			// Reconnects only when the sample screen sets the flag. The session is resumed first,
			// and null is passed as the third argument.
			if (SampleGUI.reconnect) {
				Velnelin.Instance.Connect(VelnelinHandler.consumer_key, VelnelinHandler.secret_key, null);
			}
		}
	}

	/// <summary>
	/// MonoBehaviour's OnDestroy method
	/// </summary>
	public void OnDestroy() {
		base.OnDestroy ();
	}
	
	
	/// <summary>
	/// On15minutes method
	/// </summary>
	public void On15minutes()
	{
		// These methods only pass the call on to the base handler.
		base.On15minutes ();
	}

	/// <summary>
	/// OnCommit method
	/// </summary>
	/// <param name='arg'>
	/// Method return value
	/// </param>
	public void OnCommit(string arg) {
		base.OnCommit (arg);
	}
	
	/// <summary>
	/// OnConnect method
	/// </summary>
	/// <param name='arg'>
	/// Method return value
	/// </param>
	public void OnConnect(string arg) {
		base.OnConnect (arg);
	}
	
	/// <summary>
	/// OnDelete method
	/// </summary>
	/// <param name='arg'>
	/// Method return value
	/// </param>
	public void OnDelete(string arg) {
		base.OnDelete (arg);
	}
	
	/// <summary>
	/// OnGetPoint method
	/// </summary>
	/// <param name='arg'>
	/// Method return value
	/// </param>
	public void OnGetPoint(string arg) {
		base.OnGetPoint (arg);
	}
	
	/// <summary>
	/// OnGUID method
	/// </summary>
	/// <param name='arg'>
	/// Method return value
	/// </param>
	public void OnGUID(string arg) {
		base.OnGUID (arg);
	}
	
	/// <summary>
	/// OnPurchased method
	/// </summary>
	/// <param name='arg'>
	/// Method return value
	/// </param>
	public void OnPurchased(string arg) {
		base.OnPurchased (arg);
	}
	
	/// <summary>
	/// OnUsedPoint method
	/// </summary>
	/// <param name='arg'>
	/// Method return value
	/// </param>
	public void OnUsedPoint(string arg) {
		base.OnUsedPoint (arg);
	}
	
	
	/// <summary>
	/// OnBannerView method
	/// </summary>
	/// <param name='arg'>
	/// Method return value
	/// </param>
	public void OnBannerView(string arg) {
		base.OnBannerView (arg);
	}

	public void OnReview(string arg) {
		base.OnReview (arg);
	}
	
	public void OnRewardView(string arg) {
		base.OnRewardView (arg);
	}
	
	public void OnOffer(string arg) {
		base.OnOffer (arg);
	}
	
	public void OnShop(string arg) {
		base.OnShop (arg);
	}
	
	public void VelnelinBannerWallViewControllerDidFnish(string arg) {
		base.VelnelinBannerWallViewControllerDidFnish (arg);
	}
	
	public void VelnelinOfferViewControllerDidDisappear(string arg) {
		base.VelnelinOfferViewControllerDidDisappear (arg);
	}
}
}
