/*
 * A pooled playback unit wrapping one AudioSource and driven by SoundManager. Reset marks it busy,
 * and Play starts the clip, optionally after a delay; a non-looping clip schedules OnPlayFinished
 * for clip length plus one second. Stop and the end of a fade-out also lead to OnPlayFinished,
 * which fires OnFinished, calls SoundManager.ReleaseSoundObject, deactivates the object and marks
 * it empty so the pool can reuse it. The isFinished and isStop flags keep these end steps from
 * running twice.
 */
using UnityEngine;
using System.Collections;
using Corgi;
using Corgi.GameLogic;

[RequireComponent (typeof(AudioSource))]
public class SoundObject : MonoBehaviour {
    public delegate void SoundCallback(string soundName);
    public SoundCallback OnFinished;

        
    public SoundType soundType;

    public string soundName;
    
    /// <summary>
    /// Per-frame volume steps; at 0.02 per frame, fading out from 1.0 takes 50 frames.
    /// </summary>
    private const float fadeInSpeed = 0.02f;
    private const float fadeOutSpeed = 0.02f;

    private AudioSource audioSource = null;

    private bool isLoop;
    private float _startDelay;

    private bool isFinished;
    private bool isStop;

    /// <summary>
    /// True means the object is free in the pool; new objects start free.
    /// </summary>
    private bool isEmpty = true;

    public float Volume {
        get {
            return this.audioSource.volume;
        }
        set {
            if(this.audioSource != null) {
                this.audioSource.volume = value;
            }
        }
    }

    public AudioClip Clip {
        get {
            return this.audioSource.clip;
        }
    }

    public bool IsEmpty {
        get {
            return this.isEmpty;
        }
    }

    /// <summary>
    /// Must run before Play, Volume or Clip, since they use the cached audioSource.
    /// </summary>
    public void Init() {
        DontDestroyOnLoad(this);

        this.audioSource = GetComponent<AudioSource>();
        this.audioSource.playOnAwake = false;
    }

    /// 재사용 되기전에 리셋
    public void Reset() {
        isLoop = false;
        _startDelay = 0.0f;

        isFinished = false;
        isStop = false;

        isEmpty = false;

        // Cancels any finish call or fade or delayed-play coroutine left from the previous use, so
        // none of them can release the reused object.
        this.CancelInvoke("OnPlayFinished");
        this.StopAllCoroutines();
    }

    private bool Play(AudioClip clip) {
        if(this.audioSource == null)
            return false;

        if(clip == null)
            return false;

        if(this.audioSource.isPlaying) {
            this.audioSource.Stop();
        }

        this.audioSource.clip = clip;
        this.audioSource.Play();

        // Example: a 3-second clip at timeScale 1 is released 4 seconds after it starts.
        float length = clip.length * Time.timeScale;

        // Looping clips get no scheduled end; only Stop or FadeOut ends them.
        if(!isLoop) {
            this.Invoke("OnPlayFinished", length + 1.0f);
        }

        return true;
    }

    /// Play
    public bool Play(AudioClip clip, bool loop, float delay) {
        if(clip == null) {
            this.isEmpty = true;
            return false;
        }

        // The lowercased clip name becomes soundName, which is what the manager's name checks
        // compare against.
        this.soundName = clip.name.ToLower();
        this.isEmpty = false;

        this.isLoop = loop;
        this.audioSource.loop = loop;
        this._startDelay = delay;

        if(_startDelay > 0.0f) {
            // Started by name, so StopAllCoroutines in Reset, FadeIn or FadeOut also cancels a
            // pending delayed start.
            StartCoroutine("CoDelayedPlay", clip);
            return true;
        }

        return Play(clip);
    }

    IEnumerator CoDelayedPlay(AudioClip clip) {
        yield return new WaitForSeconds(_startDelay);
        this.Play(clip);
    }

    void OnPlayFinished() {
        // The callback and ReleaseSoundObject both run while soundName is still set, so the
        // manager can unload story and bgm clips before the name is cleared.
        if(isFinished)
            return;

        if(this.audioSource.isPlaying) {
            this.audioSource.Stop();
        }

        isFinished = true;

        if(OnFinished != null) {
            OnFinished(soundName);
        }
        this.audioSource.clip = null;

        MonoSingleton<SoundManager>.instance.ReleaseSoundObject(this);

        this.gameObject.SetActive(false);
        this.soundName = string.Empty;
        this.soundType = SoundType.None;
        this.isEmpty = true;

        this.CancelInvoke("OnPlayFinished");
    }

    /// <summary>
    /// Fades the in.
    /// </summary>
    public void FadeIn() {
        // Volume starts at 0; when BGM volume is 0 no ramp starts and the sound stays silent.
        this.GetComponent<AudioSource>().volume = 0.0f;

        this.StopAllCoroutines();

        if(soundType == SoundType.BGM && MonoSingleton<SoundManager>.instance.BgmVolume == 0.0f) {
            return;
        }

        this.StartCoroutine("CoFadeInProcess");
    }

    IEnumerator CoFadeInProcess() {
        // Raises the volume each frame until it passes the manager's BGM volume.
        while(this.GetComponent<AudioSource>().volume <= MonoSingleton<SoundManager>.instance.BgmVolume) {
            this.GetComponent<AudioSource>().volume += fadeInSpeed;
            yield return 0;
        }
    }

    public void Stop() {
        // The flag makes repeated calls harmless; a zero-delay Invoke runs the release on a later
        // frame, not synchronously.
        if(isStop)
            return;

        isStop = true;
        this.GetComponent<AudioSource>().Stop();

        if(!isFinished) {
            this.Invoke("OnPlayFinished", 0.0f);
        }
    }

    public void FadeOut() {
        // Cancels the scheduled end so the object is not released mid-fade; the release happens
        // once the volume reaches 0.
        this.CancelInvoke("OnPlayFinished");
        this.StopAllCoroutines();
        this.StartCoroutine("CoFadeOutProcess");
    }

    IEnumerator CoFadeOutProcess() {
        while(this.GetComponent<AudioSource>().volume > 0.0f) {
            this.GetComponent<AudioSource>().volume -= fadeOutSpeed;
            yield return 0;
        }

        this.Invoke("OnPlayFinished", 0.0f);
    }
}
