/*
 * Holds the modal win dialog shown after a crusade victory and a controller that builds ability
 * descriptions for mercenary info. The dialog routes both the back action and its return button
 * through ReturnToManagement, which shows the management screen with a win result before hiding,
 * while TakeRewards collects the active crusade's rewards. The controller creates one description
 * view per ability that has a description, each given the magic power derived from the unit's
 * stats, and keeps the views so Clear can destroy them.
 */
using Sh.Settings;
using Sh.UI;
using Sh.Units.Stats;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class CrusadeWinDialog : BaseDialog
    {
        [SerializeField] private Image _chestIcon;

        private void Start()
        {
            _chestIcon.sprite = Main.Instance.ResourcesManager.Icons.Get("chestGradeOctopus");
        }

        public override bool IsModal()
        {
            return true;
        }

        /// <summary>
        /// Returning false allows the back action, which HandleBack turns into a return to
        /// management.
        /// </summary>
        public override bool IsHandleBackForbidden()
        {
            return false;
        }

        public override void HandleBack()
        {
            ReturnToManagement();
        }

        public void TakeRewards()
        {
            Main.Instance.Session.CrusadeManager.Active.CollectRewards();
        }

        public void ReturnToManagement()
        {
            Main.Instance.Session.CrusadeManager.Active.ShowManagementUi(BattleResultType.WIN);
            Hide(true);
        }
    }

    public class MercenaryInfoAbilityController : IEquipmentAbilityController
    {
        private readonly Sh.Units.Stats.UnitStats _unitStats;
        private readonly IList<AbilityEntry> _abilities;
        /// <summary>
        /// Views created by InitView; InitView appends to this list, so calling it again without
        /// Clear adds a second set.
        /// </summary>
        private readonly IList<AbilityDescription> _abilityViews = new List<AbilityDescription>();

        public MercenaryInfoAbilityController(UnitStats unitStats, IList<AbilityEntry> abilities)
        {
            _unitStats = unitStats;
            _abilities = abilities;
        }

        public void InitView(IAbilityDescriptionFactory abilityDescriptionFactory, RectTransform container)
        {
            foreach (var ability in _abilities)
            {
                if (!AbilityDescription.AbilityHasDescription(ability))
                {
                    continue;
                }
                var abilityView = abilityDescriptionFactory.CreateAbilityDescription(ability, container);
                // Magic power is recalculated from the same stats for every ability.
                abilityView.InitWithMagicPower(ability, EquipmentMagicPowerHelper.Calculate(_unitStats));
                _abilityViews.Add(abilityView);
            }
        }

        public void Clear()
        {
            foreach (var abilityView in _abilityViews)
            {
                if (abilityView != null)
                {
                    UnityEngine.Object.Destroy(abilityView.gameObject);
                }
            }
            _abilityViews.Clear();
        }
    }
}
