/*
 * Opens the unit info dialog for the unit id in the action's data as soon as the action starts,
 * and reports complete once the dialog has been opened.
 */
using Sh.Settings;
using Sh.Utils.Log;
using Sh.Units;

namespace Sh.Tutorial
{
    public class TutorialActionOpenUnitInfo : BaseTutorialAction
    {
        private int _unitId;

        private bool _showed;

        public TutorialActionOpenUnitInfo(TutorialAction action)
        {
            _unitId = action.GetExtension(TutorialOpenUnitInfo.Ext).UnitId;
        }

        protected override void OnStart()
        {
            // A zero id logs an error and returns without opening the dialog, so the action never
            // completes.
            if (_unitId == 0)
            {
                Logger.Error("unit id can't be zero!");
                return;
            }
            
            Unit unit = Game.Instance.Location.Units.GetUnitById(_unitId);
            Main.Instance.GuiManager.ShowDialog<UnityUI.UnitInfoDialog>().Init(unit);
            _showed = true;
        }

        protected override void OnStop()
        {
            
        }

        public override bool IsComplete()
        {
            return _showed;
        }
    }
}
