/*
 * Plays named audio clips through two pools of five AudioSources, one for one-shots and one for
 * loops, all added to this GameObject in Awake. Clips are looked up by name from the inspector
 * list. Each play call takes the next source in its pool in round-robin order, so a sixth
 * overlapping sound reuses the source started five calls earlier. Stop and query methods find
 * sources by the clip they hold, and StopAll and StopAllExcept return early if Awake has not built
 * the pools yet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    [Serializable]
    public class Clip
    {
        public string name;
        public AudioClip audioClip;
    }

    [SerializeField] private List<Clip> clips;

    private Dictionary<string, AudioClip> clipsDictionary;
    private List<AudioSource> oneShotSources;
    private int currentOneShotSourceIndex;
    private List<AudioSource> loopSources;
    private int currentLoopSourceIndex;

    private void Awake()
    {
        // ToDictionary throws if two entries share a name, so every name in clips must be unique.
        clipsDictionary = clips.ToDictionary(clip => clip.name, clip => clip.audioClip);

        CreateOneShotSources();
        CreateLoopSources();
    }

    private void CreateOneShotSources()
    {
        oneShotSources = new List<AudioSource>();
        for (int i = 0; i < 5; i++)
        {
            AudioSource source = gameObject.AddComponent<AudioSource>();
            source.playOnAwake = false;
            oneShotSources.Add(source);
        }
    }

    private void CreateLoopSources()
    {
        loopSources = new List<AudioSource>();
        for (int i = 0; i < 5; i++)
        {
            AudioSource source = gameObject.AddComponent<AudioSource>();
            source.playOnAwake = false;
            source.loop = true;
            loopSources.Add(source);
        }
    }

    private AudioClip GetAudioClip(string name)
    {
        // An unknown name logs a warning and returns null, and callers pass that null on as the
        // clip to play or match.
        if (!clipsDictionary.TryGetValue(name, out AudioClip clip))
        {
            Debug.LogWarning($"AudioClip {name} not found");
            return null;
        }

        return clip;
    }

    public bool IsPlaying(string name)
    {
        AudioClip clip = GetAudioClip(name);

        // A clip counts as playing if any source in either pool holds it and is playing.
        bool oneShot = oneShotSources.Exists(source => source.clip == clip && source.isPlaying);
        bool loop = loopSources.Exists(source => source.clip == clip && source.isPlaying);

        return oneShot || loop;
    }

    public void PlayOneShot(string name, Action onFinish = null)
    {
        AudioSource source = oneShotSources[currentOneShotSourceIndex];

        AudioClip clip = GetAudioClip(name);
        source.clip = clip;

        source.Play();
        // The callback is polled every frame and fires once the source stops; if a later
        // PlayOneShot reuses this source before the clip ends, it waits for that later clip
        // instead.
        if (onFinish != null)
            StartCoroutine(RaiseOnFinish(source, onFinish));

        currentOneShotSourceIndex = (currentOneShotSourceIndex + 1) % oneShotSources.Count;
    }

    public void StopOneShot(string name)
    {
        AudioClip clip = GetAudioClip(name);

        // Only the first one-shot source holding the clip is stopped, even if several sources hold
        // it.
        AudioSource source = oneShotSources.Find(lp => lp.clip == clip);

        if (source != null)
            source.Stop();
    }

    private IEnumerator RaiseOnFinish(AudioSource source, Action onFinish)
    {
        while (source.isPlaying)
            yield return null;

        onFinish();
    }

    public void PlayLoop(string name)
    {
        // Stopping every loop of this clip first means this call leaves just one looping copy of
        // it playing.
        StopLoop(name);

        AudioSource source = loopSources[currentLoopSourceIndex];
        source.clip = GetAudioClip(name);
        source.Play();

        currentLoopSourceIndex = (currentLoopSourceIndex + 1) % loopSources.Count;
    }

    public void StopLoop(string name)
    {
        AudioClip clip = GetAudioClip(name);

        List<AudioSource> sources = loopSources.FindAll(lp => lp.clip == clip);

        sources?.ForEach(source => { source.Stop(); });
    }

    public void StopAll()
    {
        if (oneShotSources == null)
            return;

        if (loopSources == null)
            return;

        oneShotSources.ForEach(source => { source.Stop(); });
        loopSources.ForEach(source => { source.Stop(); });
    }

    public void StopAllExcept(params string[] toExclude)
    {
        if (oneShotSources == null)
            return;

        if (loopSources == null)
            return;

        List<AudioClip> clipsToExclude = new List<AudioClip>();
        foreach (string name in toExclude)
            clipsToExclude.Add(GetAudioClip(name));

        oneShotSources.ForEach(source =>
        {
            // Sources whose clip is in the exclude list keep playing, and idle sources are
            // skipped.
            if (source.isPlaying && !clipsToExclude.Contains(source.clip))
                source.Stop();
        });

        loopSources.ForEach(source =>
        {
            if (source.isPlaying && !clipsToExclude.Contains(source.clip))
                source.Stop();
        });
    }
}
