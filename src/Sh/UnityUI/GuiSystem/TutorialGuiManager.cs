/*
 * Keeps at most one tutorial view under the Tutorial holder. BeginTutorialView creates it on first
 * call, reuses it afterwards, and moves it to the last sibling. StopTutorialView destroys it and
 * clears the reference, so the next Begin builds a fresh one.
 */
using Sh.UnityUI.Tutorial;
using UnityEngine;

namespace Sh.UnityUI.GuiSystem
{
    public class TutorialGuiManager : ITutorialGuiManager
    {
        private readonly Transform _holder;
        private TutorialViewController _view;

        public TutorialGuiManager(Transform holder)
        {
            _holder = holder;
        }

        public TutorialViewController GetTutorialView()
        {
            return _view;
        }

        public TutorialViewController BeginTutorialView()
        {
            if (_view == null)
            {
                _view = Main.Instance.GuiFactory.CreateGuiInParent<TutorialViewController>(_holder);
            }
            _view.transform.SetAsLastSibling();
            return _view;
        }

        public void StopTutorialView()
        {
            if (_view != null)
            {
                Object.Destroy(_view.gameObject);
                _view = null;
            }
        }
    }
}
