/*
 * Runs a turn-based fight between the player's monster and an enemy picked by how many heroes have
 * been beaten. BattleStatusSet must run first: it copies the monster's stats from StatusEngine,
 * derives the enemy's level and stats, and fixes the four damage values for the whole battle. A
 * command button then sets MonsterCommand, and MonsterMoveSet rolls the enemy's command and plays
 * whichever action goes first. Each later NextTurn press plays the other side's action, checks for
 * defeat or victory, and ends the turn once both move flags are set. Actions only change HP and
 * fire Animator triggers on CharaObj, and the select handlers and NextTurn share one one-second
 * input lock.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Several methods read and write their own fields through
/// Singleton&lt;BattleStatusEngine&gt;.Instance rather than this, so they assume that instance is
/// this object.
/// </summary>
public class BattleStatusEngine : Singleton<BattleStatusEngine> {
	public Text MonsterBattleName; //モンスターの名前
	public int MonsterBattleLv; //モンスターのレベル
	public int MonsterBattleHp; //モンスターのHP最大
	/// <summary>
	/// Set to the maximum at battle start and lowered by each damaging method, which clamps it at
	/// 0.
	/// </summary>
	public int MonsterNowBattleHp; //モンスターのHP現在地
	public int MonsterBattleAtk; //モンスターの攻撃力
	public int MonsterBattleDef; //モンスターの防御力
	public int MonsterBattleSpd; //モンスターの素早さ

	public int EnemyLv; //敵のレベル
	public int EnemyBattleHp; //敵のHP最大
	public int EnemyNowBattleHp; //敵のHP現在地
	public int EnemyBattleAtk; //敵の攻撃力
	public int EnemyBattleDef; //敵の防御力
	public int EnemyBattleSpd; //敵の素早さ

	/// <summary>
	/// 0 means no command chosen yet this turn, 1 attack, 2 counter stance, 3 special; only the
	/// Serect methods set a nonzero value, and they refuse while it is nonzero.
	/// </summary>
	public int MonsterCommand; //プレイヤーの入力したコマンド
	/// <summary>
	/// Same codes as MonsterCommand, with 0 meaning not rolled yet; MonsterMoveSet rolls it and the
	/// turn-end branch of NextTurn clears it.
	/// </summary>
	public int EnemyCommand; //敵の行動
	public int DeadRerick; //モンスターをあきらめると減る

	Animator animator;
	/// <summary>
	/// 0 means this side has not acted this turn and 1 means it has; NextTurn ends the turn when
	/// the two flags add up to 2. The counter methods set the opposing side's flag, because a
	/// counter uses up the action it answers.
	/// </summary>
	public int MonsterMoveFlg; //プレイヤー
	public int EnemyMoveFlg; //NPC

	public int ResultFlg; //バトルリザルト　0...バトル中、1...勝利、2...敗北
	/// <summary>
	/// The four damage fields are computed once in BattleStatusSet and not recomputed later, so
	/// every hit of a kind does the same damage for the whole battle.
	/// </summary>
	public int MonsterAttackDamage; //フライホーン攻撃時のダメージ
	public int MonsterSpecialDamage; //ゴールドハンマー攻撃時のダメージ
	public int EnemyAttackDamage; //敵攻撃時のダメージ
	public int EnemySpecialDamage;//敵必殺時のダメージ

	public int EnemyID;
	public Text EnemyNameText;
	[SerializeField] private GameObject CharaObj;

	/// <summary>
	/// Milliseconds that must pass after an accepted press before the select handlers or NextTurn
	/// accept another one.
	/// </summary>
	private int allowTime = 1000; //何秒間入力を受け付けないか
	/// <summary>
	/// Milliseconds within the current minute (Second*1000 + Millisecond), so it runs from 0 to
	/// 59999 and starts over each minute.
	/// </summary>
	private int pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond; //前回の入力時間

	/// <summary>
	/// EnemyID is BreakHerosNum + 1, capped at 20, so after 19 beaten heroes ID 20 repeats. Every
	/// stat is the base 6 + EnemyLv² times a per-enemy multiplier, truncated by the int cast.
	/// Example: EnemyLv 1 gives base 7, and for ID 2 Atk = (int)8.4 = 8 and Spd = (int)5.6 = 5.
	/// EnemyLv must already be set when this runs.
	/// </summary>
	public void EnemyNameSet()
	{
		if(Singleton<StatusEngine>.Instance.BreakHerosNum < 20)
		{
			EnemyID = Singleton<StatusEngine>.Instance.BreakHerosNum + 1;
		}
		else
		{
			EnemyID = 20;
		}

		//討伐済みの勇者の数で敵が決まり、敵のレベルでステータスが上昇
		if(EnemyID == 1)
		{
			EnemyNameText.text = "勇者スライム";
			EnemyBattleHp = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1);
			EnemyBattleAtk = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1);
			EnemyBattleDef = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1);
			EnemyBattleSpd = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1);
		}
		else if(EnemyID == 2)
		{
			EnemyNameText.text = "勇者志望の村人";
			EnemyBattleHp = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1);
			EnemyBattleAtk = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.2);
			EnemyBattleDef = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1);
			EnemyBattleSpd = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.8);
		}
		else if(EnemyID == 3)
		{
			EnemyNameText.text = "焼き豆腐勇者";
			EnemyBattleHp = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.8);
			EnemyBattleAtk = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.2);
			EnemyBattleDef = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.4);
			EnemyBattleSpd = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.6);
		}
		else if(EnemyID == 4)
		{
			EnemyNameText.text = "戦う村娘";
			EnemyBattleHp = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.9);
			EnemyBattleAtk = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.9);
			EnemyBattleDef = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.9);
			EnemyBattleSpd = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.3);
		}
		else if(EnemyID == 5)
		{
			EnemyNameText.text = "勇者いぬ";
			EnemyBattleHp = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.5);
			EnemyBattleAtk = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.5);
			EnemyBattleDef = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.5);
			EnemyBattleSpd = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.5);
		}
		else if(EnemyID == 6)
		{
			EnemyNameText.text = "盗賊崩れの勇者";
			EnemyBattleHp = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.8);
			EnemyBattleAtk = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1);
			EnemyBattleDef = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.6);
			EnemyBattleSpd = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.6);
		}
		else if(EnemyID == 7)
		{
			EnemyNameText.text = "村長さん";
			EnemyBattleHp = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.1);
			EnemyBattleAtk = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.9);
			EnemyBattleDef = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.1);
			EnemyBattleSpd = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.9);
		}
		else if(EnemyID == 8)
		{
			EnemyNameText.text = "戦える青年";
			EnemyBattleHp = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1);
			EnemyBattleAtk = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.2);
			EnemyBattleDef = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1);
			EnemyBattleSpd = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.8);
		}
		else if(EnemyID == 9)
		{
			EnemyNameText.text = "メタボ勇者";
			EnemyBattleHp = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.9);
			EnemyBattleAtk = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*2.0);
			EnemyBattleDef = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.1);
			// A 0.0 multiplier gives this enemy 0 speed at any level, so in MonsterMoveSet the
			// monster goes first whenever its own speed is 0 or more.
			EnemyBattleSpd = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.0);
		}
		else if(EnemyID == 10)
		{
			EnemyNameText.text = "勇者バニー";
			EnemyBattleHp = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1);
			EnemyBattleAtk = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1);
			EnemyBattleDef = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1);
			EnemyBattleSpd = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1);
		}
		else if(EnemyID == 11)
		{
			EnemyNameText.text = "流浪の旅人";
			EnemyBattleHp = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.9);
			EnemyBattleAtk = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.8);
			EnemyBattleDef = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1);
			EnemyBattleSpd = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.3);
		}
		else if(EnemyID == 12)
		{
			EnemyNameText.text = "お城の衛兵";
			EnemyBattleHp = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1);
			EnemyBattleAtk = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.9);
			EnemyBattleDef = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.4);
			EnemyBattleSpd = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.7);
		}
		else if(EnemyID == 13)
		{
			EnemyNameText.text = "勇者のうま";
			EnemyBattleHp = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.9);
			EnemyBattleAtk = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.2);
			EnemyBattleDef = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.8);
			EnemyBattleSpd = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.1);
		}
		else if(EnemyID == 14)
		{
			EnemyNameText.text = "おうさま";
			EnemyBattleHp = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.7);
			EnemyBattleAtk = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.3);
			EnemyBattleDef = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1);
			EnemyBattleSpd = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.8);
		}
		else if(EnemyID == 15)
		{
			EnemyNameText.text = "近衛兵長";
			EnemyBattleHp = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.1);
			EnemyBattleAtk = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.9);
			EnemyBattleDef = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.6);
			EnemyBattleSpd = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.4);
		}
		else if(EnemyID == 16)
		{
			EnemyNameText.text = "町内会の勇者";
			EnemyBattleHp = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.9);
			EnemyBattleAtk = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.1);
			EnemyBattleDef = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.8);
			EnemyBattleSpd = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.2);
		}
		else if(EnemyID == 17)
		{
			EnemyNameText.text = "YUSHA-24型";
			EnemyBattleHp = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1);
			EnemyBattleAtk = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.4);
			EnemyBattleDef = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.4);
			EnemyBattleSpd = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.2);
		}
		else if(EnemyID == 18)
		{
			EnemyNameText.text = "一国の勇者";
			EnemyBattleHp = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.9);
			EnemyBattleAtk = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.2);
			EnemyBattleDef = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.1);
			EnemyBattleSpd = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.8);
		}
		else if(EnemyID == 19)
		{
			EnemyNameText.text = "聖なる勇者";
			EnemyBattleHp = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.9);
			EnemyBattleAtk = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1.3);
			EnemyBattleDef = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1);
			EnemyBattleSpd = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*0.8);
		}
		else
		{
			EnemyNameText.text = "世界の大勇者";
			EnemyBattleHp = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1);
			EnemyBattleAtk = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1);
			EnemyBattleDef = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1);
			EnemyBattleSpd = (int)((6 + Singleton<BattleStatusEngine>.Instance.EnemyLv*Singleton<BattleStatusEngine>.Instance.EnemyLv)*1);
		}

		// Stores the chosen enemy under the "EnemyID" key in PlayerPrefs.
		PlayerPrefs.SetInt("EnemyID",Singleton<BattleStatusEngine>.Instance.EnemyID);
	}

	public void Awake()
	{
		// Every action method fires triggers on this cached Animator, so CharaObj must carry one
		// before any battle method runs.
		animator = CharaObj.GetComponent<Animator>();
	}

	//外部から呼び出し
	public void BattleStatusSet()
	{
		MonsterBattleName.text = string.Format("{0}",Singleton<StatusEngine>.Instance.MonsterNameText.text);

		// Clears both move flags so the first turn starts with neither side having acted.
		EnemyMoveFlg = 0;
		MonsterMoveFlg = 0;
		MonsterBattleLv = Singleton<StatusEngine>.Instance.MonsterLv;
		// Multiplying before dividing keeps integer precision. Example: MonsterHp 50 with
		// RerickCorHpNum 120 gives 6000/100 = 60. Max and current HP both start at this value.
		MonsterBattleHp = Singleton<StatusEngine>.Instance.MonsterHp*(Singleton<StatusEngine>.Instance.RerickCorHpNum)/(100);
		MonsterNowBattleHp = Singleton<StatusEngine>.Instance.MonsterHp*(Singleton<StatusEngine>.Instance.RerickCorHpNum)/(100);
		MonsterBattleAtk = Singleton<StatusEngine>.Instance.MonsterAtk*(Singleton<StatusEngine>.Instance.RerickCorAtkNum)/(100);
		MonsterBattleDef = Singleton<StatusEngine>.Instance.MonsterDef*(Singleton<StatusEngine>.Instance.RerickCorDefNum)/(100);
		MonsterBattleSpd = Singleton<StatusEngine>.Instance.MonsterSpd*(Singleton<StatusEngine>.Instance.RerickCorSpdNum)/(100);
		// Enemy level rises by one per 50 taps. Example: 149 taps gives 1 + 2 = 3.
		EnemyLv = 1 + (Singleton<StatusEngine>.Instance.MonsterTapCount/50);
		// Must follow the EnemyLv line, because the enemy stats are built from EnemyLv.
		EnemyNameSet();
		// Copied only after EnemyNameSet has set the maximum, so the enemy starts at full HP.
		EnemyNowBattleHp = EnemyBattleHp;
		// Clearing the command lets the next Serect press through its MonsterCommand == 0 guard.
		MonsterCommand = 0;

		// If ResultFlg is still 2, GiveUp replays the defeat: HP goes to 0, the result is saved
		// again and the death animation plays. battle_start below is then skipped.
		if(ResultFlg == 2) //バトル中に諦めて内部処理終了したならば「諦めました！」
		{
			GiveUp();
		}

		// The base grows with the square of BreakHerosNum (for 2: 3 + 4*3 = 15) and is then
		// multiplied by ShopUpItem3Pram/100.
		DeadRerick = (3 + (Singleton<StatusEngine>.Instance.BreakHerosNum*Singleton<StatusEngine>.Instance.BreakHerosNum)*3)*(Singleton<StatusEngine>.Instance.ShopUpItem3Pram/100);

		// Only a battle in progress (0) starts the animation and clears the enemy command, so
		// MonsterMoveSet rolls a fresh one.
		if(ResultFlg == 0)
		{
			animator.SetTrigger ("battle_start"); //バトルスタート
			EnemyCommand = 0; //敵の行動
		}

		// Attack minus half the defender's defence, truncated, with a floor of 1. Example: Atk 20
		// against Def 15 gives 20 - 7 = 13.
		MonsterAttackDamage = MonsterBattleAtk - (EnemyBattleDef/2);
		if(MonsterAttackDamage <= 0)
		{
			MonsterAttackDamage = 1;
		}
		// Twice the plain damage, taken before the floor: Atk 20 against Def 15 gives 26. Atk 5
		// against Def 15 gives -4, which becomes 1.
		MonsterSpecialDamage = (MonsterBattleAtk - (EnemyBattleDef/2))*2;
		if(MonsterSpecialDamage <= 0)
		{
			MonsterSpecialDamage = 1;
		}

		// Mirror of the monster's formulas, using the monster's defence.
		EnemyAttackDamage = EnemyBattleAtk - (MonsterBattleDef/2);
		if(EnemyAttackDamage <= 0)
		{
			EnemyAttackDamage = 1;
		}
		EnemySpecialDamage = (EnemyBattleAtk - (MonsterBattleDef/2))*2;
		if(EnemySpecialDamage <= 0)
		{
			EnemySpecialDamage = 1;
		}
	}

	//どちらが早く行動するのかを決める
	//caseで行動させるのが先か後攻させるのか決める
	public void MonsterMoveSet()
	{
		// Random.Range with ints excludes the upper bound, so the roll is 1, 2 or 3. Guarding on 0
		// keeps it to one roll per turn.
		if(EnemyCommand == 0) //敵の行動がランダムで決定
		{
			EnemyCommand = Random.Range(1,4);
		}

		// Plays the decision sound before the action, whatever command was chosen.
		Singleton<UISEPlayer>.Instance.DecisionSEPlay();

		// Plays only the first action of the turn; NextTurn plays the second. Values other than
		// 1–3 play nothing.
		switch(MonsterCommand)
		{
		case 1:
			// A counter stance always goes before the monster's move whatever the speeds, so a
			// slower enemy can still counter.
			if(EnemyCommand == 2) //敵がカウンター待ちなら敵が先に構える
			{
				EnemyCounterWait(); //敵がカウンターを構える
			}
			else if(Singleton<BattleStatusEngine>.Instance.MonsterBattleSpd >= Singleton<BattleStatusEngine>.Instance.EnemyBattleSpd) //プレイヤーのスピードが上ならばプレイヤーが先攻　同じ場合はプレイヤー優先にしておく
			{
				MonsterAttack(); //プレイヤーの攻撃　先行で相手を確認してダメージ
			}
			else if(EnemyCommand == 1)
			{
				// Reached only when the enemy is faster and not countering, so its attack or
				// special lands first and the monster acts on the next NextTurn.
				EnemyAttack(); //敵の攻撃　後攻で相手を確認してダメージ
			}
			else
			{
				EnemySpecial();
			}
			break;
		case 2:
			// The monster's counter stance always goes first, ignoring speed and the enemy's
			// command.
			MonsterCounterWait(); //カウンターを構える　先に構える　後手で出されたらカウンターの可能性があるため
			break;
		case 3:
			// Same ordering as case 1, but the monster's move is its special.
			if(EnemyCommand == 2)
			{
				EnemyCounterWait();
			}
			else if(Singleton<BattleStatusEngine>.Instance.MonsterBattleSpd >= Singleton<BattleStatusEngine>.Instance.EnemyBattleSpd)
			{
				MonsterSpecial();
			}
			else if(EnemyCommand == 1)
			{
				EnemyAttack();
			}
			else
			{
				EnemySpecial();
			}
			break;
		}
	}

	/// <summary>
	/// Fixes the command to attack (1) and starts the turn.
	/// </summary>
	public void SerectAttack()
	{
		// Accepts the press if at least allowTime ms have passed. A negative difference means the
		// minute rolled over between presses, and that press is accepted too. Example: last press
		// at 59800, now 300 gives -59500, so it is accepted.
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond-pastTime >= allowTime //連続入力を検出して例外処理
			|| (System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond-pastTime) < 0)
		{
			// pastTime moves only on an accepted press, so rejected presses don't extend the lock.
			// The lock is shared with NextTurn.
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			// Once a command is set, further presses are ignored until the turn ends or
			// BattleStatusSet runs.
			if(MonsterCommand == 0)
			{
				gameObject.SetActive(false); //ボタンを消す
				MonsterCommand = 1; //フライホーンに固定
				MonsterMoveSet();
			}
		}
	}

	/// <summary>
	/// Same as SerectAttack, but picks the counter stance (2).
	/// </summary>
	public void SerectCounter()
	{
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond-pastTime >= allowTime //連続入力を検出して例外処理
			|| (System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond-pastTime) < 0)
		{
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			if(MonsterCommand == 0)
			{
				gameObject.SetActive(false);
				MonsterCommand = 2;
				MonsterMoveSet();
			}
		}
	}

	/// <summary>
	/// Same as SerectAttack, but picks the special (3).
	/// </summary>
	public void SerectSpecial()
	{
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond-pastTime >= allowTime //連続入力を検出して例外処理
			|| (System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond-pastTime) < 0)
		{
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			if(MonsterCommand == 0)
			{
				gameObject.SetActive(false);
				MonsterCommand = 3;
				MonsterMoveSet();
			}
		}
	}

	//ここからバトルの処理
	public void MonsterAttack()
	{
		// The flag check makes a second call in the same turn do nothing, so the monster can't act
		// twice.
		if(MonsterMoveFlg == 0)
		{
			gameObject.SetActive(false);
			MonsterMoveFlg = 1;
			animator.SetTrigger ("monster_attack");
			// Clamped at 0 so the HP checks in NextTurn see exactly 0, never a negative value.
			EnemyNowBattleHp -= MonsterAttackDamage;
			if(EnemyNowBattleHp <= 0) //HPを0以下になったら
			{
				EnemyNowBattleHp = 0;
			}
		}
	}

	/// <summary>
	/// Mirror of MonsterAttack for the enemy, guarded by the enemy's own flag.
	/// </summary>
	public void EnemyAttack()
	{
		if(EnemyMoveFlg == 0)
		{
			gameObject.SetActive(false);
			EnemyMoveFlg = 1;
			animator.SetTrigger ("enemy_attack");
			MonsterNowBattleHp -= EnemyAttackDamage;
			if(MonsterNowBattleHp <= 0)
			{
				MonsterNowBattleHp = 0;
			}
		}
	}

	/// <summary>
	/// Same as MonsterAttack but deals the doubled special damage and plays the special animation.
	/// </summary>
	public void MonsterSpecial()
	{
		if(MonsterMoveFlg == 0)
		{
			gameObject.SetActive(false);
			MonsterMoveFlg = 1;
			animator.SetTrigger ("monster_special");
			EnemyNowBattleHp -= MonsterSpecialDamage;
			if(EnemyNowBattleHp <= 0)
			{
				EnemyNowBattleHp = 0;
			}
		}
	}

	/// <summary>
	/// Enemy mirror of MonsterSpecial, using EnemySpecialDamage on the monster.
	/// </summary>
	public void EnemySpecial()
	{
		if(EnemyMoveFlg == 0)
		{
			gameObject.SetActive(false);
			EnemyMoveFlg = 1;
			animator.SetTrigger ("enemy_special");
			MonsterNowBattleHp -= EnemySpecialDamage;
			if(MonsterNowBattleHp <= 0)
			{
				MonsterNowBattleHp = 0;
			}
		}
	}

	//カウンターの構える処理
	public void MonsterCounterWait()
	{
		// Changes no HP; it only uses up the monster's action. The payoff comes in NextTurn, which
		// calls MonsterCounter if the enemy then uses its special.
		if(MonsterMoveFlg == 0)
		{
			gameObject.SetActive(false);
			MonsterMoveFlg = 1;
			animator.SetTrigger ("monster_counter_wait");
		}
	}

	/// <summary>
	/// Enemy stance mirror of MonsterCounterWait; it is answered by EnemyCounter when the monster
	/// uses its special.
	/// </summary>
	public void EnemyCounterWait()
	{
		if(EnemyMoveFlg == 0)
		{
			gameObject.SetActive(false);
			EnemyMoveFlg = 1;
			animator.SetTrigger ("enemy_counter_wait");
		}
	}

	//アニメーション切り替えのためにButton[次へ]を押すとフラグが反転とアニメーション終了
	//相手がカウンター待つ　相手が必殺
	public void MonsterCounter()
	{
		// Sets the enemy's flag, not the monster's, so the enemy's special is consumed and never
		// lands. The enemy instead takes MonsterSpecialDamage.
		if(EnemyMoveFlg == 0)
		{
			gameObject.SetActive(false);
			EnemyMoveFlg = 1;
			animator.SetTrigger ("monster_counter");
			EnemyNowBattleHp -= MonsterSpecialDamage;
			if(EnemyNowBattleHp <= 0) //HPを0以下になったら
			{
				EnemyNowBattleHp = 0;
			}
		}
	}

	/// <summary>
	/// Mirror of MonsterCounter: it uses up the monster's special and deals EnemySpecialDamage to
	/// the monster.
	/// </summary>
	public void EnemyCounter()
	{
		if(MonsterMoveFlg == 0)
		{
			gameObject.SetActive(false);
			MonsterMoveFlg = 1;
			animator.SetTrigger ("enemy_counter");
			MonsterNowBattleHp -= EnemySpecialDamage;
			if(MonsterNowBattleHp <= 0) //HPを0以下になったら
			{
				MonsterNowBattleHp = 0;
			}
		}
	}

	//[諦めました!]の処理
	public void GiveUp()
	{
		// Zeroing HP also sends any later NextTurn into the defeat branch.
		MonsterNowBattleHp = 0;
		Singleton<BattleStatusEngine>.Instance.ResultFlg = 2; //敗北= 2　//負けフラグ
		Singleton<SaveSystem>.Instance.BattleResultDataSave();
		animator.SetTrigger ("monster_dead"); //フライホーンの死亡アニメーション
	}

	//バトルのアニメーション再生[次へ]ボタンの処理
	//ゲームの終了か継続か?
	public void NextTurn()
	{
		// Each accepted press plays at most one step: a defeat, a victory, the turn end, or the
		// action of the side that hasn't moved.
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond-pastTime >= allowTime //連続入力を検出して例外処理
			|| (System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond-pastTime) < 0)
		{
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;

			// The monster's defeat is checked before the enemy's, and both checks come before any
			// action. A killing blow therefore shows its animation first, and the result follows
			// on the next press.
			if(MonsterNowBattleHp <= 0) //プレイヤーのHPが0以下なら敗北
			{
				Singleton<BattleStatusEngine>.Instance.ResultFlg = 2;
				Singleton<SaveSystem>.Instance.BattleResultDataSave();
				animator.SetTrigger ("monster_dead");
			}
			else if(EnemyNowBattleHp <= 0)
			{
				// A win sets ResultFlg to 1 but, unlike a defeat, does not call
				// BattleResultDataSave here.
				Singleton<BattleStatusEngine>.Instance.ResultFlg = 1;
				animator.SetTrigger ("enemy_dead");
			}
			else if(EnemyMoveFlg + MonsterMoveFlg >= 2)
			{
				// Both sides have acted, so flags and commands are cleared and the Serect guards
				// open again. The enemy command is rolled anew next turn.
				EnemyMoveFlg = 0; //0は未行動
				MonsterMoveFlg = 0;
				MonsterCommand = 0;
				EnemyCommand = 0;

				animator.SetTrigger ("turn_end");
			}
			else if(EnemyMoveFlg == 0)
			{
				// The enemy hasn't acted yet. A monster counter stance turns only an enemy special
				// into a counter; an enemy attack goes through unchanged.
				if(MonsterCommand == 2 && EnemyCommand == 3) //自分がカウンターで相手が必殺技なら
				{
					MonsterCounter();
				}
				else if(EnemyCommand == 1)
				{
					EnemyAttack();
				}
				else if(EnemyCommand == 2)
				{
					EnemyCounterWait();
				}
				else
				{
					EnemySpecial();
				}
			}
			else if(MonsterMoveFlg == 0)
			{
				// The monster hasn't acted yet. Example: monster special against enemy counter
				// stance—the stance was played first, and this press calls EnemyCounter, so the
				// monster takes EnemySpecialDamage.
				if(EnemyCommand == 2 && MonsterCommand == 3)
				{
					EnemyCounter();
				}
				else if(MonsterCommand == 1)
				{
					MonsterAttack();
				}
				else if(MonsterCommand == 2)
				{
					MonsterCounterWait();
				}
				else
				{
					MonsterSpecial();
				}
			}
			// Deactivates the GameObject this script is on after every accepted press, even when
			// no branch acted.
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Only hides the object and fires the reset trigger; the battle fields keep their values until
	/// BattleStatusSet runs again.
	/// </summary>
	public void BattlePhaseReset()
	{
		gameObject.SetActive(false);
		animator.SetTrigger ("reset_battle");
	}

}
