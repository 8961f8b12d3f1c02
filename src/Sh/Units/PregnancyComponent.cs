using Sh.ServerInteraction;
using UnityEngine;

namespace Sh.Units
{
    /// <summary>
    /// A pregnant unit: the pregnancy's start and length come from the server (on load, or in its
    /// answer to the pregnancy status); the unit shows pregnant until the component is removed at
    /// the birth.
    /// </summary>
    public class PregnancyComponent : MonoBehaviour, IUnitStateHolder
    {
        private Unit _unit;
        private int _startTime;
        private int _duration;

        public UnitEntry.Types.PregnancyState State { get; private set; }

        protected void Awake()
        {
            _unit = GetComponent<Unit>();
            _startTime = GameTime.ServerTime;
            _unit.VisualController.SetDirty();
        }

        public void Init(UnitEntry.Types.PregnancyState state)
        {
            State = state;
            _startTime = state.StartTime;
            _duration = state.Duration;
        }

        public void Load(UnitEntry entry)
        {
            if (entry.HasPregnancy)
                Init(entry.Pregnancy);
        }

        public int GetTotalDuration()
        {
            return _duration;
        }

        public int GetLeftTime()
        {
            return Mathf.Max(0, _startTime + _duration - GameTime.ServerTime);
        }

        protected void OnDestroy()
        {
            if (_unit != null)
            {
                _unit.GetWorker().OnPregnancyEnded();
                _unit.VisualController.SetDirty();
            }
        }
    }
}
