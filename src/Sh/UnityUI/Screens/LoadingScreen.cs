using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens
{
    /// <summary>
    /// The screen shown while the game loads, with the progress of the current loading step.
    /// </summary>
    public class LoadingScreen : BaseScreen
    {
        [SerializeField]
        private Image _progressBar;

        /// <summary>
        /// From 0 to 1.
        /// </summary>
        public void SetProgress(float value)
        {
            _progressBar.gameObject.SetActive(true);
            _progressBar.fillAmount = Mathf.Clamp01(value);
        }

        public void HideProgress()
        {
            _progressBar.gameObject.SetActive(false);
        }
    }
}
