/*
 * Drives the battle screen's texts and HP bars from the values held by the BattleStatusEngine and
 * StatusEngine singletons, and passes sound cues on to the SE and BGM players. The methods that
 * show values read them from the engines at call time, so an engine value must be updated before
 * its display method is called. Apart from the two cached sliders and the last gauge ratios, it
 * keeps no battle state. Most actions come as a 1/2 pair: the first sets the damage number and a
 * short headline, and the second replaces the headline with the full sentence.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleViewManager : Singleton<BattleViewManager>
{
	
	/* ライブ変更初期化用======================================*/
	public Text MonsterBattleLvText;//レベル
	public Text MonsterBattleHpText;//HP
	public Text MonsterBattleAtkText;//攻撃
	public Text MonsterBattleDefText;//防御
	public Text MonsterBattleSpdText;//速度
	
	//相手
	public Text EnemyLvText;//レベル
	public Text EnemyBattleHpText;//HP
	public Text EnemyBattleAtkText;//攻撃
	public Text EnemyBattleDefText;//防御
	public Text EnemyBattleSpdText;//素早さ
	
	//HPバー
	public GameObject MonsterHpBar;
	public GameObject EnemyHpBar;
	/// <summary>
	/// Each bar method fetches these again from MonsterHpBar and EnemyHpBar before using them, so
	/// the bar methods can be called in any order.
	/// </summary>
	private Slider MonsterHpSlider;
	private Slider EnemyHpSlider;
	/// <summary>
	/// Last ratio of current to maximum HP. The per-hit updates clamp it at 0, but MonsterBarSet
	/// stores the raw ratio.
	/// </summary>
	public float MonsterHpgauge = 0;
	public float EnemyHpgauge = 0;
	
	public Text EnemyNowBattleHpText;
	public Text MonsterNowBattleHpText;
	
	public Text BattleText;
	public Text DamageNumText;

	// START
	private void Awake(){
		//討伐完了フラグがアリだったら
		if(Singleton<BattleStatusEngine>.Instance.ResultFlg != 0){
			//モンスターの見た目を変更する。
			Singleton<MonsterImage>.Instance.ViewMonsterID = Singleton<StatusEngine>.Instance.MonsterID.ToString("D3");
		}
	}
	
	//ステータスライブ変更＿他クラスから呼出用
	public void UpdateBattleText(){
		//味方
		MonsterBattleLvText.text = string.Format ("{0}", Singleton<BattleStatusEngine>.Instance.MonsterBattleLv);
		// Shows the maximum battle HP. The current HP goes to the separate "HP:" labels that the
		// bar methods set.
		MonsterBattleHpText.text = string.Format ("{0}", Singleton<BattleStatusEngine>.Instance.MonsterBattleHp);
		MonsterBattleAtkText.text = string.Format ("{0}", Singleton<BattleStatusEngine>.Instance.MonsterBattleAtk);
		MonsterBattleDefText.text = string.Format ("{0}", Singleton<BattleStatusEngine>.Instance.MonsterBattleDef);
		MonsterBattleSpdText.text = string.Format ("{0}", Singleton<BattleStatusEngine>.Instance.MonsterBattleSpd);
		
		//相手
		EnemyLvText.text = string.Format ("{0}", Singleton<BattleStatusEngine>.Instance.EnemyLv);
		EnemyBattleHpText.text = string.Format ("{0}", Singleton<BattleStatusEngine>.Instance.EnemyBattleHp);
		EnemyBattleAtkText.text = string.Format ("{0}", Singleton<BattleStatusEngine>.Instance.EnemyBattleAtk);
		EnemyBattleDefText.text = string.Format ("{0}", Singleton<BattleStatusEngine>.Instance.EnemyBattleDef);
		EnemyBattleSpdText.text = string.Format ("{0}", Singleton<BattleStatusEngine>.Instance.EnemyBattleSpd);
		
	}
	
	//バトル開始時のBar初期化
	public void StanbyBar(){
		// Both bars start full at 1 whatever the current HP is, and the message box is cleared.
		// MonsterBarSet sets the bars from the actual HP instead.
		MonsterHpSlider = MonsterHpBar.GetComponent<Slider>();
		EnemyHpSlider = EnemyHpBar.GetComponent<Slider>();
		MonsterHpSlider.value = 1;
		EnemyHpSlider.value = 1;
		
		BattleText.text = string.Empty;
	}
	
	/*バトル効果音*/
	public void AttackSE(){
		Singleton<SEPlayer>.Instance.AttackSEPlay();
	}
	
	public void SpecialSE(){
		Singleton<SEPlayer>.Instance.SpecialSEPlay();
	}
	
	public void CounterSE(){
		// CounterSE plays the counter-wait cue, not a hit sound.
		Singleton<SEPlayer>.Instance.CounterWaitSEPlay();
	}
	
	/*ジングル*/
	public void WinJingle(){
		Singleton<BGMPlayer>.Instance.WinJinglePlay();
		// The enemy name comes from its name label. The reward of three rubies is fixed text and
		// is not read from any value.
		BattleText.text = string.Format ("{0}を撃退した!!\nルビーを3個手に入れた！" ,Singleton<BattleStatusEngine>.Instance.EnemyNameText.text);
	}
	
	public void LoseJingle(){
		Singleton<BGMPlayer>.Instance.LoseJinglePlay();
		// The loss message takes the monster's name from StatusEngine, not from the battle engine.
		BattleText.text = string.Format ("{0}がやられてしまった･･･",Singleton<StatusEngine>.Instance.MonsterNameText.text);
	}

	/*バトルメッセージ*/
	public void BattleStartMessage(){
		BattleText.text = string.Format ("{0}が現れた!!",Singleton<BattleStatusEngine>.Instance.EnemyNameText.text);
	}
	
	public void BattleWaitMessage(){
		BattleText.text = string.Format ("どうする？");
	}
	
	//おれのこぉおおおお〜〜(ryコウゲ〜キ！(1/2) 
	public void BattleMonsterAttackMessage1(){
		// Sets the floating damage number before the full sentence appears, so MonsterAttackDamage
		// must already hold this hit's value.
		DamageNumText.text = string.Format ("{0}",Singleton<BattleStatusEngine>.Instance.MonsterAttackDamage);
		BattleText.text = string.Format ("{0}の攻撃!!",Singleton<StatusEngine>.Instance.MonsterNameText.text);
	}
	
	//おれのこぉおおおお〜〜(ryコウゲ〜キ！(2/2) 
	public void BattleMonsterAttackMessage2(){
		// Reads the same damage field as Message1, so both parts show one number unless that field
		// changes between the two calls.
		BattleText.text = string.Format ("{0}の攻撃!!\n{1}に\n{2}ダメージを与えた",
			Singleton<StatusEngine>.Instance.MonsterNameText.text,
			Singleton<BattleStatusEngine>.Instance.EnemyNameText.text,
			Singleton<BattleStatusEngine>.Instance.MonsterAttackDamage);
	}
	

	//やっとみえた(ry コウゲ〜キ!(1/2)
	public void BattleEnemyAttackMessage1(){
		// Enemy-side counterpart of the attack pair. EnemyAttackDamage must already hold this hit.
		DamageNumText.text = string.Format ("{0}",Singleton<BattleStatusEngine>.Instance.EnemyAttackDamage);
		BattleText.text = string.Format ("{0}の攻撃!!",Singleton<BattleStatusEngine>.Instance.EnemyNameText.text);
	}
	
	//やっとみえた(ry コウゲ〜キ!(2/2)
	public void BattleEnemyAttackMessage2(){
		BattleText.text = string.Format ("{0}の攻撃!!\n{1}は\n{2}ダメージを受けた",
			Singleton<BattleStatusEngine>.Instance.EnemyNameText.text,
			Singleton<StatusEngine>.Instance.MonsterNameText.text,
			Singleton<BattleStatusEngine>.Instance.EnemyAttackDamage);
	}
	
	/*必殺技発動時のメッセージ*/
	//みえた‥(キリッ フィニィイイッシュ〜〜(1/2)
	public void BattleMonsterSpecialMessage1(){
		// The special-move pair shows MonsterSpecialDamage, kept apart from the normal attack
		// damage.
		DamageNumText.text = string.Format ("{0}",Singleton<BattleStatusEngine>.Instance.MonsterSpecialDamage);
		BattleText.text = string.Format ("{0}の必殺技!!",Singleton<StatusEngine>.Instance.MonsterNameText.text);
	}
	
	//みえた‥(キリッ フィニィイイッシュ〜〜(2/2)
	public void BattleMonsterSpecialMessage2(){
		BattleText.text = string.Format ("{0}の必殺技!!\n{1}に\n{2}ダメージを与えた",
			Singleton<StatusEngine>.Instance.MonsterNameText.text,
			Singleton<BattleStatusEngine>.Instance.EnemyNameText.text,
			Singleton<BattleStatusEngine>.Instance.MonsterSpecialDamage);
	}
	
	public void BattleEnemySpecialMessage1(){
		DamageNumText.text = string.Format ("{0}",Singleton<BattleStatusEngine>.Instance.EnemySpecialDamage);
		BattleText.text = string.Format ("{0}の必殺技!!",Singleton<BattleStatusEngine>.Instance.EnemyNameText.text);
	}

	public void BattleEnemySpecialMessage2(){
		BattleText.text = string.Format ("{0}の必殺技!!\n{1}は\n{2}ダメージを受けた",
			Singleton<BattleStatusEngine>.Instance.EnemyNameText.text,
			Singleton<StatusEngine>.Instance.MonsterNameText.text,
			Singleton<BattleStatusEngine>.Instance.EnemySpecialDamage);
	}
	
	//カウンター(またせたな)
	public void BattleMonsterCounterWaitMessage(){
		// Both wait messages use one template and differ only in whose name fills it.
		BattleText.text = string.Format ("{0}は必殺技に\n備えている",Singleton<StatusEngine>.Instance.MonsterNameText.text);
		
	}
	
	public void BattleEnemyCounterWaitMessage(){
		BattleText.text = string.Format ("{0}は必殺技に\n備えている",Singleton<BattleStatusEngine>.Instance.EnemyNameText.text);
		
	}

	public void BattleMonsterCounterMessage1(){
		// The headline names the enemy's special move, while the number shown is
		// MonsterSpecialDamage, the amount Message2 reports as dealt by the monster's counter.
		DamageNumText.text = string.Format ("{0}",Singleton<BattleStatusEngine>.Instance.MonsterSpecialDamage);
		BattleText.text = string.Format ("{0}の必殺技!!",Singleton<BattleStatusEngine>.Instance.EnemyNameText.text);
	}
	
	public void BattleMonsterCounterMessage2(){
		BattleText.text = string.Format ("{0}のカウンターが発動!!\n{1}に\n{2}ダメージを与えた!!",
			Singleton<StatusEngine>.Instance.MonsterNameText.text,
			Singleton<BattleStatusEngine>.Instance.EnemyNameText.text,
			Singleton<BattleStatusEngine>.Instance.MonsterSpecialDamage);
	}

	public void BattleEnemyCounterMessage1(){
		// Mirror of the monster counter: the headline names the monster, and the number is
		// EnemySpecialDamage.
		DamageNumText.text = string.Format ("{0}",Singleton<BattleStatusEngine>.Instance.EnemySpecialDamage);
		BattleText.text = string.Format ("{0}の必殺技!!",Singleton<StatusEngine>.Instance.MonsterNameText.text);
	}
	
	public void BattleEnemyCounterMessage2(){
		BattleText.text = string.Format ("{0}のカウンターが発動!!\n{1}は\n{2}ダメージを受けた!!",
			Singleton<BattleStatusEngine>.Instance.EnemyNameText.text,
			Singleton<StatusEngine>.Instance.MonsterNameText.text,
			Singleton<BattleStatusEngine>.Instance.EnemySpecialDamage);
	}
	
	/*HPバー更新*/
	//バトル遷移時
	public void MonsterBarSet(){
		MonsterHpSlider = MonsterHpBar.GetComponent<Slider>();
		EnemyHpSlider = EnemyHpBar.GetComponent<Slider>();
		
		// The value is cast to float before dividing so the ratio keeps its fraction. For example,
		// 30 of 120 HP gives 0.25, where integer division would give 0.
		MonsterHpgauge = (float)Singleton<BattleStatusEngine>.Instance.MonsterNowBattleHp / Singleton<BattleStatusEngine>.Instance.MonsterBattleHp;
		EnemyHpgauge = (float)Singleton<BattleStatusEngine>.Instance.EnemyNowBattleHp / Singleton<BattleStatusEngine>.Instance.EnemyBattleHp;
		MonsterHpSlider.value = MonsterHpgauge;
		EnemyHpSlider.value = EnemyHpgauge;
		
		// The labels show the raw current HP, not the ratio.
		EnemyNowBattleHpText.text = string.Format ("HP:{0}",Singleton<BattleStatusEngine>.Instance.EnemyNowBattleHp);
		MonsterNowBattleHpText.text = string.Format ("HP:{0}",Singleton<BattleStatusEngine>.Instance.MonsterNowBattleHp);
	}
	
	//味方のHPバー更新(被ダメージ時)
	public void MonsterHpgageUpdate(){
		MonsterHpSlider = MonsterHpBar.GetComponent<Slider>();
		MonsterHpgauge = (float)Singleton<BattleStatusEngine>.Instance.MonsterNowBattleHp / Singleton<BattleStatusEngine>.Instance.MonsterBattleHp;
		MonsterNowBattleHpText.text = string.Format ("HP:{0}",Singleton<BattleStatusEngine>.Instance.MonsterNowBattleHp);
		
		// If current HP is below zero, the bar is clamped to empty: -5 of 100 gives -0.05, which
		// becomes 0. The label set above still reads "HP:-5".
		if(MonsterHpgauge < 0){
			MonsterHpgauge = 0;
		}
		MonsterHpSlider.value = MonsterHpgauge;
	}

	//敵のHPバー更新(被ダメージ時)
	public void EnemyHpgageUpdate(){
		EnemyHpSlider = EnemyHpBar.GetComponent<Slider>();
		EnemyHpgauge = (float)Singleton<BattleStatusEngine>.Instance.EnemyNowBattleHp / Singleton<BattleStatusEngine>.Instance.EnemyBattleHp;
		EnemyNowBattleHpText.text = string.Format ("HP:{0}",Singleton<BattleStatusEngine>.Instance.EnemyNowBattleHp);
		
		// Same clamp as the monster bar, so the enemy bar never gets a negative value.
		if(EnemyHpgauge < 0){
			EnemyHpgauge = 0;
		}
		EnemyHpSlider.value = EnemyHpgauge;
	}
}
