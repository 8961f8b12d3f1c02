/*
 * Controls one AudioSource by its flat distance to the camera. While the camera is inside the
 * radius, the source is on and its volume falls off along an ease curve; outside the radius, the
 * source is switched off and stopped. Start caches the XY position and subscribes to the global
 * sounds toggle, and OnDestroy unsubscribes. The object must be moved through SetPosition so the
 * cached position follows. _audioSourceEnabled mirrors the state Update wants, so the sounds
 * toggle can restore it.
 */
using System;
using Sh.Utils.Log;
using UnityEngine;

namespace Sh.Audio
{
  public sealed class AudioSource2DPositioned : MonoBehaviour
  {
    [SerializeField]
    private float _radius;

    [SerializeField]
    private AudioSource _audioSource;

    private Vector2 _position;
    /// <summary>
    /// float.MinValue makes the first distance check in Update fail, so the first frame always
    /// recomputes; SetMuffled sets it back for the same reason.
    /// </summary>
    private float _lastDistance = float.MinValue;
    private Transform _cameraTransform;

    private bool _audioSourceEnabled;
    private bool _muffled;

    public void Init(AudioSource source)
    {
      _audioSource = source;
    }

    public void SetRadius(float radius)
    {
      _radius = radius;
    }

    private void Start()
    {
      _position = new Vector2(transform.position.x, transform.position.y);
      // To enable/disable sounds
      OnSoundsEnabled(Main.Instance.Audio.SoundsEnabled);
      Main.Instance.Audio.OnSoundsEnabled += OnSoundsEnabled;

      // This is read after the call above, which has already set the source's enabled flag from
      // this still-false field. So false is stored here, and Update switches the source on once
      // the camera is inside the radius.
      _audioSourceEnabled = _audioSource.enabled;
    }

    private Transform CameraTransform
    {
      get
      {
        if (_cameraTransform != null)
        {
          return _cameraTransform;
        }

        // Without a Game the main camera is used but not cached, so this branch repeats each frame
        // until a Game exists.
        if (Game.Instance == null)
        {
          Logger.Warning($"AudioSource2DPositioned.CameraTransform no game");
          return Camera.main.transform;
        }

        _cameraTransform = Game.Instance.MainCamera.transform;

        return _cameraTransform;
      }
    }

    private void OnDestroy()
    {
      Main.Instance.Audio.OnSoundsEnabled -= OnSoundsEnabled;
    }

    private void OnSoundsEnabled(bool soundsEnabled)
    {
      if (soundsEnabled)
      {
        enabled = true;
        _audioSource.enabled = _audioSourceEnabled;
        if (_audioSourceEnabled && _audioSource.loop)
        {
          _audioSource.Play();
        }
      }
      else
      {
        _audioSource.enabled = false;
        _audioSource.Stop();
        enabled = false;
      }
    }

    /// <summary>
    /// Cubic ease-in-out over 0..parameterMax. With parameterMax 10, max 1 and min 0: parameter 2.5
    /// gives 0.0625, 5 gives 0.5 and 7.5 gives 0.9375.
    /// </summary>
    public static float EaseInOut(float parameter, float min, float max, float parameterMax)
    {
      if ((parameter = parameter / (parameterMax / 2f)) < 1f)
      {
        float beta = max / 2f;
        return beta * parameter * parameter * parameter + min;
      }
      else
      {
        float beta = max / 2f;
        float c = parameter - 2f;
        parameter = c;
        return beta * (c * parameter * parameter + 2f) + min;
      }
    }

    private void Update()
    {
      if (!Game.LocationExists())
      {
        return;
      }

      Vector2 cameraPosition = new Vector2(CameraTransform.position.x, CameraTransform.position.y);
      float distance = Vector2.Distance(_position, cameraPosition);
      // Camera movements of under 0.01 units since the last handled distance are ignored.
      if (Math.Abs(_lastDistance - distance) < 0.01)
      {
        return;
      }
      _lastDistance = distance;

      if (_radius <= distance)
      {
        if (_audioSourceEnabled)
        {
          _audioSourceEnabled = false;
          _audioSource.enabled = false;
        }
        _audioSource.Stop();
        return;
      }

      // The curve is inverted, so the sound is louder near the centre. With radius 10 and distance
      // 2.5 the volume is 0.9375, or 0.1875 when muffled.
      _audioSource.volume = (1f - EaseInOut(distance, 0f, 1f, _radius)) * (!_muffled ? 1f : 0.2f);

      if (!_audioSourceEnabled) {
        _audioSourceEnabled = true;
        _audioSource.enabled = true;
        if (_audioSource.loop)
        {
          _audioSource.Play();
        }
      }
    }

    public void SetupSound(string clipName)
    {
      if (clipName == null)
      {
        _audioSource.clip = null;
        if (_audioSource.enabled)
        {
          _audioSource.Stop();
        }

        return;
      }

      if (_audioSource.clip != null && _audioSource.clip.name == clipName)
      {
        return;
      }

      // Reloads only when the clip name differs. Plays at once only if the source is switched on;
      // otherwise Update starts it later, but only for looping clips.
      _audioSource.clip = Resources.Load<AudioClip>("Sounds/" + clipName);
      if (_audioSource.enabled)
      {
        _audioSource.Play();
      }
    }

    public void SetMuffled(bool value)
    {
      _muffled = value;
      if (enabled)
      {
        _lastDistance = float.MinValue;
        Update();
      }
    }

    public void SetPosition(Vector3 pos)
    {
      transform.position = pos;
      _position = new Vector2(transform.position.x, transform.position.y);
    }
  }
}
