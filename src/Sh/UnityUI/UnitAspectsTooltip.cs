/*
 * Tooltip for a unit stat in the unit info dialog, also used for plain power and potential hints.
 * Awake hides three optional sections, and only InitForClass turns them back on. Production shows
 * for stats mapped to a production coefficient, time reduction for ALCHEMIST, and the
 * best-equipment panel when its controller can act and the unit is editable. The best-equipment
 * button applies replacements, removes unsuitable items, reports the outcome, starts the owner
 * dialog's animation and hides.
 */
using System;
using System.Linq;
using Scripts.UnityUI;
using Sh.Settings;
using Sh.UnityUI.Dialogs.UnitInfo;
using Sh.UnityUI.GuiSystem;
using UnityEngine;
using UnityEngine.UI;
using Sh.Utils.Log;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI
{
    public class UnitAspectsTooltip : BaseTooltip
    {
        [Serializable]
        private struct TimeReductionLayout
        {
            public RectTransform _layout;
            public Text _label;
            public Text _value;
        }
        
        [Serializable]
        private struct ProductionLayout
        {
            public RectTransform Layout;
            public Text ParameterDescriptionLabel;
            public Text BaseValueLabel;
            public Text ModifierValueLabel;
        }

        [Serializable]
        private struct WearBestEquipmentLayout
        {
            public GameObject Root;
            public Text DescriptionLabel;
            public Button Button;
        }

        [SerializeField] private Text _title;
        [SerializeField] private Image _icon;
        [SerializeField] private TextWithIcon _description;
        [SerializeField] private GameObject _powerBattleClassElement;
        [SerializeField] private ProductionLayout _production;
        [SerializeField] private TimeReductionLayout _timeReduction;

        [SerializeField] private WearBestEquipmentLayout _wearBestEquipmentPanel;

        private UnitInfoDialog _ownerDialog;
        private WearBestEquipmentController _wearBestEquipment;
        
        /// <summary>
        /// Sections start hidden, so InitForPower and InitForPotential never show them.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            _wearBestEquipmentPanel.Root.SetActive(false);
            _production.Layout.gameObject.SetActive(false);
            _timeReduction._layout.gameObject.SetActive(false);
        }

        public void InitForPower()
        {
            _title.text = Localization.Get("LID.UnitInfo.Power");
            _icon.gameObject.SetActive(false);
            _powerBattleClassElement.SetActive(false);

            _description.text = Localization.Get("LID.UnitPowerHint");
        }

        public void InitForPotential(int potential)
        {
            // Both keys are built from the number; for example, potential 3 gives LID.Potential3
            // and LID.Potential3.Description.
            _title.text = Localization.Get(string.Format("LID.Potential{0}", potential));
            _icon.gameObject.SetActive(false);

            _description.text = Localization.Get(string.Format("LID.Potential{0}.Description", potential));
        }

        /// <summary>
        /// Requires a dialog whose Unit is set; also stores the dialog for the animation after a
        /// best-equipment click.
        /// </summary>
        public void InitForClass(UnitInfoDialog ownerDialog, UnitStatDescription unitStatDescription)
        {
            _ownerDialog = ownerDialog;
            var unit = _ownerDialog.Unit;
            
            _powerBattleClassElement.SetActive(false);

            _title.text = Localization.Get(unitStatDescription.Name);
            _icon.sprite = Main.Instance.SpriteStorages.UnitStatIcons.GetSpriteByStat(unitStatDescription.Type);
            // An empty description is shown as empty text rather than being localized.
            _description.text = string.IsNullOrEmpty(unitStatDescription.Description) ? string.Empty : Localization.Get(unitStatDescription.Description);

            // Production
            var isProduction = UnitStatToProductionCoefficientMap.IsProduction(unitStatDescription.Type);
            _production.Layout.gameObject.SetActive(isProduction);
            if (isProduction)
            {
                var productionCoefficient = UnitStatToProductionCoefficientMap.GetProductionCoefficient(unitStatDescription.Type);
                var productionBase = unit.GetStats().GetBase(unitStatDescription.Type);
                var productionModified = unit.GetStats().GetBaseWithModifiers(unitStatDescription.Type);
                // The bonus is the modified value minus the base, so the production figure is
                // shown as a base part plus a modifier part.
                var productionModifier = productionModified - productionBase;

                // Each part is rounded separately. Example: coefficient 2.5, base 10 and modified
                // 14 give 25 and 10, shown as 25 and +10.
                var baseProduction = Mathf.RoundToInt(productionCoefficient.Value * productionBase.AsFloat());
                var modifierProduction = Mathf.RoundToInt(productionCoefficient.Value * productionModifier.AsFloat());

                _production.ParameterDescriptionLabel.text = string.Format("{0}:", Localization.Get("LID.Parameters.Production"));
                _production.BaseValueLabel.text = StringUtils.FormatInt(baseProduction);
                // Only positive values get a plus; a zero modifier is hidden by the next line.
                _production.ModifierValueLabel.text = string.Format(modifierProduction <= 0 ? "{0}" : "+{0}", StringUtils.FormatInt(modifierProduction));
                _production.ModifierValueLabel.gameObject.SetActive(modifierProduction != 0);
            }
            
            // Time Reduction
            if (unitStatDescription.Type == UnitStat.ALCHEMIST)
            {
                _timeReduction._label.text = string.Format("{0}:", Localization.Get("LID.Parameters.TimeReduction"));
                _timeReduction._layout.gameObject.SetActive(true);

                var coefficient = BonusCoefficientManager.CalclulateCraftTimeReductionCoefficientFromAlchemy(unit);
                // Same percent format as elsewhere: 0.125 shows as 12.5%.
                _timeReduction._value.text = string.Format("{0:####.##}%", coefficient * 100);
            }

            // Best equipment
            _wearBestEquipment = new WearBestEquipmentController(unit, unitStatDescription.Type);
            // The panel stays hidden from Awake unless the controller can act and the dialog's
            // unit is editable.
            if (_wearBestEquipment.CanDoSomething() && ownerDialog.Context.IsEditableUnit)
            {
                _wearBestEquipmentPanel.Root.SetActive(true);

                var replaceCandidates = _wearBestEquipment.GetReplaceCandidates().Any();
                _wearBestEquipmentPanel.DescriptionLabel.text = Localization.Get(replaceCandidates ? "LID.Parameters.BestEquipments.Exists" : "LID.Parameters.BestEquipments.Empty"); 
                // With no candidates the button is only desaturated, not disabled; a click then
                // shows the Empty message.
                _wearBestEquipmentPanel.Button.image.material = replaceCandidates ? Main.Instance.MaterialsCollection.DefaultUIMaterial : Main.Instance.MaterialsCollection.DesaturateMaterial;
            }
        }

        public void OnWearBestEquipmentClicked()
        {
            // Checked again at click time, and also covers a click before InitForClass created the
            // controller.
            if (_wearBestEquipment == null || !_wearBestEquipment.CanDoSomething())
            {
                Logger.Warning("OnWearBestEquipmentClicked, but !CanDoSomething");
                return;
            }

            // Copied into a list first, so the candidates are fixed before TryReplace changes the
            // unit, and the same list drives the animation.
            var replaceList = _wearBestEquipment.GetReplaceCandidates().ToList();

            if (replaceList.Count == 0)
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Parameters.BestEquipments.Empty"));
                return;
            }

            foreach (var data in replaceList)
            {
                _wearBestEquipment.TryReplace(data);
            }

            // Runs after every replacement, so items left unsuitable by the swaps are also
            // removed.
            _wearBestEquipment.TryRemoveNotSuitable();

            Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Parameters.BestEquipments.Complete"));

            if (_ownerDialog != null)
            {
                // The owner dialog is set only by InitForClass.
                _ownerDialog.PlayWearBestEquipmentsAnimation(replaceList);
            }

            Hide();
        }
    }
}
