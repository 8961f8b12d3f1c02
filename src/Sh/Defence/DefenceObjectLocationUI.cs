/*
 * Builds the widget shown over a defence object while it upgrades. Create takes an anchored UI
 * object from the GUI factory, shows or hides its progress bar, and anchors it to the given
 * transform with no offset. SetValues then passes upgrade times to that bar.
 */
using Sh.UnityUI.LocationObjectsElements;
using Sh.UnityUI.ProgressBars;
using UnityEngine;

namespace Sh.Defence
{
    public class DefenceObjectLocationUI : MonoBehaviour
    {
        [SerializeField]
        private ValueProgressBar _progressBar;

        public static DefenceObjectLocationUI Create(Transform transform, bool showProgressbar)
        {
            AnchoredUiObjectWithComponent<DefenceObjectLocationUI> anchoredObject = Main.Instance.GuiFactory.CreateAnchoredUiObject<DefenceObjectLocationUI>();
            DefenceObjectLocationUI ui = anchoredObject.GetComponent();
            ui._progressBar.gameObject.SetActive(showProgressbar);
            anchoredObject.GetAnchoredUiObject().Init(transform, Vector3.zero, new Vector2(1f, 1f));
            return ui;
        }

        /// <summary>
        /// Passes the total upgrade time first and the completed time second, in the order
        /// SetProgress takes them.
        /// </summary>
        public void SetValues(int fullTime, int completeTime)
        {
            _progressBar.SetProgress(fullTime, completeTime);
        }
    }
}
