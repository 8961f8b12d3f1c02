/*
 * Plays music and sound effects through pooled AudioSources that Awake creates under this object:
 * one looping music source, a pool of plain sound sources and a pool of distance-driven ones.
 * Sound ids are resolved once through the audio data collection and cached with their clips.
 * Sounds with a delay are queued and played from Update when the delay runs out. Enabled flags and
 * volumes are loaded in Awake, saved to SharedData.Common by the public setters, and announced
 * through the two events. When plain sounds overlap, a volume scale lowers each new one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.Utils.Log;
using UnityEngine;

namespace Sh.Audio
{
  public class AudioSystem : MonoBehaviour
  {
    [SerializeField]
    private int _soundSourcesCount;

    [SerializeField]
    private int _soundSources3DCount;

    /// <summary>
    /// A clip already playing on some source for less than this many milliseconds is not started
    /// again.
    /// </summary>
    [SerializeField]
    private int _sameSoundsThresholdMilliseconds;

    /// <summary>
    /// Volume scales for overlapping plain sounds; see UpdatePlayingSoundsVolumeScale.
    /// </summary>
    [SerializeField]
    private float _volumeScaleSmall;

    [SerializeField]
    private float _volumeScaleMedium;

    [SerializeField]
    private float _volumeScaleBig;

    private class DelayedSound
    {
      public DelayedSound(CachedSoundData sound, float volumeAdjust)
      {
        VolumeAdjust = volumeAdjust;
        // Delay in the data is in milliseconds; it is stored here in seconds and counted down by
        // Update.
        Delay = sound.Data.Delay / 1000.0f;
        Sound = sound;
      }

      public float Delay { get; set; }
      public CachedSoundData Sound { get; private set; }
      public float VolumeAdjust { get; private set; }
    }

    private readonly Dictionary<string, CachedSoundData> _cachedSounds = new Dictionary<string, CachedSoundData>();
    private readonly List<DelayedSound> _delayedSounds = new List<DelayedSound>();
    private AudioSourceWrapper _musicSource;
    private AudioSourceWrapper[] _soundSources;
    private AudioSource3DWrapper[] _soundSources3D;
    private AudioDataCollection _audios;
    private bool _musicEnabled = true;
    private bool _soundsEnabled = true;
    private float _soundsVolume = 1f;
    private float _musicVolume = 1f;
    private string _lastMusicId;
    private const float MuffleAmount = 0.95f;
    private const float MinMuffleVolume = 0.05f;

    public event Action<bool> OnMusicEnabled;
    public event Action<bool> OnSoundsEnabled;

    private const string MusicEnabledKey = "music";
    private const string SoundsEnabledKey = "sound";
    private const string MusicVolumeKey = "soundVolume";
    private const string SoundsVolumeKey = "musicVolume";

    private const float FadeTime = 1.0f;

    public bool MusicEnabled
    {
      get { return _musicEnabled; }
      set { EnableMusic(value, true); }
    }

    public bool SoundsEnabled
    {
      get { return _soundsEnabled; }
      set { EnableSound(value, true); }
    }

    public float MusicVolume
    {
      get { return _musicVolume; }
      set
      {
        SetMusicVolume(value);
        SharedData.Common.SaveFloat(MusicVolumeKey, _musicVolume);
        // A volume of zero also turns music off, and any other value turns it on.
        MusicEnabled = _musicVolume != 0;
      }
    }

    private void SetMusicVolume(float value)
    {
      _musicVolume = value;
      RefreshMusicVolume();
    }

    private void RefreshMusicVolume()
    {
      // Muffled music plays at a fifth of the set volume; the track's own scale is applied on top
      // inside the wrapper.
      _musicSource.Volume = _musicVolume * (!_musicMuffled ? 1f : 0.2f);
    }

    public float SoundsVolume
    {
      get { return _soundsVolume; }
      set
      {
        SetSoundsVolume(value);
        SharedData.Common.SaveFloat(SoundsVolumeKey, _soundsVolume);
        SoundsEnabled = _soundsVolume != 0;
      }
    }

    private void SetSoundsVolume(float value)
    {
      _soundsVolume = value;
      // Only the plain sources are updated here; PlaySoundImmediately overwrites each source's
      // volume again when a new sound starts.
      foreach (AudioSourceWrapper source in _soundSources)
      {
        source.Volume = _soundsVolume;
      }
    }

    public void EnableMusic(bool value, bool saveToSettings)
    {
      // Unchanged values return early, so nothing is saved and no event fires.
      if (_musicEnabled == value)
      {
        return;
      }
      _musicEnabled = value;
      _musicSource.Mute = !_musicEnabled;

      if (saveToSettings)
      {
        SharedData.Common.SaveBool(MusicEnabledKey, _musicEnabled);
      }

      if (OnMusicEnabled != null)
      {
        OnMusicEnabled(_musicEnabled);
      }
    }

    public void EnableSound(bool value, bool saveToSettings)
    {
      // Unlike EnableMusic there is no unchanged check, so every call saves (when asked) and
      // raises OnSoundsEnabled.
      _soundsEnabled = value;
      if (saveToSettings)
      {
        SharedData.Common.SaveBool(SoundsEnabledKey, _soundsEnabled);
      }
      if (OnSoundsEnabled != null)
      {
        OnSoundsEnabled(_soundsEnabled);
      }
    }

    private AudioSourceWrapper CreateAudioSource(string audioSourceName, int priority)
    {
      GameObject audioSourceObject = new GameObject(audioSourceName);
      audioSourceObject.transform.SetParent(transform, false);
      AudioSource audioSource = audioSourceObject.AddComponent<AudioSource>();
      audioSource.priority = priority;
      return new AudioSourceWrapper(audioSource);
    }

    private AudioSource3DWrapper Create3DAudioSource(string audioSourceName, int priority)
    {
      GameObject audioSourceObject = new GameObject(audioSourceName);
      audioSourceObject.transform.SetParent(transform, false);
      AudioSource audioSource = audioSourceObject.AddComponent<AudioSource>();
      audioSource.priority = priority;
      // The positioned component added next drives this source's volume and on/off state from its
      // distance to the camera.
      audioSource.rolloffMode = AudioRolloffMode.Linear;
      audioSource.playOnAwake = false;

      AudioSource2DPositioned positionedSource = audioSourceObject.AddComponent<AudioSource2DPositioned>();
      positionedSource.Init(audioSource);

      return new AudioSource3DWrapper(positionedSource, audioSource);
    }

    protected void Awake()
    {
      _audios = AudioDataCollection.Instance;

      // At least one plain source is required, because GetFreeSoundSource falls back to the first
      // element when all sources are busy.
      if (_soundSourcesCount < 1)
      {
        throw new Exception("_audioSourcesCount must be at least 1");
      }

      _musicSource = CreateAudioSource("MusicSource", 0);
      _musicSource.Loop = true;

      _soundSources = new AudioSourceWrapper[_soundSourcesCount];
      for (int i = 0; i < _soundSourcesCount; i++)
      {
        _soundSources[i] = CreateAudioSource("SoundSource" + i, 128);
      }

      _soundSources3D = new AudioSource3DWrapper[_soundSources3DCount];
      for (int i = 0; i < _soundSources3DCount; i++)
      {
        _soundSources3D[i] = Create3DAudioSource("SoundSource3D" + i, 128);
      }

      SetSoundsVolume(SharedData.Common.LoadFloat(SoundsVolumeKey, 1f)); //we need to set new values here, but not to save
      SetMusicVolume(SharedData.Common.LoadFloat(MusicVolumeKey, 1f));

      // Volumes are applied before the toggles. Loaded values are passed with saveToSettings
      // false, so loading does not write them back.
      EnableSound(SharedData.Common.LoadBool(SoundsEnabledKey, true), false);
      EnableMusic(SharedData.Common.LoadBool(MusicEnabledKey, true), false);
    }

    protected void Update()
    {
      if (!_delayedSounds.Any())
      {
        return;
      }

      foreach (DelayedSound delayedSound in _delayedSounds)
      {
        // Expired entries are played inside the loop but removed only afterwards, since a List
        // cannot change while foreach walks it.
        delayedSound.Delay -= Time.deltaTime;
        if (delayedSound.Delay <= 0)
        {
          PlaySoundImmediately(delayedSound.Sound, delayedSound.VolumeAdjust);
        }
      }
      _delayedSounds.RemoveAll(delayedSound => delayedSound.Delay <= 0);
    }

    public void PlayMusic(string id = null)
    {
      if (id == null)
      {
        if (_lastMusicId == null)
        {
          return;
        }
        id = _lastMusicId;
      }

      // Requesting the track that is already playing does nothing; a stopped track with the same
      // id is restarted.
      if (_lastMusicId == id && _musicSource.IsPlaying)
      {
        return;
      }
      _lastMusicId = id;

      // The coroutine runs on Main.Instance rather than on this component.
      Main.Instance.StartCoroutine(PlayMusicInternal(_audios.Find(_lastMusicId)));
    }

    public void StopMusic()
    {
      _musicSource.Stop();
    }

    private IEnumerator PlayMusicInternal(AudioData musicData)
    {
      yield return _musicSource.Fadeout(FadeTime);

      AudioClip audioClip = Resources.Load<AudioClip>(musicData.FileWithoutExtension);
      if (audioClip == null)
      {
        Logger.Error($"AudioSystem.PlayMusicInternal no clip loaded for {musicData.File}");
        yield break;
      }

      // Data volume is a percentage: 80 gives scale 0.8, which the wrapper multiplies with the
      // music volume.
      _musicSource.VolumeScale = musicData.Volume / 100f;
      _musicSource.Play(audioClip);
    }

    public void Play3DSound(string id, Vector3 position, float radius)
    {
      if (!SoundsEnabled)
      {
        return;
      }

      CachedSoundData sound = GetSoundData(id);

      if (_soundSources3D.Any(src => src.Clip == sound.Clip && src.IsPlaying && src.Time < _sameSoundsThresholdMilliseconds / 1000.0f))
      {
        return;
      }

      // Takes an idle 3D source, or stops and reuses the one at index 0.
      AudioSource3DWrapper source = Array.Find(_soundSources3D, s => !s.IsPlaying);
      if (source == null)
      {
        source = _soundSources3D.First();
        source.Stop();
      }

      source.SetPosition(position);
      source.SetRadius(radius);

      source.Pitch = sound.Data.Pitch;

      source.Play(sound.Clip);

      // Sorting by elapsed time, ascending, puts the source just started (Time 0) at index 0.
      Array.Sort(_soundSources3D, (source1, source2) => { return source1.Time > source2.Time ? 1 : -1; });
    }

    public void PlaySound(string id, float volumeAdjust = 1f)
    {
      if (!SoundsEnabled)
      {
        return;
      }

      CachedSoundData sound = GetSoundData(id);

      // Delays below 0.0001 ms count as no delay.
      if (Math.Abs(sound.Data.Delay) < 0.0001f)
      {
        PlaySoundImmediately(sound, volumeAdjust);
      }
      else
      {
        _delayedSounds.Add(new DelayedSound(sound, volumeAdjust));
      }
    }

    public AudioSystemSoundLoopStopper PlaySoundLooped(string id)
    {
      if (!SoundsEnabled)
      {
        return new AudioSystemSoundLoopStopper(null);
      }

      CachedSoundData sound = GetSoundData(id);

      // Null when sounds are off or the sound was dropped as a recent duplicate; the stopper then
      // does nothing.
      AudioSourceWrapper source = PlaySoundImmediately(sound, 1);
      if (source != null)
      {
        source.Loop = true;
      }

      return new AudioSystemSoundLoopStopper(source);
    }

    public void ForcePlaySound(string id)
    {
      if (!SoundsEnabled)
      {
        return;
      }

      CachedSoundData sound = GetSoundData(id);

      // Searches from the newest queued entry with the same clip, plays it now and removes only
      // that entry; nothing happens if none is queued.
      for (int i = _delayedSounds.Count - 1; i >= 0; i--)
      {
        if (_delayedSounds[i].Sound.Clip == sound.Clip)
        {
          PlaySoundImmediately(_delayedSounds[i].Sound, _delayedSounds[i].VolumeAdjust);
          _delayedSounds.RemoveAt(i);
          break;
        }
      }
    }

    public void MuffleSound(string id)
    {
      if (!SoundsEnabled)
      {
        return;
      }

      CachedSoundData sound = GetSoundData(id);
      // Only the first plain source holding this clip is checked, whether it is playing or not.
      AudioSourceWrapper audioSourceSource = Array.Find(_soundSources, (audioSource) => (audioSource.Clip == sound.Clip));
      if (audioSourceSource != null && audioSourceSource.IsPlaying)
      {
        StartCoroutine(MuffleSoundCoroutine(audioSourceSource));
      }
    }

    private IEnumerator MuffleSoundCoroutine(AudioSourceWrapper source)
    {
      // Multiplies the volume by 0.95 each frame until it reaches 0.05, which takes 59 frames
      // starting from 1.0. The lowered volume stays until that source's next play sets it again.
      while (source.IsPlaying && source.Volume > MinMuffleVolume)
      {
        source.Volume *= MuffleAmount;
        yield return new WaitForEndOfFrame();
      }
    }

    private struct CachedSoundData
    {
      public AudioData Data;
      public AudioClip Clip;
    }

    public bool IsInitialized()
    {
      return _audios != null && _audios.IsInitialized();
    }

    private AudioSourceWrapper PlaySoundImmediately(CachedSoundData sound, float volumeAdjust)
    {
      if (!SoundsEnabled)
      {
        return null;
      }

      if (_soundSources.Any(src => src.Clip == sound.Clip && src.IsPlaying && src.Time < _sameSoundsThresholdMilliseconds / 1000.0f))
      {
        return null;
      }

      AudioSourceWrapper source = GetFreeSoundSource();

      // Example: volumeAdjust 1, data volume 50 and sounds volume 0.8 give 0.4. VolumeScale is
      // reset to 1 so a scale left over from earlier overlap does not carry over.
      source.Volume = volumeAdjust * sound.Data.Volume / 100f * _soundsVolume;
      source.VolumeScale = 1;
      source.Pitch = sound.Data.Pitch;
      source.Play(sound.Clip);

      // Ascending elapsed time puts the new source at index 0, which GetFreeSoundSource reuses
      // when no source is idle.
      Array.Sort(_soundSources, (source1, source2) => { return source1.Time > source2.Time ? 1 : -1; });

      UpdatePlayingSoundsVolumeScale(source);
      return source;
    }

    private void UpdatePlayingSoundsVolumeScale(AudioSourceWrapper newPlayingSource)
    {
      // The count includes the new source, whose scale is still 1.
      int playingCount = _soundSources.Count(src => src.IsPlaying);

      if(playingCount < 2)
      {
        return;
      }

      if (playingCount == 2)
      {
        // With exactly two playing, every source in the pool gets the small scale, idle ones
        // included.
        Array.ForEach(_soundSources, src => src.VolumeScale = _volumeScaleSmall);
        return;
      }

      // From three playing sounds on, only the new source is scaled. It gets small while fewer
      // than three playing sources are at small, then medium while fewer than three are at medium,
      // otherwise big. Example: two at small plus the new one gives small; with three already at
      // small, the next one gets medium.
      if (_soundSources.Count(src => src.IsPlaying && Math.Abs(src.VolumeScale - _volumeScaleSmall) < 0.0001f) < 3)
      {
        newPlayingSource.VolumeScale = _volumeScaleSmall;
      }
      else if (_soundSources.Count(src => src.IsPlaying && Math.Abs(src.VolumeScale - _volumeScaleMedium) < 0.0001f) < 3)
      {
        newPlayingSource.VolumeScale = _volumeScaleMedium;        
      }
      else
      {
        newPlayingSource.VolumeScale = _volumeScaleBig;
      }
    }
    
    private CachedSoundData GetSoundData(string id)
    {
      CachedSoundData soundData;
      if (_cachedSounds.ContainsKey(id))
      {
        soundData = _cachedSounds[id];
      }
      else
      {
        AudioData audioData = _audios.Find(id);
        // Fake entries get a null clip without loading. A missing clip is logged and also cached
        // as null, so each id is looked up and logged once until ResetCachedSounds.
        AudioClip audioClip = audioData.IsFake ? null : Resources.Load<AudioClip>(audioData.FileWithoutExtension);
        if (!audioData.IsFake && audioClip == null)
        {
          Logger.ErrorFormat("Can't load sound '{0}'", audioData.FileWithoutExtension);
        }
        soundData = new CachedSoundData()
        {
          Data = audioData, 
          Clip = audioClip
        };
        _cachedSounds.Add(id, soundData);
      }
      return soundData;
    }

    public void ResetCachedSounds()
    {
      _cachedSounds.Clear();
    }

    private AudioSourceWrapper GetFreeSoundSource()
    {
      AudioSourceWrapper source = Array.Find(_soundSources, s => !s.IsPlaying);
      if (source == null)
      {
        source = _soundSources.First();
        source.Stop();
      }
      return source;
    }

    private bool _musicMuffled;

    public void SetMusicMuffled(bool value)
    {
      // Calls made while the application is quitting are ignored, leaving the flag and volume
      // unchanged.
      if(Main.Instance.IsApplicationQuiting)
      {
        return;
      }

      _musicMuffled = value;

      RefreshMusicVolume();
    }
  }
}
