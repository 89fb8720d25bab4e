/*
 * Plays sound effects and controls the background music on the "Music"-tagged object, keeping the
 * on/off settings in the controller's game stats. Awake reads the saved settings and passes them
 * back through TurnSoundOn and TurnMusicOn, which apply them and call SaveAll. Effects go through
 * PlayAudio on this object's own audio source, and isSoundOn gates them. The music source is
 * separate, and its volume switches between two fixed levels.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {

	private const float PLAY_MUSIC_VOLUME = 0.7f;
	private const float GAME_OVER_MUSIC_VOLUME = 0.3f;

	private AudioSource music;
	private Controller c;

	public AudioClip buttonSound;
	public AudioClip touchMe;
	public AudioClip pleaseHoldTheLine;
	public AudioClip sight;
	public AudioClip gameOver;
	public AudioClip scoreCount;
	public AudioClip excellent;
	public AudioClip highScore;

	private bool isSoundOn = true;
	private bool isMusicOn = true;

	public void Awake() {
		music = GameObject.FindGameObjectWithTag ("Music").audio;
		c = GameObject.FindGameObjectWithTag ("GameController").GetComponent<Controller> ();

		// Volume is set before TurnMusicOn may start playback, so music starts at the 0.7 play
		// level.
		SetMusicVolumeToPlayLevel ();

		TurnSoundOn (c.GetGameStats ().IsSoundOn);
		TurnMusicOn (c.GetGameStats ().IsMusicOn);
	}

	public void TurnSoundOn(bool on) {
		isSoundOn = on;
		// Every toggle writes the setting and saves at once, so Awake saves twice just by
		// restoring the saved values.
		c.GetGameStats ().IsSoundOn = on;
		c.GetGameStats ().SaveAll();
	}

	public bool IsSoundOn() {
		return isSoundOn;
	}

	public void TurnMusicOn(bool on) {
		isMusicOn = on;
		// AudioSource.Play on a source that is already playing restarts the track from the start.
		if (isMusicOn) {
			music.Play();		
		} else {
			music.Stop();
		}
		c.GetGameStats ().IsMusicOn = on;
		c.GetGameStats ().SaveAll();
	}

	public void SetMusicVolumeToPlayLevel () {
		music.volume = PLAY_MUSIC_VOLUME;
	}

	public void SetMusicVolumeToGameOverLevel() {
		music.volume = GAME_OVER_MUSIC_VOLUME;
	}

	public bool IsMusicOn() {
		return isMusicOn;
	}

	private void PlayAudio(AudioClip clip) {
		if (isSoundOn) {
			// PlayOneShot lets effects overlap each other and the music; while sound is off, clips
			// are dropped, not queued.
			audio.PlayOneShot(clip, 1);
		}
	}

	public void PlayButtonPressed() {
		PlayAudio (buttonSound);
	}

	public void PlayTouchMe() {
		PlayAudio (touchMe);
	}

	public void PlaySight() {
		PlayAudio (sight);
	}

	public void PlayGameOver() {
		PlayAudio (gameOver);
	}

	public void PlayScoreCount() {
		PlayAudio (scoreCount);
	}

	public void PlayPleaseHoldTheLine() {
		PlayAudio (pleaseHoldTheLine);
	}

	public void PlayExcellent() {
		PlayAudio (excellent);
	}

	public void PlayHighScore() {
		PlayAudio (highScore);
	}
}
