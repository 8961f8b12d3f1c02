/*
 * Holds the captcha and debuff state sent by the server and decides which dialog to show around
 * battles. Server data arrives through Init for normal responses or through InitFromCrusade, and
 * both store it via ProcessingResponse, which raises OnGetCaptchaEvent. ValidateCaptcha sends the
 * chosen answer ids, and the reply goes back through Init and then raises OnValidateCaptchaEvent.
 * Success means the reply had no debuff state. The constructor subscribes to location-load and
 * time-tick events, and Dispose must be called to drop them. Clear resets the flags once the
 * captcha is passed or the debuff has run out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.Screens;
using Sh.Utils.Log;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI
{
    public class CaptchaController
    {
        #region Fields
        /// <summary>
        /// True while the server reports a debuff state; it gates both the captcha dialog and the
        /// skip and warning logic.
        /// </summary>
        private bool _isCaptchaRequired;
        /// <summary>
        /// Server time of the last validation reply that carried state; the solve cooldown counts
        /// from here.
        /// </summary>
        private int _lastCheckTime;
        private bool _isWaitingResponse;

        /// <summary>
        /// Absolute server time at which the debuff ends; zero until the server sends one.
        /// </summary>
        private int _debuffExpireTime;
        private int _questionId;
        private List<int> _answersList;
        /// <summary>
        /// Set by SetAttackFailReason and used up on the next load of the player's own location.
        /// </summary>
        private bool _attackFailReasonCaptcha;
        CaptchaAttentionDialog _captchaAttentionDialog;
        /// <summary>
        /// Limits the check after a battle to once until Clear runs.
        /// </summary>
        private bool _afterBattleCaptchaWindowWasShowAlready;
        #endregion

        #region event
        public event Action OnGetCaptchaEvent;
        public event Action<bool> OnValidateCaptchaEvent;
        #endregion

        #region api
        public CaptchaController()
        {
            _isWaitingResponse = false;
            AfterLocationLoadedCommands.Instance.AfterLocationLoadedAndCommandPackParsed += OnAfterLocationLoaded;
            Main.Instance.TimeUpdater.TimeStepPerformed += OnTimeTick;
        }

        public void Init( CaptchaDebuffStateResponse data)
        {
            // A null response or one without a state marks the captcha as not required. The stored
            // question and answers are not cleared.
            _isCaptchaRequired = data != null && data.HasCaptchaDebuffState;
            if (!_isCaptchaRequired)
                return;

            ProcessingResponse(data.CaptchaDebuffState);

            if (Game.IsOurNormalLocation())
                Main.Instance.ScreenManager.GetScreen<MainScreen>().TryRefreshMainButtons();
        }

        public void InitFromCrusade(CaptchaDebuffState data)
        {
            // A null crusade state leaves every flag as it was.
            if (data == null)
                return;

            _isCaptchaRequired = true;
            ProcessingResponse(data);
        }

        public void OnCrusadeBattleEndAndShowDialog()
        {
            CheckForBattleDebuff();
        }

        /// <summary>
        /// Runs after the player's own normal location loads while a captcha is required. A
        /// captcha-caused attack failure always triggers the check and resets its flag. Otherwise
        /// the check runs once after a battle of one of the listed types.
        /// </summary>
        private void OnAfterLocationLoaded()
        {
            if (!Game.IsOurNormalLocation())
                return;

            if (!_isCaptchaRequired)
                return;

            if (_attackFailReasonCaptcha)
            {
                CheckForBattleDebuff();
                _attackFailReasonCaptcha = false;
            }
            else
            {
                var lastBattleResult = Main.Instance.Session.LastBattleResult.Get();
                if (lastBattleResult != null && ! _afterBattleCaptchaWindowWasShowAlready)
                {
                    if (lastBattleResult.InitialState.BattleType == BattleType.PORTAL_BATTLE_TYPE ||
                        lastBattleResult.InitialState.BattleType == BattleType.TOURNEY_BATTLE_TYPE ||
                        lastBattleResult.InitialState.BattleType == BattleType.CRUSADE_BATTLE_TYPE ||
                        lastBattleResult.InitialState.BattleType == BattleType.PVP_BATTLE_TYPE ||
                        lastBattleResult.InitialState.BattleType == BattleType.PVE_BATTLE_TYPE ||
                        lastBattleResult.InitialState.BattleType == BattleType.INVASION_BATTLE_TYPE)
                    {
                        CheckForBattleDebuff();
                        _afterBattleCaptchaWindowWasShowAlready = true;
                    }
                }
            }
        }

        /// <summary>
        /// Seconds until another answer may be sent. With the last check at 100, a cooldown of 30
        /// and server time 120, this gives 10; it never goes below 0.
        /// </summary>
        public int SolveCaptchaCooldown => Math.Max(_lastCheckTime + DataHelper.CaptchaData.SolveCaptchaCooldown - GameTime.ServerTime, 0);

        /// <summary>
        /// True while fewer than the cooldown seconds have passed since the last validation reply.
        /// </summary>
        public bool NeedWaitBetweenCheck => (GameTime.ServerTime - _lastCheckTime) < DataHelper.CaptchaData.SolveCaptchaCooldown;

        /// <summary>
        /// Returns true only when there is neither an active debuff nor a required captcha.
        /// Otherwise it opens the debuff dialog, which takes precedence, or the captcha dialog, and
        /// returns false.
        /// </summary>
        public bool CheckForBattleDebuff()
        {
            if (IsDebuffActive())
            {
                _captchaAttentionDialog = Main.Instance.GuiManager.ShowDialog<CaptchaAttentionDialog>();
                return false;
            }

            if (_isCaptchaRequired)
            {
                var dialog = Main.Instance.GuiManager.ShowDialog<CaptchaDialog>();
                dialog.Init(this);
                return false;
            }

            return true;
        }

        public int GetQuestionId()
        {
            return _questionId;
        }

        public List<int> GetAnswerList()
        {
            return _answersList;
        }

        /// <summary>
        /// Remaining debuff seconds; an expiry at 1000 with server time 940 gives 60, and any time
        /// past expiry gives 0.
        /// </summary>
        public int DebuffExpireTime()
        {
            return Math.Max(_debuffExpireTime - GameTime.ServerTime, 0);
        }

        public bool IsDebuffActive()
        {
            return DebuffExpireTime() > 0;
        }

        public void ValidateCaptcha(List<int> slotIds)
        {
            // Ignores repeated answers until the server replies. The flag is cleared on every
            // reply, with or without the extension.
            if (_isWaitingResponse)
                return;
            _isWaitingResponse = true;

            CaptchaCommands.CheckCaptcha(slotIds, OnCaptchaValidationResponse);
        }
        #endregion

        #region internal
        /// <summary>
        /// A reply without the debuff extension releases the wait flag and reports failure, but
        /// leaves _lastCheckTime unchanged, so no cooldown starts.
        /// </summary>
        private void OnCaptchaValidationResponse(BaseResponse response)
        {
            var responseType = response.GetExtension<CaptchaDebuffStateResponse>(CaptchaDebuffStateResponse.Cmd);
            if (responseType == null)
            {
                Logger.Error("Captchacontroller.OnCaptchaValidationResponse: data is null");
                _isWaitingResponse = false;
                OnValidateCaptchaEvent?.Invoke(false);
                return;
            }

            _lastCheckTime = GameTime.ServerTime;
            _isWaitingResponse = false;

            // If state is present, Init stores the new question and raises OnGetCaptchaEvent
            // before the validation event below; if not, it marks the captcha as not required.
            Init(responseType);

            if (!responseType.HasCaptchaDebuffState)
            {
                // On success Clear runs before the event, so when the dialog then hides,
                // OnCloseCaptchaWindow finds nothing required and neither skips nor warns.
                Clear();
            }

            OnValidateCaptchaEvent?.Invoke(!responseType.HasCaptchaDebuffState);
        }

        /// <summary>
        /// The question and answers are overwritten only when the state carries a captcha;
        /// otherwise the earlier ones stay.
        /// </summary>
        private void ProcessingResponse(CaptchaDebuffState data)
        {
            _debuffExpireTime = data.DebuffExpireTime;
            if (data.HasCaptcha)
            {
                _questionId = data.Captcha.QuestionId;
                _answersList = data.Captcha.AnswersList.ToList();
            }

            OnGetCaptchaEvent?.Invoke();
        }

        /// <summary>
        /// Called from CaptchaDialog.Hide. If a captcha is still required, the server is told it
        /// was skipped, but only while no debuff is active, and the warning dialog is then shown.
        /// </summary>
        public void OnCloseCaptchaWindow()
        {
            if (!IsDebuffActive() && _isCaptchaRequired)
            {
                CaptchaCommands.SkipCaptcha();
            }

            if (_isCaptchaRequired)
            {
                var dlg = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
                dlg.InitOkDialog(
                    Localization.Get("LID.Attention"),
                    Localization.Get("LID.Captcha.Debuf.Description"),
                    Localization.Get("LID.Ok"));
            }
        }

        private void OnTimeTick()
        {
            // Requiring a nonzero expiry keeps this from clearing a captcha that never had a
            // debuff; once a real debuff runs out, the state is cleared on the next tick.
            if (_isCaptchaRequired && _debuffExpireTime > 0 && !IsDebuffActive())
            {
                Clear();
            }
        }

        private void Clear()
        {
            HideButtonOnMainScreen(); 
            _isCaptchaRequired = false;
            _attackFailReasonCaptcha = false;
            _afterBattleCaptchaWindowWasShowAlready = false;
            // Only the debuff dialog opened through this controller is closed here.
            if (_captchaAttentionDialog != null)
            {
                _captchaAttentionDialog.Hide(false);
            }
        }

        private void HideButtonOnMainScreen()
        {
            if (Game.IsOurNormalLocation())
                Game.Instance.GetMainScreen().DisableButton(ButtonType.Captcha);
        }

        /// <summary>
        /// Unsubscribes the handlers added in the constructor.
        /// </summary>
        public void Dispose()
        {
            AfterLocationLoadedCommands.Instance.AfterLocationLoadedAndCommandPackParsed -= OnAfterLocationLoaded;
            Main.Instance.TimeUpdater.TimeStepPerformed -= OnTimeTick;
        }

        public void ShowBattleDebuffDialog()
        {
            _captchaAttentionDialog = Main.Instance.GuiManager.ShowDialog<CaptchaAttentionDialog>();
        }

        public void SetAttackFailReason()
        {
            _attackFailReasonCaptcha = true;
        }
        #endregion
    }
}
