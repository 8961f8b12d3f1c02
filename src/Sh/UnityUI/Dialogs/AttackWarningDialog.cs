using System;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// Warns before attacking a clanmate: attack goes on; when changing the opponent is allowed,
    /// its price is shown and a second button asks for another opponent.
    /// </summary>
    public class AttackWarningDialog : BaseDialog
    {
        [SerializeField] private GameObject _changeOpponentButton;
        [SerializeField] private Image _priceIcon;
        [SerializeField] private Text _priceValue;

        public event Action OnAttack;
        public event Action OnChangeOpponent;

        public void Init(ResourceType priceType, int price)
        {
            _changeOpponentButton.SetActive(true);
            _priceIcon.sprite = Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(priceType);
            _priceValue.text = StringUtils.FormatInt(price);
        }

        public void Init()
        {
            _changeOpponentButton.SetActive(false);
        }

        public void OnAttackClicked()
        {
            Hide(false);
            if (OnAttack != null)
            {
                OnAttack();
            }
        }

        public void OnChangeOpponentClicked()
        {
            Hide(false);
            if (OnChangeOpponent != null)
            {
                OnChangeOpponent();
            }
        }
    }
}
