/*
 * Swaps the monster's large sprite to a pose or action frame. Each pose method builds a name
 * ending in _0 to _9 and calls GetSprite. GetSprite reloads the sprites under monster/l/ followed
 * by the current MonsterID padded to three digits, and returns the one named id_suffix. Talk and
 * Wait01 use frame 0, Wait02 frame 1, the Walk methods frames 2 to 5 and the Attack methods frames
 * 6 to 9; MonsterTalk also shows a comment through MessageEngine.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MonsterImage : Singleton<MonsterImage>
{
    [SerializeField]
    private Image ownerMonsterSprite;
    /// <summary>
    /// Both are rewritten on each GetSprite call, so they hold the folder and id of the last
    /// lookup.
    /// </summary>
    public string MonstersPass;
    public string ViewMonsterID;


    /// <summary>
    /// Mosterの各画像取得
    /// </summary>
    /// <param name="fileName">取得ファイル名</param>
    /// <param name="spriteName">取得スプライト名</param>
    /// <returns></returns>
    public Sprite GetSprite(string fileName, string spriteName)
    {

        ViewMonsterID = Singleton<StatusEngine>.Instance.MonsterID.ToString("D3");
        MonstersPass = string.Format("monster/l/{0}", ViewMonsterID);
        // Callers build the name from ViewMonsterID before it is refreshed, so the pose suffix is put on the fresh id.
        spriteName = ViewMonsterID + spriteName.Substring(spriteName.LastIndexOf('_'));

        // Example: MonsterID 7 and a stale name 003_2 give 007_2, which is searched among all
        // sprites loaded from monster/l/007. If ViewMonsterID is empty or null, the incoming name
        // is just _0, and the whole name is kept as the suffix.
        Sprite[] sprites = Resources.LoadAll<Sprite>(MonstersPass);
        // Array.Find returns null when no frame has that name, and the image then gets a null
        // sprite.
        return Array.Find(sprites, sprite => sprite.name.Equals(spriteName));
    }

    // 各ポーズ・アクション
    public void MonsterTalk()
    {
        // ViewMonsterID is read before GetSprite sets it; GetSprite keeps only the pose suffix.
        string spriteName = string.Format("{0}_0", ViewMonsterID);
        // GetSprite ignores the MonstersPass argument and works out the folder itself.
        Sprite sprite = GetSprite(MonstersPass, spriteName);

        ownerMonsterSprite.sprite = sprite;
        // The sprite is set first, and then MessageEngine picks and shows the comment text.
        Singleton<MessageEngine>.Instance.MonsterComentView();
    }
    public void MonsterWait01()
    {
        string spriteName = string.Format("{0}_0", ViewMonsterID);
        Sprite sprite = GetSprite(MonstersPass, spriteName);

        ownerMonsterSprite.sprite = sprite;
    }
    public void MonsterWait02()
    {
        // Frames are chosen by suffix only; for example, _1 here becomes 007_1 for MonsterID 7.
        string spriteName = string.Format("{0}_1", ViewMonsterID);
        Sprite sprite = GetSprite(MonstersPass, spriteName);

        ownerMonsterSprite.sprite = sprite;
    }
    public void MonsterWalk01()
    {
        string spriteName = string.Format("{0}_2", ViewMonsterID);
        Sprite sprite = GetSprite(MonstersPass, spriteName);

        ownerMonsterSprite.sprite = sprite;
    }
    public void MonsterWalk02()
    {
        string spriteName = string.Format("{0}_3", ViewMonsterID);
        Sprite sprite = GetSprite(MonstersPass, spriteName);

        ownerMonsterSprite.sprite = sprite;
    }
    public void MonsterWalk03()
    {
        string spriteName = string.Format("{0}_4", ViewMonsterID);
        Sprite sprite = GetSprite(MonstersPass, spriteName);

        ownerMonsterSprite.sprite = sprite;
    }
    public void MonsterWalk04()
    {
        string spriteName = string.Format("{0}_5", ViewMonsterID);
        Sprite sprite = GetSprite(MonstersPass, spriteName);

        ownerMonsterSprite.sprite = sprite;
    }
    public void MonsterAttack01()
    {
        // The Attack methods use suffixes _6 to _9, one per method.
        string spriteName = string.Format("{0}_6", ViewMonsterID);
        Sprite sprite = GetSprite(MonstersPass, spriteName);

        ownerMonsterSprite.sprite = sprite;
    }
    public void MonsterAttack02()
    {
        string spriteName = string.Format("{0}_7", ViewMonsterID);
        Sprite sprite = GetSprite(MonstersPass, spriteName);

        ownerMonsterSprite.sprite = sprite;
    }

    public void MonsterAttack03()
    {
        string spriteName = string.Format("{0}_8", ViewMonsterID);
        Sprite sprite = GetSprite(MonstersPass, spriteName);

        ownerMonsterSprite.sprite = sprite;
    }

    public void MonsterAttack04()
    {
        string spriteName = string.Format("{0}_9", ViewMonsterID);
        Sprite sprite = GetSprite(MonstersPass, spriteName);

        ownerMonsterSprite.sprite = sprite;
    }

}
