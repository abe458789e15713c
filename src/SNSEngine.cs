using UnityEngine;
using System.Collections;

public class SNSEngine : MonoBehaviour {

    private int allowTime = 1000; // 1000 = 1秒
    /// <summary>
    /// Milliseconds of the whole clock, so taps a minute apart are told apart.
    /// </summary>
    private long pastTime = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;


    public void OnShareTwitter()
    {
        // Allows one share per second. A clock set back makes the difference negative, which the
        // second branch treats as a reset and shares anyway.
        if ((System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond) - pastTime >= allowTime)
        {
            pastTime = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;

            OnShare(() => SocialConnector.Share("「え、魔物って育てちゃダメなんですか？」\n\n魔物を育てて勇者を倒せ！\n\n" 
                                    + "突然の別れに涙…\n悲しみを乗り越えて強くなれ！\n" 
                                    + "iOS⇒https://app.example/ios\nAndroid⇒https://app.example/android\n", null, Application.persistentDataPath + "/image.png"));
        }
        else if((System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond) - pastTime < 0)
        {//PCで日付けを戻した場合

            pastTime = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;

            OnShare(() => SocialConnector.Share("「え、魔物って育てちゃダメなんですか？」\n\n魔物を育てて勇者を倒せ！\n\n"
                                    + "突然の別れに涙…\n悲しみを乗り越えて強くなれ！\n"
                                    + "iOS⇒https://app.example/ios\nAndroid⇒https://app.example/android\n", null, Application.persistentDataPath + "/image.png"));
        }
    }
    public void OnShareFaceBook()
    {
        OnShare(() => SocialConnector.Share("「え、魔物って育てちゃダメなんですか？」\n\n魔物を育てて勇者を倒せ！\n\n"
                 + "突然の別れに涙…\n悲しみを乗り越えて強くなれ！\n"
                 + "iOS⇒https://app.example/ios\nAndroid⇒https://app.example/android\n", null, Application.persistentDataPath + "/image.png"));
    }

    private void OnShare(System.Action share)
    {
        StartCoroutine(Share(share));
    }

    /// <summary>
    /// CaptureScreenshot writes the file later, so this drops an old image.png, waits frame by
    /// frame until the new file exists and is non-empty, and only then shares.
    /// </summary>
    private IEnumerator Share(System.Action share)
    {
        System.IO.File.Delete(Application.persistentDataPath + "/image.png");
        Application.CaptureScreenshot("image.png");

        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
        Handheld.StartActivityIndicator();

        long filesize = 0;
        while (filesize == 0)
        {
            yield return null;
            System.IO.FileInfo fi = new System.IO.FileInfo(Application.persistentDataPath + "/image.png");
            if (fi.Exists)
            {
                filesize = fi.Length;
            }
        }

        Handheld.StopActivityIndicator();
        share();
    }
}
