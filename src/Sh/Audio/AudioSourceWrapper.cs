/*
 * Wraps an AudioSource, keeping the caller's volume and a separate scale whose product is what the
 * source plays at, and recording when the last Play began. AudioSource3DWrapper also forwards
 * position and radius to the distance-driven component on the same object.
 */
using System.Collections;
using UnityEngine;

namespace Sh.Audio
{
  public class AudioSourceWrapper
  {
    private readonly AudioSource _source;
    private float _startPlayingTime;
    private float _volume;
    private float _volumeScale = 1.0f;

    public AudioSourceWrapper(AudioSource source)
    {
      _source = source;
      _volume = _source.volume;
    }

    public float Volume
    {
      get { return _volume; }
      set
      {
        _volume = value;
        _source.volume = _volume * _volumeScale;
      }
    }

    public float VolumeScale
    {
      get { return _volumeScale; }
      set
      {
        _volumeScale = value;
        _source.volume = _volume * _volumeScale;
      }
    }

    public float Pitch
    {
      set { _source.pitch = value; }
    }

    public bool Loop
    {
      set { _source.loop = value; }
    }

    public bool Mute
    {
      set { _source.mute = value; }
    }

    public float Time
    {
      // Seconds since the last Play; the value keeps growing after the clip ends.
      get { return UnityEngine.Time.time - _startPlayingTime; }
    }

    public bool IsPlaying
    {
      get { return _source.isPlaying; }
    }

    public AudioClip Clip
    {
      get { return _source.clip; }
    }

    public void Play(AudioClip audioClip)
    {
      _source.enabled = true;
      _startPlayingTime = UnityEngine.Time.time;
      _source.clip = audioClip;
      _source.Play();
    }

    public void Stop()
    {
      if (_source.isPlaying)
      {
        _source.Stop();
      }
    }

    /// <summary>
    /// Lowers Volume linearly to zero over fadeTime seconds, one step per frame, then stops and
    /// restores the start volume so the next Play is not silent. With a start volume of 0 it stops
    /// at once.
    /// </summary>
    public IEnumerator Fadeout(float fadeTime)
    {
      float startVolume = Volume;

      while (Volume > 0f)
      {
        Volume -= startVolume * UnityEngine.Time.deltaTime / fadeTime;
        yield return null;
      }

      Stop();
      Volume = startVolume;
    }
  }


  public class AudioSource3DWrapper : AudioSourceWrapper
  {
    private readonly AudioSource2DPositioned _positionedSource;

    public AudioSource3DWrapper(AudioSource2DPositioned positionedSource, AudioSource source) : base(source)
    {
      _positionedSource = positionedSource;
    }

    public void SetPosition(Vector3 pos)
    {
      _positionedSource.SetPosition(pos);
    }

    public void SetRadius(float radius)
    {
      _positionedSource.SetRadius(radius);
    }
  }
}
