/*
 * Loads a monster's icon sprite by its three-digit id and puts it on either the owned-monster
 * image or the dead-monster image.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterIconImage : Singleton<MonsterIconImage>
{
    [SerializeField]
    public Image ownerMonsterIcon;

    [SerializeField]
    public Image DeadMonsterIcon;

    /// <summary>
    /// Mosterのアイコン取得
    /// </summary>
    /// <param name="fileName">取得ファイル名</param>
    /// <param name="spriteName">取得スプライト名</param>
    /// <returns></returns>
    public Sprite GetSprite(string fileName, string spriteName)
    {

        // fileName is not used and the folder is fixed, so MonsterID 7 loads monster/icon/007.
        // Resources.Load returns null when no such sprite exists.
        return Resources.Load<Sprite>("monster/icon/" + spriteName);
    }

    public void MonsterIcon()
    {
        string spriteName = Singleton<StatusEngine>.Instance.MonsterID.ToString("D3");
        Sprite sprite = GetSprite("monster/icon", spriteName);

        ownerMonsterIcon.sprite = sprite;
    }

    public void DeathMonsterIcon()
    {
        // Same lookup as MonsterIcon, but the result goes to the dead-monster image.
        string spriteName = Singleton<StatusEngine>.Instance.MonsterID.ToString("D3");
        Sprite sprite = GetSprite("monster/icon", spriteName);

        DeadMonsterIcon.sprite = sprite;
    }
}
