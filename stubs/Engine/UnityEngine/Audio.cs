// Stand-in for the Unity engine's audio: AudioClip and AudioSource, which keep their state but make no sound (the engine is not available here).
namespace UnityEngine
{
	/// <summary>A named sound of some length (1 s unless set).</summary>
	public class AudioClip : Object
	{
		public AudioClip() { length = 1f; }

		public float length { get; set; }
	}

	/// <summary>Keeps clip, mute, volume, loop and whether it plays (until the clip's length passes, unless looping).</summary>
	public class AudioSource : Behaviour
	{
		double m_PlayUntil = -1;

		public AudioClip clip { get; set; }
		public bool mute { get; set; }
		public float volume { get; set; }
		public bool loop { get; set; }

		public AudioSource() { volume = 1f; }

		public bool isPlaying { get { return m_PlayUntil >= 0 && (loop || EngineLoop.s_Now < m_PlayUntil); } }

		public void Play()
		{
			if (clip == null) return;
			m_PlayUntil = EngineLoop.s_Now + clip.length;
		}

		public void Stop() { m_PlayUntil = -1; }
	}
}
