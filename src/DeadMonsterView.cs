/*
 * Settles a monster's death. It adds the death reward to the stored count, records the death in
 * the book, saves, and fills the death result panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeadMonsterView : Singleton<DeadMonsterView>
{
	
	public Text MonsterDeadRerickText;
	
	public GameObject ItemUseText;
	
	public Text MonsterDeadStatusText;
	
	public void UpdateDeadResult(){
		Singleton<StatusEngine>.Instance.NowRerickCount += Singleton<BattleStatusEngine>.Instance.DeadRerick;
		
		// The count is raised before BookRecord, which uses it as the book slot. So the first
		// death fills slot 1, and the panel's No. matches the book entry.
		Singleton<StatusEngine>.Instance.DeadMonsterCount++;
		//図鑑に記録
		Singleton<BookManager>.Instance.BookRecord();
		//記録を保存
		Singleton<SaveSystem>.Instance.BattleEndDataSave();
		
		MonsterDeadStatusText.text = string.Format ("No.{0}\n{1}\n享年\n{2}\n最終ステータス\nLV:{3}\nHP:{4}\nATK:{5}\nDEF:{6}\nSPD:{7}",
		                                            Singleton<StatusEngine>.Instance.DeadMonsterCount,
		                                            Singleton<BattleStatusEngine>.Instance.MonsterBattleName.text,
		                                            Singleton<MonsterTimeManager>.Instance.MonsterAgeText,
		                                            Singleton<BattleStatusEngine>.Instance.MonsterBattleLv,
		                                            Singleton<BattleStatusEngine>.Instance.MonsterBattleHp,
		                                            Singleton<BattleStatusEngine>.Instance.MonsterBattleAtk,
		                                            Singleton<BattleStatusEngine>.Instance.MonsterBattleDef,
		                                            Singleton<BattleStatusEngine>.Instance.MonsterBattleSpd);
		// The item notice appears only above 100: a value of 101 shows it, and 100 hides it.
		if(Singleton<StatusEngine>.Instance.ShopUpItem3Pram > 100){
			ItemUseText.gameObject.SetActive(true);
		}else{
			ItemUseText.gameObject.SetActive(false);
		}
		
		// Shows this battle's reward, not the new total.
		MonsterDeadRerickText.text = string.Format ("×{0}獲得!!",Singleton<BattleStatusEngine>.Instance.DeadRerick);
	}
}
