using UnityEngine;

/// <summary>
/// The program's music and sounds. The engine here has no audio output, so the music, pauses and volume are
/// logged and the button sounds are silent.
/// </summary>
public static class SoundManager
{
	public static void PlayConnection(string connection, bool loop, int track)
	{
		Debug.Log("sound: music " + connection);
	}
	
	public static void PlaySFX(string name, bool loop)
	{
	}
	
	public static void Pause()
	{
		Debug.Log("sound: paused");
	}
	
	public static void UnPause()
	{
		Debug.Log("sound: resumed");
	}
	
	public static void SetVolume(float volume)
	{
		Debug.Log("sound: volume " + volume);
	}
}
