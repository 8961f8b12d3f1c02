/*
 * Holds a tourney's rewards for one participation type: ranked awards grouped by place ranges, and
 * per-battle rewards from which tourney badge counts are summed. The public constructor copies
 * both lists out of the settings message and sorts the ranked awards by RewardPerPlaces' own
 * ordering. Additional rewards are attached to the ranked-award objects whose range covers a given
 * place, and Clone builds a new list from each entry's Clone result together with a fresh copy of
 * the battle rewards.
 */
using System;
using Sh.Settings;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sh.Data;
using Sh.ServerInteraction;
using Sh.Utils.Log;
using Type = Sh.ServerInteraction.BattleObject.Types.Type;


namespace Sh.Data
{
	
	
	public class TourneyRewardsByParticipate
	{
		private readonly List< RewardPerPlaces > _rankedAwards;

		private readonly List< TourneySettings.Types.BattleReward > _battleRewards;

		public TourneyRewardsByParticipate(TourneySettings.Types.RewardsPerParticipationType settings)
		{
			ParticipationType = settings.ParticipationType;
			_rankedAwards = new List<RewardPerPlaces>();
			foreach ( TourneySettings.Types.RewardsPerPlace obj in settings.RankedAwardsList )
			{
				_rankedAwards.Add( new RewardPerPlaces( obj.Places, obj.AwardsList ) );
			}
			// Sort uses RewardPerPlaces' own comparison, so RankedAwards comes out in that order
			// rather than in the order of the settings.
			_rankedAwards.Sort();
			_battleRewards = settings.BattleRewardList.ToList();
		}

		private TourneyRewardsByParticipate(List< RewardPerPlaces > rankedAwards, List< TourneySettings.Types.BattleReward > battleRewards, TourneyParticipationType participationType)
		{
			_rankedAwards = rankedAwards;
			// The battle rewards list is copied here, but the ranked-awards list passed in is
			// stored as it is, so Clone must pass a list of its own.
			_battleRewards = battleRewards.ToList();
			ParticipationType = participationType;
		}

		public TourneyParticipationType ParticipationType
		{
			get;
			private set;
		}

		public ReadOnlyCollection< RewardPerPlaces > RankedAwards
		{
			get
			{
				// Callers get a read-only view, not a copy; the RewardPerPlaces objects in it are
				// the same instances that AddAdditionalRewards changes.
				return _rankedAwards.AsReadOnly();
			}
		}

		public int GetGuaranteedTourneyBadgesForBattle(int battleIndex)
		{
			// Only the first reward with a matching BattleNum counts; a missing battle logs an
			// error and yields zero badges rather than throwing.
			TourneySettings.Types.BattleReward reward = _battleRewards.FirstOrDefault( (TourneySettings.Types.BattleReward reward1) => reward1.BattleNum == battleIndex );
			if ( reward == null )
			{
				Logger.Error( "TourneyRewardsByParticipate.GetGuaranteedRewardsForBattle no settings for battle index " + battleIndex );
				return 0;
			}
			return GetTourneyBadjesFromBattleReward( reward );
		}

		public bool HasTicketRewardsForBattle(int battleIndex)
		{
			return _battleRewards.Any( ( TourneySettings.Types.BattleReward reward ) => reward.BattleNum == battleIndex );
		}

		private static int GetTourneyBadjesFromBattleReward(TourneySettings.Types.BattleReward battleReward)
		{
			// Sums TOURNEY_BADGE values across every resources reward in the battle reward and
			// ignores other reward and resource types. Example: two resource rewards carrying 3
			// and 5 badges plus one other resource give 8.
			return ( from reward in battleReward.RewardsList where reward.Type == Reward.Types.Type.RESOURCES_REWARD select reward.GetExtension( ResourcesReward.Ext ).Resources.ValuesList into resources from value in resources where value.Type == ResourceType.TOURNEY_BADGE select value ).Sum( (Sh.Settings.Resources.Types.ResourceValue value) => value.Value );
		}

		public int GetGuaranteedTourneyBadgesForAllBattles()
		{
			// Adds badges over every battle reward entry, including several entries with the same
			// battle number, whereas the per-battle query uses only the first match.
			return _battleRewards.Sum(GetTourneyBadjesFromBattleReward);
		}

		private void AddRewardsForPlace(int place, IList< Reward > rewards)
		{
			foreach ( RewardPerPlaces obj in _rankedAwards )
			{
				// Ranges are inclusive at both ends and every matching range receives the rewards,
				// so overlapping ranges all get them; for example, place 3 matches both 1–3 and
				// 3–10.
				if ( place >= obj.PlacesRange.Min && place <= obj.PlacesRange.Max )
				{
					obj.SetAdditionalRewards( rewards );
				}
			}
		}

		public void AddAdditionalRewards(Dictionary< int, List< Reward > > additionalRewards)
		{
			foreach ( KeyValuePair< int, List< Reward > > obj in additionalRewards )
			{
				AddRewardsForPlace( obj.Key, obj.Value );
			}
		}

		public TourneyRewardsByParticipate Clone()
		{
			List< RewardPerPlaces > list = new List< RewardPerPlaces >();
			foreach ( RewardPerPlaces obj in _rankedAwards )
			{
				list.Add( obj.Clone() );
			}
			return new TourneyRewardsByParticipate( list, _battleRewards, ParticipationType );
		}
	}
}
