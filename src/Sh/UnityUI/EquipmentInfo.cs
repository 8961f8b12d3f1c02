/*
 * Fills an item card from an IEquipmentInfoController, asking it for one sub-controller per block.
 * The stats, restrictions, gemstones and buttons blocks are shown only when a sub-controller is
 * returned. The stats and gemstones controllers get factories that create parameter slots in the
 * shared battle and class containers, so both kinds of parameter land in the same lists. AfterInit
 * is called last, with the finished card.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// An item's card, filled by its controller: the item slot, name, main stat, battle and class
    /// parameters, restrictions, abilities, gemstones and buttons. A block whose controller is
    /// missing stays hidden. The owner (the dialog the card is shown in) is not needed by any block.
    /// </summary>
    public class EquipmentInfo : MonoBehaviour
    {
        [SerializeField] private InventoryItem _slot;
        [SerializeField] private Text _name;
        [SerializeField] private EquipmentMainStatView _mainStat;
        [SerializeField] private GameObject _statsRoot;
        [SerializeField] private RectTransform _battleParameters;
        [SerializeField] private RectTransform _classesParameters;
        [SerializeField] private ParameterSlot _parameterPrefab;
        [SerializeField] private EquipmentRestrictionsView _restrictions;
        [SerializeField] private RectTransform _abilities;
        [SerializeField] private GameObject _gemstonesRoot;
        [SerializeField] private RectTransform _gemstones;
        [SerializeField] private GemstoneSlotView _gemstonePrefab;
        [SerializeField] private GameObject _buttonsRoot;

        public void Init(IEquipmentInfoController controller, BaseDialog owner)
        {
            controller.InitSlot(_slot);
            _name.text = controller.GetLocalizedName();
            _mainStat.Init(controller.GetMainStatController());

            var stats = controller.GetStatsController();
            _statsRoot.SetActive(stats != null);
            if (stats != null)
            {
                // The controller decides how many parameter slots to create through these
                // factories; the card creates none on its own.
                stats.GetBattleParameters(() => CreateParameter(_battleParameters));
                stats.GetClassesParameters(() => CreateParameter(_classesParameters));
            }

            var restrictions = controller.GetRestrictionsController();
            _restrictions.gameObject.SetActive(restrictions != null);
            if (restrictions != null)
            {
                _restrictions.Init(restrictions);
            }

            var abilities = controller.GetAbilitiesController();
            if (abilities != null)
            {
                // The abilities container is never hidden here. With no controller, it keeps
                // whatever the prefab holds.
                abilities.InitView(Main.Instance.AbilityDescriptionFactories.GetDefaultFactory(), _abilities);
            }

            var gemstones = controller.GetGemstonesController();
            _gemstonesRoot.SetActive(gemstones != null);
            if (gemstones != null)
            {
                // Gemstone slots go to their own container, but gemstone parameters join the
                // battle and class containers the stats block also fills.
                gemstones.GetGemstonesSlots(() => Instantiate(_gemstonePrefab, _gemstones, false));
                gemstones.GetBattleParameters(() => CreateParameter(_battleParameters));
                gemstones.GetClassesParameters(() => CreateParameter(_classesParameters));
            }

            var buttons = controller.GetButtonsController();
            // The buttons root needs both a controller and that controller's own visibility
            // answer.
            _buttonsRoot.SetActive(buttons != null && buttons.IsRootVisible());

            // Runs after every block is filled, so the controller gets the complete card.
            controller.AfterInit(this);
        }

        private ParameterSlot CreateParameter(RectTransform container)
        {
            return Instantiate(_parameterPrefab, container, false);
        }
    }
}
