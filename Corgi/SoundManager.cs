/*
 * Loads AudioClips from asset bundles into a cache keyed by lowercase file name and plays them on
 * a fixed pool of SoundObject children created in Init. PlaySound starts a coroutine that loads
 * the clip, fades out every tracked sound when the new sound is BGM, and then takes a free pooled
 * object. BGM, ENV, VOICE and some SPECIAL_ACTION objects are kept in _managedSoundObjects so they
 * can later be faded, stopped or released. One-shot sounds bypass the pool and play on a single
 * AudioSource on the manager. Init must run before any playback, because it creates that source
 * and the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Corgi;
using Corgi.GameLogic;
using Corgi.UI;

public class SoundManager : MonoSingleton<SoundManager> {
    /// <summary>
    /// Base levels multiplied by the master levels; for example, a BGM master of 0.5 gives an
    /// effective BGM volume of 0.5 * 0.4 = 0.2.
    /// </summary>
    private float BaseBgmVolume = 0.4f;
    private float BaseSeVolume = 1.0f;
    private float _masterBgmVolume = 1.0f;
    private float _masterSeVolume = 1.0f;

    /// <summary>
    /// Static flag set by Init and not cleared anywhere in this class.
    /// </summary>
    public static bool isInited = false;

    private AudioSource _mainSource = null;

    /// <summary>
    /// Clip cache keyed by the lowercased clip name; lookups use the last path segment of the
    /// lowercased sound name, so they only hit when that segment equals the clip's name.
    /// </summary>
    private Dictionary<string, AudioClip> _soundClipList = new Dictionary<string, AudioClip>();
    /// <summary>
    /// Every pooled object, free or busy; its size is set once in Init.
    /// </summary>
    private List<SoundObject> _soundObjectPool = new List<SoundObject>();
    /// <summary>
    /// Subset of the pool that can be faded, stopped, cancelled or released by name or type.
    /// </summary>
    private List<SoundObject> _managedSoundObjects = new List<SoundObject>();

    /// for developer
    public List<AudioClip> _clipList = new List<AudioClip>();

    /// <summary>
    /// The setter stores only the master factor, so setting 1.0 reads back as 0.4.
    /// </summary>
    public float BgmVolume {
        get {
            return this._masterBgmVolume * BaseBgmVolume;
        }

        set {
            this._masterBgmVolume = value;
        }
    }

    /// <summary>
    /// Base is 1.0, so the effective value equals the master value.
    /// </summary>
    public float SeVolume {
        get {
            return this._masterSeVolume * BaseSeVolume;
        }

        set {
            this._masterSeVolume = value;
        }
    }

    /// <summary>
    /// Starts at -1 so the first FixedUpdate sees a difference from any non-negative master volume
    /// and pushes it to the sources.
    /// </summary>
    private float _prevBgmVolume = -1.0f;
    /// <summary>
    /// When all of these are busy, CreateSoundObject returns null and the sound is skipped.
    /// </summary>
    private int _maxSoundObjectNum = 30;

    public override void Init() {
        base.Init();

        isInited = true;

        _mainSource = this.gameObject.AddComponent<AudioSource>();

        // Without loaded options, BGM master drops to 0.5 and SE master stays at 1.0.
        if(Singleton<OptionManager>.Instance != null && Singleton<OptionManager>.Instance.IsOptionLoaded) {
            _masterBgmVolume = Singleton<OptionManager>.Instance.BGMVolume;
            _masterSeVolume = Singleton<OptionManager>.Instance.SfxVolume;
        } else
            _masterBgmVolume = 0.5f;


        string strDummyName;
        GameObject newSoundObject;
        SoundObject soundObj;

        for (int i = 0; i < _maxSoundObjectNum; ++i) {
            strDummyName = CorgiString.Format("sound_object_play{0}", i);
            // The constructor adds SoundObject, and its RequireComponent attribute adds the
            // AudioSource that SoundObject.Init caches.
            newSoundObject = new GameObject(strDummyName, new System.Type[]{typeof(SoundObject)});
            if(newSoundObject) {
                // Kept inactive until CreateSoundObject activates it for playback.
                newSoundObject.SetActive(false);
                newSoundObject.transform.parent = this.gameObject.transform;

                soundObj = newSoundObject.GetComponent<SoundObject>();
                soundObj.soundName = string.Empty;
                soundObj.Init();
                
                _soundObjectPool.Add(soundObj);
            }
        }

        // Cancelling first keeps repeated Init calls from stacking refresh schedules.
        CancelInvoke("UpdateClipList");
        InvokeRepeating("UpdateClipList", 0f, 3f);
    }

    /// <summary>
    /// Rebuilds the inspector list from the cache every 3 seconds.
    /// </summary>
    private void UpdateClipList() {
        this._clipList.Clear();
        foreach(KeyValuePair<string, AudioClip> item in this._soundClipList) {
            this._clipList.Add(item.Value);
        }
    }
    
    /// <summary>
    /// Returns the first free object in pool order, or null when every object is busy.
    /// </summary>
    private SoundObject GetEmptySoundObject() {
        foreach(SoundObject soundObject in _soundObjectPool) {
            if(soundObject.IsEmpty) {
                return soundObject;
            }
        }

        return null;
    }

    /// <summary>
    /// Counts across the whole pool, including objects that are not tracked in
    /// _managedSoundObjects.
    /// </summary>
    public int GetCountPlayingSoundObject(string soundName) {
        int playCount = 0;
        foreach(SoundObject soundObject in _soundObjectPool) {
            if(soundObject.IsEmpty)
                continue;
            
            if(string.IsNullOrEmpty(soundObject.soundName))
                continue;

            if(soundObject.soundName.Equals(soundName)) {
                playCount++;
            }
        }

        return playCount;
    }

    private void FixedUpdate() {
        /// bgm volume masgt
        if(_prevBgmVolume != _masterBgmVolume) {
            _prevBgmVolume = _masterBgmVolume;

            if(_managedSoundObjects != null) {
                for(int i = 0; i < _managedSoundObjects.Count; ++i) {
                    SoundObject soundObj = _managedSoundObjects[i];
                    if(soundObj == null || soundObj.soundType != SoundType.BGM)
                        continue;

                    AudioSource source = soundObj.GetComponent<AudioSource>();
                    if(source) {
                        source.volume = BgmVolume;
                        source.mute = _masterBgmVolume > 0.01f ? false : true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The first clip stored under a key wins; later clips with the same lowercased name are
    /// ignored.
    /// </summary>
    private void AddSoundClip(AudioClip clip) {
        var key = clip.name.ToLower();

        if(_soundClipList.ContainsKey(key)) {
            return;
        }

        _soundClipList.Add(key, clip);
    }

    private void DeleteSoundClip(string clipName) {
        if(_soundClipList.ContainsKey(clipName)) {
            // Unloads the clip, disposes the matching ResourcePool entry and drops the key;
            // unknown keys do nothing.
            Resources.UnloadAsset(_soundClipList[clipName]);
            ResourcePool.instance.Dispose(clipName.ToLower(), false);

            _soundClipList.Remove(clipName);
        }
    }

    /// <summary>
    /// When Stop schedules OnPlayFinished, that callback calls back into this method once more; by
    /// then the clip key and the list entry are already gone, so the repeated steps have no effect.
    /// </summary>
    public void ReleaseSoundObject(SoundObject soundObj) {
        if(soundObj == null)
            return;

        soundObj.Stop();

        // Only story and bgm clips are unloaded on release; other clips stay cached for reuse.
        if(soundObj.soundName.Contains("story") || soundObj.soundName.Contains("bgm")) {
            DeleteSoundClip(soundObj.soundName);
        }

        if(_managedSoundObjects.Contains(soundObj))
            _managedSoundObjects.Remove(soundObj);
    }

    /// <summary>
    /// Leaves exactly one enabled listener: it adds one to a found camera if there are none, or
    /// disables all but the first if there are several.
    /// </summary>
    private void CheckAudioListener() {
        AudioListener[] listenrs = FindObjectsOfType<AudioListener>();

        if(listenrs.Length == 0) {
            Camera cam = FindObjectOfType<Camera>();
            if(cam != null) {
                cam.gameObject.AddComponent<AudioListener>();
            }
        }
        else if(listenrs.Length > 1) {
            for(int i = 1; i < listenrs.Length; ++i) {
                listenrs[i].enabled = false;
            }
        }
    }

    public bool CheckAreadyPlaying(string soundName, SoundType soundType) {
        foreach(SoundObject soundObj in _managedSoundObjects) {
            // Exact match on both name and type, among tracked objects only.
            if(soundObj.soundName == soundName && soundObj.soundType == soundType) {
                return true;
            }
        }

        return false;
    }

    public void CancelPlaySound(string soundNameKeyword) {
        foreach(SoundObject soundObj in _managedSoundObjects) {
            if(soundObj == null)
                continue;

            if(soundObj.soundName == null || soundObj.soundName.Length == 0)
                continue;

            // Substring match; Stop ends playback now and frees the object through OnPlayFinished
            // on a later frame.
            if(soundObj.soundName.Contains(soundNameKeyword)) {
                soundObj.Stop();
            }
        }
    }

    /// 재생중 다음 재생 목소리가 연속으로 나올 경우 중단한다.
    private bool CheckAreadyVoice(string soundName, SoundType soundType) {
        // Returns true when another tracked voice is found whose name lacks the "story" and
        // "prolouge" substrings; if the same voice comes first in list order, it is cancelled and
        // the check returns false.
        if(!soundName.Contains("voice"))
            return false;
        if(soundType == SoundType.UI)
            return false;

        foreach(SoundObject soundObj in _managedSoundObjects) {
            if(soundObj.soundName == soundName)
            {
                CancelPlaySound(soundName);
                return false;
            }
            else if(soundObj.soundName.Contains("voice") && !soundObj.soundName.Contains("story") && !soundObj.soundName.Contains("prolouge")) {
                return true;
            }
        }

        return false;
    }

    private IEnumerator OnCrtPlaySound(SoundType soundType, string soundName, bool loop, float delay) {
        if(string.IsNullOrEmpty(soundName))
            yield break;

        // Loading runs first so the cache lookup below can find the clip.
        yield return StartCoroutine(CrtLoadSoundAssetBundle(soundName, soundType));

        var splitSoundName = soundName.Split('/');
        var soundClipName = splitSoundName[splitSoundName.Length - 1];

        // A BGM request is dropped if the same BGM is already tracked; otherwise every tracked
        // sound fades out, ENV and VOICE included. The list is cleared, and each faded object
        // frees itself later through OnPlayFinished.
        if(soundType == SoundType.BGM) {
            if(CheckAreadyPlaying(soundClipName, soundType))
                yield break;

            foreach(SoundObject soundObj in _managedSoundObjects) {
                soundObj.FadeOut();
            }
            _managedSoundObjects.Clear();
        }

        if(!_soundClipList.ContainsKey(soundClipName)) {
            Debug.Log("not found clip : " + soundClipName);
            yield break;
        }

        AudioClip clip = _soundClipList[soundClipName];
        // A cached entry can be null once the Unity object is destroyed; the entry is dropped so
        // the next request reloads it.
        if(clip == null) {
            _soundClipList.Remove(soundClipName);
            yield break;
        }

        SoundObject sndObj = CreateSoundObject(clip, soundType, loop, delay);

        // SE and UI objects are not tracked; they free themselves when OnPlayFinished fires.
        if(sndObj != null) {
            switch(sndObj.soundType) {
                case SoundType.BGM:
                    _managedSoundObjects.Add(sndObj);
                    break;

                case SoundType.ENV:
                case SoundType.VOICE:
                    _managedSoundObjects.Add(sndObj);
                    break;

                case SoundType.SPECIAL_ACTION:
                    if(soundName.StartsWith("sound_character"))     // 이펙트 제거.
                        _managedSoundObjects.Add(sndObj);
                    break;
            }
        }
    }


    public void PlaySound(SoundType soundType, string soundName, bool loop = false, float delay = 0f) {
        // With SE volume at zero, every type except BGM returns before any loading happens.
        if(SeVolume <= 0.0f && soundType != SoundType.BGM)
            return;

        // The name is lowercased so its last segment matches the lowercase cache keys.
        StartCoroutine(OnCrtPlaySound(soundType, soundName.ToLower(), loop, delay));
    }

    /// soundKey 로 시작되는 사운드들을 fadeout 함 
    /// 시작 사운드일 필요는 없다.
    public bool FadeOutSound(SoundType soundType, string soundKey) {
        if(_managedSoundObjects == null || string.IsNullOrEmpty(soundKey))
            return false;

        bool isFadeOutSound = false;
        // Returns true if at least one tracked object of that type matched the prefix and was
        // faded.
        for(int i = 0; i < _managedSoundObjects.Count; ++i) {
            SoundObject soundObj = _managedSoundObjects[i];
            if(soundObj == null)
                continue;
            if(soundObj.soundType == soundType && !string.IsNullOrEmpty(soundObj.soundName) && soundObj.soundName.StartsWith(soundKey)) {
                isFadeOutSound = true;
                soundObj.FadeOut();
            }
        }

        return isFadeOutSound;
    }

    private SoundObject CreateSoundObject(AudioClip soundClip, SoundType soundType, bool loop, float delay)
    
{
        // Reset runs before Play so invokes and coroutines left from the object's previous use
        // cannot act on the new sound.
        var emptySoundObject = GetEmptySoundObject();
        if(emptySoundObject != null) {
            emptySoundObject.gameObject.SetActive(true);
            emptySoundObject.Reset();
            emptySoundObject.soundType = soundType;
            emptySoundObject.Play(soundClip, loop, delay);

            if(soundType == SoundType.BGM) {
                emptySoundObject.Volume = BgmVolume;
                // FadeIn resets the volume to 0 and ramps it up to BgmVolume, so the assignment
                // above serves only as the starting state.
                emptySoundObject.FadeIn();
            }
            else if(soundType != SoundType.ENV) {
                if(soundType == SoundType.SPECIAL_ACTION ||
                   soundType == SoundType.SE) {
                    emptySoundObject.Volume = SeVolume;
                }
                else if(soundType == SoundType.UI) {
                    emptySoundObject.Volume = SeVolume;
                }
                else if(soundType == SoundType.VOICE) {
                    emptySoundObject.Volume = SeVolume;
                }
            }

            return emptySoundObject;
        }

        return null;
    }

    /// <summary>
    /// Bypasses the pool and tracking, so these sounds cannot be stopped or faded by name.
    /// </summary>
    public void PlaySoundOneShot(string soundName, SoundType soundType, float volume, float startDelay = 0f) {
        StartCoroutine(CrtPlaySoundOneShot(soundName.ToLower(), soundType, volume, startDelay));
    }

    /// @param soundName tile/eventid.mp3
    public IEnumerator CrtLoadSoundAssetBundle(string soundName, SoundType soundType) {
        if(string.IsNullOrEmpty(soundName))
            yield break;

        // Example: "tile/eventid" with base path P loads P + "tile/" + "eventid" + ".assetbundle",
        // and the clip is cached under "eventid".
        var splitSoundName = soundName.Split('/');
        var soundKey = splitSoundName[splitSoundName.Length - 1];

        // A stale null entry is removed so the load below runs again.
        if(_soundClipList.ContainsKey(soundKey) && _soundClipList[soundKey] == null) {
            _soundClipList.Remove(soundKey);
        }

        if(!_soundClipList.ContainsKey(soundKey)) {
            string strSoundPath = SoundHelper.GetSoundFilePath(soundType);
            if(strSoundPath == null) {
                Debug.LogWarning("strSoundPath == null");
                yield break;
            }
            for(int i = 0; i < splitSoundName.Length - 1; ++i) {
                strSoundPath += splitSoundName[i] + "/";
            }
            var finalSoundFilePath = strSoundPath + soundKey;

            AudioClip soundClip = null;

            finalSoundFilePath += ".assetbundle";

            var cStack = ResourcePool.instance.GetResourcesStack(finalSoundFilePath.ToLower());
            while(!cStack.IsDone) {
                yield return 0;
            }

            // If the bundle yields no AudioClip, nothing is cached and the caller logs that the
            // clip was not found.
            soundClip = cStack.GetResource<AudioClip>();

            if(soundClip != null) {
                AddSoundClip(soundClip);
            }
        }
    }

    private IEnumerator CrtPlaySoundOneShot(string soundName, SoundType soundType, float volume, float startDelay) {
        // The delay comes before loading, so load time adds to startDelay.
        yield return new WaitForSeconds(startDelay);

        yield return StartCoroutine(CrtLoadSoundAssetBundle(soundName, soundType));

        var splitSoundName = soundName.Split('/');
        var soundKey = splitSoundName[splitSoundName.Length - 1];

        if(_soundClipList.ContainsKey(soundKey)) {
            var clip = _soundClipList[soundKey];
            _mainSource.PlayOneShot(clip, volume);
        }
        else {
            Debug.Log("not found soundclip : " + soundName);
        }
    }

    /// <summary>
    /// Acts only on tracked objects of the given type.
    /// </summary>
    public void StopAllSound(SoundType soundType, bool isFadeout) {
        foreach(SoundObject soundObj in _managedSoundObjects) 
{
            if(soundObj.soundType != soundType)
                continue;

            if(isFadeout) {
                soundObj.FadeOut();
            }
            else {
                soundObj.Stop();
            }
        }
    }

    public void DeleteAllSoundClip() {
        // Keys are collected first because DeleteSoundClip removes entries, and changing a
        // Dictionary during foreach throws.
        List<string> removeList = new List<string>();
        foreach(KeyValuePair<string, AudioClip> item in _soundClipList) 
{
            bool isRemove = true;

            foreach(SoundObject soundObj in _managedSoundObjects) {
                // A clip is kept while a tracked object's name equals its key; the door sound is
                // always kept.
                if(soundObj.soundName == item.Key) {
                    isRemove = false;
                    break;
                }
            }
            
            if(item.Key.Contains("sound_ui_door_openclose"))
                isRemove = false;

            if(isRemove)
                removeList.Add(item.Key);
        }

        foreach(var itemName in removeList) {
            DeleteSoundClip(itemName);
        }

        removeList.Clear();
    }

    public void DeleteSoundClipsContain(string key) {
        List<string> removeList = new List<string>();
        foreach(KeyValuePair<string, AudioClip> item in _soundClipList) 
{
            bool isRemove = true;

            foreach(SoundObject soundObj in _managedSoundObjects) {
                if(soundObj.soundName == item.Key) {
                    isRemove = false;
                    break;
                }
            }

            // Removes untracked clips whose key contains the given substring, logging each one.
            if(isRemove && !string.IsNullOrEmpty(item.Key)) {
                if(item.Key.Contains(key)) {
                    Debug.LogWarning(" >> DeleteSoundClipsContain : " + item.Key);
                    removeList.Add(item.Key);
                }
            }
        }

        for(int i = removeList.Count - 1; i >= 0; --i) {
            DeleteSoundClip(removeList[i]);
        }

        removeList.Clear();
    }

    /// Play 중인 사운드 객체를 반납하고 로드된 사운드를 해제한다.
    public void ReleaseAllSoundObjects() {
        // Walks backwards because ReleaseSoundObject removes the current entry from the list.
        int index = _managedSoundObjects.Count;
        while(index-- > 0) {
            SoundObject soundObj = _managedSoundObjects[index];
            ReleaseSoundObject(soundObj);
        }
    }

    /// <summary>
    /// A synchronous path using Resources.Load from base path + folders + name, with no bundle
    /// suffix; returns true if the clip was already cached or is loaded now.
    /// </summary>
    public bool IsExitSoundClip(SoundType soundType, string soundName) {
        // 파일명 만의 key 값만 들어움. /로 분리하여 로드 처리.
        string[] splitSoundName = soundName.Split('/');

        soundName = splitSoundName[splitSoundName.Length - 1];

        if(!_soundClipList.ContainsKey(soundName)) {
            AudioClip clip = null;
            string strSoundPath = SoundHelper.GetSoundFilePath(soundType);
            if(strSoundPath == null) {
                return false;
            }

            for(int i = 0; i < splitSoundName.Length - 1; ++i) {
                strSoundPath += splitSoundName[i] + "/";
            }

            clip = Resources.Load<AudioClip>(strSoundPath + soundName) as AudioClip;

            if(clip != null) {
                AddSoundClip(clip);
                return true;
            }
            return false;
        }

        return true;
    }
}
