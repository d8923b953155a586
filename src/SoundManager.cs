using UnityEngine;

/// <summary>
/// The program's music and sounds. The engine here has no audio output, so it keeps the state and logs the
/// music, pauses and volume.
/// </summary>
public static class SoundManager
{
	public static string music;
	public static string lastSFX;
	public static bool isPaused;
	public static float volume = 1f;
	
	public static void PlayConnection(string connection, bool loop, int track)
	{
		music = connection;
		Debug.Log("sound: music " + connection);
	}
	
	public static void PlaySFX(string name, bool loop)
	{
		lastSFX = name;
	}
	
	public static void Pause()
	{
		isPaused = true;
		Debug.Log("sound: paused");
	}
	
	public static void UnPause()
	{
		isPaused = false;
		Debug.Log("sound: resumed");
	}
	
	public static void SetVolume(float volume)
	{
		SoundManager.volume = volume;
		Debug.Log("sound: volume " + volume);
	}
}
