/*
 * Keeps one member account on the game server and reads the ad settings back from it. Start runs
 * RegistMember: when no member id is saved, it posts a saved or newly made uuid and password,
 * saves the returned id, then calls UploadMember. checkVersion turns true when an id already
 * exists or registration succeeds, but stays false when registration fails. UploadMember and
 * GetPresent do nothing while no id is saved; the upload answer overwrites PopUpRate and
 * DefaultAdtimer, and each present is bought through StatusEngine and shown in RewardWin. Each
 * request here is sent as UTF-8 JSON with a JSON Content-Type header.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Talks to the game server: registers the member once, uploads the member's data and takes the ad
/// settings it answers, collects gifts and posts payments.
/// </summary>
public class HttpManager : Singleton<HttpManager>
{
	public string HostUrl = GameSettings.HOST_URL;
	public int PopUpRate = 50;          //ポップアップ広告の確率(%)
	public int DefaultAdtimer = 1800;   //動画広告までの時間(秒)
	public bool checkVersion = false;   //起動時の通信完了

	[Serializable]
	class PresentList {
		public PresentData[] presents;
	}

	void Start ()
	{
		StartCoroutine (RegistMember ());
	}

	/// <summary>
	/// 初回のみ会員登録 (uuid, pw → id)
	/// </summary>
	IEnumerator RegistMember ()
	{
		if (Singleton<SaveSystem>.Instance.LoadAuthTMemberIdData () == string.Empty) {
			AuthData auth = new AuthData ();
			auth.uuid = Singleton<SaveSystem>.Instance.LoadAuthUuidData ();
			auth.pw = Singleton<SaveSystem>.Instance.LoadAuthPwData ();
			// New credentials are made only when no uuid is saved; a saved uuid is sent again with
			// its saved password.
			if (auth.uuid == string.Empty) {
				auth.uuid = Guid.NewGuid ().ToString ();
				// Format "N" gives 32 hex digits without hyphens.
				auth.pw = Guid.NewGuid ().ToString ("N");
			}
			WWW www = Post ("/app/member/regist", auth);
			yield return www;
			if (!string.IsNullOrEmpty (www.error)) {
				Debug.Log ("[http] regist failed : " + www.error);
				// On failure nothing is saved and checkVersion stays false, so the next Start
				// tries registering again.
				yield break;
			}
			MemberIdData member = JsonUtility.FromJson<MemberIdData> (www.text);
			Singleton<SaveSystem>.Instance.SaveAuthData (auth.uuid, auth.pw, member.id.ToString ());
			// UploadMember reads the id back from SaveSystem, so the save above must come first.
			UploadMember ();
		}
		checkVersion = true;
	}

	/// <summary>
	/// 会員データ送信、広告設定を受け取る
	/// </summary>
	public void UploadMember ()
	{
		MemberData data = new MemberData ();
		data.TMemberId = Singleton<SaveSystem>.Instance.LoadAuthTMemberIdData ();
		if (data.TMemberId == string.Empty) {
			return;
		}
		StartCoroutine (Upload (data));
	}

	IEnumerator Upload (MemberData data)
	{
		WWW www = Post ("/app/member/upload", data);
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.Log ("[http] upload failed : " + www.error);
			yield break;
		}
		MemberData settings = JsonUtility.FromJson<MemberData> (www.text);
		// Both values are replaced with whatever the server answered.
		PopUpRate = settings.AdRate;
		DefaultAdtimer = settings.AdTimer;
	}

	/// <summary>
	/// プレゼント受け取り
	/// </summary>
	public void GetPresent ()
	{
		string memberId = Singleton<SaveSystem>.Instance.LoadAuthTMemberIdData ();
		if (memberId == string.Empty) {
			return;
		}
		MemberIdData member = new MemberIdData ();
		member.id = int.Parse (memberId);
		StartCoroutine (Present (member));
	}

	IEnumerator Present (MemberIdData member)
	{
		WWW www = Post ("/app/present", member);
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.Log ("[http] present failed : " + www.error);
			yield break;
		}
		PresentList list = JsonUtility.FromJson<PresentList> (www.text);
		foreach (PresentData present in list.presents) {
			Singleton<StatusEngine>.Instance.ShopItemBuy (present.item_num);
			// Each present reopens RewardWin and overwrites its first Text, so with several
			// presents the last message is the one left showing.
			Singleton<SceneManager>.Instance.RewardWin.SetActive (true);
			Singleton<SceneManager>.Instance.RewardWin.GetComponentInChildren<Text> ().text = present.message;
		}
	}

	/// <summary>
	/// Takes a full URL rather than a path under HostUrl, and hands the finished WWW, error
	/// included, to done; the caller must run it as a coroutine.
	/// </summary>
	public IEnumerator purchaseWWW (string url, string json, Action<WWW> done)
	{
		WWW www = new WWW (url, Encoding.UTF8.GetBytes (json), JsonHeaders ());
		yield return www;
		done (www);
	}

	WWW Post (string path, object data)
	{
		return new WWW (HostUrl + path, Encoding.UTF8.GetBytes (JsonUtility.ToJson (data)), JsonHeaders ());
	}

	Dictionary<string, string> JsonHeaders ()
	{
		Dictionary<string, string> headers = new Dictionary<string, string> ();
		headers ["Content-Type"] = "application/json";
		return headers;
	}
}
