using UnityEngine;

/// <summary>
/// The level's sound clips and the AudioSources they play on; GameSounds and SoundUtils play
/// through the instance.
/// </summary>
public class SoundFxManager : MonoBehaviour
{
    public static SoundFxManager instance;

    public AudioClip GameFailed;
    public AudioClip Win;
    /// <summary>
    /// One clip per GameSounds.SoundType, indexed by its number; a missing one is skipped.
    /// </summary>
    public AudioClip[] sounds;
    /// <summary>
    /// Clips by combo count for the list sounds Combo and Chain.
    /// </summary>
    public AudioClip[] comboSounds;
    public AudioClip[] chainSounds;

    internal AudioSource source;
    /// <summary>
    /// A second source for the looping sounds.
    /// </summary>
    internal AudioSource loopSource;

    private void Awake()
    {
        instance = this;
        source = GetComponent<AudioSource>();
        loopSource = gameObject.AddComponent<AudioSource>();
        loopSource.loop = true;
    }
}
