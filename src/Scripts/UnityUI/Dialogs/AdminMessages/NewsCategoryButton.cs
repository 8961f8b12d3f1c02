using Sh;
using UnityEngine;
using UnityEngine.UI;

namespace Scripts.UnityUI.Dialogs.AdminMessages
{
    /// <summary>
    /// A tab of the news dialog: its badge counts the tab's valuable messages.
    /// </summary>
    public class NewsCategoryButton : MonoBehaviour
    {
        [SerializeField] private GameObject _counter;
        [SerializeField] private Text _counterText;
        [SerializeField] private GameObject _selected;

        public void SetCount(int count)
        {
            _counter.SetActive(count > 0);
            _counterText.text = StringUtils.FormatInt(count);
        }

        public void SetSelected(bool value)
        {
            _selected.SetActive(value);
        }
    }
}
