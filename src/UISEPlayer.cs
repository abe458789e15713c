/*
 * Plays short UI sound clips at the sound-effect volume that StatusEngine returns on each call.
 */
using UnityEngine;

public class UISEPlayer : Singleton<UISEPlayer> {

	/// <summary>
	/// Reassigned from the GameObject's AudioSource on every play call, so no setup call is needed
	/// first. PlayOneShot lets a new clip overlap one that is still playing.
	/// </summary>
	AudioSource audioSource;
	public AudioClip TapSE;
	public AudioClip DecisionSE;
    public AudioClip CancelSE;
	public AudioClip TabSE;
    public AudioClip TextNextSE;

	public void TapSEPlay(){
		audioSource = this.gameObject.GetComponent<AudioSource>();
		// The volume is fetched on each call, so a change in StatusEngine applies to the next
		// sound.
		audioSource.PlayOneShot(TapSE, Singleton<StatusEngine>.Instance.GetSEVolume());
	}

	public void DecisionSEPlay(){
		audioSource = this.gameObject.GetComponent<AudioSource>();
		audioSource.PlayOneShot(DecisionSE, Singleton<StatusEngine>.Instance.GetSEVolume());
	}
    
    	public void CancelSEPlay(){
		audioSource = this.gameObject.GetComponent<AudioSource>();
		audioSource.PlayOneShot(CancelSE, Singleton<StatusEngine>.Instance.GetSEVolume());
    }
    
    	public void TabSEPlay(){
		audioSource = this.gameObject.GetComponent<AudioSource>();
		audioSource.PlayOneShot(TabSE, Singleton<StatusEngine>.Instance.GetSEVolume());
    }
    
        public void TextNextSEPlay(){
		audioSource = this.gameObject.GetComponent<AudioSource>();
		audioSource.PlayOneShot(TextNextSE, Singleton<StatusEngine>.Instance.GetSEVolume());
    }
}
