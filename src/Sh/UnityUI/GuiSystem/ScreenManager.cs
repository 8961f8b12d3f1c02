using System.Collections.Generic;
using System.Linq;
using Sh.UI;
using Sh.UnityUI.Screens;
using UnityEngine;

namespace Sh.UnityUI.GuiSystem
{
    /// <summary>
    /// One current screen at a time, at the bottom of the GUI root. A screen that asks to be cached is
    /// kept inactive when it is replaced or removed and is shown again instead of a new copy.
    /// </summary>
    public class ScreenManager : IMutableScreenManager
    {
        private readonly List<BaseScreen> _cached = new List<BaseScreen>();
        private BaseScreen _current;

        public T ShowScreen<T>() where T : BaseScreen
        {
            T screen = _current as T;
            if (screen != null)
            {
                return screen;
            }

            RemoveScreen(_current);

            screen = _cached.OfType<T>().FirstOrDefault();
            if (screen != null)
            {
                _cached.Remove(screen);
                screen.gameObject.SetActive(true);
            }
            else
            {
                screen = Main.Instance.GuiFactory.CreateGuiInParent<T>(UIUtils.GuiHolder);
            }

            screen.transform.SetAsFirstSibling();
            _current = screen;
            return screen;
        }

        public void RemoveScreen(BaseScreen screen)
        {
            if (screen == null)
            {
                return;
            }

            if (screen == _current)
            {
                _current = null;
            }

            if (screen.ShouldBeCached())
            {
                if (!_cached.Contains(screen))
                {
                    _cached.Add(screen);
                }
                screen.gameObject.SetActive(false);
            }
            else
            {
                _cached.Remove(screen);
                Object.Destroy(screen.gameObject);
            }
        }

        /// <summary>
        /// The current screen if it is a T, else a cached T; null if there is neither.
        /// </summary>
        public T GetScreen<T>() where T : BaseScreen
        {
            return _current as T ?? _cached.OfType<T>().FirstOrDefault();
        }

        public bool HasScreen<T>() where T : BaseScreen
        {
            return GetScreen<T>() != null;
        }

        public bool IsCurrentScreen<T>() where T : BaseScreen
        {
            return _current is T;
        }

        public void HandleBack()
        {
            if (_current != null)
            {
                _current.HandleBack();
            }
        }
    }
}
