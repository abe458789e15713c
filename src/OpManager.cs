/*
 * Runs the opening conversation as a sequence of numbered pages. StartOP resets OpID to 0, caches
 * the Animator from OpCanvas and starts the opening music, so it has to run before NextScene,
 * which uses that cached Animator. Each NextScene call advances OpID by one, fires the matching
 * OpMove_N trigger with a text-advance sound, and shows that page's line in OpTalkText. From OpID
 * 19 on, a decision sound plays and SceneManager.NewMonster is called instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpManager : Singleton<OpManager> {
    private Animator animator;
    private string OpMoveName;

    public int OpID;
    public Text OpTalkText;
    public GameObject OpCanvas;

    public void StartOP() {
        this.OpID = 0;
        this.animator = this.OpCanvas.GetComponent<Animator>();
        Singleton<BGMPlayer>.Instance.OpBGMPlay();
    }
	
	 /// <summary>
	 /// Page 1 only fires OpMove_1 and leaves OpTalkText as it was; text changes begin at page 2.
	 /// </summary>
	 public void NextScene() {
        OpID = OpID + 1;
        OpMoveName = string.Format("OpMove_{0}", OpID);

        // Example: the eighteenth call after StartOP sets OpID to 18, fires OpMove_18 and shows
        // the last line; the nineteenth call takes this branch and fires no trigger, and so does
        // every later call, each calling NewMonster again.
        if (OpID >= 19)
        {
            Singleton<UISEPlayer>.Instance.DecisionSEPlay();
            Singleton<SceneManager>.Instance.NewMonster();
        }
        else
        {
            Singleton<UISEPlayer>.Instance.TextNextSEPlay();
            animator.SetTrigger(this.OpMoveName);
        }

        if (OpID == 2)
        {
            OpTalkText.text = "はじめまして･･･\n突然呼び出して\nごめんなさい";
        }
        else if (OpID == 3)
        {
            OpTalkText.text = "わたしの名は\nメリルと申します。\nそしてわたしの後ろに\nおられますのは\n魔王様です";
        }
        else if (OpID == 4)
        {
            OpTalkText.text = "魔王だよ♪\nヨロシクね！";
        }
        else if (OpID == 5)
        {
            OpTalkText.text = "･･･";
        }
        else if (OpID == 6)
        {
            OpTalkText.text = "突然ではございますが\n本題に入らせて\nいただきます";
        }
        else if (OpID == 7)
        {
            OpTalkText.text = "はじめに説明が\nありましたとおり\n魔王様は今、勇者達と\n激しい勢力争いを\n繰り広げています･･･";
        }
        else if (OpID == 8)
        {
            OpTalkText.text = "ちなみにここ数百年、\nお互いの戦力は拮抗し\n戦いは膠着状態が\n続いてました";
        }
        else if (OpID == 9)
        {
            OpTalkText.text = "ただ･･･\n最近勇者達が育成に\n力を入れ出してから\n急に強くなって\nきまして･･･";
        }
        else if (OpID == 10)
        {
            OpTalkText.text = "もうボッコボコだね♪";
        }
        else if (OpID == 11)
        {
            OpTalkText.text = "･･･";
        }
        else if (OpID == 12)
        {
            OpTalkText.text = "わたし達も\nモンスターを育成し\n対抗しようと\n思いまして･･･";
        }
        else if (OpID == 13)
        {
            OpTalkText.text = "そこで!!あなたに\nモンスターの育成を\nお願いしたいのです";
        }
        else if (OpID == 14)
        {
            OpTalkText.text = "自分達で\nやってみたのですが\nなかなか思うように\nいかなくて･･･";
        }
        else if (OpID == 15)
        {
            OpTalkText.text = "メリルちゃんの\n言う事全然聞いて\nくれなかった\nもんね♪";
        }
        else if (OpID == 16)
        {
            OpTalkText.text = "･･･";
        }
        else if (OpID == 17)
        {
            OpTalkText.text = "詳しいことは\nモンスターを\n育てながら\n覚えるということで";
        }
        else if (OpID == 18)
        {
            OpTalkText.text = "早速あなたが育てる\nモンスターと出会いに\n行きましょう！";
        }
    }
}
