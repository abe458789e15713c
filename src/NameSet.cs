/*
 * Handles the name entry screen. It copies the typed name into NewNameText, substitutes a default
 * name when nothing was typed, and shows the new monster's birthday and starting stats.
 */
using UnityEngine;
using UnityEngine.UI;
public class NameSet : Singleton<NameSet>
{
    string str;// 入力フィールド文字列確認用文字列
    public InputField inputField;

    public Text NewNameText;
    public Text StartStatusText; //名前を入力したら表示される用ステータス

    /// <summary>
    /// モンスター名前入力画面ステータス表示更新
    /// </summary>
        public void MonsterNewStatusTextUpdate()
    {
        
        // The level is fixed at 1, and the birthday comes from MonsterTimeManager, so
        // StartMonsterTimer must have run for it to appear.
        StartStatusText.text = string.Format(
                "誕生日\n{0}\n\n～ステータス～\nLv:1\nHP:{1}\nATK:{2}\nDEF:{3}\nSPD:{4}",
                MonsterTimeManager.Instance.MonstersBirthDay, StatusEngine.Instance.MonsterHp, StatusEngine.Instance.MonsterAtk, StatusEngine.Instance.MonsterDef, StatusEngine.Instance.MonsterSpd);
    
    }

    public void SaveText()
    {
        str = inputField.text;
        //InputField から入力した値をそのまま Text コンポーネントへ入れこむことで動的に Text コンポーネント内の文字列を書き換えています
        NameSet.Instance.NewNameText.text = str;
        
        // 入力フィールドが空の場合
        if (NewNameText.text == string.Empty)
        {
            // 文字列に名前なしていれ
            str = "名前なしさん";
            // 入力フィールドの文字を変更
            inputField.text = "名前なしさん";
            // モンスター名表示管理の名前変更
            NameSet.Instance.NewNameText.text = "名前なしさん";
        }
        // The field is emptied after every save, including the default-name case.
        inputField.text = string.Empty;
    }
    public void AutoNameSet()
    {
        // Sets the default name without reading the input field.
        NameSet.Instance.NewNameText.text = "名前なしさん";
        inputField.text = string.Empty;
    }
}
