using UnityEngine;

/// <summary>
/// Holds the scene's sounds, one AudioSource for each name, in the order of NameOfSounds.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public enum NameOfSounds
	{
		MainMenu,
		GamePlay,
		Button,
		LevelFail,
		LevelComplete
	}

	public AudioSource[] sounds;

	static SoundManager instance;

	void Awake()
	{
		instance = this;
	}

	public static void PlaySound(NameOfSounds name)
	{
		// A scene without a sound manager stays silent.
		if (instance != null)
		{
			instance.sounds[(int)name].Play();
		}
	}
}
