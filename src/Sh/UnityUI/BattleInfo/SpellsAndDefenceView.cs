/*
 * Lists one battle side's spell and defence icons in a single shared horizontal row inside a
 * scroll view. Clear empties the row and hides all headings. SetSpells and SetDefences then each
 * show their heading, reparent their icons into the row, tint each icon's frame by side, and
 * choose between a centered layout and a left-aligned scrollable one. Both calls add to the same
 * row, so the layout chosen after the second call counts items from both.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.BattleInfo
{
    public class SpellsAndDefenceView : MonoBehaviour
    {
        [SerializeField] private LayoutGroup _rootTransform;
        [SerializeField] private Text _spellsTitleText;
        [SerializeField] private Text _noSpellsText;
        [SerializeField] private Text _defenceTitleText;
        [SerializeField] private Text _noDefenceText;
        [SerializeField] private ScrollRect _scroll;
        
        /// <summary>
        /// Threshold on the total number of children in the row, active or not, above which the row
        /// is left-aligned for scrolling.
        /// </summary>
        private const int MaxItemsCountWithoutScroll = 5;
        
        /// <summary>
        /// Resets the view before a new fill; PlayerInfo.TryInitLazy calls it just before running
        /// its deferred fill.
        /// </summary>
        public void Clear()
        {
            _spellsTitleText.gameObject.SetActive(false);
            _noSpellsText.gameObject.SetActive(false);
            _defenceTitleText.gameObject.SetActive(false);
            _noDefenceText.gameObject.SetActive(false);
            _rootTransform.transform.DestroyChildren();
        }

        public void SetSpells(List<Transform> spells, bool attacker)
        {
            _spellsTitleText.gameObject.SetActive(true);

            // A null list and a list whose items are all inactive both end with the no-spells text
            // and leave the row and scroll untouched.
            if (spells == null)
            {
                _noSpellsText.gameObject.SetActive(true);
                return;
            }

            int activeSpellsCount = spells.Count(s => s.gameObject.activeSelf);
            if (activeSpellsCount == 0)
            {
                _noSpellsText.gameObject.SetActive(true);
                return;
            }
            
            // Hiding the defence heading and its empty text means that, when both lists have
            // items, the heading of whichever call runs last stays visible.
            _scroll.gameObject.SetActive(true);
            _noSpellsText.gameObject.SetActive(false);
            _defenceTitleText.gameObject.SetActive(false);
            _noDefenceText.gameObject.SetActive(false);
            
            // Every item is moved into the row, including inactive ones; SetParent with false
            // keeps each item's local position, rotation and scale.
            foreach (var spell in spells)
            {
                var tooltip = spell.GetComponent<IconWithTooltip>();
                if (tooltip != null)
                {
                    // The own side gets the active element color and the other side gets the enemy
                    // unit color; items without the component are only reparented.
                    tooltip.SetFrameColor(attacker ? Palette.GetColor(Palette.Elements.Active) : Palette.GetColor(Palette.Unit.Enemy));
                }
                spell.transform.SetParent(_rootTransform.transform, false);
            }
            
            // Counts all children, so icons already added by the other call count too. Example: 3
            // spells and 4 defences give 7, above 5, so a left pivot anchors the row at its left
            // edge and the scroll resets to the start. 2 and 2 give 4, so a middle pivot centers
            // the row with its x reset to 0.
            if (_rootTransform.transform.childCount > MaxItemsCountWithoutScroll)
            {
                _rootTransform.childAlignment = TextAnchor.MiddleLeft;
                _rootTransform.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);
                _scroll.horizontalNormalizedPosition = 0;
            }
            else
            {
                _rootTransform.childAlignment = TextAnchor.MiddleCenter;
                var rt = _rootTransform.GetComponent<RectTransform>();
                rt.pivot = new Vector2(0.5f, 0.5f);
                rt.localPosition = new Vector3(0, rt.localPosition.y, 0);
            }
        }

        /// <summary>
        /// Mirrors SetSpells for defences, except that it hides only the spells heading and its
        /// empty text, leaving its own heading shown.
        /// </summary>
        public void SetDefences(List<Transform> defences, bool attacker)
        {
            _defenceTitleText.gameObject.SetActive(true);

            if (defences == null)
            {
                _noDefenceText.gameObject.SetActive(true);
                return;
            }

            int activeDefencesCount = defences.Count(s => s.gameObject.activeSelf);
            if (activeDefencesCount == 0)
            {
                _noDefenceText.gameObject.SetActive(true);
                return;
            }
            
            _scroll.gameObject.SetActive(true);
            _spellsTitleText.gameObject.SetActive(false);
            _noSpellsText.gameObject.SetActive(false);

            foreach (var defence in defences)
            {
                var tooltip = defence.GetComponent<IconWithTooltip>();
                if (tooltip != null)
                {
                    tooltip.SetFrameColor(attacker ? Palette.GetColor(Palette.Elements.Active) : Palette.GetColor(Palette.Unit.Enemy));
                }
                defence.transform.SetParent(_rootTransform.transform, false);
            }
            
            if (_rootTransform.transform.childCount > MaxItemsCountWithoutScroll)
            {
                _rootTransform.childAlignment = TextAnchor.MiddleLeft;
                _rootTransform.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);
                _scroll.horizontalNormalizedPosition = 0f;
            }
            else
            {
                _rootTransform.childAlignment = TextAnchor.MiddleCenter;
                var rt = _rootTransform.GetComponent<RectTransform>();
                rt.pivot = new Vector2(0.5f, 0.5f);
                rt.localPosition = new Vector3(0, rt.localPosition.y, 0);
            }
        }
    }
}
