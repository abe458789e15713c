/*
 * Plays one-shot sound effects through the AudioSource on this GameObject. Each method looks up
 * the AudioSource again and reads the effect volume from StatusEngine at call time, so a volume
 * change applies to the next sound. PlayOneShot lets overlapping effects play together rather than
 * cutting each other off.
 */
using UnityEngine;

public class SEPlayer : Singleton<SEPlayer> {

    private AudioSource audioSource;
    public AudioClip LvUpSE;
    public AudioClip AttackSE;
    public AudioClip SpascialSE;
    public AudioClip CounterWaitSE;
    public AudioClip CounterSE;

	public void LvUpSEPlay()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.PlayOneShot(LvUpSE, Singleton<StatusEngine>.Instance.GetSEVolume());
    }

    public void AttackSEPlay()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.PlayOneShot(AttackSE, Singleton<StatusEngine>.Instance.GetSEVolume());
    }

    public void SpecialSEPlay()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.PlayOneShot(SpascialSE, Singleton<StatusEngine>.Instance.GetSEVolume());
    }

    public void CounterWaitSEPlay()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.PlayOneShot(CounterWaitSE, Singleton<StatusEngine>.Instance.GetSEVolume());
    }

    public void CounterSEPlay()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        audioSource.PlayOneShot(CounterSE, Singleton<StatusEngine>.Instance.GetSEVolume());
    }
}
