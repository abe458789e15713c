/*
 * Handles the volume buttons for sound effects and music. Each handler stores a level from 0 to 3
 * in StatusEngine, refreshes the four button objects for that sound type and saves through
 * SaveSystem. SECotrol and BGMCotrol read the stored level, so they can also be called on their
 * own to show the current state. The music handlers also call BGMPlayer.BGMVolumeSet, so the new
 * level is applied to the player before the buttons change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuButtonEngine : Singleton<MenuButtonEngine>
{
    // SEGameObject
    public GameObject SE00;// なし
    public GameObject SE01;// 大
    public GameObject SE02;// 中
    public GameObject SE03;// 小

    // BGMGameObject
    public GameObject BGM00; // なし
    public GameObject BGM01; // 大
    public GameObject BGM02; // 中
    public GameObject BGM03; // 小


    public void SE00Set()
    {
        // The level is stored before SECotrol runs, because SECotrol reads it back from
        // StatusEngine to choose which object to hide.
        Singleton<StatusEngine>.Instance.SEVolume = 0;
        SECotrol();
        Singleton<SaveSystem>.Instance.VolumeSave();
    }
    public void SE01Set()
    {
        Singleton<StatusEngine>.Instance.SEVolume = 1;
        SECotrol();
        Singleton<SaveSystem>.Instance.VolumeSave();
    }
    public void SE02Set()
    {
        Singleton<StatusEngine>.Instance.SEVolume = 2;
        SECotrol();
        Singleton<SaveSystem>.Instance.VolumeSave();
    }
    public void SE03Set()
    {
        Singleton<StatusEngine>.Instance.SEVolume = 3;
        SECotrol();
        Singleton<SaveSystem>.Instance.VolumeSave();
    }
    public void BGM00Set()
    {
        Singleton<StatusEngine>.Instance.BGMVolume = 0;
        // Unlike the SE handlers, the music handlers push the new level to the player before
        // refreshing the buttons and saving.
        Singleton<BGMPlayer>.Instance.BGMVolumeSet();
        BGMCotrol();
        Singleton<SaveSystem>.Instance.VolumeSave();
    }
    public void BGM01Set()
    {
        Singleton<StatusEngine>.Instance.BGMVolume = 1;
        Singleton<BGMPlayer>.Instance.BGMVolumeSet();
        BGMCotrol();
        Singleton<SaveSystem>.Instance.VolumeSave();
    }
    public void BGM02Set()
    {
        Singleton<StatusEngine>.Instance.BGMVolume = 2;
        Singleton<BGMPlayer>.Instance.BGMVolumeSet();
        BGMCotrol();
        Singleton<SaveSystem>.Instance.VolumeSave();
    }
    public void BGM03Set()
    {
        Singleton<StatusEngine>.Instance.BGMVolume = 3;
        Singleton<BGMPlayer>.Instance.BGMVolumeSet();
        BGMCotrol();
        Singleton<SaveSystem>.Instance.VolumeSave();
    }

    /// <summary>
    /// SEの音量調節
    /// </summary>
    public void SECotrol()
    {
        // Exactly one of the four objects ends up inactive: level 3 hides SE03, 2 hides SE02 and 1
        // hides SE01.
        if (Singleton<StatusEngine>.Instance.SEVolume == 3)
        {
            SE00.SetActive(true);
            SE01.SetActive(true);
            SE02.SetActive(true);
            SE03.SetActive(false);
            return;
        }
        else if (Singleton<StatusEngine>.Instance.SEVolume == 2)
        {
            SE00.SetActive(true);
            SE01.SetActive(true);
            SE02.SetActive(false);
            SE03.SetActive(true);
            return;
        }
        else if (Singleton<StatusEngine>.Instance.SEVolume == 1)
        {
            SE00.SetActive(true);
            SE01.SetActive(false);
            SE02.SetActive(true);
            SE03.SetActive(true);
            return;
        }
        else
        {
            // Level 0 and any value outside 1 to 3 land here and hide SE00.
            SE00.SetActive(false);
            SE01.SetActive(true);
            SE02.SetActive(true);
            SE03.SetActive(true);
            return;
        }
    }


    public void BGMCotrol()
    {
        // Same mapping as SECotrol; for example, BGMVolume 2 leaves BGM02 inactive and the other
        // three active.
        if (Singleton<StatusEngine>.Instance.BGMVolume == 3)
        {
            BGM00.SetActive(true);
            BGM01.SetActive(true);
            BGM02.SetActive(true);
            BGM03.SetActive(false);
            return;
        }
        else if (Singleton<StatusEngine>.Instance.BGMVolume == 2)
        {
            BGM00.SetActive(true);
            BGM01.SetActive(true);
            BGM02.SetActive(false);
            BGM03.SetActive(true);
            return;
        }
        else if (Singleton<StatusEngine>.Instance.BGMVolume == 1)
        {
            BGM00.SetActive(true);
            BGM01.SetActive(false);
            BGM02.SetActive(true);
            BGM03.SetActive(true);
            return;
        }
        else
        {
            // Covers 0 and any out-of-range level by hiding BGM00.
            BGM00.SetActive(false);
            BGM01.SetActive(true);
            BGM02.SetActive(true);
            BGM03.SetActive(true);
            return;
        }
    }
}
