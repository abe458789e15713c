/*
 * Shows and hides a wipe animation object and an experience menu object.
 */
using UnityEngine;

public class WipeEngine : Singleton<WipeEngine> 
{
	public GameObject WipeAnimation;
	public GameObject EXPMenu;
	public void WipeAnimStart ()
	{
		WipeAnimation.SetActive (true);
	}
	/// <summary>
	/// Hides the wipe before starting battle through SceneManager.
	/// </summary>
	public void WipeAnimEndBattleStart ()
	{
		WipeAnimation.SetActive (false);
		Singleton<SceneManager>.Instance.BattleStart();
	}
	public void FeedStart ()
	{
		WipeAnimation.SetActive (true);
	}
	public void FeedEnd ()
	{
		WipeAnimation.SetActive (false);
	}
	public void EXPMenuVanish ()
	{
		EXPMenu.SetActive(false);
	}
}
