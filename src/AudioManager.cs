using UnityEngine;

/// <summary>
/// Plays the game's sounds: menu sounds, effects and voices, each on its own source at the volume
/// the options set.
/// </summary>
public class AudioManager : MonoBehaviour {
	// Volumes are shared by every scene object and saved with the options.
	public static float bgmVol = 1;
	public static float fxVol = 1;
	public static float menuVol = 1;
	public static float voiceVol = 0.8f;
	
	public AudioSource bgm;
	public AudioSource menuSource;
	public AudioSource sfxSource;
	public AudioSource voiceSource;
	
	// Menu
	public AudioClip menuPull;
	public AudioClip menuPush;
	public AudioClip errorClip;
	public AudioClip upgradeClip;
	public AudioClip upgradeMaxClip;
	public AudioClip liftDown;
	public AudioClip liftUp;
	public AudioClip depart;
	public AudioClip dong;
	public AudioClip rankUp;
	
	// Game
	public AudioClip alertClip;
	public AudioClip[] moneyClip;
	public AudioClip[] explosion;
	
	static AudioManager instance;
	
	public static AudioManager Instance() {
		if(instance == null)
			instance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
		return instance;
	}
	
	public virtual void Start () {
		bgm.volume = bgmVol;
		
		if(bgm.clip != null && !bgm.isPlaying)
			bgm.Play();
	}
	
	public virtual void PlaySound (AudioClip clip) {
		Play(menuSource, clip, menuVol);
	}
	
	public virtual void PlaySFX (AudioClip clip) {
		Play(sfxSource, clip, fxVol);
	}
	
	/// <summary>
	/// A voice replaces the one still speaking instead of overlapping it.
	/// </summary>
	public virtual void PlayVoice (AudioClip clip) {
		if(clip == null || voiceVol <= 0)
			return;
		
		voiceSource.Stop();
		voiceSource.clip = clip;
		voiceSource.volume = voiceVol;
		voiceSource.Play();
	}
	
	void Play (AudioSource source, AudioClip clip, float vol) {
		// Muted sounds are not started at all.
		if(clip == null || vol <= 0)
			return;
		
		source.PlayOneShot(clip, vol);
	}
}
