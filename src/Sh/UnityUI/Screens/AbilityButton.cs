/*
 * Drives one ability button in battle. Init stores the battle calculator and the ability data and
 * sets the icon. The count frame is shown only for crusade-purchased and portal sources. Every
 * frame, Update re-evaluates the use-count text and whether the button is interactable, which
 * needs uses left, the Fight state and no cooldown. It also updates the glow, the desaturation and
 * the cooldown fill. A press raises OnAbility only when the ability is usable, then refreshes the
 * state at once.
 */
using BattleEmulation;
using System;
using static Sh.ServerInteraction.BattleObject.Types;
using Sh.UnityUI;
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens
{
    public class AbilityButton : MonoBehaviour
    {
        /// <summary>
        /// This is the handler that performs the ability. OnButton does nothing while it is null.
        /// </summary>
        public Action<BattleAbilityData> OnAbility;

        [SerializeField]
        private Button _button;

        [SerializeField]
        private Image _iconImage;

        [SerializeField]
        private Image _timerImage;

        [SerializeField]
        private Image _glowImage;

        [SerializeField]
        private Text _countText;

        [SerializeField]
        private Image _countFrame;

        [SerializeField]
        private Image _buttonFrame;

        [SerializeField]
        private Animator _animator;

        private BattleCalculator _battleCalculator;
        private BattleAbilityData _abilityData;

        public int Id
        {
            get { return _abilityData.ObjectAbilityId; }
        }

        public void Init(BattleCalculator battleCalculator, BattleAbilityData abilityData, string iconId)
        {
            _abilityData = abilityData;
            _battleCalculator = battleCalculator;

            _iconImage.sprite = Main.Instance.ResourcesManager.Icons.Get(iconId);

            switch (_abilityData.SourceType) {
                case AbilitySourceType.CRUSADE_PURCHASED:
                    this._countFrame.gameObject.SetActive(true);
                    break;

                case AbilitySourceType.PORTAL:
                    this._countFrame.gameObject.SetActive(true);
                    break;
                default:
                    this._countFrame.gameObject.SetActive(false);
                    break;
            }
            
            // Sets the count text and interactable state before the first Update.
            CheckState();
        }

        public void Blink()
        {
            _animator.Play(0);
        }

        public bool CheckAbilityData(BattleAbilityData abilityData)
        {
            return _abilityData == abilityData;
        }

        public void OnButton()
        {
            if (OnAbility != null && CanUseAbility())
            {
                OnAbility(_abilityData);
                CheckState();
            }
        }

        private void Update()
        {
            UpdateView();
        }

        private void CheckState()
        {
            string newText = _abilityData.UseCount.ToString();
            // The text and the interactable flag are written only when they change, because this
            // runs every frame.
            if (!_countText.text.Equals(newText))
            {
                _countText.text = newText;
            }

            bool newInteractable = _abilityData.UseCount > 0
                                   && _battleCalculator.CurBattleState == BattleCalculator.BattleState.Fight
                                   && !AbilityOnCooldown();

            if (_button.interactable != newInteractable)
            {
                _button.interactable = newInteractable;
            }

            // The glow's active state marks the last known interactability, so materials switch
            // only on a change. Desaturation applies only when no uses are left. A button blocked
            // by cooldown or battle state just loses its glow.
            if (!_button.interactable && _glowImage.gameObject.activeSelf)
            {
                _glowImage.gameObject.SetActive(false);
                if (_abilityData.UseCount <= 0)
                {
                    UIUtils.SetImageMaterials(Main.Instance.MaterialsCollection.DesaturateMaterial, this.gameObject);
                }
            }
            else if (_button.interactable && !_glowImage.gameObject.activeSelf)
            {
                _glowImage.gameObject.SetActive(true);
                UIUtils.SetImageMaterials(Main.Instance.MaterialsCollection.DefaultUIMaterial, this.gameObject);
            }
        }

        private void UpdateView()
        {
            CheckState();

            if (AbilityOnCooldown())
            {
                Vector2d cooldownTime = _battleCalculator.GetPlayerAbilityCooldown(_abilityData.ObjectAbilityId);
                double cooldownStart = cooldownTime.x;
                double duration = cooldownTime.y;
                double cooldownEnd = cooldownStart + duration;
                // The fill is the remaining fraction of the cooldown. For example, start 10,
                // duration 4 and battle time 11 give (14 - 11) / 4 = 0.75.
                _timerImage.fillAmount = (float)((cooldownEnd - _battleCalculator.BattleTime) / duration);
            }
            else if (_timerImage.fillAmount > float.Epsilon)
            {
                _timerImage.fillAmount = 0;
            }
        }

        private bool CanUseAbility()
        {
            return !AbilityOnCooldown() && _abilityData.UseCount > 0;
        }

        private bool AbilityOnCooldown()
        {
            // Any vector other than zero from the calculator counts as an active cooldown.
            return _battleCalculator.GetPlayerAbilityCooldown(_abilityData.ObjectAbilityId) != Vector2d.zero;
        }
    }
}
