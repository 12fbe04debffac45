using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager
{
    public static AudioManager Instance { get { throw new NotImplementedException(); } }
    public static bool IsInstanceNull { get { throw new NotImplementedException(); } }

    public bool IsVOEnabled { get { throw new NotImplementedException(); } }
    public void EnableVO(bool enable) { }

    public void PlaySFX(AudioClip clip) { }
    public void PlaySFX(string clipName, bool loop, float delay) { }
    public bool IsSFXPlaying(AudioClip clip) { throw new NotImplementedException(); }
    public void StopSFX(AudioClip clip) { }

    public void PlayLoopingSFX(string tag, AudioClip clip, float volume, bool flag) { }
    public void PlayLoopingSFX(string tag, AudioClip startClip, AudioClip loopClip, AudioClip endClip) { }
    public bool IsLoopingSFXPlaying(string tag) { throw new NotImplementedException(); }
    public void StopLoopingSFX(string tag, bool flag = false) { }
    public void RemoveLoopingSFX(string tag) { }

    public void PlayVOSFXWithCallback(string path, Action onCompleted) { }
    public void PlayPayoffSFX(bool flag) { }

    public void PlayUIMusic(string musicName, bool flag = true) { }
    public void StopUIMusic(bool flag = true) { }
    public void StopMusic(bool flag = true) { }
}
