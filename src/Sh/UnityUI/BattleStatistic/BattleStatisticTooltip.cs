/*
 * Tooltip for a unit's battle statistics. InitAsStatTooltip turns on only the stat rows whose
 * values call for them, then, one frame later, places the tooltip above or below its target
 * depending on which half of the screen it is in.
 */
using System.Collections;
using Sh.Units;
using UnityEngine;

namespace Sh.UnityUI.BattleStatistic
{
    public class BattleStatisticTooltip : BaseTooltip
    {
        [SerializeField] private GameObject _physicalDamage;
        [SerializeField] private GameObject _magicalDamage;
        [SerializeField] private GameObject _physicalArmor;
        [SerializeField] private GameObject _magicalArmor;
        [SerializeField] private GameObject _healing;
        
        [SerializeField] private GameObject _splitLine;
        [SerializeField] private GameObject _dodge;
        [SerializeField] private GameObject _criticalStrike;
        [SerializeField] private GameObject _lastHit;
        [SerializeField] private GameObject _revives;

        [SerializeField] private GameObject _defaultCorner;
        [SerializeField] private GameObject _cornerUp;
        [SerializeField] private GameObject _cornerDown;

        public void InitAsStatTooltip(BattleStatisticData data, Transform topAnchor, Transform bottomAnchor)
        {
            // The physical row shows when there is physical damage or no magic damage, so at least
            // one damage row is always visible; the armor pair below follows the same rule.
            _physicalDamage.SetActive(data.Damage > 0 || data.MagicDamage <= 0);
            _magicalDamage.SetActive(data.MagicDamage > 0);
            _physicalArmor.SetActive(data.Armor > 0 || data.MagicArmor <= 0);
            _magicalArmor.SetActive(data.MagicArmor > 0);
            _healing.SetActive(true);

            _dodge.SetActive(data.Dodge > 0);
            _criticalStrike.SetActive(data.CriticalStrike > 0);
            _lastHit.SetActive(data.Lasthit > 0);
            _revives.SetActive(data.Revives > 0);

            // The divider shows only when at least one of the optional rows under it is visible.
            bool splitLineState = _dodge.activeSelf ||
                                  _criticalStrike.activeSelf ||
                                  _lastHit.activeSelf ||
                                  _revives.activeSelf;
            _splitLine.SetActive(splitLineState);
            StartCoroutine(RepositionRoutined(topAnchor, bottomAnchor));
        }

        private IEnumerator RepositionRoutined(Transform topAnchor, Transform bottomAnchor)
        {
     
            // Waits one frame before reading the position, so the row changes above have been laid
            // out.
            yield return null;

            _defaultCorner.SetActive(false);
                    
            // A tooltip in the upper half of the screen hangs from bottomAnchor with a top pivot
            // and the upward corner; otherwise it sits on topAnchor with a bottom pivot and the
            // downward corner. Example: y of 700 on a screen 1080 high gives about 0.65, so it
            // hangs down.
            bool bottomAligned = transform.position.y / Screen.height > 0.5f;

            var rect = (RectTransform) transform;
            rect.pivot =
                !bottomAligned ? new Vector2(.5f, 0f) : new Vector2(.5f, 1f);

            transform.position = !bottomAligned ? topAnchor.position : bottomAnchor.position;

            _cornerUp.SetActive(bottomAligned);
            _cornerDown.SetActive(!bottomAligned);
        }

       
    }
}
