/*
 * A tab button that knows which battle tab it stands for. It raises OnClick with that tab when
 * Click is called, and it swaps between its active and inactive images when told whether it is
 * current.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.BattleInfo
{
    public class BattleInfoTab :  MonoBehaviour
    {
        public enum BattleTab
        {
            Units,
            SpellsAndDefence
        }

        [SerializeField] private BattleTab _battleTab;
        [SerializeField] private Image _activeImage;
        [SerializeField] private Image _inactiveImage;
        
        public event Action<BattleTab> OnClick;

        public void SetActive(bool isActive)
        {
            _activeImage.gameObject.SetActive(isActive);
            _inactiveImage.gameObject.SetActive(!isActive);
        }

        public void Click()
        {
            OnClick?.Invoke(_battleTab);
        }
    }
}
