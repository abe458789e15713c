/*
 * Persists game state in Unity PlayerPrefs by copying fields between the stored keys and other
 * singletons: StatusEngine, BookManager, MonsterTimeManager, BattleStatusEngine, ADEngine,
 * MessageEngine and SubtutorialEngine. A full save and a full load mirror each other, and several
 * smaller save methods each rewrite only the keys touched by one game event. A save writes to the
 * same key string that the load later reads, so a renamed key on one side makes that value read
 * back as 0 or empty. Many saves end by calling HttpManager.UploadMember. PlayerPrefs.Save, which
 * flushes to disk, is called only from SaveAuthData and the quit and pause handlers. Going to the
 * background saves; returning reloads everything.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no fields of its own: every value it handles lives either in PlayerPrefs or in another
/// singleton's members, which are read at the moment each method runs.
/// </summary>
public class SaveSystem : Singleton<SaveSystem>
{
    public SaveSystem()
    {
    }

    /// <summary>
    /// Returns the stored "uuid" string, or empty when nothing has been saved yet.
    /// </summary>
    public string LoadAuthUuidData()
    {
        string uuid = PlayerPrefs.GetString("uuid");
        // PlayerPrefs.GetString returns an empty string for a missing key, so a missing key and a
        // stored empty value both end in the empty return below.
        if (uuid != string.Empty)
        {
            return uuid;
        }

        return string.Empty;
    }

    /// <summary>
    /// Same pattern as LoadAuthUuidData, for the "pw" key.
    /// </summary>
    public string LoadAuthPwData()
    {
        string pw = PlayerPrefs.GetString("pw");
        if (pw != string.Empty)
        {
            return pw;
        }

        return string.Empty;
    }

    /// <summary>
    /// Same pattern, for the "memberid" key; SaveAuthData writes the _TMemberId argument under this
    /// name.
    /// </summary>
    public string LoadAuthTMemberIdData()
    {
        string TMemberId = PlayerPrefs.GetString("memberid");
        if (TMemberId != string.Empty)
        {
            return TMemberId;
        }

        return string.Empty;
    }

    /// <summary>
    /// 認証用のUUID,PWとTMemberID をセーブ
    /// </summary>
    public void SaveAuthData(string _uuid, string _pw, string _TMemberId)
    {
        // These three key names must stay identical to the ones read by the three Load methods
        // above.
        PlayerPrefs.SetString("uuid", _uuid);
        PlayerPrefs.SetString("pw", _pw);
        PlayerPrefs.SetString("memberid", _TMemberId);
        // Flushes all pending PlayerPrefs writes to disk, including any set earlier by other save
        // methods.
        PlayerPrefs.Save();
       }

    /// <summary>
    /// 現在のモンスタデータをセーブ
    /// StatusEngineに依存しているので、ステータスの変更にも注意。
    /// </summary>
    public void AllDataSave()
    {
        // Copies the current live values into PlayerPrefs, with no flush to disk. MonsterNameText
        // is a UI element, so the name is taken from its text and DataAllLoad writes it back into
        // that element.
        PlayerPrefs.SetInt("MonsterFlg", StatusEngine.Instance.MonsterFlg);
        PlayerPrefs.SetInt("DeadMonsterCount", StatusEngine.Instance.DeadMonsterCount);
        PlayerPrefs.SetString("MonsterNameText", StatusEngine.Instance.MonsterNameText.text);
        PlayerPrefs.SetInt("MonsterID", StatusEngine.Instance.MonsterID);
        PlayerPrefs.SetInt("MonsterLv", StatusEngine.Instance.MonsterLv);
        PlayerPrefs.SetInt("StPoint", StatusEngine.Instance.StPoint);
        PlayerPrefs.SetInt("MonsterHp", StatusEngine.Instance.MonsterHp);
        PlayerPrefs.SetInt("MonsterAtk", StatusEngine.Instance.MonsterAtk);
        PlayerPrefs.SetInt("MonsterDef", StatusEngine.Instance.MonsterDef);
        PlayerPrefs.SetInt("MonsterSpd", StatusEngine.Instance.MonsterSpd);
        PlayerPrefs.SetInt("NowExp", StatusEngine.Instance.NowExp);
        PlayerPrefs.SetInt("NextExp", StatusEngine.Instance.NextExp);
        PlayerPrefs.SetInt("MonsterTapCount", StatusEngine.Instance.MonsterTapCount);
        PlayerPrefs.SetInt("NextEnemyTapCount", StatusEngine.Instance.NextEnemyTapCount);
        PlayerPrefs.SetInt("MonsterTapCount", StatusEngine.Instance.MonsterTapCount);
        PlayerPrefs.SetInt("TotalTapCount", StatusEngine.Instance.TotalTapCount);
        PlayerPrefs.SetInt("NowExp", StatusEngine.Instance.NowExp);
        PlayerPrefs.SetInt("NowTapCount", StatusEngine.Instance.NowTapCount);
        PlayerPrefs.SetInt("GetExp", StatusEngine.Instance.GetExp);
        PlayerPrefs.SetInt("NextTapCount", StatusEngine.Instance.NextTapCount);
        PlayerPrefs.SetInt("TamerRank", StatusEngine.Instance.TamerRank);
        PlayerPrefs.SetInt("NowRerickCount", StatusEngine.Instance.NowRerickCount);
        PlayerPrefs.SetInt("RerickCorHpNum", StatusEngine.Instance.RerickCorHpNum);
        PlayerPrefs.SetInt("RerickCorAtkNum", StatusEngine.Instance.RerickCorAtkNum);
        PlayerPrefs.SetInt("RerickCorDefNum", StatusEngine.Instance.RerickCorDefNum);
        PlayerPrefs.SetInt("RerickCorSpdNum", StatusEngine.Instance.RerickCorSpdNum);
        PlayerPrefs.SetInt("RerickCorExpNum", StatusEngine.Instance.RerickCorExpNum);
        PlayerPrefs.SetInt("RerickNum1", StatusEngine.Instance.RerickNum1);
        PlayerPrefs.SetInt("RerickNum2", StatusEngine.Instance.RerickNum2);
        PlayerPrefs.SetInt("RerickNum3", StatusEngine.Instance.RerickNum3);
        PlayerPrefs.SetInt("RerickNum4", StatusEngine.Instance.RerickNum4);
        PlayerPrefs.SetInt("RerickNum5", StatusEngine.Instance.RerickNum5);
        PlayerPrefs.SetInt("Rerick1Lv", StatusEngine.Instance.Rerick1Lv);
        PlayerPrefs.SetInt("Rerick2Lv", StatusEngine.Instance.Rerick2Lv);
        PlayerPrefs.SetInt("Rerick3Lv", StatusEngine.Instance.Rerick3Lv);
        PlayerPrefs.SetInt("Rerick4Lv", StatusEngine.Instance.Rerick4Lv);
        PlayerPrefs.SetInt("Rerick5Lv", StatusEngine.Instance.Rerick5Lv);
        PlayerPrefs.SetInt("RubyNum", StatusEngine.Instance.RubyNum);
        PlayerPrefs.SetInt("DeadMonsterCount", StatusEngine.Instance.DeadMonsterCount);
        PlayerPrefs.SetInt("BreakHerosNum", StatusEngine.Instance.BreakHerosNum);
        PlayerPrefs.SetInt("MonsterPersona", StatusEngine.Instance.MonsterPersona);
        PlayerPrefs.SetInt("BookID", BookManager.Instance.BookID);
        PlayerPrefs.SetString("MonstersBirthDay", MonsterTimeManager.Instance.MonstersBirthDay);
        // DateTime values are stored as the decimal string of DateTime.ToBinary's 64-bit result.
        // DataAllLoad parses them back with Convert.ToInt64 and DateTime.FromBinary, which keeps
        // the Kind along with the ticks.
        PlayerPrefs.SetString("StartTime", MonsterTimeManager.Instance.StartTime.ToBinary().ToString());
        PlayerPrefs.SetInt("ResultFlg", BattleStatusEngine.Instance.ResultFlg);
        PlayerPrefs.SetInt("EnemyID", BattleStatusEngine.Instance.EnemyID);
        PlayerPrefs.SetString("StartAdTime", ADEngine.Instance.StartAdTime.ToBinary().ToString());
        
        // Book slots run from 1 to 50 inclusive, so each BookManager array must have at least 51
        // elements; index 0 is never saved or loaded.
        for (int i = 1; i <= 50; i++)
        {
        // Each slot gets its own key built from the index, e.g. i = 7 gives "BookNum[7]",
        // "BookListText[7]" and so on.
        PlayerPrefs.SetInt(string.Format("BookNum[{0}]", i), BookManager.Instance.BookNum[i]);
        PlayerPrefs.SetString(string.Format("BookListText[{0}]", i), BookManager.Instance.BookListText[i]);
        PlayerPrefs.SetString(string.Format("BookInfoText[{0}]", i), BookManager.Instance.BookInfoText[i]);
        PlayerPrefs.SetString(string.Format("BookAboutText[{0}]", i), BookManager.Instance.BookAboutText[i]);
    }
    // The same 1 to 50 range for ListMonsterID; BookSaveData writes these keys inside its single
    // loop instead.
    for (int i = 1; i <= 50; i++)
    {
        PlayerPrefs.SetString(string.Format("ListMonsterID[{0}]", i), BookManager.Instance.ListMonsterID[i]);
    }
        PlayerPrefs.SetString("MonsterPersonaText", MessageEngine.Instance.MonsterPersonaText);
        PlayerPrefs.SetString("ComentMessage1Text", MessageEngine.Instance.ComentMessage1Text);
        PlayerPrefs.SetString("ComentMessage2Text", MessageEngine.Instance.ComentMessage2Text);
        // FirstFlg decides on load whether defaults are applied: DataAllLoad resets and re-saves
        // everything when the stored value is not 1.
        PlayerPrefs.SetInt("FirstFlg", StatusEngine.Instance.FirstFlg);
        PlayerPrefs.SetInt("FirstNewMonsterFlg", SubtutorialEngine.Instance.FirstNewMonsterFlg);
        PlayerPrefs.SetInt("FirstExpFlg", SubtutorialEngine.Instance.FirstExpFlg);
        PlayerPrefs.SetInt("FirstLevelUpFlg", SubtutorialEngine.Instance.FirstLevelUpFlg);
        PlayerPrefs.SetInt("FirstRankUpFlg", SubtutorialEngine.Instance.FirstRankUpFlg);
        PlayerPrefs.SetInt("FirstBattleFlg", SubtutorialEngine.Instance.FirstBattleFlg);
        PlayerPrefs.SetInt("FirstMonsterDeadFlg", SubtutorialEngine.Instance.FirstMonsterDeadFlg);

        PlayerPrefs.SetInt("SEVolume", StatusEngine.Instance.SEVolume);
        PlayerPrefs.SetInt("BGMVolume", StatusEngine.Instance.BGMVolume);

        Debug.Log("全データをセーブ");
        // The upload runs after all keys are set, but PlayerPrefs is not flushed here, so the
        // on-disk copy updates only at the next Save call.
        HttpManager.Instance.UploadMember();
    }
    
    //*アプリ終了時
    void OnApplicationQuit()
    {
        // Unity sends this when the application quits. The upload is issued first and then the
        // local data is flushed.
        HttpManager.Instance.UploadMember();
        PlayerPrefs.Save();
    }
    

    //*アプリがバックグラウンドに入ったとき
    void OnApplicationPause(bool pauseStatus)
    {
        // Unity passes true when the app goes to the background and false when it comes back.
        if (pauseStatus == true)
        {
            HttpManager.Instance.UploadMember();
            PlayerPrefs.Save();
        }
        else
        {
            // On resume, everything is re-read from PlayerPrefs. Any change held only in a
            // singleton and not yet written with a Set call is replaced by the stored value.
            DataAllLoad();
        }
    }

    /// <summary>
    /// Reads only the first-run flag; GetInt returns 0 when the key has never been written.
    /// </summary>
    public void FirstFlgGet()
    {
        StatusEngine.Instance.FirstFlg = PlayerPrefs.GetInt("FirstFlg");
    }

    //*************データの読み込み*******************************
    public void DataAllLoad()
    {
        // Each field gets its stored value, or 0 / empty string for keys that were never written,
        // so on a fresh install every numeric field becomes 0 before the first-run check at the
        // end.
        StatusEngine.Instance.FirstFlg = PlayerPrefs.GetInt("FirstFlg");
        StatusEngine.Instance.MonsterFlg = PlayerPrefs.GetInt("MonsterFlg");
        StatusEngine.Instance.DeadMonsterCount = PlayerPrefs.GetInt("DeadMonsterCount");
        // Writes straight into the UI text element, so the shown name updates as soon as this
        // runs.
        StatusEngine.Instance.MonsterNameText.text = PlayerPrefs.GetString("MonsterNameText");
        StatusEngine.Instance.MonsterID = PlayerPrefs.GetInt("MonsterID");
        StatusEngine.Instance.MonsterLv = PlayerPrefs.GetInt("MonsterLv");
        StatusEngine.Instance.StPoint = PlayerPrefs.GetInt("StPoint");
        StatusEngine.Instance.MonsterHp = PlayerPrefs.GetInt("MonsterHp");
        StatusEngine.Instance.MonsterAtk = PlayerPrefs.GetInt("MonsterAtk");
        StatusEngine.Instance.MonsterDef = PlayerPrefs.GetInt("MonsterDef");
        StatusEngine.Instance.MonsterSpd = PlayerPrefs.GetInt("MonsterSpd");
        StatusEngine.Instance.NowExp = PlayerPrefs.GetInt("NowExp");
        StatusEngine.Instance.NextExp = PlayerPrefs.GetInt("NextExp");
        StatusEngine.Instance.MonsterTapCount = PlayerPrefs.GetInt("MonsterTapCount");
        StatusEngine.Instance.NextEnemyTapCount = PlayerPrefs.GetInt("NextEnemyTapCount");
        StatusEngine.Instance.MonsterTapCount = PlayerPrefs.GetInt("MonsterTapCount");
        StatusEngine.Instance.TotalTapCount = PlayerPrefs.GetInt("TotalTapCount");
        StatusEngine.Instance.NowExp = PlayerPrefs.GetInt("NowExp");
        StatusEngine.Instance.NowTapCount = PlayerPrefs.GetInt("NowTapCount");
        StatusEngine.Instance.GetExp = PlayerPrefs.GetInt("GetExp");
        StatusEngine.Instance.NextTapCount = PlayerPrefs.GetInt("NextTapCount");
        StatusEngine.Instance.TamerRank = PlayerPrefs.GetInt("TamerRank");
        StatusEngine.Instance.RerickCorHpNum = PlayerPrefs.GetInt("RerickCorHpNum");
        StatusEngine.Instance.RerickCorAtkNum = PlayerPrefs.GetInt("RerickCorAtkNum");
        StatusEngine.Instance.RerickCorDefNum = PlayerPrefs.GetInt("RerickCorDefNum");
        StatusEngine.Instance.RerickCorSpdNum = PlayerPrefs.GetInt("RerickCorSpdNum");
        StatusEngine.Instance.RerickCorExpNum = PlayerPrefs.GetInt("RerickCorExpNum");
        StatusEngine.Instance.RerickNum1 = PlayerPrefs.GetInt("RerickNum1");
        StatusEngine.Instance.RerickNum2 = PlayerPrefs.GetInt("RerickNum2");
        StatusEngine.Instance.RerickNum3 = PlayerPrefs.GetInt("RerickNum3");
        StatusEngine.Instance.RerickNum4 = PlayerPrefs.GetInt("RerickNum4");
        StatusEngine.Instance.RerickNum5 = PlayerPrefs.GetInt("RerickNum5");
        StatusEngine.Instance.Rerick1Lv = PlayerPrefs.GetInt("Rerick1Lv");
        StatusEngine.Instance.Rerick2Lv = PlayerPrefs.GetInt("Rerick2Lv");
        StatusEngine.Instance.Rerick3Lv = PlayerPrefs.GetInt("Rerick3Lv");
        StatusEngine.Instance.Rerick4Lv = PlayerPrefs.GetInt("Rerick4Lv");
        StatusEngine.Instance.Rerick5Lv = PlayerPrefs.GetInt("Rerick5Lv");
        StatusEngine.Instance.DeadMonsterCount = PlayerPrefs.GetInt("DeadMonsterCount");
        StatusEngine.Instance.BreakHerosNum = PlayerPrefs.GetInt("BreakHerosNum");
        StatusEngine.Instance.MonsterPersona = PlayerPrefs.GetInt("MonsterPersona");
        StatusEngine.Instance.RubyNum = PlayerPrefs.GetInt("RubyNum");
        StatusEngine.Instance.NowRerickCount = PlayerPrefs.GetInt("NowRerickCount");
        // These two keys are written by MonsterDataSave and ShopItemBuyDataSave, not by
        // AllDataSave.
        StatusEngine.Instance.ShopUpItem2Pram = PlayerPrefs.GetInt("ShopUpItem2Pram");
        StatusEngine.Instance.ShopUpItem3Pram = PlayerPrefs.GetInt("ShopUpItem3Pram");
        
        BattleStatusEngine.Instance.ResultFlg = PlayerPrefs.GetInt("ResultFlg");
        BattleStatusEngine.Instance.EnemyID = PlayerPrefs.GetInt("EnemyID");

        StatusEngine.Instance.SEVolume = PlayerPrefs.GetInt("SEVolume");
        StatusEngine.Instance.BGMVolume = PlayerPrefs.GetInt("BGMVolume");

        // The empty check covers a missing key, where GetString returns an empty string.
        string stringBinary2 = PlayerPrefs.GetString("StartAdTime");
        if (stringBinary2 == string.Empty)
        {
            // With no stored timer, the ad timer starts from the current moment instead of the
            // DateTime default.
            ADEngine.Instance.StartAdTime = DateTime.Now;
        }
        else
        {
            // Convert.ToInt64 throws a FormatException if the stored string is not a whole number,
            // so this key must only ever hold ToBinary output.
            ADEngine.Instance.StartAdTime = DateTime.FromBinary(Convert.ToInt64(stringBinary2));
        }


        // Stored and restored as a plain string; no parsing happens here.
        MonsterTimeManager.Instance.MonstersBirthDay = PlayerPrefs.GetString("MonstersBirthDay");
        string stringBinary = PlayerPrefs.GetString("StartTime");
        if (stringBinary == string.Empty)
        {
            // Same fallback as the ad timer: a missing StartTime begins at the current time.
            MonsterTimeManager.Instance.StartTime = DateTime.Now;
        }
        else
        {
            MonsterTimeManager.Instance.StartTime = DateTime.FromBinary(Convert.ToInt64(stringBinary));
        }
        BookManager.Instance.BookID = PlayerPrefs.GetInt("BookID");

        // Restores the same 1 to 50 slots that AllDataSave and BookSaveData write; missing slots
        // come back as 0 or empty string.
        for (int i = 1; i <= 50; i++)
        {
            BookManager.Instance.BookNum[i] = PlayerPrefs.GetInt(string.Format("BookNum[{0}]", i));
            BookManager.Instance.BookListText[i] = PlayerPrefs.GetString(string.Format("BookListText[{0}]", i));
            BookManager.Instance.BookInfoText[i] = PlayerPrefs.GetString(string.Format("BookInfoText[{0}]", i));
            BookManager.Instance.BookAboutText[i] = PlayerPrefs.GetString(string.Format("BookAboutText[{0}]", i));
            BookManager.Instance.ListMonsterID[i] = PlayerPrefs.GetString(string.Format("ListMonsterID[{0}]", i));

        }

        MessageEngine.Instance.MonsterPersonaText = PlayerPrefs.GetString("MonsterPersonaText");
        MessageEngine.Instance.ComentMessage1Text = PlayerPrefs.GetString("ComentMessage1Text");
        MessageEngine.Instance.ComentMessage2Text = PlayerPrefs.GetString("ComentMessage2Text");

        SubtutorialEngine.Instance.FirstNewMonsterFlg = PlayerPrefs.GetInt("FirstNewMonsterFlg");
        SubtutorialEngine.Instance.FirstExpFlg = PlayerPrefs.GetInt("FirstExpFlg");
        SubtutorialEngine.Instance.FirstLevelUpFlg = PlayerPrefs.GetInt("FirstLevelUpFlg");
        SubtutorialEngine.Instance.FirstRankUpFlg = PlayerPrefs.GetInt("FirstRankUpFlg");
        SubtutorialEngine.Instance.FirstBattleFlg = PlayerPrefs.GetInt("FirstBattleFlg");
        SubtutorialEngine.Instance.FirstMonsterDeadFlg = PlayerPrefs.GetInt("FirstMonsterDeadFlg");
        
        // Uploads the freshly loaded values before the first-run check.
        HttpManager.Instance.UploadMember();
        // Runs for any stored FirstFlg other than 1, including 0 on a fresh install. Defaults are
        // applied through StatusEngine.GetDefaultData, and AllDataSave then writes them back to
        // PlayerPrefs (and uploads again).
        if (StatusEngine.Instance.FirstFlg != 1)
        {
            StatusEngine.Instance.GetDefaultData();
            AllDataSave();
        }
        // A further upload after the check, so in the reset branch the server gets the default
        // state as well.
        HttpManager.Instance.UploadMember();
    }

    /// <summary>
    /// ボリューム変更のセーブ
    /// </summary>
    public void VolumeSave()
    {
        // Writes only the two volume keys, with no flush and no upload; the values persist at the
        // next Save call.
        PlayerPrefs.SetInt("SEVolume", StatusEngine.Instance.SEVolume);
        PlayerPrefs.SetInt("BGMVolume", StatusEngine.Instance.BGMVolume);
    }

    /// <summary>
    /// モンスターのステータス含めたデータのセーブ
    /// </summary>
    public void MonsterDataSave()
    {
        // Writes the monster and status keys without uploading. MonsterLifeTime is written here
        // only; no method in this class reads it back.
        PlayerPrefs.SetInt("ShopUpItem2Pram", StatusEngine.Instance.ShopUpItem2Pram);
        PlayerPrefs.SetInt("ShopUpItem3Pram", StatusEngine.Instance.ShopUpItem3Pram);
        PlayerPrefs.SetInt("MonsterFlg", StatusEngine.Instance.MonsterFlg);
        PlayerPrefs.SetInt("DeadMonsterCount", StatusEngine.Instance.DeadMonsterCount);
        PlayerPrefs.SetString("MonsterNameText", StatusEngine.Instance.MonsterNameText.text);
        PlayerPrefs.SetInt("MonsterID", StatusEngine.Instance.MonsterID);
        PlayerPrefs.SetInt("MonsterLv", StatusEngine.Instance.MonsterLv);
        PlayerPrefs.SetInt("StPoint", StatusEngine.Instance.StPoint);
        PlayerPrefs.SetInt("MonsterHp", StatusEngine.Instance.MonsterHp);
        PlayerPrefs.SetInt("MonsterAtk", StatusEngine.Instance.MonsterAtk);
        PlayerPrefs.SetInt("MonsterDef", StatusEngine.Instance.MonsterDef);
        PlayerPrefs.SetInt("MonsterSpd", StatusEngine.Instance.MonsterSpd);
        PlayerPrefs.SetInt("NowExp", StatusEngine.Instance.NowExp);
        PlayerPrefs.SetInt("NextExp", StatusEngine.Instance.NextExp);
        PlayerPrefs.SetInt("MonsterTapCount", StatusEngine.Instance.MonsterTapCount);
        PlayerPrefs.SetInt("NextEnemyTapCount", StatusEngine.Instance.NextEnemyTapCount);
        PlayerPrefs.SetInt("BreakHerosNum", StatusEngine.Instance.BreakHerosNum);
        PlayerPrefs.SetInt("MonsterPersona", StatusEngine.Instance.MonsterPersona);
        // MonsterLifeTime is written as an int, while the monster's start time below is stored as
        // a binary DateTime string.
        PlayerPrefs.SetInt("MonsterLifeTime", MonsterTimeManager.Instance.MonsterLifeTime);
        PlayerPrefs.SetString("MonstersBirthDay", MonsterTimeManager.Instance.MonstersBirthDay);

        PlayerPrefs.SetInt("FirstFlg", StatusEngine.Instance.FirstFlg);

        PlayerPrefs.SetInt("ResultFlg", BattleStatusEngine.Instance.ResultFlg);

        // Uses the same ToBinary string format that DataAllLoad parses for StartTime.
        PlayerPrefs.SetString("StartTime", MonsterTimeManager.Instance.StartTime.ToBinary().ToString());

    }

    /// <summary>
    /// モンスターのタップデータのセーブ
    /// </summary>
    public void MonsterTapDataSave()
    {
        // Saves the tap and experience counters only; like the following level, rank and power-up
        // saves, it neither uploads nor flushes.
        Debug.Log("MonsterTapDataSave");
        PlayerPrefs.SetInt("MonsterTapCount", StatusEngine.Instance.MonsterTapCount);
        PlayerPrefs.SetInt("TotalTapCount", StatusEngine.Instance.TotalTapCount);
        PlayerPrefs.SetInt("NowExp", StatusEngine.Instance.NowExp);
        PlayerPrefs.SetInt("NowTapCount", StatusEngine.Instance.NowTapCount);
    }

    /// <summary>
    /// レベルアップのデータのセーブ
    /// </summary>
    public void LevelUpDataSave()
    {
        // Stores the experience, level and StPoint values after a level-up.
        Debug.Log("LevelUpDataSave");
        PlayerPrefs.SetInt("NowExp", StatusEngine.Instance.NowExp);
        PlayerPrefs.SetInt("NextExp", StatusEngine.Instance.NextExp);
        PlayerPrefs.SetInt("MonsterLv", StatusEngine.Instance.MonsterLv);
        PlayerPrefs.SetInt("StPoint", StatusEngine.Instance.StPoint);
    }

    /// <summary>
    /// ランクアップのデータのセーブ
    /// </summary>
    public void RankUpDataSave()
    {
        // Stores the rank-related tap and experience values.
        Debug.Log("RankUpDataSave");
        PlayerPrefs.SetInt("NowTapCount", StatusEngine.Instance.NowTapCount);
        PlayerPrefs.SetInt("GetExp", StatusEngine.Instance.GetExp);
        PlayerPrefs.SetInt("NextTapCount", StatusEngine.Instance.NextTapCount);
        PlayerPrefs.SetInt("TamerRank", StatusEngine.Instance.TamerRank);
    }

    /// <summary>
    /// モンスターのステータスアップデータのセーブ
    /// </summary>
    public void PowerUpDataSave()
    {
        // Stores the four stats together with StPoint, so the spent points and the raised stats
        // are written in the same call.
        Debug.Log("PowerUpDataSave");
        PlayerPrefs.SetInt("MonsterHp", StatusEngine.Instance.MonsterHp);
        PlayerPrefs.SetInt("MonsterAtk", StatusEngine.Instance.MonsterAtk);
        PlayerPrefs.SetInt("MonsterDef", StatusEngine.Instance.MonsterDef);
        PlayerPrefs.SetInt("MonsterSpd", StatusEngine.Instance.MonsterSpd);
        PlayerPrefs.SetInt("StPoint", StatusEngine.Instance.StPoint);
    }

    /// <summary>
    /// Writes the relic-style counters and levels under the same keys that DataAllLoad reads, then
    /// uploads.
    /// </summary>
    public void RerickBuyDataSave()
    {
        PlayerPrefs.SetInt("NowRerickCount", StatusEngine.Instance.NowRerickCount);
        PlayerPrefs.SetInt("RerickCorHpNum", StatusEngine.Instance.RerickCorHpNum);
        PlayerPrefs.SetInt("RerickCorAtkNum", StatusEngine.Instance.RerickCorAtkNum);
        PlayerPrefs.SetInt("RerickCorDefNum", StatusEngine.Instance.RerickCorDefNum);
        PlayerPrefs.SetInt("RerickCorSpdNum", StatusEngine.Instance.RerickCorSpdNum);
        PlayerPrefs.SetInt("RerickCorExpNum", StatusEngine.Instance.RerickCorExpNum);
        PlayerPrefs.SetInt("RerickNum1", StatusEngine.Instance.RerickNum1);
        PlayerPrefs.SetInt("RerickNum2", StatusEngine.Instance.RerickNum2);
        PlayerPrefs.SetInt("RerickNum3", StatusEngine.Instance.RerickNum3);
        PlayerPrefs.SetInt("RerickNum4", StatusEngine.Instance.RerickNum4);
        PlayerPrefs.SetInt("RerickNum5", StatusEngine.Instance.RerickNum5);
        PlayerPrefs.SetInt("Rerick1Lv", StatusEngine.Instance.Rerick1Lv);
        PlayerPrefs.SetInt("Rerick2Lv", StatusEngine.Instance.Rerick2Lv);
        PlayerPrefs.SetInt("Rerick3Lv", StatusEngine.Instance.Rerick3Lv);
        PlayerPrefs.SetInt("Rerick4Lv", StatusEngine.Instance.Rerick4Lv);
        PlayerPrefs.SetInt("Rerick5Lv", StatusEngine.Instance.Rerick5Lv);
        HttpManager.Instance.UploadMember();
    }

    /// <summary>
    /// Writes only NowRerickCount and then uploads.
    /// </summary>
    public void BattleEndDataSave()
    {
        PlayerPrefs.SetInt("NowRerickCount", StatusEngine.Instance.NowRerickCount);
        HttpManager.Instance.UploadMember();
    }

    /// <summary>
    /// Writes the battle outcome keys without uploading; DataAllLoad reads both back into
    /// BattleStatusEngine.
    /// </summary>
    public void BattleResultDataSave()
    {
        PlayerPrefs.SetInt("ResultFlg", BattleStatusEngine.Instance.ResultFlg);
        PlayerPrefs.SetInt("EnemyID", BattleStatusEngine.Instance.EnemyID);
    }
    /// <summary>
    /// Stores the shop parameters together with StPoint and RubyNum, then uploads.
    /// </summary>
    public void ShopItemBuyDataSave()
    {
        PlayerPrefs.SetInt("ShopUpItem2Pram", StatusEngine.Instance.ShopUpItem2Pram);
        PlayerPrefs.SetInt("ShopUpItem3Pram", StatusEngine.Instance.ShopUpItem3Pram);
        PlayerPrefs.SetInt("StPoint", StatusEngine.Instance.StPoint);
        PlayerPrefs.SetInt("RubyNum", StatusEngine.Instance.RubyNum);
        HttpManager.Instance.UploadMember();
    }

    /// <summary>
    /// Stores BreakHerosNum, NextEnemyTapCount and RubyNum, then uploads.
    /// </summary>
    public void NextEnemyTapCountSaveData()
    {
        PlayerPrefs.SetInt("BreakHerosNum", StatusEngine.Instance.BreakHerosNum);
        PlayerPrefs.SetInt("NextEnemyTapCount", StatusEngine.Instance.NextEnemyTapCount);
        PlayerPrefs.SetInt("RubyNum", StatusEngine.Instance.RubyNum);
        HttpManager.Instance.UploadMember();
    }

    /// <summary>
    /// Writes the book state, covering the same 1 to 50 slots as AllDataSave, but with all five
    /// keys per slot in one loop. It does not upload.
    /// </summary>
    public void BookSaveData()
    {
        PlayerPrefs.SetInt("BreakHerosNum", StatusEngine.Instance.BreakHerosNum);
        PlayerPrefs.SetInt("DeadMonsterCount", StatusEngine.Instance.DeadMonsterCount);
        PlayerPrefs.SetInt("BookID", BookManager.Instance.BookID);
        for (int i = 1; i <= 50; i++)
        {
        PlayerPrefs.SetInt(string.Format("BookNum[{0}]", i), BookManager.Instance.BookNum[i]);
        PlayerPrefs.SetString(string.Format("BookListText[{0}]", i), BookManager.Instance.BookListText[i]);
        PlayerPrefs.SetString(string.Format("BookInfoText[{0}]", i), BookManager.Instance.BookInfoText[i]);
        PlayerPrefs.SetString(string.Format("BookAboutText[{0}]", i), BookManager.Instance.BookAboutText[i]);
        PlayerPrefs.SetString(string.Format("ListMonsterID[{0}]", i), BookManager.Instance.ListMonsterID[i]);
        }
    }

    /// <summary>
    /// Writes only MonsterFlg.
    /// </summary>
    public void MonsterFlgSaveData()
    {
        PlayerPrefs.SetInt("MonsterFlg", StatusEngine.Instance.MonsterFlg);
    }

    //***チュートリアルメッセージをセーブ**********************
    public void SubTutorialSaveData()
    {
        // Each tutorial flag has its own key; DataAllLoad reads all six back into
        // SubtutorialEngine.
        PlayerPrefs.SetInt("FirstNewMonsterFlg", SubtutorialEngine.Instance.FirstNewMonsterFlg);
        PlayerPrefs.SetInt("FirstExpFlg", SubtutorialEngine.Instance.FirstExpFlg);
        PlayerPrefs.SetInt("FirstLevelUpFlg", SubtutorialEngine.Instance.FirstLevelUpFlg);
        PlayerPrefs.SetInt("FirstRankUpFlg", SubtutorialEngine.Instance.FirstRankUpFlg);
        PlayerPrefs.SetInt("FirstBattleFlg", SubtutorialEngine.Instance.FirstBattleFlg);
        PlayerPrefs.SetInt("FirstMonsterDeadFlg", SubtutorialEngine.Instance.FirstMonsterDeadFlg);
    }

    /// <summary>
    /// 広告のタイマー保存　起動時の差分見たり消したりするとき
    /// </summary>
    public void ADTimerSave()
    {
        // Uses the same ToBinary string format that DataAllLoad parses for StartAdTime.
        PlayerPrefs.SetString("StartAdTime", ADEngine.Instance.StartAdTime.ToBinary().ToString());
    }

    /// <summary>
    /// Clears book slots 1 to 50 in memory, loads defaults through StatusEngine.GetDefaultData,
    /// then calls AllDataSave. Stored keys are overwritten with the reset values rather than
    /// deleted from PlayerPrefs.
    /// </summary>
    public void DataAllReset()
    {
        for (int i = 1; i <= 50; i++)
        {
            BookManager.Instance.BookNum[i] = 0;
            BookManager.Instance.BookListText[i] = string.Empty;
            BookManager.Instance.BookInfoText[i] = string.Empty;
            BookManager.Instance.BookAboutText[i] = string.Empty;
            BookManager.Instance.ListMonsterID[i] = string.Empty;
        }

        Debug.Log("[DELETE ALL!!!!]=========");
        // Defaults must be applied before AllDataSave, or the save would write the pre-reset
        // status back.
        StatusEngine.Instance.GetDefaultData();
        AllDataSave();
    }
    
      /// <summary>
      /// Adds 100 to RubyNum, uploads, then runs a full save, which uploads once more after writing
      /// every key.
      /// </summary>
      public void RubyDebug()
    {
        StatusEngine.Instance.RubyNum += 100;
        HttpManager.Instance.UploadMember();
        AllDataSave();
    }
    
      /// <summary>
      /// Same pattern as RubyDebug, adding 100 to NowRerickCount.
      /// </summary>
      public void RerickDebug()
    {
        StatusEngine.Instance.NowRerickCount += 100;
        HttpManager.Instance.UploadMember();
        AllDataSave();
    }

}
