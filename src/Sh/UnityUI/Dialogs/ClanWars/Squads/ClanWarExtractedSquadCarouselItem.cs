/*
 * Displays one extracted squad in a carousel. Init copies the player's name, level and squad power
 * into text fields, greys out the place button when the squad can't be placed, and rebuilds the
 * unit slots. Clicking a unit opens one unit info dialog, which later clicks reuse and which is
 * hidden when this item is destroyed. The place button hands this item's info back through its
 * click action.
 */
using Sh.Clans.ClanWars.MapInfo;
using Sh.ServerInteraction;
using Sh.Units;


using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.ClanWars.Squads
{
    public class ClanWarExtractedSquadCarouselItem : CarouselItem<ClanWarExtractedSquadItemInfo>
    {
        [SerializeField] ClanWarSquadUnitSlot _slotPrefab;
        [SerializeField] Text _characterNick;
        [SerializeField] Text _powerValue;
        [SerializeField] RectTransform _slotsLayout;
        [SerializeField] Text _levelText;
        [SerializeField] RectTransform _button;

        public override ClanWarExtractedSquadItemInfo Data { get; protected set; }

        public override void Init(ClanWarExtractedSquadItemInfo info)
        {
            Data = info;
            _characterNick.text = Data.Player.Name;
            _powerValue.text = StringUtils.FormatInt(Data.GetPower());
            _levelText.text = Data.Player.Level.ToString();
            Desaturation.SetDesaturated(_button.gameObject, !Data.CanPlace);
            RefreshSlots();
        }

        /// <summary>
        /// Opened on the first unit click and kept, so later clicks refill the same dialog instead
        /// of opening another.
        /// </summary>
        UnitInfoDialog _unitInfoDialog;

        protected void OnDestroy()
        {
            if (_unitInfoDialog != null)
            {
                _unitInfoDialog.Hide(true);
                _unitInfoDialog = null;
            }
        }

        void RefreshSlots()
        {
            // not all clean
            for (int i = 0; i < _slotsLayout.childCount; i++)
            {
                _slotsLayout.GetChild(i).gameObject.SetActive(false);
            }

            // A slot past the existing children is instantiated and parented to the layout, which
            // raises childCount, so every later index also gets a new instance. Surplus children
            // stay inactive from the first loop.
            for (int i = 0; i < Data.Units.Count; i++)
            {
                ClanWarSquadUnitSlot slot;

                if (i >= _slotsLayout.childCount)
                {
                    slot = Instantiate(_slotPrefab);
                    slot.transform.SetParent(_slotsLayout, false);
                }
                else
                {
                    slot = _slotsLayout.GetChild(i).GetComponent<ClanWarSquadUnitSlot>();
                }

                slot.gameObject.SetActive(true);
                slot.Init(Data.Units[i], OnUnitClicked, Data.Player.Id, Data.Pool);
            }
        }

        /// <summary>
        /// Builds the whole squad's unit list from the shared pool for the info dialog, so the
        /// clicked unit is shown next to its squad mates.
        /// </summary>
        System.Collections.Generic.List<Unit> CreateUnits()
        {
            var units = new System.Collections.Generic.List<Unit>();

            foreach (var unit in Data.Units)
            {
                units.Add(Data.Pool.GetUnitOrCreateFor(unit, Data.Player.Id, true));
            }

            return units;
        }

        void OnUnitClicked(Unit unit)
        {
            if (_unitInfoDialog == null)
            {
                _unitInfoDialog = Main.Instance.GuiManager.ShowDialog<UnitInfoDialog>();
            }

            _unitInfoDialog.InitOnlyView(unit, false, CreateUnits());
        }

        public override void Clear()
        {
        }

        public void OnButtonClicked()
        {
            Data.OnPlaceClickAction(Data);
        }
    }
}
