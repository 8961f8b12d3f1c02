/*
 * Holds the editable draft of a clan's settings and turns it into a ClanInfo request. A new draft
 * starts with empty texts, an open policy, the default locale, a random emblem and the first
 * minimum-rating step, while a draft built from existing clan data copies its fields. The minimum
 * rating is an index into the configured rating intervals, which IncrementRating and
 * DecrementRating cycle with wraparound. MinRating is re-read from the index after every change.
 * Validate trims and checks the texts, and ToProto runs it before building the request.
 */
namespace Scripts.UnityUI.Dialogs.Clans
{
    using System.Collections.Generic;
    using Sh;
    using Sh.ServerInteraction;
    using Sh.Settings;
    using Sh.UnityUI;
    using Sh.Utils;
    using UnityEngine;
    using Sh.Clans;
    using Log = Sh.Utils.Log;
    using Locale = Sh.Settings.Locale;

    public class CreateClanInfo
    {
        /// <summary>
        /// Shared by all instances, and every constructor reloads it from DataHelper.
        /// </summary>
        private static IList<int> _minRatingIntervals;
        
        /// <summary>
        /// Position in _minRatingIntervals, and MinRating always mirrors the entry at this index
        /// through SetMinRating.
        /// </summary>
        private int _minRatingIntervalIndex;
        
        internal string Name;
        internal string Description;
        internal ClanInfo.Types.ClanEmblem Emblem { get; set; }
        internal ClanInvitePolicy Policy;
        internal int MinRating { get; private set; }
        internal Locale CurrentLocale { get; private set; }

        public CreateClanInfo()
        {
            Name = string.Empty;
            Description = string.Empty;
            Policy = ClanInvitePolicy.OPEN;
            CurrentLocale = DataHelper.Locales.GetDefault();
            _minRatingIntervals = DataHelper.Clans.GetMinRatingIntervals();
            _minRatingIntervalIndex = 0;
            Emblem = ClanUtils.CreateRandomEmblem();
            SetMinRating();
        }
        
        public CreateClanInfo(IClanData clanData)
        {
            Name = clanData.Name;
            Description = clanData.Description;
            Policy = clanData.InvitePolicy;
            CurrentLocale = clanData.Locale;
            
            _minRatingIntervals = DataHelper.Clans.GetMinRatingIntervals();
            var clanRating = clanData.MinRatingToJoin;
            // A rating that is missing from the intervals falls back to the first step, so the
            // draft then shows that step and not the clan's stored value.
            if(!DataHelper.Clans.GetMinRatingIntervals().Contains(clanRating))
            {
                Log.Logger.Warning($"CreateClanInfo: 'minClanRatingIntervals' list doesn't contains value = {clanRating}");
                _minRatingIntervalIndex = 0;
            }
            else
            {
               _minRatingIntervalIndex = _minRatingIntervals.IndexOf(clanRating); 
            }
            Emblem = clanData.Emblem;
            SetMinRating();
        }
        
        /// <summary>
        /// Проверка параметров для запроса на создание клана
        /// </summary>
        public bool Validate()
        {
            // Trimming writes back into Name, so Validate changes the draft as well as checking
            // it, and only space characters are removed.
            Name = Name.Trim(' ');
            if(string.IsNullOrEmpty(Name) ||
                Name.Length < DataHelper.Clans.NameLength.Min)
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.Create.WrongNameLength"), Color.red);
                return false;
            }

            Description = Description.Trim(' ');
            // An empty description is allowed, but a non-empty one must reach the configured
            // minimum length.
            if(!string.IsNullOrEmpty(Description) &&
                Description.Length < DataHelper.Clans.DescriptionLength.Min)
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.Create.WrongDescription"), Color.red);
                return false;
            }

            return true;
        }
        
        public ClanInfo ToProto()
        {
            // A failed check is only logged, and the request is still built from the current
            // values.
            if(!Validate())
            {
                Log.Logger.Error("Wrong Create Clan Info! " + this);
            }
            var result = new ClanInfo(
                -1,
                Name,
                -1,
                Policy,
                Emblem,
                Description,
                MinRating,
                null,
                CurrentLocale.Id,
                null,
                null);
            return result;
        }

        public void DecrementRating()
        {
            // Wraps from the first step to the last: with four intervals, index 0 becomes 3.
            if(_minRatingIntervalIndex == 0)
                _minRatingIntervalIndex = _minRatingIntervals.Count - 1;
            else
                _minRatingIntervalIndex--;
            SetMinRating();
        }

        private void SetMinRating()
        {
            MinRating = _minRatingIntervals[_minRatingIntervalIndex];
        }

        public void IncrementRating()
        {
            // Wraps from the last step back to the first: with four intervals, index 3 becomes 0.
            if(_minRatingIntervalIndex == _minRatingIntervals.Count - 1)
                _minRatingIntervalIndex = 0;
            else
                _minRatingIntervalIndex++;
            SetMinRating();
        }

        public override string ToString()
        {
            return "Name -- "+Name+"\n Description -- "+Description+ "\n Policy -- "+Policy+"\n Locale -- "+CurrentLocale.Id+"\n MinRating -- "+MinRating;
        }

        public void SetLocale(Locale locale)
        {
            CurrentLocale = locale;
        }

        public void SetEmblem(ClanInfo.Types.ClanEmblem clanEmblem)
        {
            Emblem = clanEmblem;
        }
    }
}
