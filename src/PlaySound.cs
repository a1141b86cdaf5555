/*
 * Holds the game's audio settings and clips, and plays them on request. In Awake, one instance
 * stores itself in a static field and reads the background flag from PlayerPrefs. A tenth of a
 * second after Start, the current flags are applied to three groups of looping sources: each group
 * plays when its flag is 1 and pauses otherwise. Other code calls the instance's Play methods to
 * fire single clips at this object's position, each gated on soundEffects being 1 and the clip
 * being assigned. UpdateValuesFromPrefs only reloads the flags, so the check methods must run
 * afterwards before the looping sources reflect them.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour
{
	/// <summary>
	/// Background-music group, switched by MyAudioSettings.background; unassigned entries are
	/// skipped in every loop below.
	/// </summary>
	public AudioSource[] awakeAudioSources;
	/// <summary>
	/// Unlike awakeAudioSources, this group and FlyAudioSources follow the soundEffects flag.
	/// </summary>
	public AudioSource[] PlaneAudioSources;
	public AudioSource[] FlyAudioSources;
	
	public AudioClip buttonClickSound;
	public AudioClip typing_Sound;
	public AudioClip explosionSound;
	public AudioClip splashSound;
	public AudioClip collectSound;
	public AudioClip star_Sound;
	public AudioClip landing_in;
	public AudioClip landing_out;
	public AudioClip LandedSuccessfully;
	public AudioClip mission_complete;
	public AudioClip mission_failed;
	public AudioClip follow_route_line;
	public AudioClip out_of_route;
	public AudioClip pass_through_squares;
	public AudioClip slow_speed_down;
	public AudioClip increase_speed;
	public AudioClip Welldone;
	public AudioClip brake;
	public AudioClip lovely_seaside;
	public AudioClip dont_worry;
	public AudioClip oh_my_gosh;
	public AudioClip the_engine_is_almost_to_blow;
	
	/// <summary>
	/// Whichever PlaySound ran Awake last is stored here; the field stays null until one has
	/// awakened.
	/// </summary>
	public static PlaySound instance;

	void Awake ()
	{
		instance = this;
		
		// Only the background flag is loaded here, so soundEffects keeps its current value until
		// UpdateValuesFromPrefs runs.
		if (PlayerPrefs.HasKey ("BackgroundSound")) {
			MyAudioSettings.background = PlayerPrefs.GetInt ("BackgroundSound");
		}

	}
	void Start ()
	{
		// Invoke finds the method by its name string, so renaming startDelay without changing this
		// string stops the startup checks from running.
		Invoke ("startDelay", 0.1f);
	}

	void startDelay ()
	{
		BgMusicCheck ();
		PlaneSoundCheck ();
		flySoundCheck ();
		// Resets the global listener volume to full after the groups are set.
		AudioListener.volume = 1;
	}

	/// <summary>
	/// The branch order decides what plays. With loop true, Play starts the source's own assigned
	/// clip and ignores clip and volume. Otherwise a passed clip wins, then the source's own clip,
	/// and with neither nothing plays. For example, PlayEffect(src, null, 0.5f) with src.clip set
	/// plays src.clip once at half volume.
	/// </summary>
	public static void PlayEffect (AudioSource audioSrc, AudioClip clip = null, float volume = 1f, bool loop = false)
	{
		if (MyAudioSettings.soundEffects == 1) {
			if (loop) {// like an background music or something
				audioSrc.Play ();
			} else if (clip) {
				// For trigger sounds like blasts, foot steps and so forth. 
				audioSrc.PlayOneShot (clip, volume);
			} else if (audioSrc.clip) {
				audioSrc.PlayOneShot (audioSrc.clip, volume);
			}		
		}
	}

	/// <summary>
	/// Forwards every argument to PlayEffect unchanged, so both behave identically.
	/// </summary>
	public static void PlayOneShot (AudioSource audioSrc, AudioClip clip = null, float volume = 1f, bool loop = false)
	{
		PlayEffect (audioSrc, clip, volume, loop);
	}


	/// <summary>
	/// Unlike the named Play methods below, this one uses the caller's volume and position.
	/// </summary>
	public void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume = 1)
	{		
		if (MyAudioSettings.soundEffects == 1 && clip) {
			AudioSource.PlayClipAtPoint (clip, position, volume);
		}
	}

	public void BgMusicCheck ()
	{
		// Any value other than 1 takes the else branch and pauses the whole group.
		if (MyAudioSettings.background == 1) {
			for (int i=0; i<awakeAudioSources.Length; i++) {
				if (awakeAudioSources [i]) {
					awakeAudioSources [i].Play ();
				}
			}
		} else {
			for (int i=0; i<awakeAudioSources.Length; i++) {
				if (awakeAudioSources [i]) {
					awakeAudioSources [i].Pause ();
				}
			}
		}
	}

	public void PlaneSoundCheck ()
	{
		// Same play-or-pause switch as BgMusicCheck, but keyed to soundEffects.
		if (MyAudioSettings.soundEffects == 1) {
			for (int i=0; i<PlaneAudioSources.Length; i++) {
				if (PlaneAudioSources [i]) {
					PlaneAudioSources [i].Play ();
				}
			}
		} else {
			for (int i=0; i<PlaneAudioSources.Length; i++) {
				if (PlaneAudioSources [i]) {
					PlaneAudioSources [i].Pause ();
				}
			}
		}
	}

	public void flySoundCheck ()
	{
		if (MyAudioSettings.soundEffects == 1) {
			for (int i=0; i<FlyAudioSources.Length; i++) {
				if (FlyAudioSources [i]) {
					FlyAudioSources [i].Play ();
				}
			}
		} else {
			for (int i=0; i<FlyAudioSources.Length; i++) {
				if (FlyAudioSources [i]) {
					FlyAudioSources [i].Pause ();
				}
			}
		}
	}
	
	/// <summary>
	/// Pauses both the fly and plane groups without reading any flag; flySoundCheck and
	/// PlaneSoundCheck start them again.
	/// </summary>
	public void flySound_Pause ()
	{
		for (int i=0; i<FlyAudioSources.Length; i++) {
			if (FlyAudioSources [i]) {
				FlyAudioSources [i].Pause ();
			}
		}
		for (int i =0; i<PlaneAudioSources.Length; i++) {
			if (PlaneAudioSources [i]) {
				PlaneAudioSources [i].Pause ();
			}
		}
	}
	
	/// <summary>
	/// Pauses music regardless of the background flag; BgMusicCheck restores it from the flag.
	/// </summary>
	public void PauseBgMusic ()
	{
		for (int i=0; i<awakeAudioSources.Length; i++) {
			if (awakeAudioSources [i]) {
				awakeAudioSources [i].Pause ();
			}
		}
	}


	public void PlayButtonSound ()
	{
		// The guard requires soundEffects to be 1, so the volume passed is always 1.
		// PlayClipAtPoint plays the clip from a temporary source at this object's position; the
		// Play methods below follow the same pattern.
		if (MyAudioSettings.soundEffects == 1 && buttonClickSound) {
			AudioSource.PlayClipAtPoint (buttonClickSound, transform.position, MyAudioSettings.soundEffects);
		}
	}

	
	public void PlayCrashSound ()
	{
		if (MyAudioSettings.soundEffects == 1 && explosionSound) {
			AudioSource.PlayClipAtPoint (explosionSound, transform.position, MyAudioSettings.soundEffects);
		}
	}

	public void PlaysplashSound ()
	{
		if (MyAudioSettings.soundEffects == 1 && splashSound) {
			AudioSource.PlayClipAtPoint (splashSound, transform.position, MyAudioSettings.soundEffects);
		}
	}

	public void PlayCollectSound ()
	{
		if (MyAudioSettings.soundEffects == 1 && collectSound) {
			AudioSource.PlayClipAtPoint (collectSound, transform.position, MyAudioSettings.soundEffects);
		}
	}

	public void PlayStarSound ()
	{
		if (MyAudioSettings.soundEffects == 1 && star_Sound) {
			AudioSource.PlayClipAtPoint (star_Sound, transform.position, MyAudioSettings.soundEffects);
		}
	}

	public void PlayWelldoneSound ()
	{
		if (MyAudioSettings.soundEffects == 1 && Welldone) {
			AudioSource.PlayClipAtPoint (Welldone, transform.position, MyAudioSettings.soundEffects);
		}
	}

	public void PlayFailedSound ()
	{
		if (MyAudioSettings.soundEffects == 1 && mission_failed) {
			AudioSource.PlayClipAtPoint (mission_failed, transform.position, MyAudioSettings.soundEffects);
		}
	}

	public void PlayCompleteSound ()
	{
		if (MyAudioSettings.soundEffects == 1 && mission_complete) {
			AudioSource.PlayClipAtPoint (mission_complete, transform.position, MyAudioSettings.soundEffects);
		}
	}

	public void PlayGearInSound ()
	{
		if (MyAudioSettings.soundEffects == 1 && landing_in) {
			AudioSource.PlayClipAtPoint (landing_in, transform.position, MyAudioSettings.soundEffects);
		}
	}

	public void PlayGearOutSound ()
	{
		if (MyAudioSettings.soundEffects == 1 && landing_out) {
			AudioSource.PlayClipAtPoint (landing_out, transform.position, MyAudioSettings.soundEffects);
		}
	}
	
	
	public void PlayFollowRouteSound ()
	{
		if (MyAudioSettings.soundEffects == 1 && follow_route_line) {
			AudioSource.PlayClipAtPoint (follow_route_line, transform.position, MyAudioSettings.soundEffects);
		}
	}
	
	public void PlayOutOfRouteSound ()
	{
		if (MyAudioSettings.soundEffects == 1 && out_of_route) {
			AudioSource.PlayClipAtPoint (out_of_route, transform.position, MyAudioSettings.soundEffects);
		}
	}

	public void PlayPassThroughSound ()
	{
		if (MyAudioSettings.soundEffects == 1 && pass_through_squares) {
			AudioSource.PlayClipAtPoint (pass_through_squares, transform.position, MyAudioSettings.soundEffects);
		}
	}
	
	public void PlayIncreaseSpeedSound ()
	{
		if (MyAudioSettings.soundEffects == 1 && increase_speed) {
			AudioSource.PlayClipAtPoint (increase_speed, transform.position, MyAudioSettings.soundEffects);
		}
	}
	
	
	public void PlayLandedSuccessfullySound ()
	{
		if (MyAudioSettings.soundEffects == 1 && LandedSuccessfully) {
			AudioSource.PlayClipAtPoint (LandedSuccessfully, transform.position, MyAudioSettings.soundEffects);
		}
	}
	
	
	
	
	public void PlaySlowSpeedSound ()
	{
		if (MyAudioSettings.soundEffects == 1 && slow_speed_down) {
			AudioSource.PlayClipAtPoint (slow_speed_down, transform.position, MyAudioSettings.soundEffects);
		}
	}
	
	public void PlayBrakeSound ()
	{
		// This clip plays at a fixed 0.7, below the full volume of the other effects.
		if (MyAudioSettings.soundEffects == 1 && brake) {
			if (MyAudioSettings.soundEffects == 1) {
				AudioSource.PlayClipAtPoint (brake, transform.position, 0.7f);
			} else {
				AudioSource.PlayClipAtPoint (brake, transform.position, MyAudioSettings.soundEffects);
			}
		}
	}
	
	public void PlayLovely_seaside_Sound ()
	{
		if (MyAudioSettings.soundEffects == 1 && lovely_seaside) {
			AudioSource.PlayClipAtPoint (lovely_seaside, transform.position, MyAudioSettings.soundEffects);
		}
	}
	
	public void PlayDont_WorrySound ()
	{
		if (MyAudioSettings.soundEffects == 1 && dont_worry) {
			AudioSource.PlayClipAtPoint (dont_worry, transform.position, MyAudioSettings.soundEffects);
		}
	}
	
	public void PlayO_myGoshSound ()
	{
		if (MyAudioSettings.soundEffects == 1 && oh_my_gosh) {
			AudioSource.PlayClipAtPoint (oh_my_gosh, transform.position, MyAudioSettings.soundEffects);
		}
	}
	
	public void PlayThe_Engine_blownSound ()
	{
		if (MyAudioSettings.soundEffects == 1 && the_engine_is_almost_to_blow) {
			AudioSource.PlayClipAtPoint (the_engine_is_almost_to_blow, transform.position, MyAudioSettings.soundEffects);
		}
    }
	
	public void play_Typing_Sound1 ()
	{
		// Each call picks a random volume between 0.2 and 0.3, so repeated keystrokes vary
		// slightly.
		if (MyAudioSettings.soundEffects == 1 && typing_Sound) {
			if (MyAudioSettings.soundEffects == 1) {
				AudioSource.PlayClipAtPoint (typing_Sound, transform.position, Random.Range (0.2f,0.3f));
			} else {
				AudioSource.PlayClipAtPoint (typing_Sound, transform.position, MyAudioSettings.soundEffects);
			}
		}
	}
	

	
	public void UpdateValuesFromPrefs ()
	{
		// A missing key leaves the current value as it is.
		if (PlayerPrefs.HasKey ("BackgroundSound")) {
			MyAudioSettings.background = PlayerPrefs.GetInt ("BackgroundSound");
		}
		
		// Only the flags change here; no audio source is touched until the check methods run
		// again.
		if (PlayerPrefs.HasKey ("SFX")) {
			MyAudioSettings.soundEffects = PlayerPrefs.GetInt ("SFX");
		}
	}

}// Play Sound
