/*
 * Tracks how long the current monster has lived by recomputing the seconds since StartTime every
 * three seconds, and records its birth and death times as text. StartMonsterTimer sets a flag, and
 * the next LifeCountUp tick turns it into a reset of StartTime. DeadMonsterTimer copies the latest
 * count and formats it as hours, minutes and seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterTimeManager : Singleton<MonsterTimeManager>
{
    public int BirthTime;
    public int DeadTime;
    public int MonsterAge;
    public Time realtimeSinceStartup;
    public string MonsterAgeText;
    public string MonstersBirthDay;
    public string MonstersDeadDay;

    public System.TimeSpan TimeRag;
    //値をリセットするためのフラグ
    public int TimerResetFlg;


    public int MonsterLifeTime;
    public int hour;
    public int minute;
    public int second;

    public System.DateTime NowTime;
    public System.DateTime StartTime;

    // Use this for initialization
    void Start()
    {
        // 三秒ごとにInvokeRepeating
        InvokeRepeating("LifeCountUp", 0, 3);
    }

    public void LifeCountUp()
    {

        // Because the reset happens on the tick and not in StartMonsterTimer, the count can lag by
        // up to three seconds after a birth.
        if (TimerResetFlg == 0)
        {
            NowTime = System.DateTime.Now;
            //DateTimeの型どうしを引き算して、TimeSpan型の時間を求める
            TimeRag = NowTime - StartTime;
            MonsterLifeTime = (int)TimeRag.TotalSeconds;
        }
        else
        {
            TimerResetFlg = 0;
            StartTime = System.DateTime.Now;

            NowTime = System.DateTime.Now;
            //DateTimeの型どうしを引き算して、TimeSpan型の時間を求める
            TimeRag = NowTime - StartTime;
            MonsterLifeTime = 0;
        }
    }
    /// <summary>
    /// モンスターの誕生日記録
    /// </summary>
    public void StartMonsterTimer()
    {
        MonstersBirthDay = string.Format("{0}",System.DateTime.Now);
        //Invokeと距離を取る
        TimerResetFlg = 1;
    }
    /// <summary>
    /// モンスターの死亡時間及び年齢記録
    /// </summary>
    public void DeadMonsterTimer()
    {
        MonstersDeadDay = string.Format("{0}", System.DateTime.Now);
        // Uses the value from the last tick, so the age can be up to three seconds behind the
        // moment of death.
        MonsterAge = MonsterLifeTime;

        // Example: 3725 seconds gives hour 1, minute 62 - 60 = 2 and second 3725 - 3720 = 5, shown
        // as 1時間2分5秒.
        hour = MonsterAge / 3600;
         minute = MonsterAge / 60 - 60 * hour;
        second = MonsterAge - (hour * 3600 + minute * 60);

        // Leading units that are zero are dropped, so 75 seconds shows only minutes and seconds.
        if (hour > 0)
        {
            MonsterAgeText = string.Format("{0}時間{1}分{2}秒",hour,minute,second);
        }
        else if (minute > 0)
        {
            MonsterAgeText = string.Format("{0}分{1}秒", minute, second);
        }
        else
        {
            MonsterAgeText = string.Format("{0}秒", second);
        }

    }
}
