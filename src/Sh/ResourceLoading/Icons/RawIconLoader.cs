using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.ResourceLoading.Icons
{
    /// <summary>
    /// Puts an icon from the game's icon resources on an Image once it is loaded, then calls back.
    /// One loader per game object: a new Load cancels the one still running. An icon that is
    /// already loaded is applied at once, inside the Load call.
    /// </summary>
    public class RawIconLoader : MonoBehaviour
    {
        private IconRequest _request;
        private Coroutine _waiting;

        public static RawIconLoader GetOrCreate(GameObject owner)
        {
            RawIconLoader existing = owner.GetComponent<RawIconLoader>();
            return existing != null ? existing : owner.AddComponent<RawIconLoader>();
        }

        public static void Load(Image image, string iconName, Action callback)
        {
            GetOrCreate(image.gameObject).Load(image, callback, iconName);
        }

        public static void LoadWithImmediatelyLoadingFromBytes(Image image, string iconName, Action callback)
        {
            GetOrCreate(image.gameObject).Begin(image, callback, Main.Instance.ResourcesManager.Icons.GetAsyncWithImmediateLoadingFromBytes(iconName));
        }

        /// <summary>
        /// stickerName names a second icon shown over the first; the game's callers pass none
        /// (null), and none is loaded.
        /// </summary>
        public void Load(Image image, Action callback, string iconName, string stickerName = null)
        {
            Begin(image, callback, Main.Instance.ResourcesManager.Icons.GetAsync(iconName));
        }

        private void Begin(Image image, Action callback, IconRequest request)
        {
            if (_request != null)
            {
                _request.Cancel();
                if (_waiting != null)
                {
                    StopCoroutine(_waiting);
                }
            }
            _request = request;
            if (request.IsFinished())
            {
                Apply(image, callback);
            }
            else
            {
                _waiting = StartCoroutine(WaitAndApply(image, callback));
            }
        }

        private IEnumerator WaitAndApply(Image image, Action callback)
        {
            while (!_request.IsFinished())
            {
                yield return null;
            }
            _waiting = null;
            Apply(image, callback);
        }

        private void Apply(Image image, Action callback)
        {
            var request = _request;
            _request = null;
            if (request.Succeeded() && image != null)
            {
                image.sprite = request.GetResult();
            }
            if (callback != null)
            {
                callback();
            }
        }

        protected void OnDestroy()
        {
            if (_request != null)
            {
                _request.Cancel();
            }
        }
    }

    /// <summary>
    /// The spinner shown over an Image while its icon loads.
    /// </summary>
    public static class RawIconLoaderThrobberHelper
    {
        private const string ThrobberName = "RawIconLoaderThrobber";

        public static void Create(Image image)
        {
            if (image.transform.Find(ThrobberName) != null)
            {
                return;
            }
            var throbber = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(Sh.UI.GuiFactoryPathToResources.Throbber), image.transform, false);
            throbber.name = ThrobberName;
        }

        public static void Destroy(Image image)
        {
            var throbber = image.transform.Find(ThrobberName);
            if (throbber != null)
            {
                UnityEngine.Object.Destroy(throbber.gameObject);
            }
        }
    }
}
