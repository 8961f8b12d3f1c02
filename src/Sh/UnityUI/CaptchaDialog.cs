/*
 * A modal dialog in which the player ticks the equipment-tier slots that match a question and
 * submits them through the CaptchaController. Init subscribes to the controller's events and
 * builds the slots from the question and answer ids the controller already holds; OnDestroy
 * removes those subscriptions. ConfirmClick sends the ids of the ticked slots. A failed answer
 * without a debuff rebuilds the slots; any other outcome hides the dialog, and Hide then tells the
 * controller the window closed. During the solve cooldown the confirm button shows a throbber,
 * which a coroutine rechecks.
 */
using System.Collections;
using System.Collections.Generic;
using Sh.ResourceLoading.Icons;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.Utils;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI
{
    public class CaptchaDialog : BaseDialog
    {
        #region fields
        [SerializeField] private GameObject _dialogThrobber;
        [SerializeField] private Text _messageText;
        [SerializeField] private Text _okButtonLabel;
        [SerializeField] private GameObject _okButtonThrobber;
        [SerializeField] private Image _goblinImage;
        [SerializeField] private RectTransform _slotsContainer;
        [SerializeField] private CaptchaSlot _captchaSlotPrefab;

        private List<CaptchaSlot> _slots;
        private CaptchaController _captchaController;
        #endregion

        #region api
        public void Init(CaptchaController captchaController)
        {
            _captchaController = captchaController;
            // Each Init starts with a fresh slot list.
            _slots = new List<CaptchaSlot>();

            // The goblin image is shown only once its icon has loaded.
            RawIconLoader.Load(_goblinImage, "captchaGoblin", () =>
            {
                _goblinImage.gameObject.SetActive(true);
                _goblinImage.SetNativeSize();                
            });

            _captchaController.OnGetCaptchaEvent += OnCaptchaData;
            _captchaController.OnValidateCaptchaEvent += OnValidateCaptcha;

            // Sends no request; it renders whatever question the controller currently stores.
            GetCaptchaData();

        }

        protected void OnDestroy()
        {
            _captchaController.OnGetCaptchaEvent -= OnCaptchaData;
            _captchaController.OnValidateCaptchaEvent -= OnValidateCaptcha;
        }

        /// <summary>
        /// Clears the slots and shows the throbber, then calls OnCaptchaData straight away, which
        /// hides the throbber again.
        /// </summary>
        private void GetCaptchaData()
        {
            _slots.Clear();
            UIUtils.DestroyChildren(_slotsContainer.transform);

            _messageText.text = string.Empty;
            _dialogThrobber.SetActive(true);
            OnCaptchaData();
        }

        /// <summary>
        /// Also handles OnGetCaptchaEvent, so a new question from the server rebuilds every slot.
        /// </summary>
        private void OnCaptchaData()
        {
            var questionId = _captchaController.GetQuestionId();
            var answerList = _captchaController.GetAnswerList();

            _dialogThrobber.SetActive(false);
            RefreshButton();

            _slots.Clear();
            UIUtils.DestroyChildren(_slotsContainer.transform);

            // The question id is mapped to a localization id and translated, then wrapped in a
            // rich-text color tag in the common rarity's inventory color and inserted into the
            // description.
            var captchaTextLid = Localization.Get(DataHelper.CaptchaData.GetLID(questionId));
            var messageColor = RarityColors.GetColor(Rarity.COMMON, SlotColorType.Inventory);
            var colorTag = string.Format("<color=#{0}>{1}</color>", UIUtils.ColorToHex(messageColor), captchaTextLid);

            _messageText.text = Localization.Get(
                "LID.Captcha.Description",
                colorTag);

            foreach (var tierId in answerList)
            {
                var tier = DataHelper.EquipmentData.GetEquipmentTier(tierId);

                // Unknown tier ids are logged and skipped, so fewer slots than answers may appear.
                if (tier == null)
                {
                    Logger.ErrorFormat("CaptchaDialog::RequestCaptchaData - tier id={0} not found", tierId);
                    continue;
                }

                var slot = Instantiate(_captchaSlotPrefab);
                slot.Init(tierId, tier.Icon, tier.SkinColor);
                // Clicks only toggle the slot; nothing is sent until ConfirmClick.
                slot.SetUniqueClickHandler(OnSlotClick);
                slot.name = "CaptchaSlot_" + tierId;
                slot.transform.SetParent(_slotsContainer.transform, false);

                _slots.Add(slot);
            }

        }

        private void OnSlotClick(CaptchaSlot slot)
        {
            slot.Checked ^= true;
        }

        public void ConfirmClick()
        {
            // During the cooldown a click is ignored without any message.
            if (_captchaController.NeedWaitBetweenCheck)
                return;

            var selectedSlots = _slots.FindAll(d => d.Checked);


            // An empty selection shows a hint and sends nothing.
            if (selectedSlots.Count == 0)
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Captcha.SelectSlotMessage"));
                return;
            }

            var ids = new List<int>();
            foreach (var captchaSlot in selectedSlots)
            {
                ids.Add(captchaSlot.ID);
            }

            _captchaController.ValidateCaptcha(ids);
            // The throbber is shown even when the controller drops the call because a reply is
            // still pending.
            ShowButtonThrobber(true);
        }

        private void ShowButtonThrobber(bool value)
        {
            _okButtonLabel.gameObject.SetActive(!value);
            _okButtonThrobber.gameObject.SetActive(value);
        }

        private void OnValidateCaptcha(bool success)
        {
            // A wrong answer with no debuff shows a message and rebuilds the slots for another
            // try. A success, or a failure that started a debuff, closes the dialog.
            if (!_captchaController.IsDebuffActive() && !success)
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Captcha.Incorrectly"));
                ShowButtonThrobber(false);
                GetCaptchaData();
            }
            else
            {
                Hide(false);
            }
        }

        /// <summary>
        /// The immediate argument is ignored, and base.Hide runs with its default. Stopping the
        /// coroutines first ends the refresh loop before the controller is notified.
        /// </summary>
        public override void Hide(bool immediate = false)
        {
            StopAllCoroutines();
            base.Hide();
            _captchaController.OnCloseCaptchaWindow();
        }

        /// <summary>
        /// During the cooldown the label is hidden and the throbber shown, and a recheck is
        /// scheduled once the remaining seconds have passed.
        /// </summary>
        private void RefreshButton()
        {
            var cooldownActive = _captchaController.NeedWaitBetweenCheck;

            _okButtonLabel.gameObject.SetActive(!cooldownActive);
            _okButtonThrobber.gameObject.SetActive(cooldownActive);

            if (cooldownActive)
            {
                var delay = _captchaController.SolveCaptchaCooldown;
                StartCoroutine(RefreshButtonInNextTime(delay));
            }
        }

        /// <summary>
        /// Calls RefreshButton every delay seconds, using the same delay each time, until
        /// StopAllCoroutines in Hide ends it; with 10 seconds of cooldown left, the first recheck
        /// runs after 10 s.
        /// </summary>
        private IEnumerator RefreshButtonInNextTime(int delay)
        {
            while (true)
            {
                yield return new WaitForSeconds(delay);
                RefreshButton();
            }
        }
        #endregion

        #region BaseDialog override
        public override bool IsModal()
        {
            return true;
        }
        #endregion
    }
}
