using UnityEngine;
using System.Collections;

public class SNSEngine : MonoBehaviour {

    private int allowTime = 1000; // 1000 = 1秒
    /// <summary>
    /// Only seconds and milliseconds of the clock are used, so the value wraps from 59999 to 0
    /// every minute.
    /// </summary>
    private int pastTime = (System.DateTime.Now.Second * 1000 + System.DateTime.Now.Millisecond);


    public void OnShareTwitter()
    {
        // Allows one share per second. When the minute wraps the difference goes negative, which
        // the second branch treats as a reset and shares anyway.
        if ((System.DateTime.Now.Second * 1000 + System.DateTime.Now.Millisecond) - pastTime >= allowTime)
        {
            pastTime = System.DateTime.Now.Second * 1000 + System.DateTime.Now.Millisecond;

            OnShare();
            SocialConnector.Share("「え、魔物って育てちゃダメなんですか？」\n\n魔物を育てて勇者を倒せ！\n\n" 
                                    + "突然の別れに涙…\n悲しみを乗り越えて強くなれ！\n" 
                                    + "iOS⇒https://app.example/ios\nAndroid⇒https://app.example/android\n", null, Application.persistentDataPath + "/image.png");
        }
        else if((System.DateTime.Now.Second * 1000 + System.DateTime.Now.Millisecond) - pastTime < 0)
        {//PCで日付けを戻した場合

            pastTime = System.DateTime.Now.Second * 1000 + System.DateTime.Now.Millisecond;

            OnShare();
            SocialConnector.Share("「え、魔物って育てちゃダメなんですか？」\n\n魔物を育てて勇者を倒せ！\n\n"
                                    + "突然の別れに涙…\n悲しみを乗り越えて強くなれ！\n"
                                    + "iOS⇒https://app.example/ios\nAndroid⇒https://app.example/android\n", null, Application.persistentDataPath + "/image.png");
        }
    }
    public void OnShareFaceBook()
    {
        OnShare();
        SocialConnector.Share("「え、魔物って育てちゃダメなんですか？」\n\n魔物を育てて勇者を倒せ！\n\n"
                 + "突然の別れに涙…\n悲しみを乗り越えて強くなれ！\n"
                 + "iOS⇒https://app.example/ios\nAndroid⇒https://app.example/android\n", null, Application.persistentDataPath + "/image.png");
    }

    private void OnShare()
    {
        StartCoroutine(Share());
    }

    /// <summary>
    /// CaptureScreenshot writes the file later, so this waits frame by frame until the file exists
    /// and is non-empty; with an old image.png present the wait ends at once.
    /// </summary>
    private IEnumerator Share()
    {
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
    }
}
