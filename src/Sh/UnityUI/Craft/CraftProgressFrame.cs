using Sh.UnityUI.ProgressBars;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Craft
{
    /// <summary>
    /// The running craft's progress bar and its text (time left, or done).
    /// </summary>
    public class CraftProgressFrame : MonoBehaviour
    {
        [SerializeField] private BaseProgressBar _progressBar;
        [SerializeField] private Text _text;

        public void SetProgress(int maxValue, int currentValue, string text)
        {
            _progressBar.SetProgress(maxValue, currentValue);
            _text.text = text;
        }
    }
}
