using System;
using UnityEngine;

/// <summary>
/// Plays the level's sounds by type through SoundFxManager; a type with no clip plays nothing.
/// </summary>
public static class GameSounds
{
    public enum SoundType
    {
        BallFlyBump,
        BallRollBump,
        BombExplosion,
        Bowling,
        CannonBallSwap,
        Chain,
        Combo,
        ObstacleHit,
        RollingIn,
        Shoot,
        SparkWin,
        SpecialBallBomb,
        SpecialBallCannon,
        SpecialBallRainbow,
        SpecialBallSlow,
        SpecialBallSplash,
        Splash,
        Zuma
    }

    public static void PlaySound(SoundType type)
    {
        SoundUtils.PlaySound(GetClip(type), 1f);
    }

    /// <summary>
    /// Plays the clip at index in the type's list (Combo and Chain), the last one past its end; a
    /// type without a list plays its single clip.
    /// </summary>
    public static void PlayListSound(SoundType type, int index)
    {
        SoundFxManager manager = SoundFxManager.instance;
        if (manager == null)
        {
            return;
        }
        AudioClip[] list = type == SoundType.Combo ? manager.comboSounds : type == SoundType.Chain ? manager.chainSounds : null;
        if (list == null || list.Length == 0)
        {
            PlaySound(type);
            return;
        }
        SoundUtils.PlaySound(list[Math.Max(0, Math.Min(index, list.Length - 1))], 1f);
    }

    /// <summary>
    /// Loops the type's clip on the manager's second source; already playing, it goes on.
    /// </summary>
    public static void PlayRepeatable(SoundType type)
    {
        AudioClip clip = GetClip(type);
        if (clip == null)
        {
            return;
        }
        AudioSource loop = SoundFxManager.instance.loopSource;
        if (loop.clip != clip || !loop.isPlaying)
        {
            loop.clip = clip;
            loop.Play();
        }
    }

    public static void StopRepeatable(SoundType type)
    {
        AudioSource loop = GetLoop(type);
        if (loop != null)
        {
            loop.Stop();
        }
    }

    public static void PauseRepeatable(SoundType type)
    {
        AudioSource loop = GetLoop(type);
        if (loop != null)
        {
            loop.Pause();
        }
    }

    private static AudioClip GetClip(SoundType type)
    {
        SoundFxManager manager = SoundFxManager.instance;
        if (manager == null || manager.sounds == null || (int)type >= manager.sounds.Length)
        {
            return null;
        }
        return manager.sounds[(int)type];
    }

    /// <summary>
    /// The looping source, if it holds this type's clip.
    /// </summary>
    private static AudioSource GetLoop(SoundType type)
    {
        AudioClip clip = GetClip(type);
        if (clip == null || SoundFxManager.instance.loopSource.clip != clip)
        {
            return null;
        }
        return SoundFxManager.instance.loopSource;
    }
}
