/*
 * Gives each character listed by the base container the score the server reported for that
 * character id. The rating entries then hand that score to the base class as their rating.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;

namespace Sh.Portal
{
    /// <summary>
    /// The portal's farmers top: the players the server listed with their scores, highest first,
    /// places from 1.
    /// </summary>
    public class PortalRatingTopContainer : RatingTopCharacterContainer<PortalRatingTopContainer.RatingEntry, PortalRatingTopContainer.Extension>
    {
        public class Extension : RatingTopCharacterDataExtension
        {
            public int Scores;
        }

        public class RatingEntry : RatingTopCharacterEntry<Extension>
        {
            public RatingEntry(Extension extension) : base(extension) { }

            /// <summary>
            /// The rating used for ordering is exactly the stored score.
            /// </summary>
            public override int GetRating() { return Ext.Scores; }
        }

        public PortalRatingTopContainer(CharactersWithClansInfo characters, IList<PortalFarmersTopResponse.Types.Entry> entries) : base(characters)
        {
            // ToDictionary throws if the server lists the same character id twice.
            var scores = entries.ToDictionary(entry => entry.CharacterId, entry => entry.Scores);
            foreach (var charInfo in ExtensionsList)
            {
                // A character that is missing from the server entries gets a score of 0.
                charInfo.Scores = scores.ContainsKey(charInfo.Character.Id) ? scores[charInfo.Character.Id] : 0;
            }
        }

        protected override RatingEntry CreateRatingEntry(Extension extension)
        {
            return new RatingEntry(extension);
        }
    }
}
