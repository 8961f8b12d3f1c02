/*
 * Shows one side's unit icons in a horizontal row inside a scroll view that also holds the title
 * text. SetUnits replaces the icons, and RefreshUnits then uses the count of active children to
 * decide what is shown.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.BattleInfo
{
    public class UnitsView : MonoBehaviour
    {
        [SerializeField] private Text _text;

        [SerializeField] private Text _noUnitsText;

        [SerializeField] private HorizontalLayoutGroup _container;
        [SerializeField] private ScrollRect _scroll;

        public void SetUnits(System.Collections.Generic.List<Transform> units)
        {
            // Every child except the title is deactivated before Destroy, because Destroy only
            // takes effect at the end of the frame and RefreshUnits below counts active children
            // in this same frame.
            foreach (RectTransform child in _container.transform)
            {
                if(Equals(child, _text.rectTransform))
                    continue;
                child.gameObject.SetActive(false);
                Destroy(child.gameObject);
            }

            foreach (var unit in units)
            {
                unit.SetParent(_container.transform, false);
            }

            RefreshUnits();
        }

        private int GetUnitsCount()
        {
            int count = 0;
            for (int i = 0; i < _container.transform.childCount; i++)
            {
                if (_container.transform.GetChild(i).gameObject.activeSelf)
                {
                    count++;
                }
            }

            return count;
        }

        public void RefreshUnits()
        {
            // The title is a child too and counts when active, so a count of 1 then means no
            // units. Example: title plus 7 units gives 8, above 7, which enables scrolling from
            // the left; title plus 3 gives 4, which shows the scroll view without scrolling.
            int count = GetUnitsCount();
            _noUnitsText.gameObject.SetActive(count == 1);
            _scroll.gameObject.SetActive(count > 1);
            if (count > 7)
            {
                _scroll.enabled = true;
                _scroll.horizontalNormalizedPosition = 0;
            } else
                _scroll.enabled = false;
        }

        public void SetTitle(string title)
        {
            _text.text = title;
        }

        public void SetTopIndent(int indent)
        {
            _container.padding.top = indent;
        }

        /// <summary>
        /// Adds to the current anchored y, so repeated calls accumulate.
        /// </summary>
        public void SetYOffset(float offset)
        {
            var anchoredPos = _container.GetComponent<RectTransform>().anchoredPosition;
            _container.GetComponent<RectTransform>().anchoredPosition = new Vector2(anchoredPos.x, anchoredPos.y + offset);
        }
        
        public void HideNoUnitsText()
        {
            _noUnitsText.gameObject.SetActive(false);
        }
    }
}
