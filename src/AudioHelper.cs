using UnityEngine;
using System.Collections;

/// <summary>
/// Makes the objects that play the sound effects and the background music.
/// </summary>
public static class AudioHelper
{
	// Seconds the music takes to fade in.
	private const float fadeTime = 1f;

	/// <summary>
	/// Plays the clip once on a new object that removes itself when the clip ends. Nothing plays
	/// when sound is muted or no clip is set; then it returns null.
	/// </summary>
	public static GameObject CreatePlayAudioObject(AudioClip clip)
	{
		if (clip == null || BaseManager.instance.isSoundMute)
		{
			return null;
		}

		GameObject obj = new GameObject("Audio-" + clip.name);
		AudioSource source = obj.AddComponent<AudioSource>();
		source.clip = clip;
		source.loop = false;
		source.Play();
		Object.Destroy(obj, clip.length);
		return obj;
	}

	/// <summary>
	/// Returns the music object of that name, making it when there is none yet: it survives scene
	/// loads, plays the clip from volume 0 (FadeAudioObject raises it) and is muted when music is
	/// off. The fade is done in code, so fadeClip is not played.
	/// </summary>
	public static GameObject CreateGetFadeAudioObject(AudioClip clip, bool loop, AnimationClip fadeClip, string name)
	{
		GameObject obj = GameObject.Find(name);
		if (obj != null && obj.GetComponent<AudioSource>() != null)
		{
			return obj;
		}

		obj = new GameObject(name);
		AudioSource source = obj.AddComponent<AudioSource>();
		source.clip = clip;
		source.loop = loop;
		source.volume = 0f;
		source.mute = BaseManager.instance.isMusicMute;
		Object.DontDestroyOnLoad(obj);
		if (clip != null)
		{
			source.Play();
		}
		return obj;
	}

	/// <summary>
	/// Raises the object's volume from 0 to the given value over about a second.
	/// </summary>
	public static IEnumerator FadeAudioObject(GameObject obj, float volume)
	{
		if (obj == null)
		{
			yield break;
		}
		AudioSource source = obj.GetComponent<AudioSource>();
		float elapsed = 0f;
		source.volume = 0f;
		while (elapsed < fadeTime)
		{
			yield return null;
			// The object may be gone after a frame.
			if (source == null)
			{
				yield break;
			}
			elapsed += Time.deltaTime;
			source.volume = Mathf.Lerp(0f, volume, elapsed / fadeTime);
		}
		source.volume = volume;
	}
}
