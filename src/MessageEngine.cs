/*
 * Chooses the monster's lines from its personality number in StatusEngine and writes them to two
 * UI Text fields. MonsterMessageSet fills the personality text, two comment lines and a greeting,
 * and writes the greeting to NewMonsterTextView on every call. MonsterComentView calls it first
 * and then shows one of the two comments at random. The public string fields keep the values from
 * the last MonsterMessageSet call.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;



public class MessageEngine : Singleton<MessageEngine>
{

    // モンスターのコメント
    public Text ComentMessageText;
    /// <summary>
    /// MonsterMessageSet writes the greeting here, so every comment view also rewrites this text.
    /// </summary>
    public Text NewMonsterTextView;

    public string NewMonsterText;
    public string MonsterPersonaText;
    public string ComentMessage1Text;
    public string ComentMessage2Text;


    /// <summary>
    /// The random roll from the last MonsterComentView call, kept as a field between calls.
    /// </summary>
    int r;

    //モンスターの口ぱくぱく表示　→　セリフ表示
    public void MonsterComentView()
    {
        // Runs first so the comment strings match the current MonsterPersona before one of them is
        // picked.
        MonsterMessageSet();
        // Range with int arguments excludes the upper bound, so r is 0 to 99: 50 to 99 shows the
        // first comment and 0 to 49 the second, an even split.
        r = UnityEngine.Random.Range(0, 100);
        {
            if (r >= 50)
            {
                ComentMessageText.text = string.Format("{0}", ComentMessage1Text);
            }
            else
            {
                ComentMessageText.text = string.Format("{0}", ComentMessage2Text);
            }
        }
    }

    public void MonsterMessageSet()
    {
        // Personalities 1 to 10 each set all four strings, and the branches test the same
        // StatusEngine value in turn.
        if (Singleton<StatusEngine>.Instance.MonsterPersona == 1)
        {
           MonsterPersonaText = "素直な性格";
            ComentMessage1Text = "ねぇ、早く強く\nなりたいな～";
            ComentMessage2Text = "僕のこと\n見捨てないでね！";
            NewMonsterText = "これから精一杯\n頑張りますっ！";

        }
        else if (Singleton<StatusEngine>.Instance.MonsterPersona == 2)
        {
            MonsterPersonaText = "強気な性格";
            ComentMessage1Text = "早く俺様を強く\nしてくれよな！";
            ComentMessage2Text = "早く戦いてぇな…\nなあ、お前も\nそう思うだろ？";
            NewMonsterText = "俺についてきな!";
        }
        else if (Singleton<StatusEngine>.Instance.MonsterPersona == 3)
        {
            MonsterPersonaText = "弱気な性格";
            ComentMessage1Text = "僕なんかが\n本当に強く\nなれるのかなぁ";
            ComentMessage2Text = "なんだか勇者に\n勝てる気が\nしないよぉ…";
            NewMonsterText = "こんな僕でも\n大丈夫でしょうか";
        }
        else if (Singleton<StatusEngine>.Instance.MonsterPersona == 4)
        {
            MonsterPersonaText = "インドアな性格";
            ComentMessage1Text = "あぁ…\n早くお家で\nゲームがしたい…";
            ComentMessage2Text = "あぁ…\n太陽の光が\nまぶしいよぅ…";
            NewMonsterText = "あまり動きたく\nないなぁ…";
        }
        else if (Singleton<StatusEngine>.Instance.MonsterPersona == 5)
        {
            MonsterPersonaText = "天邪鬼な性格";
            ComentMessage1Text = "ボクを鍛えたって\n強くならないよ!";
            ComentMessage2Text = "君が右と言えば\n僕は左に行く。\nそういうもんさ！";
            NewMonsterText = "う～ん、\n本当に君がボクを\n強くできるかな？";
        }
        else if (Singleton<StatusEngine>.Instance.MonsterPersona == 6)
        {
            MonsterPersonaText = "真面目な性格";
            ComentMessage1Text = "さあ！わたくしを\n鍛えて下さいませ";
            ComentMessage2Text = "わたくしは\nあなたの忠実な\nしもべです";
            NewMonsterText = "お手数を\nおかけしますが\nお願いいたします";
        }
        else if (Singleton<StatusEngine>.Instance.MonsterPersona == 7)
        {
            MonsterPersonaText = "クールな性格";
            ComentMessage1Text = "僕の強さに\n惚れ惚れするだろ";
            ComentMessage2Text = "僕たちの快進撃は\n始まったばかり\nそうだろ？相棒！";
            NewMonsterText = "この出会いが\n新たな伝説の\n始まりとなるのさ";
        }
        else if (Singleton<StatusEngine>.Instance.MonsterPersona == 8)
        {
            MonsterPersonaText = "心優しい性格";
            ComentMessage1Text = "あまり無理は\nなさらないでね";
            ComentMessage2Text = "あなたとともに\n強くなれて\nわたしは幸せです";
            NewMonsterText = "2人の時を大切に\nともに歩んで\nいきましょうね";
        }
        else if (Singleton<StatusEngine>.Instance.MonsterPersona == 9)
        {
            MonsterPersonaText = "極悪非道な性格";
            ComentMessage1Text = "エサだ!!\nえさをよこせ～！";
            ComentMessage2Text = "キャッハ～！\n八つ裂きに\nしてやろうか～！";
            NewMonsterText = "ヒャッハ～！\nすべてを焼き尽く\nしてやるぜぃ！";
        }
        else if (Singleton<StatusEngine>.Instance.MonsterPersona == 10)
        {
            MonsterPersonaText = "変わった性格";
            ComentMessage1Text = "我を強くする事で\nうぬは宇宙となる";
            ComentMessage2Text = "我は光り輝く星\nそしてうぬこそ\n宇宙なのだ";
            NewMonsterText = "この出会いこそ\n宇宙なのだ";
        }
        else
        {
            // Any MonsterPersona outside 1 to 10 gets this fallback set.
            MonsterPersonaText = "不具合な性格";
            ComentMessage1Text = "このコメントは\n表示されては\nまずいものだ";
            ComentMessage2Text = "このコメントは\n表示されては\nまずいものだ";
            NewMonsterText = "不具合だ";
        }

        // Written on every call, so the greeting follows the current persona even when only a
        // comment was requested.
        NewMonsterTextView.text = string.Format("{0}", NewMonsterText);


    }
}
