/*
 * Tracks a male and female unit through a fixed sequence of breeding phases, timed from a server
 * start time and ending in pregnancy. GetCurrentState maps elapsed server time onto the phase
 * lengths from the breeding settings. Update is called repeatedly by the owner. When the phase
 * changes, it runs that phase's action, and when the new phase is BREEDING it asks the living room
 * to begin kissing. Save and Load round-trip the start time, duration and both unit ids.
 */
using System;
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Units;

namespace Sh.Rooms
{
	public class BreedersPair
	{
		private int _startTime;
		private int _duration;
		private State lastState;
		
		private readonly List<State> _sortedStates;
		private readonly LivingRoomStateHolder _livingRoom;

		public Unit Male { get; private set; }
		public Unit Female { get; private set; }
		public int Duration { get { return _duration; } }

		/// <summary>
		/// List order matters because GetCurrentState adds these durations in sequence. INITED
		/// lasts 0 and PREGNANT has no end.
		/// </summary>
		private List<State> CreateStates()
		{
			var states = new List<State>
			{
				new State(BreedingState.INITED,     this, 0),
				new State(BreedingState.WATHCING,   this, DataHelper.Breeding.GetBreedingSettings().StandTime),
				new State(BreedingState.TALKING,    this, DataHelper.Breeding.GetBreedingSettings().TalkTime),
				new State(BreedingState.BREEDING,   this, DataHelper.Breeding.GetBreedingSettings().BreedingTime),
				new State(BreedingState.PREGNANT,   this, int.MaxValue),
			};

			return states;
		}

		private BreedersPair(LivingRoomStateHolder livingRoom, Unit male, Unit female)
		{	
			_livingRoom = livingRoom;
			Male = male;
			Female = female;
			_sortedStates = CreateStates();
			lastState = _sortedStates[0];
		}

		public static BreedersPair CreateNewPair(LivingRoomStateHolder livingRoom, Unit unit1, Unit unit2, int startTime)
		{
			// Whichever unit is MALE becomes Male and the other becomes Female; if unit1 is not
			// MALE, unit2 becomes Male.
			var male = unit1.Sex == Settings.Sex.MALE ? unit1 : unit2;
			var female = unit1.Sex == Settings.Sex.MALE ? unit2 : unit1;
			var pair = new BreedersPair(livingRoom, male, female);
		
			pair._startTime = startTime;
			// The full duration comes from settings on its own and is not the sum of the phase
			// lengths.
			pair._duration = DataHelper.Breeding.GetBreedingFullTime();
			
			unit1.SetInactive(false);
			unit2.SetInactive(false);
			
			return pair;
		}

		public static BreedersPair Load(LivingRoomStateHolder livingRoom, LivingRoomEntry.Types.Pair pairEntry)
		{
			var male = Game.Instance.Location.Units.GetUnitById(pairEntry.MaleId);
			var female = Game.Instance.Location.Units.GetUnitById(pairEntry.FemaleId);
			var pair = new BreedersPair(livingRoom, male, female);

			pair._startTime = pairEntry.StartTime;
			pair._duration = pairEntry.Duration;
			// Restores the phase that matches the elapsed time and runs its action at once, so a
			// pair loaded while already PREGNANT still gets its pregnancy set up.
			pair.lastState = pair.GetCurrentState();
			pair.lastState.MakeAction();

			return pair;
		}

		public LivingRoomEntry.Types.Pair Save()
		{
			return new LivingRoomEntry.Types.Pair(_startTime, Duration, Male.Id, Female.Id);
		}

		public bool IsValid()
		{
			return Male != null
			       && Female != null
			       && Male.Sex == Settings.Sex.MALE
			       && Female.Sex == Settings.Sex.FEMALE
			       && Female.IsBreedingAvailable();
		}

		public bool ParentsAreWorkers(WorkersContainer workers)
		{
			return workers.Contains(Male) && workers.Contains(Female);
		}

		public void Update()
		{
			// The timer is updated only when the female has one; the left time can go negative
			// after Duration has passed.
			if(Female.GetBreedingTimer() != null)
				Female.GetBreedingTimer().SetTime(GetLeftTime());

			var currentState = GetCurrentState();
			if (currentState == lastState)
				return;

			lastState = currentState;
			currentState.MakeAction();

			if (IsReadyToKiss())
				_livingRoom.BeginKissing(this);
		}

		private State GetCurrentState()
		{
			// Walks a running total of phase lengths. With stand 10, talk 5 and breeding 20,
			// elapsed 0 gives WATHCING, 12 gives TALKING and 30 gives BREEDING, while INITED
			// matches only negative elapsed time. If no total exceeds the elapsed time, the last
			// phase is returned.
			var timeFromStart = GameTime.ServerTime - _startTime;
			var totalTime = 0;
			foreach (var state in _sortedStates)
			{
				totalTime += state.GetTime();
				if (timeFromStart < totalTime)
					return state;
			}

			return _sortedStates[_sortedStates.Count - 1];
		}

		public bool IsFinished()
		{
			return Female.IsPregnant();
		}

		public void Reset()
		{
		}

		public int GetLeftTime()
		{
			return Duration - (GameTime.ServerTime - _startTime);
		}

		public float GetProgress()
		{
			// A zero Duration returns 0 instead of dividing; the result is not clamped, so it goes
			// above 1 once Duration has passed.
			return Duration == 0 ? 0 : (float)(GameTime.ServerTime - _startTime) / Duration;
		}

		public bool IsReadyToKiss()
		{
			return lastState.GetBreedingState() == BreedingState.BREEDING;
		}

		private class State
		{
			readonly BreedingState _type;
			readonly BreedersPair _pair;
			readonly int _originalTime;
			bool _actionDone;

			
			public State(BreedingState type, BreedersPair pair, int originalTime)
			{
				_type = type;
				_pair = pair;
				_originalTime = originalTime;
			}

			public void MakeAction()
			{
				// Each State runs its action at most once, even when Load and Update both reach
				// it.
				if (_actionDone)
					return;

				switch (_type)
				{
					case BreedingState.INITED:
						break;
					case BreedingState.WATHCING:
						break;
					case BreedingState.TALKING:
						break;
					case BreedingState.BREEDING:
						break;
					case BreedingState.PREGNANT:
						// Adds a PregnancyComponent only if the female has none, then sends the
						// pair's status through PregnancyCommands.
						if(_pair.Female.GetPregnancy() == null)
							_pair.Female.gameObject.AddComponent<PregnancyComponent>();

						PregnancyCommands.SendPregnancyStatus(_pair);
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}

				_actionDone = true;
			}

			public int GetTime() { return _originalTime; }
			public BreedingState GetBreedingState() { return _type; }
		}

		public enum BreedingState
		{
			INITED,
			WATHCING,
			TALKING,
			BREEDING,
			PREGNANT
		}
	}
}
