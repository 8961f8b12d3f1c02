/*
 * Hosts the gemstone room's enchantment panels and shows exactly one of them at a time. Init takes
 * the room's GemstonesRoom component and subscribes to its diffuse-state event. It then opens the
 * craft-piece processing panel if dust can be collected, otherwise the main panel. Panel picks
 * from the main panel's OnPanelSelected event (wired while enabled) and back presses both go
 * through ChangePanelsState. That method hides every panel, finds the one whose Type matches, sets
 * the info and back buttons from it, and re-initializes it with the room.
 */
using System;
using Sh.UnityUI.Dialogs.Tourney;
using Sh.UnityUI.GuiSystem;
using UnityEngine;
using UnityEngine.UI;
using Sh.UnityUI.Dialogs.Gemstones.GemstonesRoomMain;
using Sh.Rooms;
using static Sh.Settings.Room;
using Sh.Rooms.Gemstomes;

namespace Sh.UnityUI.Dialogs.Gemstones
{
    public class GemstoneRoomDialog : BaseRoomDialog
    {
        /// <summary>
        /// Source of the panel-selection events; every type passed to ChangePanelsState needs a
        /// matching entry in _panels, because the found panel is used directly.
        /// </summary>
        [SerializeField] private EnchantmentMainPanel _mainPanel;
        [SerializeField] private BaseEnchantmentPanel[] _panels;
        [SerializeField] private GameObject _infoButton;
        [SerializeField] private RectTransform _infoTooltipPosition;
        [SerializeField] private GameObject _backButton;

        private GemstonesRoom _gemstonesRoom;
        private EnchantmentPanelType _currentPanelType;
        private BaseEnchantmentPanel _currentPanel;

        private void Awake()
        {
            // Turns off the base dialog's resource display; done in Awake so the flag is set from
            // the moment the component exists.
            _showResources = false;
        }

        protected override void Init()
        {
            // The cached room is handed to every panel's Init and is also what OnDestroy
            // unsubscribes from.
            _gemstonesRoom = room.GetComponent<GemstonesRoom>();
            _gemstonesRoom.OnDiffuseStateChanged += RoomStateChanged;
            // Pending dust makes the dialog open straight on the processing panel instead of the
            // main menu.
            if (_gemstonesRoom.CanCollectDust())
            {
                ChangePanelsState(EnchantmentPanelType.CraftPieceProcessing);
            }
            else
            {
                ChangePanelsState(EnchantmentPanelType.Main);
            }
        }

        protected override void OnDestroy()
        {
            // Guarded because Init may never have run, leaving the field null.
            if (_gemstonesRoom != null)
            {
                _gemstonesRoom.OnDiffuseStateChanged -= RoomStateChanged;
            }
        }

        private void RoomStateChanged()
        {
            // Only the processing panel depends on the diffuse state, so it alone is
            // re-initialized to show the new state; other panels ignore the event.
            if (_currentPanelType == EnchantmentPanelType.CraftPieceProcessing)
            {
                _currentPanel.Init(_gemstonesRoom);
            }
        }

        internal void ChangePanelsState(EnchantmentPanelType panelType)
        {
            // The type must be stored before GetActivePanel, which searches by _currentPanelType;
            // hiding all panels first guarantees only the new one stays visible.
            _currentPanelType = panelType;
            DisableAllPanels();
            _currentPanel = GetActivePanel();
            _infoButton.SetActive(_currentPanel.HasInfoAndBackButton());
            _backButton.SetActive(_currentPanel.HasInfoAndBackButton());
            _currentPanel.gameObject.SetActive(true);
            _currentPanel.Init(_gemstonesRoom);
        }

        public void OnBackButtonClick()
        {
            HandleBack();
        }

        public override void HandleBack()
        {
            // A sub-panel steps back to the main menu; only from Main does back reach the base
            // dialog behaviour.
            if (_currentPanelType == EnchantmentPanelType.Main)
            {
                base.HandleBack();                                
            }
            else
            {
                ChangePanelsState(EnchantmentPanelType.Main);
            }
        }
        
        public override bool ShouldCloseChat()
        {
            return true;
        }
        
        private void OnEnable()
        {
            // Subscribing in OnEnable and unsubscribing in OnDisable keeps a hidden dialog from
            // switching panels and avoids double subscription on re-enable.
            _mainPanel.OnPanelSelected += ChangePanelsState;
        }

        private void OnDisable()
        {
            _mainPanel.OnPanelSelected -= ChangePanelsState;
        }

        private void DisableAllPanels()
        {
            for (int i = 0; i < _panels.Length; i++)
            {
                _panels[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Returns the first panel whose Type equals the current type, or null if none matches.
        /// </summary>
        private BaseEnchantmentPanel GetActivePanel()
        {
            for (int i = 0; i < _panels.Length; i++)
            {
                if (_panels[i].Type == _currentPanelType)
                {
                    return _panels[i];
                }
            }

            return null;
        }

        public override bool ShouldBeClosedByClickOutside()
        {
            return false;
        }

        public override System.Nullable<Vector3> CameraPosition()
        {
            // The camera target is the centre of the gemstone room looked up by type in the
            // current location.
            RoomBase room = Game.Instance.Location.Rooms.GetRoomByType(global::Sh.Settings.Room.Types.Type.GEMSTONE_ROOM);
            return room.GetCenter();
        }

        public void InfoButtonClick()
        {
            // Tooltip appears only for panels that expose the info button; it is shown under the
            // enclosing GuiBase at the anchor's position, then the panel fills its content.
            if (_currentPanel != null && _currentPanel.HasInfoAndBackButton())
            {
                SimpleTooltipWithHeaderLeftAligned tooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltipWithHeaderLeftAligned>(GetComponentInParent<GuiBase>(), _infoTooltipPosition.position);
                _currentPanel.PrepareInfoTooltip(tooltip);
            }
        }
    }
}
