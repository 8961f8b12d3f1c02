/*
 * Tracks votings by id: their start times and the player's chosen results. These come from server
 * responses, rewards and the player's own votes. A voting seen for the first time gets a news
 * message, unless its settings show it has already ended. Dispose clears both maps.
 */
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils.Log;
using System.Collections.Generic;
using Sh.UnityUI.Dialogs.News;

namespace Sh {
	public class VoteController {
		private readonly Dictionary<int, int> _activeVotings = new Dictionary<int, int>(); // [id,startTime]
		private readonly Dictionary<int, int> _voteResults = new Dictionary<int, int>(); // [id, result]

		public void ProcessFromResponse(VotingsResponse response) {
			foreach (VotingsResponse.Types.VotingView votingData in response.VotingsList) {
				// A result is recorded only if it is present, nonzero and not already known, so a
				// server response never replaces a stored result.
				if (votingData.HasResult && votingData.Result != 0 && !_voteResults.ContainsKey(votingData.Id)) {
					_voteResults.Add(votingData.Id, votingData.Result);
				}

				if (!_activeVotings.ContainsKey(votingData.Id)) {
					_activeVotings.Add(votingData.Id, votingData.StartTime);
					AddNews(votingData.Id, votingData.StartTime);
				}
			}
		}

		/// <summary>
		/// A voting with no settings still gets news. One whose start plus duration is at or before
		/// the server time is skipped. Example: start 1000, duration 300 and server time 1300 give
		/// 0, so no news.
		/// </summary>
		private void AddNews(int id, int startTime) {
			VotingData data = DataHelper.Voting.GetVoteSetting(id);
			if (data != null && startTime + data.Duration - GameTime.ServerTime <= 0) {
				return;
			}

			VotingNewsMessage newsMessage = new VotingNewsMessage(id, startTime);
			Main.Instance.Session.NewsAggregator.Add(newsMessage);
		}

		public void AddVotingFromReward(VotingReward voteReward) {
			if (_activeVotings.ContainsKey(voteReward.VotingId)) {
				Logger.Warning("VoteController: ProcessFromResponse: we already have voting with id=" + voteReward.VotingId);
				return;
			}
			_activeVotings.Add(voteReward.VotingId, GameTime.ServerTime);

			AddNews(voteReward.VotingId, _activeVotings[voteReward.VotingId]);
		}

		/// <summary>
		/// The result is stored only for a voting that is already tracked. For an id that already
		/// has a result, Dictionary.Add throws before the request is sent. Otherwise the server
		/// request goes out whether or not the result was stored.
		/// </summary>
		public void SetVoteResult(int id, int result) {
			if (_activeVotings.ContainsKey(id)) {
				_voteResults.Add(id, result);
			}
			VoteCommands.Vote(id, result, OnVoteResponse);
		}

		private void OnVoteResponse(BaseResponse response) {
		}

		public bool IsAlreadyVoting(int id) {
			return _voteResults.ContainsKey(id);
		}

		/// <summary>
		/// Returns 0 when no result is stored, the same value ProcessFromResponse treats as having
		/// no result.
		/// </summary>
		public int GetVoteResult(int id) {
			if (IsAlreadyVoting(id)) {
				return _voteResults[id];
			}
			return 0;
		}

		/// <summary>
		/// Requires the id to be tracked and its settings to exist. Returns the voting's end time:
		/// start plus duration.
		/// </summary>
		public int GetAvailableTime(int id) {
			VotingData data = DataHelper.Voting.GetVoteSetting(id);
			return _activeVotings[id] + data.Duration;
		}

		public void Dispose() {
			_activeVotings.Clear();
			_voteResults.Clear();
		}
	}
}
