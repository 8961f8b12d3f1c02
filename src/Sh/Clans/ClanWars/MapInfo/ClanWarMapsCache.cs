/*
 * Keeps one ClanWarMapInfo per clan war id and routes server state, change and units-in-point
 * responses into the matching entry. Entries are created only by GetOrCreate, which also sends the
 * initial request. Responses for an id not yet in the cache are logged and dropped.
 */
using System.Collections.Generic;
using Sh.LocationState;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Utils.Log;

namespace Sh.Clans.ClanWars.MapInfo
{
	public class ClanWarMapsCache
	{
		public ClanWarMapsCache()
		{
			_cache = new Dictionary<long, ClanWarMapInfo>();
		}

		/// <summary>
		/// On the first call, the war matching ShortInfo's current id gets a full map request and
		/// any other id gets a war result request. Later calls re-request changes for a non-current
		/// war only while its ScoresResult is still null.
		/// </summary>
		public ClanWarMapInfo GetOrCreate(long clanWarId)
		{
			if (!_cache.ContainsKey(clanWarId))
			{
				var clanWarInfo = new ClanWarMapInfo(clanWarId);
				_cache[clanWarId] = clanWarInfo;
				if (clanWarInfo.ClanWarId == Main.Instance.Session.ClanManager.ClanWars.ShortInfo.ClanWarId)
				{
					ClanWarsCommands.RequestClanWarMap(clanWarInfo.ClanWarId);
				}
				else
				{
					ClanWarsHistoryCommands.RequestGetClanWarResult(clanWarId);
				}
				return clanWarInfo;
			}
			var info = _cache[clanWarId];
			if (info.ClanWarId !=
			    Main.Instance.Session.ClanManager.ClanWars.ShortInfo.ClanWarId && info.ScoresResult == null)
				ClanWarsCommands.RequestClanWarChanges(info.ClanWarId, info.Version);
			return info;
		}

		public bool Contains(long id)
		{
			return _cache.ContainsKey(id);
		}

		public void Dispose()
		{
			_cache.Clear();
		}

		private readonly Dictionary<long, ClanWarMapInfo> _cache;

		/// <summary>
		/// When the state request fails, the result is parsed. If the player is viewing the clan
		/// war map state in their own location, the location returns to the default state.
		/// </summary>
		public void ProcessState(ClanWarStateResponse response)
		{
			if (response.Result != ClanWarsOperationResult.SUCCESS)
			{
				ClanWarMapInfo.ParseClanWarOperationResult(response.Result);
				if (Game.IsOurNormalLocation() && Game.Instance.Location.GetState() is MainStateClanWarMap)
				{
					Game.Instance.Location.SetState(MainStateDefault.Instance);
				}
				return;
			}
			var clanWarId = response.State.ClanWarId;
			if (!_cache.ContainsKey(clanWarId))
			{
				Logger.Error("Can't find clanWarMap for map with id " + clanWarId);
				return;
			}
			var mapInfo = _cache[clanWarId];
			// A finished war is initialised from its final state alone; an active one also takes
			// the version, locker and result.
			if (response.State.HasFinishedState)
				mapInfo.InitFinished(response.State);
			else
				mapInfo.InitActive(response.State, response.Version, response.Locker, response.Result);
		}

		public void ProcessStateChanges(ClanWarStateChangesResponse response)
		{
			// Responses without changes are ignored.
			if (response.Changes == null)
				return;
			var clanWarId = response.Changes.ClanWarId;
			if (!_cache.ContainsKey(clanWarId))
			{
				Logger.Error("Can't find clanWarMap for map with id " + clanWarId);
				return;
			}
			var mapInfo = _cache[clanWarId];
			mapInfo.UpdateFromServer(response.Changes, response.Version, response.Locker, response.Result);
		}

		public void ProcessUnitsInPoint(ClanWarSquadUnitsInPointResponse response)
		{
		    if (!_cache.ContainsKey(response.ClanWarId))
		    {
		        Logger.Error("Can't find clanWarMap with id " + response.ClanWarId);
				return;
		    }
            var map = _cache[response.ClanWarId];
            map.UpdateUnits(response.PointId, response.SquadForClanList);
        }
    }
}
