/*
 * Component on the trophy room that places trophy models on its pedestal anchors and shows a
 * marker when new trophies are available. InitWithRoomProto stores the room prototype and
 * registers the room with the TrophyManager. Start then waits for the room graphics loader; once
 * the graphics are loaded, the component finds the anchors, subscribes to PedestalChanged and
 * redraws every pedestal. _display is the marker: construction removes it and suppresses it, and
 * whether it exists decides whether trophies can be collected. OnDestroy undoes both event
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using Sh.LocationState;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.Trophy;
using Sh.UnityUI.LocationObjectsElements;
using Sh.Utils.Log;
using UnityEngine;

namespace Sh.Rooms
{
    public class TrophyRoom : MonoBehaviour, IRoomStateHolder, StateListeners.IConstructionListener
    {
        private Room _roomProto;
        /// <summary>
        /// UpdatePedestals returns early until this is set, because the anchors only exist after
        /// the room graphics are loaded.
        /// </summary>
        private bool _graphicsLoaded;
        /// <summary>
        /// The "new trophies" marker. It is non-null only while the marker is shown, and
        /// CanCollectTrophies and CollectTrophies rely on that.
        /// </summary>
        private AnchoredUiObjectWithComponent<RoomCompleteCraftGraphicsHolder> _display;

        /// <summary>
        /// Set by Load or OnConstructionStarted and cleared at the end of OnConstructionComplete.
        /// While it is set, SetNewTrophiesAvailable does nothing.
        /// </summary>
        private bool _inBuildState;

        /// <summary>
        /// Only the build state is restored. Save writes nothing, so no other state from this
        /// component is persisted.
        /// </summary>
        public void Load(RoomEntry roomEntry)
        {
            if (roomEntry.HasBuildState)
            {
                SetBuildState();
            }
        }

        public void Save(RoomEntry builder)
        {

        }

        public void InitWithRoomProto(Room roomProto)
        {
            // Must be set before the graphics load, because InitPedestalAnchors builds the anchor
            // root's name from this prototype.
            _roomProto = roomProto;
            
            Game.Instance.Location.TrophyManager.InitRoom(this);
        }

        /// <summary>
        /// Anchor transforms keyed by the pedestal id parsed from each anchor's name.
        /// </summary>
        private readonly Dictionary<int, Transform> _pedestalAnchors = new Dictionary<int, Transform>();

        /// <summary>
        /// The anchor root is the first direct child whose name starts with the room's graphics
        /// name. Without one, the method throws. Each child of that root whose name contains
        /// "Trophy" becomes an anchor, and the id is what remains after removing "Trophy":
        /// "Trophy3" maps to 3. Any remainder that int.Parse cannot read throws. Entries are
        /// overwritten, so a repeated call does not duplicate them.
        /// </summary>
        private void InitPedestalAnchors()
        {
            Transform pedestalAnchorsParent = null;
            string graphicrsName = GraphicUtils.GetRoomGraphicsName(_roomProto);
            foreach (Transform child in transform)
            {
                if (!child.gameObject.name.StartsWith(graphicrsName))
                {
                    continue;
                }

                pedestalAnchorsParent = child;
                break;
            }

            if (pedestalAnchorsParent == null)
            {
                throw new Exception("Can't find achors root");
            }


            foreach (Transform child in pedestalAnchorsParent)
            {
                if (!child.gameObject.name.Contains("Trophy"))
                {
                    continue;
                }

                string pedestalString = child.gameObject.name.Replace("Trophy", string.Empty);
                int pedestalId = int.Parse(pedestalString);
                _pedestalAnchors[pedestalId] = child;
            }
        }

        /// <summary>
        /// For each anchor that has a pedestal entry in the TrophyManager, this clears the anchor's
        /// children and spawns the trophy model if one is set. Anchors without an entry are left
        /// untouched.
        /// </summary>
        private void UpdatePedestals()
        {
            if (!_graphicsLoaded)
            {
                return;
            }

            Dictionary<int, Trophy.TrophyPedestal> pedestals = Game.Instance.Location.TrophyManager.Pedestals;

            foreach (int key in _pedestalAnchors.Keys)
            {
                if (!pedestals.ContainsKey(key))
                {
                    continue;
                }


                Trophy.TrophyPedestal pedestal = pedestals[key];

                // Unity's Destroy is deferred to the end of the frame, so childCount stays the
                // same during this loop and every old child gets removed.
                for (int i = 0; i < _pedestalAnchors[pedestal.PedestalId].childCount; i++)
                {
                    Destroy(_pedestalAnchors[pedestal.PedestalId].GetChild(i).gameObject);
                }

                // A pedestal with no trophy id, or with an id unknown to the trophy data, is left
                // empty after the clear above.
                if (pedestal.TrophyId == null || !DataHelper.Trophy.TrophyExists(pedestal.TrophyId.Value))
                {
                    continue;
                }

                string trophyModelName = Game.Instance.Location.TrophyManager.GetTrophyModelName(pedestal.TrophyId.Value);
                GameObject trophyPrefab = (GameObject) UnityEngine.Resources.Load("Prefabs/Trophy/" + trophyModelName);

                GameObject instance = Instantiate(trophyPrefab);
                Trophy.TrophyViewSettings settings = instance.GetComponent<Trophy.TrophyViewSettings>();
                instance.name = string.Format("Trophy_{0}_{1}", trophyModelName, pedestal.PedestalId);
                instance.transform.SetParent(_pedestalAnchors[pedestal.PedestalId]);
                // Shield pedestals use the prefab's shieldOffset. If the prefab has no
                // TrophyViewSettings, the model sits at the anchor origin.
                instance.transform.localPosition = (DataHelper.Trophy.IsShieldPedestal(key) && settings != null) ? settings.shieldOffset : Vector3.zero;
                instance.transform.localRotation = Quaternion.identity;
            }
        }

        private void Start()
        {
            RoomGraphicLoader gLoader = GetComponent<RoomGraphicLoader>();
            if (gLoader != null)
            {
                gLoader.loadedEvent += OnGraphicsLoaded;
            }
        }

        private void OnDestroy()
        {
            // The flag is reset so that a PedestalChanged call arriving late during teardown does
            // nothing.
            _graphicsLoaded = false;
            RoomGraphicLoader gLoader = GetComponent<RoomGraphicLoader>();
            if (gLoader != null)
            {
                gLoader.loadedEvent -= OnGraphicsLoaded;
            }

            // Game.Instance or its Location can already be gone when the object is destroyed, so
            // the unsubscribe is guarded.
            if (Game.Instance != null && Game.Instance.Location != null)
            {
                Game.Instance.Location.TrophyManager.PedestalChanged -= UpdatePedestals;
            }
        }

        private void OnGraphicsLoaded(RoomGraphicLoader sender)
        {
            // The flag must be set before UpdatePedestals below, or that call returns without
            // drawing anything.
            _graphicsLoaded = true;

            if (Game.Instance != null && Game.Instance.Location != null)
            {
                Game.Instance.Location.TrophyManager.CheckRestrictions();
                Game.Instance.Location.TrophyManager.PedestalChanged += UpdatePedestals;
            }

            // Anchors are built before the first redraw, which places the trophies that were
            // already assigned.
            InitPedestalAnchors();
            UpdatePedestals();

        }

        /// <summary>
        /// Removes the marker, if any, and marks the room as under construction.
        /// </summary>
        private void SetBuildState()
        {
            _inBuildState = true;
            if (_display == null)
            {
                return;
            }

            _display.Destroy();
            _display = null;
        }

        #region buildListener

        public void OnConstructionStarted()
        {
            SetBuildState();
        }

        /// <summary>
        /// Restrictions are rechecked before asking about new trophies. The marker is shown
        /// directly, because SetNewTrophiesAvailable would reject it while _inBuildState is still
        /// set. If the trophy room is the currently selected room, the location returns to the
        /// default state. The build flag is cleared last.
        /// </summary>
        public void OnConstructionComplete()
        {
            Game.Instance.Location.TrophyManager.CheckRestrictions();
            if (Game.Instance.Location.TrophyManager.HasNewTrophies())
            {
                ShowNewTrophiesAvailable();
                if (Game.Instance.Location.GetState() is MainStateSelectedRoom && ((MainStateSelectedRoom)Game.Instance.Location.GetState()).GetSelectedRoom().Room.Type == Room.Types.Type.TROPHY_ROOM)
                {
                    Game.Instance.Location.StateManager.SetState(MainStateDefault.Instance);
                }
            }
            _inBuildState = false;
        }

        public void OnInstantUpgrade(){}

        #endregion

        public void CancelGrade(){}


        /// <summary>
        /// Ignored while the room is being built or while the marker is already shown, so at most
        /// one marker exists through this path.
        /// </summary>
        public void SetNewTrophiesAvailable()
        {
            if (_inBuildState)
            {
                return;
            }

            if (_display != null)
            {
                return;
            }

            ShowNewTrophiesAvailable();
        }

        private void ShowNewTrophiesAvailable()
        {
            // No marker is created when IsNotOurNormalLocation is true.
            if (Game.IsNotOurNormalLocation())
            {
                return;
            }

            _display = Main.Instance.GuiFactory.CreateAnchoredUiObject<RoomCompleteCraftGraphicsHolder>();
            _display.FitInRoom(UIUtils.LocationUICanvas, GetComponent<RoomBase>());
            _display.GetComponent().SetIcon("trophy");
        }

        /// <summary>
        /// Does nothing unless the marker is shown. If there are new trophies, the open dialog gets
        /// the trophies to open; otherwise the general trophies dialog is shown. The marker itself
        /// is not removed here.
        /// </summary>
        public void CollectTrophies()
        {
            if (_display == null)
            {
                return;
            }

            if (Game.Instance.Location.TrophyManager.HasNewTrophies())
            {
                OpenTrophyDialog dialog = Main.Instance.GuiManager.ShowDialog<OpenTrophyDialog>();
                dialog.Init(Game.Instance.Location.TrophyManager.GetTrophiesToOpen());
            }
            else
            {
                Main.Instance.GuiManager.ShowDialog<TrophiesDialog>().Init();
            }
        }

        public void ClearNewTrophiesDisplay()
        {
            if (_display == null)
            {
                return;
            }

            _display.Destroy();
            _display = null;
        }

        public bool CanCollectTrophies()
        {
            return _display != null;
        }
    }
}
