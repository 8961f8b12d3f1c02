using Sh.ServerInteraction;

namespace Sh.Battle.Visualizers
{
    /// <summary>
    /// A move's begin sets the unit walking and lasts until the unit's move ends (its done or its
    /// next begin), walking it every frame; a move's done puts the unit at the end point.
    /// </summary>
    public class MoveVisualizer : IBattleVisualizer
    {
        private readonly BattleUnit _unit;
        private readonly MoveBeginAction _beginAction;
        private readonly MoveDoneAction _doneAction;
        private bool _complete;

        public MoveVisualizer(BattleUnit unit, MoveBeginAction beginAction, MoveDoneAction doneAction)
        {
            _unit = unit;
            _beginAction = beginAction;
            _doneAction = doneAction;
        }

        public void OnEnter()
        {
            if (_unit == null)
            {
                _complete = true;
                return;
            }

            if (_beginAction != null)
            {
                _unit.MoveBegin(CoordinatesConverter.LogicToPhysical(_beginAction.XPos, _beginAction.YPos),
                    CoordinatesConverter.LogicToPhysical(_beginAction.XDir, _beginAction.YDir),
                    _beginAction.Speed, _beginAction.Teleport, () => _complete = true);
            }
            else
            {
                _unit.MoveDone(CoordinatesConverter.LogicToPhysical(_doneAction.XPos, _doneAction.YPos), _doneAction.Teleport);
                _complete = true;
            }
        }

        public void Update(float dt)
        {
            if (!_complete)
            {
                _unit.UpdateLogic(dt);
            }
        }

        public bool IsComplete()
        {
            return _complete;
        }

        public void OnExit()
        {
        }
    }
}
