using System;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.LocationObjectsElements
{
    /// <summary>
    /// An action icon over a unit (a child to grow up...) that runs its action when tapped.
    /// </summary>
    public class UnitActionIcon : MonoBehaviour
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Button _button;

        private Action _onClick;

        public void Init(Sprite icon, Action onClick)
        {
            _icon.sprite = icon;
            _onClick = onClick;
            _button.onClick.RemoveAllListeners();
            _button.onClick.AddListener(Click);
        }

        public void SetVisibility(bool visible)
        {
            gameObject.SetActive(visible);
        }

        public void Click()
        {
            if (_onClick != null)
                _onClick();
        }
    }
}
