// Stand-in for the sound manager plug-in (SoundManager): the mute state is real, and a clip that
// plays while not muted is written to standard output as one line, as a device would make it heard.
using UnityEngine;

public enum SoundDuckingSetting { DoNotDuck }

public static class SoundManager
{
	static bool sfxMuted;
	static bool musicMuted;

	public static AudioClip Load(string clipName)
	{
		return new AudioClip { name = clipName };
	}

	public static void PlayCappedSFX(AudioClip clip, string cappedID, float volume, float pitch, Vector3 location = default(Vector3))
	{
		Play(clip);
	}

	public static void PlaySFX(AudioClip clip, bool looping, float delay, float volume, float pitch, Vector3 location, System.Action runOnEndFunction, SoundDuckingSetting duckingSetting)
	{
		Play(clip);
	}

	static void Play(AudioClip clip)
	{
		if (!sfxMuted)
		{
			System.Console.WriteLine("sound " + clip.name);
		}
	}

	public static void MuteSFX(bool toggle) { sfxMuted = toggle; }
	public static void MuteMusic(bool toggle) { musicMuted = toggle; }
	public static bool IsSFXMuted() { return sfxMuted; }
	public static bool IsMusicMuted() { return musicMuted; }
}
