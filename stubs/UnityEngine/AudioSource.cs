// Stand-in for the engine's AudioSource (UnityEngine), written for this project.
namespace UnityEngine
{
	// Nothing is heard: it keeps what it was told to play.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public AudioClip lastOneShot;
		bool playing;

		public bool isPlaying { get { return playing; } }
		public void Play () { playing = clip != null; }
		public void Stop () { playing = false; }
		public void Pause () { playing = false; }
		public void PlayOneShot (AudioClip clip, float volumeScale = 1f) { lastOneShot = clip; }
	}
}
