/*
 * Opens the device mail client with a prefilled support message. The body starts with blank lines
 * for the user's own text, then a fixed notice line and the device model, OS, app version, system
 * language and saved member id.
 */
using UnityEngine;

public class OpenMaler : Singleton<OpenMaler>
{
    const string MAIL_ADRESS = "support@game.example";
    const string NEW_LINE_STRING = "\n";
    const string CAUTION_STATEMENT = "---------以下の内容はそのままで---------\n";

    public void OpenMailer()
    {
        string mailSubject = "魔物を育てて何が悪い！";

        string deviceString = SystemInfo.deviceModel;								// 機種情報
        string versionString = PluginManager.GetBundleVersion();                    // バージョン情報
        string userId = Singleton<SaveSystem>.Instance.LoadAuthTMemberIdData();     // ユーザID

        string mailBody = "\n\n";
        mailBody += CAUTION_STATEMENT + NEW_LINE_STRING;
        mailBody += "Device   : " + deviceString + NEW_LINE_STRING;
        mailBody += "OS       : " + SystemInfo.operatingSystem + NEW_LINE_STRING;
        mailBody += "Ver      : " + versionString + NEW_LINE_STRING;
        mailBody += "Language : " + Application.systemLanguage.ToString() + NEW_LINE_STRING;
        mailBody += "UserID   : " + userId + NEW_LINE_STRING;

        // Percent-encoding both parts keeps newlines, spaces, Japanese text and any & or ? in the
        // values from breaking the mailto query.
        mailBody = System.Uri.EscapeDataString(mailBody);
        mailSubject = System.Uri.EscapeDataString(mailSubject);

        Application.OpenURL("mailto:"+ MAIL_ADRESS + "?subject=" + mailSubject + "&body=" +mailBody);
    }
}
