/*
 * A read-only copy of one voting's settings: id, duration, icon, description and its list of
 * variants. It logs a message when there are more than three variants.
 */
using Sh.Settings;
using Sh.Utils.Log;
using System.Collections.Generic;
using System.Linq;

namespace Sh {
	public class VotingData {
		public VotingData(Voting data) {
			Id = data.Id;
			Duration = data.Duration;
			Icon = data.Icon;
			Description = data.Description;

			// ToList copies the variants, so later changes to the source do not affect them.
			// GetVoteVariantList returns this same list.
			_variants = data.VariantsList.ToList();

			if (_variants.Count > 3) {
				Logger.Log("VotingData: item's count > 3, too many");
			}
		}

		public int Id { get; private set; }
		public int Duration { get; private set; }
		public string Icon { get; private set; }
		public string Description { get; private set; }

		private List<VoteVariant> _variants;

		public IList<VoteVariant> GetVoteVariantList() {
			return _variants;
		}
	}
}
