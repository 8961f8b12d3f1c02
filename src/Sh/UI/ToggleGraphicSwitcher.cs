/*
 * Mirrors a Toggle's state on two optional GameObjects and swaps the Toggle's target graphic
 * between an on and an off graphic, falling back to the toggle's own target graphic when either is
 * unset.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UI
{
    [RequireComponent(typeof(Toggle))]
    class ToggleGraphicSwitcher : MonoBehaviour
    {
        [SerializeField] private GameObject _onGraphic;
        [SerializeField] private GameObject _offGraphic;
        
        [SerializeField] private Graphic _onTargetGraphic;        
        [SerializeField] private Graphic _offTargetGraphic;

        private Toggle _toggle;

        private void Awake()
        {
            _toggle = GetComponent<Toggle>();            
            _toggle.onValueChanged.AddListener(OnValueChanged);

            if (_onTargetGraphic == null)
            {
                _onTargetGraphic = _toggle.targetGraphic;                
            }
            if(_offTargetGraphic == null)
            {
                _offTargetGraphic = _toggle.targetGraphic;                
            }
            // Applies the current state at once, so the visuals match before the first change
            // event.
            OnValueChanged(_toggle.isOn);
        }

        private void Reset()
        {
            // Reset reuses Awake so that adding or resetting the component in the editor fills
            // unset target graphics from the toggle.
            Awake();
        }

        public void OnValueChanged(bool isOn)
        {
            if (_onGraphic)
            {
                _onGraphic.SetActive(isOn);
            }
            if (_offGraphic)
            {
                _offGraphic.SetActive(!isOn);
            }
            _toggle.targetGraphic = !isOn ? _offTargetGraphic : _onTargetGraphic;
        }
    }
}
