using UnityEngine;

public static class SoundUtils
{
    /// <summary>
    /// Plays the clip once on SoundFxManager's AudioSource; a null clip or no manager plays nothing.
    /// </summary>
    public static void PlaySound(AudioClip clip, float volume)
    {
        if (clip == null || SoundFxManager.instance == null)
        {
            return;
        }
        SoundFxManager.instance.source.PlayOneShot(clip, volume);
    }
}
