/*
 * Wraps two config messages, the global clan settings and the clan emblems with colors. It turns
 * them into limits, validators, price and donation lookups, emblem lookups and the linked role
 * objects of a clan. SetDataReader feeds both wrappers and then builds a priority-sorted copy of
 * the role definitions, so CreateRolesForClan depends on SetDataReader having run; Clear leaves
 * that copy in place. Getters read the current message on each call; ResetDonationPeriodSeconds
 * alone checks IsReady, and it answers with one day in seconds before the data is available.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.Clans;
using ClanResource = Sh.Clans.ClanResource;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh
{
    public class DataHelperClans : IDataHelperElement
    {
        private IMessageWrapper<GlobalClanSettings> _data;
        private IMessageWrapper<ClanEmblemsAndColors> _emblemAndColors;
        /// <summary>
        /// Role definitions in ascending Priority order; null until the first SetDataReader.
        /// </summary>
        private List<GlobalClanSettings.Types.ClanRoleDefinition> _definitions;

        public DataHelperClans()
        {
            _data = MessagesReaderFactory.CreateForMessage(GlobalClanSettings.DefaultInstance,
                (uint) Config.CONFIG_GLOBAL_CLAN_SETTINGS);
            _emblemAndColors = MessagesReaderFactory.CreateForMessage(ClanEmblemsAndColors.DefaultInstance,
                (uint) Config.CONFIG_CLAN_ICONS_SETTINGS);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _data.SetDataReader(reader);
            _emblemAndColors.SetDataReader(reader);
            PreloadData();
        }

        public void Clear()
        {
            _data.Clear();
            _emblemAndColors.Clear();
        }

        private void PreloadData()
        {
            // A fresh list is built each time, so re-reading does not keep roles from earlier
            // data.
            _definitions = new List<GlobalClanSettings.Types.ClanRoleDefinition>();
            foreach (var elem in _data.GetMessage().RolesList)
            {
                _definitions.Add(elem);
            }

            // Sorts by ascending Priority, so priorities 3, 1 and 2 come out as 1, 2, 3; that
            // order decides each role's neighbours in CreateRolesForClan.
            _definitions.Sort((a, b) => a.Priority - b.Priority);
            Logger.LogFormat("DataHelperClans.LoadRoleDefinitions initialized {0} roles", _definitions.Count);
        }

        public IntRange NameLength
        {
            get { return _data.GetMessage().NameLength; }
        }

        public IntRange DescriptionLength
        {
            get { return _data.GetMessage().DescriptionLength; }
        }

        public int MaxClanMembersCount
        {
            get { return _data.GetMessage().MaxClanMembersCount; }
        }

        public int MaxHighRanksCount
        {
            get { return _data.GetMessage().MaxHighRanksCount; }
        }

        public int InviteToClanTimeToLive
        {
            get { return _data.GetMessage().InviteRequestsTimeToLive; }
        }

        public int JoinRequestTimeToLive
        {
            get { return _data.GetMessage().JoinRequestTimeToLive; }
        }

        public int KickFromClanNotificationTimeToLive
        {
            get { return _data.GetMessage().KickFromClanNotificationTimeToLive; }
        }

        public int JoinDeclinedNotificationTimeToLive
        {
            get { return _data.GetMessage().JoinDeclinedNotificationTimeToLive; }
        }

        public int MaxDonatePiecesCountPerDay
        {
            get { return _data.GetMessage().ClanDonateSetting.MaxDonatePiecesCountPerDay; }
        }

        public int MaxDonatePiecesCountPerBid
        {
            get { return _data.GetMessage().ClanDonateSetting.MaxDonatePiecesCountPerBid; }
        }

        public int ResetDonationPeriodSeconds
        {
            get
            {
                // Before the settings are ready this falls back to one day in seconds instead of
                // reading the message.
                return !_data.IsReady()
                    ? GameScheduler.SecsInDay
                    : _data.GetMessage().ResetDonationPeriodSeconds;
            }
        }

        public int DuelInitiateSecondsToLive
        {
            get { return _data.GetMessage().DuelSettings.BidLifetime; }
        }

        public int MaxMessageOfTheDayLength
        {
            get { return _data.GetMessage().MaxMessageOfTheDayLength; }
        }

        public bool IsValidName(string value)
        {
            // Both bounds are inclusive, and null or empty text always fails; with a range of 3 to
            // 20, ab fails, abc and a 20-character name pass, and 21 characters fail.
            return !string.IsNullOrEmpty(value)
                   && value.Length >= _data.GetMessage().NameLength.Min
                   && value.Length <= _data.GetMessage().NameLength.Max;
        }

        public bool IsValidDescription(string value)
        {
            return !string.IsNullOrEmpty(value)
                   && value.Length >= _data.GetMessage().DescriptionLength.Min
                   && value.Length <= _data.GetMessage().DescriptionLength.Max;
        }

        public ResourcesCollection GetCreateClanPrice()
        {
            return ResourcesCollection.CreateFromData(_data.GetMessage().CreateClanPrice);
        }

        public IList<int> GetMinRatingIntervals()
        {
            return _data.GetMessage().MinClanRatingIntervalsList;
        }

        public ClanEmblemBack GetClanEmblemBack(int id)
        {
            // Scans the backs twice, once to test for a match and once to fetch the first match;
            // unknown ids log an error and return the default instance.
            if (_emblemAndColors.GetMessage().BacksList.Any(item => item.Id == id))
            {
                return _emblemAndColors.GetMessage().BacksList.First(item => item.Id == id);
            }
            Logger.Error("can't find clan emblem back with id " + id);
            return ClanEmblemBack.DefaultInstance;
        }

        public ClanColor GetClanColor(int id)
        {
            if (_emblemAndColors.GetMessage().ColorsList.Any(item => item.Id == id))
            {
                return _emblemAndColors.GetMessage().ColorsList.First(item => item.Id == id);
            }
            Logger.Error("can't find clan color with id " + id);
            return ClanColor.DefaultInstance;
        }
        
        public IList<ClanEmblemFrame> GetEmblemFrames()
        {
            return _emblemAndColors.GetMessage().FramesList;
        }

        public IList<ClanEmblemBack> GetEmblemBacks()
        {
            return _emblemAndColors.GetMessage().BacksList;
        }

        public IList<ClanEmblemIcon> GetEmblemIcons()
        {
            return _emblemAndColors.GetMessage().IconsList;
        }

        public IList<ClanColor> GetEmblemColors()
        {
            return _emblemAndColors.GetMessage().ColorsList;
        }

        public ClanEmblemIcon GetEmblemIcon(int iconId)
        {
            // Unlike the back and color lookups there is no fallback here: First throws
            // InvalidOperationException when no icon has the id.
            return _emblemAndColors.GetMessage().IconsList.First(item => item.Id == iconId);
        }

        public ClanDonateSettings.Types.ResourceDonateSetting GetDonationSettings(ResourceType resource, int grade)
        {
            // Walks every grade entry with the requested grade, so a later entry with the same
            // grade is still searched when an earlier one lacks the resource; the first matching
            // resource is returned.
            foreach (var gradeSetting in _data.GetMessage().ClanDonateSetting.SettingsPerGradeList)
            {
                if (gradeSetting.Grade != grade)
                {
                    continue;
                }
                foreach (var resourceSetting in gradeSetting.ResourceDonateSettingList) 
                {
                    if (resourceSetting.ResourceType == resource) 
                    {
                        return resourceSetting;
                    }
                }
            }
            Logger.Error("DataHelperClans.GetDonationSettings no settings for resource " + resource +
                         " grade " + grade);
            // When nothing matches, this logs an error and returns the default setting rather than
            // null.
            return ClanDonateSettings.Types.ResourceDonateSetting.DefaultInstance;
        }

        public IList<ClanDonateSettings.Types.ResourceDonateSetting> GetDonateSettingsForGrade(int grade)
        {
            var gradeSetting = _data.GetMessage().ClanDonateSetting.SettingsPerGradeList.FirstOrDefault(
                item => item.Grade == grade);
            if (gradeSetting != null)
            {
                return gradeSetting.ResourceDonateSettingList;
            }
            Logger.Error("DataHelperClans.GetDonateSettingsForGrade no settings for grade " + grade);
            // A missing grade yields a new empty list, so callers can iterate without a null
            // check.
            return new List<ClanDonateSettings.Types.ResourceDonateSetting>();
        }

        public int GetDonateRequestCooldown(int grade)
        {
            foreach (var setting in _data.GetMessage().ClanDonateSetting.SettingsPerGradeList)
            {
                if (setting.Grade == grade)
                {
                    return setting.DonateBidCdSec;
                }
            }
            Logger.Error("DataHelperClans.GetDonateRequestCooldown no settings for grade " + grade);
            // An unknown grade falls back to one day in seconds as the cooldown.
            return GameScheduler.SecsInDay;
        }

        public static ClanResource.ClanResourceRewardChestState GetChestRewardStateFromIndexes(int chestIndex,
            int earnedChestIndex)
        {
            // Compares a chest's index with the earned index: equal gives Earned, lower gives
            // Close and higher gives Locked; with earned index 2, chest 1 is Close, chest 2 is
            // Earned and chest 3 is Locked.
            if (chestIndex == earnedChestIndex)
            {
                return ClanResource.ClanResourceRewardChestState.Earned;
            }
            return chestIndex <= earnedChestIndex
                ? ClanResource.ClanResourceRewardChestState.Close
                : ClanResource.ClanResourceRewardChestState.Locked;
        }

        public Dictionary<ClanMemberRole, IClanRole> CreateRolesForClan(ClanInfo clanInfo)
        {
            var roles = new List<IClanRole>();
            // Creates one role per definition in priority order, using the clan's alias for that
            // role when one exists and an empty string otherwise.
            foreach (var roleDefinition in _definitions)
            {
                var alias = clanInfo.RoleAliasesList.FirstOrDefault(item => item.Role == roleDefinition.Role);
                var aliasName = alias == null ? string.Empty : alias.Alias;
                roles.Add(new ClanRoleWithConstructor(roleDefinition, aliasName));
            }

            // Linking happens in a second pass because a role's next neighbour must exist before
            // it can be passed in; the first role gets no previous role and the last gets no next
            // role.
            for (var i = 0; i < _definitions.Count; ++i)
            {
                var role = roles[i] as ClanRoleWithConstructor;
                if (role != null)
                {
                    // For three roles, index 0 links null and role 1, index 1 links roles 0 and 2,
                    // and index 2 links role 1 and null.
                    role.Init(i <= 0 ? null : roles[i - 1], i >= roles.Count - 1 ? null : roles[i + 1]);
                }
            }

            var result = new Dictionary<ClanMemberRole, IClanRole>();
            foreach (var role in roles)
            {
                // Dictionary.Add throws ArgumentException if two definitions carry the same Role.
                result.Add(role.Role, role);
            }

            return result;
        }

        /// <summary>
        /// Builds a new role from the default definition with a null alias on every access, and
        /// Init is not called on it.
        /// </summary>
        public static IClanRole RoleError
        {
            get { return new ClanRoleWithConstructor(GlobalClanSettings.Types.ClanRoleDefinition.DefaultInstance, null); }
        }

        public IntRange RoleAliasLengthLimits
        {
            get { return _data.GetMessage().ClanAliasLengthRange; }
        }

        /// <summary>
        /// This subclass makes the base class's SetPreviousAndNext callable from this helper, so
        /// the roles can be linked after all of them are constructed.
        /// </summary>
        private class ClanRoleWithConstructor : ClanRole
        {
            public ClanRoleWithConstructor(GlobalClanSettings.Types.ClanRoleDefinition definition, string alias)
                : base(definition, alias)
            {
            }

            public void Init(IClanRole previous, IClanRole next)
            {
                SetPreviousAndNext(previous, next);
            }
        }
    }
}
