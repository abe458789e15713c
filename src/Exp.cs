/*
 * Shows the monster, tamer, Rerick and shop values on one UI panel: every update method reads the
 * current numbers from the StatusEngine singleton and writes them, with unit suffixes, into
 * serialized Text fields. TextUpdate redraws the whole panel when it wakes. The other methods
 * redraw only the texts tied to one event, such as a tap, level-up, rank-up, stat raise, Rerick
 * slot change or purchase, and the tap, level-up and rank-up ones also fire an Animator trigger.
 * ExpManager forwards each notification to every panel in its list. Shown stats and exp gain are
 * base values scaled by percentages from StatusEngine.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Each Text field below must be assigned in the Inspector: TextUpdate writes to every one of them
/// from Awake, so an empty slot makes the panel throw as soon as it wakes.
/// </summary>
public class Exp : Singleton<Exp>
{
	[SerializeField]
	private Text MonsterNameText;
	[SerializeField]
	private Text MonsterLvText;
	[SerializeField]
	private Text StPointText;
	[SerializeField]
	private Text MonsterHpText;
	[SerializeField]
	private Text MonsterAtkText;
	[SerializeField]
	private Text MonsterDefText;
	[SerializeField]
	private Text MonsterSpdText;
	[SerializeField]
	private Text NowExpText;
	[SerializeField]
	private Text BreakHerosNumText;
	[SerializeField]
	private Text TamerRankText;
	[SerializeField]
	private Text NowGetExpText;
	[SerializeField]
	private Text NextTapCountText;
	[SerializeField]
	private Text TotalTapCountText;
	[SerializeField]
	private Text NowRerickCountText;
	/// <summary>
	/// The five RerickNum texts and the five Rerick level texts form five slots, which the Rerick
	/// methods below match to Hp, Atk, Def, Spd and Exp in that order.
	/// </summary>
	[SerializeField]
	private Text RerickNum1Text;
	[SerializeField]
	private Text RerickNum2Text;
	[SerializeField]
	private Text RerickNum3Text;
	[SerializeField]
	private Text RerickNum4Text;
	[SerializeField]
	private Text RerickNum5Text;
	[SerializeField]
	private Text Rerick1LvText;
	[SerializeField]
	private Text Rerick2LvText;
	[SerializeField]
	private Text Rerick3LvText;
	[SerializeField]
	private Text Rerick4LvText;
	[SerializeField]
	private Text Rerick5LvText;
	/// <summary>
	/// Correction percentages, shown with a % sign; a value of 100 leaves the matching stat as is,
	/// since x*100/100 = x.
	/// </summary>
	[SerializeField]
	private Text RerickCorHpNumText;
	[SerializeField]
	private Text RerickCorAtkNumText;
	[SerializeField]
	private Text RerickCorDefNumText;
	[SerializeField]
	private Text RerickCorSpdNumText;
	[SerializeField]
	private Text RerickCorExpNumText;
	[SerializeField]
	private Text RubyNumText;
	/// <summary>
	/// Counts for shop items 2 to 5, written only by TextUpdate.
	/// </summary>
	[SerializeField]
	private Text ShopUpItem2NumText;
	[SerializeField]
	private Text ShopUpItem3NumText;
	[SerializeField]
	private Text ShopUpItem4NumText;
	[SerializeField]
	private Text ShopUpItem5NumText;

	/// <summary>
	/// Fetched once in Awake; null when the GameObject has no Animator, which the animated updates
	/// test before setting a trigger.
	/// </summary>
	Animator animator;
	public void Awake()
	{
	
		animator = GetComponent<Animator> ();
		
		// Fills every text at once, so the StatusEngine singleton must be reachable by the time
		// this panel wakes.
		TextUpdate ();
	}

	/// <summary>
	/// Full redraw of every Text field. The narrower methods below leave all other texts as they
	/// were, so use this one after changes that touch many values at once.
	/// </summary>
	public void TextUpdate(){

		// Copies the name from StatusEngine's own name Text rather than from a stored value.
		MonsterNameText.text = Singleton<StatusEngine>.Instance.MonsterNameText.text;

		// Shows the taps still needed: NextTapCount 10 and NowTapCount 3 give "7TAP".
		NextTapCountText.text = string.Format ("{0}TAP", Singleton<StatusEngine>.Instance.NextTapCount - Singleton<StatusEngine>.Instance.NowTapCount);
		// Exp per tap after its slot-5 correction: GetExp 40 at RerickCorExpNum 150 shows
		// 40*150/100 = "60exp". ExpAnimation also multiplies by ShopUpItem2Pram for its popup, but
		// this text does not.
		NowGetExpText.text = string.Format("{0}exp", Singleton<StatusEngine>.Instance.GetExp * Singleton<StatusEngine>.Instance.RerickCorExpNum/100);
		NowExpText.text = string.Format ("{0}/{1}", Singleton<StatusEngine>.Instance.NowExp, Singleton<StatusEngine>.Instance.NextExp);
		StPointText.text = string.Format ("{0}pt", Singleton<StatusEngine>.Instance.StPoint);		
		MonsterLvText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.MonsterLv);	
		// The product is taken before dividing by 100, so Hp 250 at 120% shows 250*120/100 = 300.
		// Atk, Def and Spd below are scaled the same way.
		MonsterHpText.text = string.Format("{0}", Singleton<StatusEngine>.Instance.MonsterHp * Singleton<StatusEngine>.Instance.RerickCorHpNum/100);
		MonsterAtkText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.MonsterAtk * Singleton<StatusEngine>.Instance.RerickCorAtkNum/100);
		MonsterDefText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.MonsterDef * Singleton<StatusEngine>.Instance.RerickCorDefNum/100);
		MonsterSpdText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.MonsterSpd * Singleton<StatusEngine>.Instance.RerickCorSpdNum/100);
		TamerRankText.text = string.Format("{0}", Singleton<StatusEngine>.Instance.TamerRank);

		NowRerickCountText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.NowRerickCount);
		RerickNum1Text.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.RerickNum1);
		RerickNum2Text.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.RerickNum2);
		RerickNum3Text.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.RerickNum3);
		RerickNum4Text.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.RerickNum4);
		RerickNum5Text.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.RerickNum5);

		// Slot levels carry an LV: prefix, so level 3 shows "LV:3".
		Rerick1LvText.text = string.Format("LV:{0}", Singleton<StatusEngine>.Instance.Rerick1Lv);
		Rerick2LvText.text = string.Format("LV:{0}", Singleton<StatusEngine>.Instance.Rerick2Lv);
		Rerick3LvText.text = string.Format("LV:{0}", Singleton<StatusEngine>.Instance.Rerick3Lv);
		Rerick4LvText.text = string.Format("LV:{0}", Singleton<StatusEngine>.Instance.Rerick4Lv);
		Rerick5LvText.text = string.Format("LV:{0}", Singleton<StatusEngine>.Instance.Rerick5Lv);
		
		TotalTapCountText.text = string.Format ("{0}TAP", Singleton<StatusEngine>.Instance.TotalTapCount);

		RerickCorHpNumText.text = string.Format ("{0}%", Singleton<StatusEngine>.Instance.RerickCorHpNum);
		RerickCorAtkNumText.text = string.Format ("{0}%", Singleton<StatusEngine>.Instance.RerickCorAtkNum);
		RerickCorDefNumText.text = string.Format ("{0}%", Singleton<StatusEngine>.Instance.RerickCorDefNum);
		RerickCorSpdNumText.text = string.Format ("{0}%", Singleton<StatusEngine>.Instance.RerickCorSpdNum);		
		RerickCorExpNumText.text = string.Format ("{0}%", Singleton<StatusEngine>.Instance.RerickCorExpNum);
		
		RubyNumText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.RubyNum);

		ShopUpItem2NumText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.ShopUpItem2Num);
		ShopUpItem3NumText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.ShopUpItem3Num);
		ShopUpItem4NumText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.ShopUpItem4Num);
		ShopUpItem5NumText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.ShopUpItem5Num);

		// The hero count is followed by the 人 counter.
		BreakHerosNumText.text = string.Format("{0}人", Singleton<StatusEngine>.Instance.BreakHerosNum);

	}

	/// <summary>
	/// Redraws the name, exp, point, level and stat texts and the hero count. Tap counts, rank,
	/// Rerick slots, rubies and shop counts are left as they were.
	/// </summary>
	public void MonsterResetTextUpdate(){
		
		MonsterNameText.text = string.Format("{0}", Singleton<StatusEngine>.Instance.MonsterNameText.text);
		
		NowGetExpText.text = string.Format("{0}exp", Singleton<StatusEngine>.Instance.GetExp * Singleton<StatusEngine>.Instance.RerickCorExpNum/100);
		NowExpText.text = string.Format ("{0}/{1}", Singleton<StatusEngine>.Instance.NowExp, Singleton<StatusEngine>.Instance.NextExp);
		StPointText.text = string.Format ("{0}pt", Singleton<StatusEngine>.Instance.StPoint);		
		MonsterLvText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.MonsterLv);	
		MonsterHpText.text = string.Format("{0}", Singleton<StatusEngine>.Instance.MonsterHp * Singleton<StatusEngine>.Instance.RerickCorHpNum/100);
		MonsterAtkText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.MonsterAtk * Singleton<StatusEngine>.Instance.RerickCorAtkNum/100);
		MonsterDefText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.MonsterDef * Singleton<StatusEngine>.Instance.RerickCorDefNum/100);
		MonsterSpdText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.MonsterSpd * Singleton<StatusEngine>.Instance.RerickCorSpdNum/100);

		BreakHerosNumText.text = string.Format("{0}人", Singleton<StatusEngine>.Instance.BreakHerosNum);
		
	}

	/// <summary>
	/// Per-tap refresh: fires exp_get when an Animator exists, then redraws only the total taps,
	/// the exp progress and the taps remaining.
	/// </summary>
	public void TapTextUpdate(){

		if (animator != null) {
			animator.SetTrigger ("exp_get");		
		}		

		TotalTapCountText.text = string.Format ("{0}TAP", Singleton<StatusEngine>.Instance.TotalTapCount);
		NowExpText.text = string.Format ("{0}/{1}", Singleton<StatusEngine>.Instance.NowExp, Singleton<StatusEngine>.Instance.NextExp);
		NextTapCountText.text = string.Format ("{0}TAP", Singleton<StatusEngine>.Instance.NextTapCount - Singleton<StatusEngine>.Instance.NowTapCount);
	}

	/// <summary>
	/// The level-up sound plays through SEPlayer even without an Animator; only the monster_lvup
	/// trigger depends on it. Exp progress, points and level are redrawn.
	/// </summary>
	public void LvUpTextUpdate(){

		if (animator != null) {
		animator.SetTrigger ("monster_lvup");		
		}
		NowExpText.text = string.Format("{0}/{1}", Singleton<StatusEngine>.Instance.NowExp, Singleton<StatusEngine>.Instance.NextExp);	
		StPointText.text = string.Format ("{0}pt", Singleton<StatusEngine>.Instance.StPoint);		
		MonsterLvText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.MonsterLv);	
		Singleton<SEPlayer>.Instance.LvUpSEPlay ();
	}

	/// <summary>
	/// Rank-up reuses the level-up sound and redraws exp per tap, taps remaining and rank.
	/// </summary>
	public void RankUpTextUpdate(){
		
		if (animator != null) {
			animator.SetTrigger ("rank_up");		
		}
		NowGetExpText.text = string.Format("{0}exp", Singleton<StatusEngine>.Instance.GetExp * Singleton<StatusEngine>.Instance.RerickCorExpNum/100);
		NextTapCountText.text = string.Format ("{0}TAP", Singleton<StatusEngine>.Instance.NextTapCount - Singleton<StatusEngine>.Instance.NowTapCount);
		TamerRankText.text = string.Format("{0}", Singleton<StatusEngine>.Instance.TamerRank);	
		Singleton<SEPlayer>.Instance.LvUpSEPlay ();
	}

	/// <summary>
	/// Each of these four stat methods redraws one scaled stat plus the point total, matching
	/// ExpManager's Hp, Atk, Def and Spd notifications.
	/// </summary>
	public void HpTextUpdate(){
		MonsterHpText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.MonsterHp * Singleton<StatusEngine>.Instance.RerickCorHpNum/100);
		StPointText.text = string.Format("{0}pt", Singleton<StatusEngine>.Instance.StPoint);
	}

	public void AtkTextUpdate(){
		MonsterAtkText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.MonsterAtk * Singleton<StatusEngine>.Instance.RerickCorAtkNum/100);
		StPointText.text = string.Format("{0}pt", Singleton<StatusEngine>.Instance.StPoint);
	}
	public void DefTextUpdate(){
		MonsterDefText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.MonsterDef * Singleton<StatusEngine>.Instance.RerickCorDefNum/100);
		StPointText.text = string.Format("{0}pt", Singleton<StatusEngine>.Instance.StPoint);
	}

	public void SpdTextUpdate(){
		MonsterSpdText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.MonsterSpd * Singleton<StatusEngine>.Instance.RerickCorSpdNum/100);
		StPointText.text = string.Format("{0}pt", Singleton<StatusEngine>.Instance.StPoint);
	}

	/// <summary>
	/// Slot 1 refresh: redraws the shared Rerick count, slot 1's number and level, the Hp
	/// percentage and the Hp stat it scales, so the shown stat stays in step with a new percentage.
	/// </summary>
	public void RerickHpNumTextUpdate(){

		NowRerickCountText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.NowRerickCount);
		RerickNum1Text.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.RerickNum1);
		Rerick1LvText.text = string.Format("LV:{0}", Singleton<StatusEngine>.Instance.Rerick1Lv);
		RerickCorHpNumText.text = string.Format ("{0}%", Singleton<StatusEngine>.Instance.RerickCorHpNum);
		MonsterHpText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.MonsterHp * Singleton<StatusEngine>.Instance.RerickCorHpNum/100);

	}

	/// <summary>
	/// Same pattern for slot 2 and Atk.
	/// </summary>
	public void RerickAtkNumTextUpdate(){
		
		NowRerickCountText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.NowRerickCount);
		RerickNum2Text.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.RerickNum2);
		Rerick2LvText.text = string.Format("LV:{0}", Singleton<StatusEngine>.Instance.Rerick2Lv);
		RerickCorAtkNumText.text = string.Format ("{0}%", Singleton<StatusEngine>.Instance.RerickCorAtkNum);
		MonsterAtkText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.MonsterAtk * Singleton<StatusEngine>.Instance.RerickCorAtkNum/100);
	
	}

	/// <summary>
	/// Same pattern for slot 3 and Def.
	/// </summary>
	public void RerickDefNumTextUpdate(){
		
		NowRerickCountText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.NowRerickCount);
		RerickNum3Text.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.RerickNum3);
		Rerick3LvText.text = string.Format("LV:{0}", Singleton<StatusEngine>.Instance.Rerick3Lv);
		RerickCorDefNumText.text = string.Format ("{0}%", Singleton<StatusEngine>.Instance.RerickCorDefNum);
		MonsterDefText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.MonsterDef * Singleton<StatusEngine>.Instance.RerickCorDefNum/100);
		
	}

	/// <summary>
	/// Same pattern for slot 4 and Spd.
	/// </summary>
	public void RerickSpdNumTextUpdate(){
		
		NowRerickCountText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.NowRerickCount);
		RerickNum4Text.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.RerickNum4);
		Rerick4LvText.text = string.Format("LV:{0}", Singleton<StatusEngine>.Instance.Rerick4Lv);
		RerickCorSpdNumText.text = string.Format ("{0}%", Singleton<StatusEngine>.Instance.RerickCorSpdNum);
		MonsterSpdText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.MonsterSpd * Singleton<StatusEngine>.Instance.RerickCorSpdNum/100);
		
	}

	/// <summary>
	/// Slot 5 scales exp gain instead of a stat, so its last line redraws NowGetExpText.
	/// </summary>
	public void RerickExpNumTextUpdate(){
		
		NowRerickCountText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.NowRerickCount);
		RerickNum5Text.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.RerickNum5);
		Rerick5LvText.text = string.Format("LV:{0}", Singleton<StatusEngine>.Instance.Rerick5Lv);
		RerickCorExpNumText.text = string.Format ("{0}%", Singleton<StatusEngine>.Instance.RerickCorExpNum);
		NowGetExpText.text = string.Format("{0}exp", Singleton<StatusEngine>.Instance.GetExp * Singleton<StatusEngine>.Instance.RerickCorExpNum/100);
		
	}

	/// <summary>
	/// After a shop purchase, only the ruby count and the point total are redrawn.
	/// </summary>
	public void ShopUPBuyTextUpdate(){
		
		RubyNumText.text = string.Format ("{0}", Singleton<StatusEngine>.Instance.RubyNum);
		StPointText.text = string.Format ("{0}pt", Singleton<StatusEngine>.Instance.StPoint);
		
	}



}
