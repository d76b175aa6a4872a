/*
 * Keeps one entry per sound name, each holding the AudioSources added to this GameObject for it.
 * play picks the entry's next source slot, creating sources up to that slot on demand, then runs
 * coPlay to wait and fade the sound in. stop and the mute setters walk the same entries. Every
 * fade goes through coFade.
 */
using System.Collections;
using System.Collections.Generic;
using NLib;
using UnityEngine;

/// <summary>
/// Plays sounds by their eResource path. A sound has up to maxCount sources, taken in turn, so one
/// played again past its limit restarts its oldest copy. BGM and SE are muted by the user's options.
/// </summary>
public class SoundManager : MonoSingleton<SoundManager>
{
    /// <summary>
    /// The type is set only when the name is first played, and refreshMute reads it from here.
    /// </summary>
    private class Sound
    {
        public SoundType type;
        public List<AudioSource> sources = new List<AudioSource>();
        public int next;
    }

    private Dictionary<string, Sound> m_sounds = new Dictionary<string, Sound>();
    private bool m_isActiveBgm = true;
    private bool m_isActiveSE = true;

    public void play(string name, SoundType type = SoundType.SE, float delay = 0.0f, float fadeTime = 0.0f, bool isLoop = false, int maxCount = 1)
    {
        Sound sound;
        if (false == m_sounds.TryGetValue(name, out sound))
        {
            sound = new Sound();
            sound.type = type;
            m_sounds.Add(name, sound);
        }

        // The slots cycle. With maxCount 3, calls 1 to 4 use slots 0, 1, 2, 0. Max(1, …) keeps a
        // maxCount of 0 from dividing by zero.
        var index = sound.next++ % Mathf.Max(1, maxCount);
        // Each source added here loads the clip again by the same name from Resources.
        while (sound.sources.Count <= index)
        {
            var newSource = gameObject.AddComponent<AudioSource>();
            newSource.clip = Resources.Load<AudioClip>(name);
            sound.sources.Add(newSource);
        }

        var source = sound.sources[index];
        // Stopping first makes a reused source start over from the beginning.
        source.Stop();
        source.loop = isLoop;
        source.mute = false == isActive(type);
        StartCoroutine(coPlay(source, delay, fadeTime));
    }

    /// <summary>
    /// Fades every copy of the sound out over fadeTime, then stops it.
    /// </summary>
    public void stop(string name, float fadeTime = 0.0f)
    {
        Sound sound;
        if (m_sounds.TryGetValue(name, out sound))
        {
            foreach (var source in sound.sources)
            {
                // Each fade starts from the source's current volume, so a partly faded source goes
                // on smoothly.
                StartCoroutine(coFade(source, source.volume, 0.0f, fadeTime, true));
            }
        }
    }

    public void setActiveBgm(bool isActive)
    {
        m_isActiveBgm = isActive;
        refreshMute();
    }

    public void setActiveSE(bool isActive)
    {
        m_isActiveSE = isActive;
        refreshMute();
    }

    private bool isActive(SoundType type)
    {
        return type == SoundType.BGM ? m_isActiveBgm : m_isActiveSE;
    }

    private void refreshMute()
    {
        foreach (var sound in m_sounds.Values)
        {
            foreach (var source in sound.sources)
            {
                source.mute = false == isActive(sound.type);
            }
        }
    }

    private IEnumerator coPlay(AudioSource source, float delay, float fadeTime)
    {
        if (0 < delay)
        {
            yield return new WaitForSecondsRealtime(delay);
        }

        source.Play();
        // Volume starts at 0 and rises to 1. With fadeTime 0 the loop is skipped and the volume is
        // set to 1 at once.
        yield return coFade(source, 0.0f, 1.0f, fadeTime, false);
    }

    private IEnumerator coFade(AudioSource source, float from, float to, float fadeTime, bool isStop)
    {
        // Unscaled time keeps fades running while the time scale is 0. With fadeTime 0.5, at 0.25
        // seconds the volume is halfway.
        for (float time = 0; time < fadeTime; time += Time.unscaledDeltaTime)
        {
            source.volume = Mathf.Lerp(from, to, time / fadeTime);
            yield return null;
        }

        source.volume = to;
        if (isStop)
        {
            source.Stop();
        }
    }
}
