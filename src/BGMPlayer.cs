/*
 * Plays all music through one AudioSource, swapping its clip for each scene or event. Most play
 * methods first apply the volume from StatusEngine. The jingle methods use PlayOneShot and do
 * nothing while their clip is already assigned.
 */
using UnityEngine;

public class BGMPlayer : Singleton<BGMPlayer>
{
    //BGMを鳴らす
    AudioSource audioSource;
    public AudioClip TitleBGM;
    public AudioClip ExpBGM;
    public AudioClip BattleBGM;
    public AudioClip DeadBGM;
    public AudioClip NewMonsterBGM;
    public AudioClip WinJingle;
    public AudioClip LoseJingle;
    public AudioClip EnemyAppearBGM;
    public AudioClip OpBGM;

    /// <summary>
    /// Fetched in Awake so the AudioSource is set before Start or any play method uses it.
    /// </summary>
    void Awake()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
    }

    // Use this for initialization
    void Start()
    {
        audioSource.clip = TitleBGM;
        BGMVolumeSet();
        audioSource.Play();
    }

    public void BGMVolumeSet()
    {
        audioSource.volume = Singleton<StatusEngine>.Instance.GetBGMVolume();
    }

    public void OpBGMPlay()
    {
        audioSource.clip = OpBGM;
        audioSource.volume = Singleton<StatusEngine>.Instance.GetBGMVolume();
        audioSource.Play();
    }

    public void ExpBGMPlay()
    {
        audioSource.clip = ExpBGM;
        audioSource.volume = Singleton<StatusEngine>.Instance.GetBGMVolume();
        audioSource.Play();
    }

    public void BattleBGMPlay()
    {
        audioSource.clip = BattleBGM;
        audioSource.volume = Singleton<StatusEngine>.Instance.GetBGMVolume();
        audioSource.Play();
    }

    public void DeadBGMPlay()
    {
        audioSource.clip = DeadBGM;
        audioSource.volume = Singleton<StatusEngine>.Instance.GetBGMVolume();
        audioSource.Play();
    }

    /// <summary>
    /// Unlike the methods above, this one and TitleBGMPlay keep whatever volume was last set.
    /// </summary>
    public void NewMonsterBGMPlay()
    {
        audioSource.clip = NewMonsterBGM;
        audioSource.Play();
    }

    public void LoseJinglePlay()
    {
        // Assigning the jingle as the clip marks it as played, so repeat calls do nothing until
        // another method assigns a different clip.
        if (audioSource.clip != LoseJingle)
        {
            audioSource.clip = LoseJingle;
            audioSource.PlayOneShot(LoseJingle);
        }
    }

    public void WinJinglePlay()
    {
        if (audioSource.clip != WinJingle)
        {
            audioSource.clip = WinJingle;
            audioSource.PlayOneShot(WinJingle);
        }
    }

    public void EnemyAppearBGMPlay()
    {
        if (audioSource.clip != EnemyAppearBGM)
        {
            audioSource.clip = EnemyAppearBGM;
            audioSource.PlayOneShot(EnemyAppearBGM);
        }
    }

    public void TitleBGMPlay()
    {
        audioSource.clip = TitleBGM;
        audioSource.Play();
    }
}
