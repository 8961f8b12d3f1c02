/*
 * Shows the details of one mercenary from the crusade shop and lets the player hire it. Init
 * spawns a battle unit and renders it through the shared portraits camera into a temporary
 * RenderTexture shown in a RawImage. It also fills in the name, a full health bar, power, the
 * fighter class slot, parameters, abilities, and either the bought label or the buy button. Buy
 * checks diamonds when the price is above zero, hides the dialog and runs the shop purchase,
 * keeping the parent shop's purchase state in step. OnDestroy removes the unit, frees the camera
 * and texture, and re-docks the parent's resources panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.Crusade;
using Sh.Settings;
using Sh.Units;
using Sh.Units.Stats;
using UnityEngine;
using UnityEngine.UI;
using Sh.Battle.Visualizers;
using Sh.Battle;
using static Sh.ServerInteraction.BattleObject.Types;
using Sh.UnityUI.ProgressBars;
using Sh.Units.Power;
using Sh.Checkers;

namespace Sh.UnityUI
{
    public class CrusadeMercenaryInfoDialog : BaseDialog
    {
        [SerializeField] private RawImage _animationImage;
        [SerializeField] private AbilityDescription _abilityPrefab;
        [SerializeField] private RectTransform _abilitiesContainer;
        [SerializeField] private BaseProgressBar _progressBar;
        [SerializeField] private UnitParametersBlockBuilder _parametersBlockBuilder;
        [SerializeField] private GameObject _parametersContainer;
        [SerializeField] private GameObject _classesContainer;
        [SerializeField] private ClassesSlot _classesSlotPrefab;
        [SerializeField] private Text _powerLabel;
        [SerializeField] private Text _nameLabel;
        [SerializeField] private ScrollRect _statScroll;
        [SerializeField] private PriceView _buyPrice;
        [SerializeField] private Button _buyButton;
        [SerializeField] private GameObject _hireLabel;
        [SerializeField] private GameObject _isBoughtLabel;

        private CrusadeEntityManager _crusade;
        private CrusadeMercenaryShopItem _shopItem;
        private CrusadeShopDialog _parentDialog;
        /// <summary>
        /// Created in Init for the portrait render and destroyed in OnDestroy.
        /// </summary>
        private BattleUnit _unit;

        public void Init(CrusadeEntityManager crusade, CrusadeMercenaryShopItem shopItem, CrusadeShopDialog parentDialog)
        {
            _crusade = crusade;
            _shopItem = shopItem;
            _parentDialog = parentDialog;

            // The unit is built with no side and an empty list of battle abilities, only to be
            // drawn by the portraits camera.
            _unit = UnitCreateVisualizer.CreateUnit(_shopItem.SlotId, _shopItem.MercenaryEntry.Unit, new List<global::Sh.ServerInteraction.BattleObject.Types.ObjectAbility>(), global::Sh.ServerInteraction.BattleObject.Types.Side.NO_SIDE, true, false);

            _animationImage.texture = CreateAnimationTexture();

            _nameLabel.text = Localization.Get(_shopItem.MercenaryEntry.Unit.Name);

            var unitStats = UnitStats.CreateFromBattleUnit(_shopItem.MercenaryEntry.Unit, DataHelper.StatData, DataHelper.Gemstones);
            // Current and maximum health are the same value, so the bar shows full; for example
            // 1200 of 1200.
            var hp = unitStats.GetBaseWithModifiers(UnitStat.HEALTH).ExactInt();
            _progressBar.SetProgress(hp, hp);

            var settings = DataHelper.GetMobSettings(_shopItem.MercenaryEntry.Unit.SourceId);
            // PowerList is indexed by MobLevel - 1, and the calculator is used only when the list
            // is shorter than the level. Example: level 3 with 5 entries reads PowerList[2]; level
            // 6 with 5 entries falls back to the calculator.
            var power = settings.PowerList.Count < _shopItem.MercenaryEntry.Unit.MobLevel
                ? new BattleUnitPowerCalculator(_shopItem.MercenaryEntry.Unit, DataHelper.BattleDataProvider).Calculate()
                : settings.PowerList[_shopItem.MercenaryEntry.Unit.MobLevel - 1];
            _powerLabel.text = power.ToString();

            InitializeClasses(unitStats);
            InitializeParameters(unitStats);

            var abilityController = new MercenaryInfoAbilityController(unitStats, _shopItem.MercenaryEntry.AbilitiesList);
            abilityController.InitView(Main.Instance.AbilityDescriptionFactories.GetMercenaryFactory(), _abilitiesContainer);
            // Forces the ability layout to rebuild now, so its size is current before the scroll
            // check runs.
            LayoutRebuilder.ForceRebuildLayoutImmediate(_abilitiesContainer);

            if (_shopItem.IsBought)
            {
                _isBoughtLabel.SetActive(true);
                _buyButton.gameObject.SetActive(false);
            }
            else
            {
                _buyButton.gameObject.SetActive(true);
                var priceInDiamonds = _shopItem.GetPriceInDiamonds();
                // A free mercenary hides the hire label; Buy then skips the resource check.
                if (priceInDiamonds == 0)
                    _hireLabel.SetActive(false);
                _buyPrice.Init(_crusade, ResourceType.DIAMOND, priceInDiamonds);
            }

            CheckScrollState();
        }

        private void InitializeClasses(UnitStats unitStats)
        {
            // Clears earlier slots and adds exactly one slot, for the FIGHTER stat.
            Sh.UI.UIUtils.DestroyChildren(_classesContainer.transform);
            var slot = Instantiate(_classesSlotPrefab, _classesContainer.transform, false);
            var fighterLevel = unitStats.GetBase(UnitStat.FIGHTER).ExactInt();
            slot.Init(null, UnitStat.FIGHTER, fighterLevel);
        }

        private void InitializeParameters(UnitStats unitStats)
        {
            Sh.UI.UIUtils.DestroyChildren(_parametersContainer.transform);

            foreach (var param in _parametersBlockBuilder.Build(_shopItem.MercenaryEntry.Unit.DefaultItemsList, unitStats, _shopItem.MercenaryEntry.AbilitiesList))
                param.transform.SetParent(_parametersContainer.transform, false);
        }

        /// <summary>
        /// Puts the unit on the Portraits layer, scales and offsets it, and points the shared
        /// portraits camera at a 512 by 512 temporary RenderTexture, which becomes the RawImage
        /// texture. OnDestroy undoes all of these camera changes.
        /// </summary>
        private RenderTexture CreateAnimationTexture()
        {
            var camera = Main.Instance.SceneController.PortraitsCamera;
            camera.clearFlags = CameraClearFlags.SolidColor;
            _unit.gameObject.layer = LayerMask.NameToLayer("Portraits");
            _unit.SkeletonAnimation.ForceUpdateAnimation(false, float.NaN);
            _unit.transform.localScale = new Vector3(0.7f, 0.7f);
            _unit.transform.localPosition += new Vector3(-0.25f, -1.3f);
            var renderTexture = RenderTexture.GetTemporary(512, 512);
            RenderTexture.active = renderTexture;
            camera.targetTexture = RenderTexture.active;
            camera.enabled = true;
            camera.orthographicSize = 1.35f;
            return camera.targetTexture;
        }

        public void Buy()
        {
            var priceInDiamonds = _shopItem.GetPriceInDiamonds();
            if (priceInDiamonds > 0)
            {
                var check = CheckerCaseFactory.CreateForHasEnoughResources(_crusade, new ResourcesCollection(ResourceType.DIAMOND, _shopItem.GetPriceInDiamonds()), null);
                // The callback does nothing, so on failure the purchase simply stops here.
                if (!ComplexChecker.CheckAndShowDialog(check, () => { }))
                    return;
            }

            // The dialog hides before buying. The parent stays in its purchase state until the
            // shop's callback clears it and refreshes the mercenary list.
            Hide();
            if (_parentDialog != null)
                _parentDialog.SetPurchaseState(true);
            _crusade.Shop.BuyMercenary(_shopItem, () =>
            {
                if (_parentDialog != null)
                {
                    _parentDialog.SetPurchaseState(false);
                    _parentDialog.ShowMercenaries();
                }
            });
        }

        private void OnDestroy()
        {
            if (_unit != null)
            {
                Destroy(_unit.gameObject);
            }

            // Returns the shared camera to its idle state and frees the temporary texture this
            // dialog created.
            var camera = Main.Instance.SceneController.PortraitsCamera;
            if (camera != null)
            {
                camera.targetTexture = null;
                camera.enabled = false;
                RenderTexture.active = null;
                var renderTexture = _animationImage.texture as RenderTexture;
                if (renderTexture != null)
                {
                    RenderTexture.ReleaseTemporary(renderTexture);
                    RenderTexture.active = null;
                    renderTexture.Release();
                }
            }

            // Hands the resources panel back to the parent shop dialog after this one goes away.
            if (_parentDialog != null)
                _parentDialog.DockResourcesPanelToDialog();
        }

        #region Scroll

        private void CheckScrollState()
        {
            // The check waits for the end of the frame so that it reads the rects after layout has
            // settled.
            StartCoroutine(CheckScrollStateOnFrameEnd());
        }

        private IEnumerator CheckScrollStateOnFrameEnd()
        {
            yield return new WaitForEndOfFrame();
            // Scrolling is enabled only when the content is taller than the viewport; for example,
            // 600 of content in a 400 viewport enables it.
            _statScroll.enabled = _statScroll.viewport.rect.height < _statScroll.content.rect.height;

        }

        #endregion
    }
}
