/*
 * Builds the shared content of a room upgrade dialog. The sealed Init creates the optional warning
 * and action panels from prefabs and lets subclasses adjust them in InitUpgradeRoom. It then fills
 * the warning and parents both panels to the dialog. When premium info is shown, it adds a premium
 * button carrying the build-time reduction percentage. SetWarning checks whether the room's next
 * grade may be built and disables the upgrade when a restriction message comes back.
 */
using Sh.Checkers;
using Sh.Rooms;
using Sh.Settings;
using Sh.UnityUI.Dialogs.Premium;
using UnityEngine;

namespace Sh.UnityUI
{
    public class BaseUpgradeRoomDialog : BaseRoomDialog
    {
        [SerializeField]
        protected UpgradeRoomComponent _actionPanelPrefab;
        [SerializeField]
        protected RoomUpgradeWarningPanel _warningPanelPrefab;
        [SerializeField]PremiumRoomUpgradeButton _premiumButtonPrefab;

        protected UpgradeRoomComponent _upgradeRoom;
        protected RoomUpgradeWarningPanel _warning;
                
        /// <summary>
        /// Sealed, so subclasses hook in through InitUpgradeRoom, which runs after both panels
        /// exist but before they are parented to the dialog.
        /// </summary>
        protected sealed override void Init()
        {
            if (_warningPanelPrefab != null)
            {
                _warning = Instantiate(_warningPanelPrefab).GetComponent<RoomUpgradeWarningPanel>();
            }
            if (_actionPanelPrefab != null)
            {
                _upgradeRoom = Instantiate(_actionPanelPrefab).GetComponent<UpgradeRoomComponent>();
                // The action panel receives the room before any subclass code sees it.
                _upgradeRoom.Init(room);
            }


            InitUpgradeRoom();

            if (_warning != null)
            {
                // SetWarning may call DisableUpgrade, so the action panel has to be created before
                // this point.
                SetWarning();
                _warning.transform.SetParent(transform, false);
            }

            if (_upgradeRoom != null)
            {
                _upgradeRoom.transform.SetParent(transform, false);
            }

            if (DataHelper.PremiumAccountHelper.IsShowPremiumInfo())
            {
                bool hasFeatureTimeReduction = Main.Instance.Session.Features.HasFeature(Sh.Settings.LocationFeature.Types.FeatureType.BUILD_TIME_REDUCTION);
                // The session's feature is used when the location has it. Otherwise the premium
                // account helper's version is used.
                TimeReductionFeatureIntegrator timeReduction = hasFeatureTimeReduction ? Main.Instance.Session.Features.GetFeature<TimeReductionFeatureIntegrator>(Sh.Settings.LocationFeature.Types.FeatureType.BUILD_TIME_REDUCTION) : DataHelper.PremiumAccountHelper.GetFeature<TimeReductionFeatureIntegrator>(Sh.Settings.LocationFeature.Types.FeatureType.BUILD_TIME_REDUCTION);
                // The integrated reduction is a fraction turned into whole percent by truncation,
                // so 0.256 gives 25.
                int reductionValue = (int)((timeReduction.GetIntegratedTimeReduction()) * 100f);
                if (_premiumButtonPrefab != null)
                {
                    var feature = Instantiate(_premiumButtonPrefab, transform, false);
                    feature.Init(reductionValue, this);
                }
            }
        }

        protected virtual void InitUpgradeRoom()
        {
        }

        protected void SetWarning()
        {
            var room = this.room.Room;
            // Looks up the same room one grade higher, keeping its Id and StackSize.
            var upgradedRoom = DataHelper.GetRoom(room.Id, room.Grade + 1, room.StackSize);
            // The restriction check is made against the first throne level that allows the
            // upgraded grade.
            var firstValidThroneLevel = ThroneRoomSettings.GetFirstValidThroneLevelForUpgradeRoom(upgradedRoom.Id, upgradedRoom.Grade);
            var checkerCase = CheckerCaseFactory.CreateForCanUpgradeRoom(this.room, firstValidThroneLevel);
            var message = ComplexChecker.GetRestrictMessage(checkerCase);

            // An empty message means no restriction: the informational text is shown in the info
            // color and the upgrade stays enabled.
            if (string.IsNullOrEmpty(message))
            {
                _warning.SetText(Localization.Get("LID.Window.UpgradeRoom.Warning"), Palette.UpgradeDialog.Info);
            }
            else
            {
                _warning.SetText(message, Palette.UpgradeDialog.Warning);
                DisableUpgrade();
            }
        }

        protected void DisableWarning()
        {
            if (_warning != null) _warning.gameObject.SetActive(false);
        }

        protected void DisableUpgrade()
        {
            if (_upgradeRoom != null) _upgradeRoom.Disable();
        }
    }
}
