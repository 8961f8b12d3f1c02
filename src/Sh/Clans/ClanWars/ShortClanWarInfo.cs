/*
 * Holds the client's short copy of the server's clan war state and derives when the war chat
 * closes. Refresh copies every field and reports whether any changed, then recomputes the close
 * time, which is saved in account-dependent shared data. Reset clears that saved time and drops to
 * NO unless clan wars are DISABLED. Chat counts as available only while wars are enabled and the
 * close time is still ahead.
 */
using System;
using Sh.ServerInteraction;

namespace Sh.Clans.ClanWars {
    public class ShortClanWarInfo {
        private const string ClanWarChatDieTimeKey = "clanwar_chat_die_time";
        private int _clanWarChatDieTime;
        private ShortClanWarState.Types.ActiveClanWarState _state = ShortClanWarState.Types.ActiveClanWarState.DISABLED;
        private int _finishTime = Int32.MaxValue;

        public ShortClanWarInfo() {
            
        }

        public int FinishTime {
            get { return _finishTime; }
        }

        public bool SquadOnTheMap { get; private set; }
        public long ClanWarId { get; private set; }

        /// <summary>
        /// Every field is overwritten; changed is the OR of the four comparisons, so it is true if
        /// any one of them differed.
        /// </summary>
        public void Refresh(ShortClanWarState state, out bool changed) {
            changed = false;

            changed |= _state != state.State;
            _state = state.State;

            changed |= _finishTime != state.StateFinishTime;
            _finishTime = state.StateFinishTime;

            changed |= (SquadOnTheMap != state.SquadOnTheMap);
            SquadOnTheMap = state.SquadOnTheMap;

            changed |= (ClanWarId != state.ClanWarId);
            ClanWarId = state.ClanWarId;

            // Called only for its side effect of updating and saving the cached chat close time;
            // the return value is unused here.
            GetClanWarChatDieTime();
        }

        public void Reset() {
            _clanWarChatDieTime = 0;
            SharedData.AccountDependent.SaveInt(ClanWarChatDieTimeKey, _clanWarChatDieTime);
            bool dontCare;
            // A DISABLED state is kept so the reset does not make clan wars look enabled.
            var state = (_state == ShortClanWarState.Types.ActiveClanWarState.DISABLED) ? _state : ShortClanWarState.Types.ActiveClanWarState.NO;
            Refresh(new ShortClanWarState(state, 0, 0L, false), out dontCare);
        }

        public bool ClanWarCanBeManaged() {
            return _state == ShortClanWarState.Types.ActiveClanWarState.MANAGEMENT;
        }

        public bool IsClanWarMatching() {
            return _state == ShortClanWarState.Types.ActiveClanWarState.MATCHING;
        }

        public bool IsClanWarsEnabledOnServer() {
            return _state != ShortClanWarState.Types.ActiveClanWarState.DISABLED;
        }

        public bool ClanWarCanBeStarted() {
            return _state == ShortClanWarState.Types.ActiveClanWarState.NO;
        }

        public bool IsFighting() {
            return _state == ShortClanWarState.Types.ActiveClanWarState.FIGHTING;
        }

        public bool IsClanWarActive() {
            return _state == ShortClanWarState.Types.ActiveClanWarState.MANAGEMENT || _state == ShortClanWarState.Types.ActiveClanWarState.FIGHTING;
        }

        internal void PlaceUnits() {
            SquadOnTheMap = true;
        }
        
        private int GetClanWarChatDieTime() {
            // The cached time is recomputed when unset, when not later than the finish time, or
            // while no war runs; otherwise it is returned as is.
            if (_clanWarChatDieTime == 0 || _clanWarChatDieTime <= FinishTime || _state == ShortClanWarState.Types.ActiveClanWarState.NO) {
                if (_state == ShortClanWarState.Types.ActiveClanWarState.MANAGEMENT) {
                    // Example: finish 1000, all battles lasting 3000 and 300 extra seconds give a
                    // close time of 4300.
                    _clanWarChatDieTime = FinishTime + DataHelper.ClanWars.ClanWarAllBattlesDuration + DataHelper.ClanWars.ClanWarChatAdditionalTimeSec;
                } else if (_state == ShortClanWarState.Types.ActiveClanWarState.FIGHTING) {
                    _clanWarChatDieTime = FinishTime + DataHelper.ClanWars.ClanWarChatAdditionalTimeSec;
                } else if (_state == ShortClanWarState.Types.ActiveClanWarState.NO && _clanWarChatDieTime > GameTime.ServerTime + DataHelper.ClanWars.ClanWarChatAdditionalTimeSec) {
                    _clanWarChatDieTime = GameTime.ServerTime + DataHelper.ClanWars.ClanWarChatAdditionalTimeSec;
                    SharedData.AccountDependent.SaveInt(ClanWarChatDieTimeKey, _clanWarChatDieTime);
                }
                if (_clanWarChatDieTime != 0) {
                    if (_state != ShortClanWarState.Types.ActiveClanWarState.NO) {
                        SharedData.AccountDependent.SaveInt(ClanWarChatDieTimeKey, _clanWarChatDieTime);
                    }
                } else {
                    // When no time was derived, the value saved for this account is used, or 0 if
                    // none was saved.
                    _clanWarChatDieTime = SharedData.AccountDependent.LoadInt(ClanWarChatDieTimeKey, 0);
                }
                return _clanWarChatDieTime;
            } else {
                return _clanWarChatDieTime;
            }
        }

        public int GetChatDieDelay() {
            // Example: close time 4300 at server time 4000 gives 300; a close time already passed
            // gives 0.
            return Math.Max(GetClanWarChatDieTime() -  GameTime.ServerTime, 0);
        }

        public bool IsChatAvailable() {
            return _state != ShortClanWarState.Types.ActiveClanWarState.DISABLED && GetChatDieDelay() > 0;
        }
    }
}
