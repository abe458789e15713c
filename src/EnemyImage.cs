/*
 * Swaps the enemy's picture to one of ten frames, loaded from Resources by the current EnemyID.
 * Each frame method builds a name ending in its frame number and hands it to GetSprite. GetSprite
 * refreshes ViewEnemyID and EnemysPass from BattleStatusEngine before loading, so a new enemy is
 * picked up on the next frame call. Frames 0 and 1 are waiting, 2 to 5 walking, and 6 to 9
 * attacking.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyImage : Singleton<EnemyImage>
{
	[SerializeField]
	private Image ownerEnemySprite;
	
	public string EnemysPass;
	public string ViewEnemyID;
	
	/// <summary>
	/// The fileName argument is not used. The folder comes from the freshly rebuilt EnemysPass; for
	/// example, EnemyID 3 gives the ID "03" and the folder enemy/03.
	/// </summary>
	public Sprite GetSprite(string fileName, string spriteName){
		ViewEnemyID = Singleton<BattleStatusEngine>.Instance.EnemyID.ToString("D2");
		EnemysPass = string.Format ("enemy/{0}",ViewEnemyID);
		// Callers build the name from ViewEnemyID before it is refreshed, so the frame suffix is put on the fresh ID.
		spriteName = ViewEnemyID + spriteName.Substring(spriteName.LastIndexOf('_'));
		// All sprites in the folder are loaded on each call and matched by exact name. A missing
		// frame returns null, which leaves the Image with no sprite.
		Sprite[] sprites = Resources.LoadAll<Sprite>(EnemysPass);
		return System.Array.Find<Sprite>(sprites, (sprite) => sprite.name.Equals(spriteName));
	}
	
	public void EnemyWait01(){
		// The name is built from ViewEnemyID before GetSprite refreshes it; GetSprite keeps only
		// the frame suffix.
		string spriteName = string.Format ("{0}_0",ViewEnemyID);
		Sprite writeSprite = GetSprite (EnemysPass , spriteName);
		ownerEnemySprite.sprite = writeSprite;
	}
	public void EnemyWait02(){
		string spriteName = string.Format ("{0}_1",ViewEnemyID);
		Sprite writeSprite = GetSprite (EnemysPass , spriteName);
		ownerEnemySprite.sprite = writeSprite;
	}
	
	public void EnemyWalk01(){
		string spriteName = string.Format ("{0}_2",ViewEnemyID);
		Sprite writeSprite = GetSprite (EnemysPass , spriteName);
		ownerEnemySprite.sprite = writeSprite;
	}
	public void EnemyWalk02(){
		string spriteName = string.Format ("{0}_3",ViewEnemyID);
		Sprite writeSprite = GetSprite (EnemysPass , spriteName);
		ownerEnemySprite.sprite = writeSprite;
	}
	public void EnemyWalk03(){
		string spriteName = string.Format ("{0}_4",ViewEnemyID);
		Sprite writeSprite = GetSprite (EnemysPass , spriteName);
		ownerEnemySprite.sprite = writeSprite;
	}
	public void EnemyWalk04(){
		string spriteName = string.Format ("{0}_5",ViewEnemyID);
		Sprite writeSprite = GetSprite (EnemysPass , spriteName);
		ownerEnemySprite.sprite = writeSprite;
	}
	
	/// <summary>
	/// Example: with ViewEnemyID still "05" and EnemyID 12, this asks for "05_6". GetSprite turns
	/// that into "12_6" and loads it from enemy/12.
	/// </summary>
	public void EnemyAttack01(){
		string spriteName = string.Format ("{0}_6",ViewEnemyID);
		Sprite writeSprite = GetSprite (EnemysPass , spriteName);
		ownerEnemySprite.sprite = writeSprite;
	}
	public void EnemyAttack02(){
		string spriteName = string.Format ("{0}_7",ViewEnemyID);
		Sprite writeSprite = GetSprite (EnemysPass , spriteName);
		ownerEnemySprite.sprite = writeSprite;
	}
	public void EnemyAttack03(){
		string spriteName = string.Format ("{0}_8",ViewEnemyID);
		Sprite writeSprite = GetSprite (EnemysPass , spriteName);
		ownerEnemySprite.sprite = writeSprite;
	}
	public void EnemyAttack04(){
		string spriteName = string.Format ("{0}_9",ViewEnemyID);
		Sprite writeSprite = GetSprite (EnemysPass , spriteName);
		ownerEnemySprite.sprite = writeSprite;
	}

}
