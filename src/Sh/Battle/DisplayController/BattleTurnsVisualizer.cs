/*
 * Keeps the set of turn visualizers that are currently playing. AddTurn creates one through the
 * factory, enters it and adds it to the list. Update advances every visualizer with the frame
 * delta, then exits and drops the ones that report completion. The whole list is frozen while any
 * visualizer waits for an action, and IsComplete is true once the list is empty.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Battle.Visualizers;
using Sh.ServerInteraction;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Sh.Battle.DisplayController
{
    public class BattleTurnsVisualizer
    {
        private readonly List<TurnVisualizer> _currentVisualizers;
        private readonly VisualizersFactory _visualizersFactory;


        public BattleTurnsVisualizer(VisualizersFactory visualizersFactory)
        {
            _currentVisualizers = new List<TurnVisualizer>();
            _visualizersFactory = visualizersFactory;
        }

        public bool IsComplete()
        {
            return _currentVisualizers.Count == 0;
        }

        // only updates currentVisualizers
        public void Update(float dt)
        {
            if (Paused())
            {
                return;
            }

            for (int i = 0; i < _currentVisualizers.Count; i++)
            {
                var turnVisualizer = _currentVisualizers[i];
                turnVisualizer.Update(dt);
                if (turnVisualizer.IsComplete())
                {
                    turnVisualizer.OnExit();
                    _currentVisualizers.RemoveAt(i);
                    // Step the index back after a removal so the element that shifted into slot i
                    // is not skipped. With A, B, C and B done at i = 1, C moves to index 1 and is
                    // updated next.
                    i--;
                }
            }
        }

        public bool Paused()
        {
            return _currentVisualizers.Any(turnVisualizer => turnVisualizer.IsWaitingForAction());
        }

        public void AddTurn(BattleTurn turn)
        {
            var turnVisualizer = _visualizersFactory.CreateForTurn(turn);
            turnVisualizer.OnEnter();
            _currentVisualizers.Add(turnVisualizer);
        }
    }
}
