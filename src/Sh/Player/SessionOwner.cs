/*
 * Keeps the session player's profile. Id, registration time and country come from the
 * authorization response, and the other fields are filled later from our location data and visitor
 * info. The player can be turned back into protocol objects, with clan membership read live from
 * the session's clan manager. It also tracks an attack-availability countdown that is recomputed
 * against server time on each read.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using Sh.Clans;
using Sh.ServerInteraction;
using ClanMember = Sh.ServerInteraction.ClanMember;

namespace Sh.Player
{
    /// <summary>
    /// Информация о нашем владельце сессии.
    /// </summary>
    public class SessionOwner
    {
        public SessionOwner(AuthorizationResponse authorizationResponse)
        {
            Id = authorizationResponse.GameId;
            AccountRegistrationTime = authorizationResponse.RegistrationTime;

            // A null or empty code leaves CountryCode at its default null instead of storing an
            // empty string.
            if (!string.IsNullOrEmpty(authorizationResponse.CountryCode))
            {
                CountryCode = authorizationResponse.CountryCode;
            }
        }

        public event Action<int> OnAvailableForAttackTimeChanged;
        
        public int Id { get; private set; }
        public int Level { get; private set; }
        public int Rating { get; private set; }
        public string Name { get; private set; }
        public int ThroneRoomGrade { get; private set; }
        public int AccountRegistrationTime { get; private set; }
        public int GameCreateTime { get; private set; }
        public bool IsPvpParticipant { get; private set; }
        public string CountryCode { get; private set; }

        /// <summary>
        /// The value left is derived on each read as receive time plus duration minus now. Example:
        /// set to 300 when ServerTime is 1000, a read at ServerTime 1120 returns 180. Nothing
        /// clamps the result, so it goes negative after expiry.
        /// </summary>
        public int AvailableForAttackTimeLeft
        {
            get => _availableForAttackReceiveTime + _availableForAttackTime - GameTime.ServerTime;
            set
            {
                _availableForAttackTime = value;
                _availableForAttackReceiveTime = GameTime.ServerTime;
                
                // Listeners get the duration as set, not the time left.
                OnAvailableForAttackTimeChanged?.Invoke(_availableForAttackTime);
            }
        }

        public void SetLevel(int value)
        {
            Level = value;
        }

        public void SetName(string value)
        {
            Name = value;
        }

        public void SetThroneRoomGrade(int value)
        {
            ThroneRoomGrade = value;
        }

        /// <summary>
        /// Clan membership comes from the clan manager at call time, not from any field here.
        /// </summary>
        public Character AsCharacterProto()
        {
            return new Character(Id, Name, Level, Rating, ThroneRoomGrade, AsClanMemeber(), true);
        }

        public CharacterWithClanInfo AsCharacterWithClanProto()
        {
            return new CharacterWithClanInfo(AsCharacterProto(), !ClanManager.IsPlayerInClan() ? null : ClanManager.GetPlayerClan().AsProto());
        }

        public void UpdateFromVisitorInfo(VisitorLocationInfo visitorInfo)
        {
            SetThroneRoomGrade(visitorInfo.ThroneLevel);
        }

        public void UpdateFromOurLocationData(OurNormalLocationData data)
        {
            // This also overwrites Id, replacing the id taken from the authorization response.
            LoadFromCharacter(data.Character);
            GameCreateTime = data.ExtendedPlayerInfo.CreateTime;
            IsPvpParticipant = data.ExtendedPlayerInfo.IsPvpParticipant;
        }

        private void LoadFromCharacter(Character data)
        {
            Name = data.Name;
            Level = data.Level;
            Rating = data.Rating;
            ThroneRoomGrade = data.Throne;
            Id = data.Id;
        }

        private static Clans.IClanManager ClanManager => Main.Instance.Session.ClanManager;

        private static ClanMember AsClanMemeber()
        {
            // Returns null when the player has no clan. Otherwise only the clan id and role are
            // filled, and the remaining arguments are null.
            return !ClanManager.IsPlayerInClan() ? null : new ClanMember(ClanManager.GetPlayerClan().Id, ClanManager.GetPlayerRole().Role, null, (ClanChestPeriodData)null);
        }

        private int _availableForAttackTime;
        private int _availableForAttackReceiveTime;
    }
}
