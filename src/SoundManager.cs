using System;
using UnityEngine;

/// <summary>
/// Plays the game's sounds: the effects on one source, the background music on another.
/// </summary>
public class SoundManager : LMMonoSingleton<SoundManager>
{
	/// <summary>
	/// Game 4's sounds.
	/// </summary>
	public enum enSoundID
	{
		Button
	}

	private AudioSource mMusicSource;

	private AudioSource mEffectSource;

	private AudioSource mLoopSource;

	private void Awake()
	{
		this.mMusicSource = base.gameObject.AddComponent<AudioSource>();
		this.mEffectSource = base.gameObject.AddComponent<AudioSource>();
		this.mLoopSource = base.gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Turns a category of sounds on or off; kBGM is the background music.
	/// </summary>
	public void SetAudioCategory(EAudioType type, bool isOn)
	{
		if (type == EAudioType.kBGM)
		{
			this.mMusicSource.mute = !isOn;
		}
	}

	/// <summary>
	/// Plays an effect sound once.
	/// </summary>
	public void PlaySound(AudioClip clip)
	{
		if (clip != null)
		{
			Debug.Log("sound " + clip.name);
			this.mEffectSource.PlayOneShot(clip);
		}
	}

	/// <summary>
	/// Plays the sound of a sound key once.
	/// </summary>
	public void PlaySound(Enum key)
	{
		this.PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(key));
	}

	/// <summary>
	/// Plays the background music.
	/// </summary>
	public void PlayMusic(AudioClip clip, bool loop)
	{
		this.mMusicSource.clip = clip;
		this.mMusicSource.loop = loop;
		this.mMusicSource.Play();
	}

	/// <summary>
	/// Plays the background music again after PauseMusic.
	/// </summary>
	public void ResumeMusic()
	{
		this.mMusicSource.Play();
	}

	/// <summary>
	/// Pauses the background music, while a table's own music plays.
	/// </summary>
	public void PauseMusic()
	{
		this.mMusicSource.Pause();
	}

	/// <summary>
	/// Whether the background music plays.
	/// </summary>
	public bool IsMusicPlaying()
	{
		return this.mMusicSource.isPlaying;
	}

	/// <summary>
	/// Starts a sound that loops until StopLoopSound, such as a count running.
	/// </summary>
	public void PlayLoopSound(AudioClip clip)
	{
		this.mLoopSource.clip = clip;
		this.mLoopSource.loop = true;
		this.mLoopSource.Play();
	}

	/// <summary>
	/// Stops the looping sound of PlayLoopSound.
	/// </summary>
	public void StopLoopSound()
	{
		this.mLoopSource.Stop();
	}

	/// <summary>
	/// Stops the effect sounds, the looping one too.
	/// </summary>
	public void StopEffects()
	{
		this.mEffectSource.Stop();
		this.mLoopSource.Stop();
	}
}

/// <summary>
/// The lobby's sounds, and the background music as a category.
/// </summary>
public enum EAudioType
{
	kBGM,
	kOK,
	kMenu
}

/// <summary>
/// The common sounds.
/// </summary>
public enum CommonSound
{
	/// <summary>
	/// The button click.
	/// </summary>
	xs
}
