/*
 * Shows a clan gift posted in chat. It loads the gift icon asynchronously, with a throbber shown
 * meanwhile. It also shows who sent the gift, the first resource in the gift, how many gifts
 * remain, and a claim button. The button is hidden for the player's own gift. For everyone else it
 * is greyed out once the gifts are gone, already taken, or the clan manager is locked. Clicking
 * greys it out at once and asks the clan manager for the gift.
 */
using System;
using Sh.Chat;
using Sh.Clans;
using Sh.ResourceLoading.Icons;
using Sh.ServerInteraction;
using static Sh.Settings.Resources.Types;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Sh.UnityUI
{

    public class ChatCarouselItemContentClanGift : ChatCarouselItemContent<ClanChatMessageClanGift>
    {
        [SerializeField]
        RectTransform _button;

        [SerializeField]
        Text _buttonLabel;

        [SerializeField]
        Image _icon;

        [SerializeField]
        GameObject _throbber;

        [SerializeField]
        Text _description;

        [SerializeField]
        PriceView _resources;

        [SerializeField]
        Text _restText;

        [SerializeField]
        Desaturation _desaturation;

        bool _locked;

        protected override void RefreshContent()
        {
            InitIcon();
            InitMessage();
            InitPrice();
            InitRestText();
            InitButton();
        }

        /// <summary>
        /// When several conditions hold, expired wins over taken, which wins over the default "get"
        /// label.
        /// </summary>
        void InitButtonLabel()
        {
            string text = String.Empty;
            if (ChatMessage.Data.GiftsExpired())
            {
                text = Localization.Get("LID.ClanEvent.Gift.NoGifts");
            }
            else if (ChatMessage.Data.ClanGift.Taken)
            {
                text = Localization.Get("LID.ClanEvent.Gift.Given");
            }
            else
            {
                text = Localization.Get("LID.ClanEvent.Gift.Get");
            }
            _buttonLabel.text = text;
        }

        void InitButton()
        {
            // The player's own gift gets no claim button, so the label and desaturation are set
            // only for gifts from other members.
            if (ChatMessage.Data.IsMyGift())
            {
                _button.gameObject.SetActive(false);
            }
            else
            {
                _button.gameObject.SetActive(true);

                _desaturation.SetDesaturate(
                    ChatMessage.Data.GiftsExpired() ||
                    ChatMessage.Data.ClanGift.Taken ||
                    Main.Instance.Session.ClanManager.IsLocked());

                InitButtonLabel();
            }
        }

        void InitRestText()
        {
            _restText.text = Localization.Get("LID.ClanEvent.Gift.Rest", ChatMessage.Data.ClanGift.Amount);
        }

        void InitPrice()
        {
            // Only the first resource value is shown. Indexing element zero requires the list to
            // be non-empty.
            ResourceValue price = ChatMessage.Gift.Resources.ValuesList[0];
            _resources.Init(price.Type, price.Value, false, true, true);
        }

        void InitMessage()
        {
            if (ChatMessage.Data.IsMyGift())
            {
                // The "from me" text is wrapped in a rich-text color tag to highlight it.
                _description.text = "<color=#fffc35>" + Localization.Get("LID.ClanEvent.Gift.FromMe") + "</color>";
            }
            else
            {
                _description.text = Localization.Get("LID.ClanEvent.Gift.FromMember");
            }
        }

        void InitIcon()
        {
            // The icon stays hidden behind the throbber until the loader's callback runs. The
            // callback then swaps them and keeps the icon's aspect ratio.
            _icon.gameObject.SetActive(false);
            _throbber.SetActive(true);
            var loader = RawIconLoader.GetOrCreate(_icon.gameObject);
            loader.Load(_icon, () =>
            {
                _throbber.SetActive(false);
                _icon.gameObject.SetActive(true);
                _icon.preserveAspect = true;
            }, ChatMessage.Gift.Icon);
        }

        public void OnClick()
        {
            // Clicks are ignored while the clan manager is locked.
            if (Main.Instance.Session.ClanManager.IsLocked())
            {
                return;
            }
            // The button is greyed out before the request is sent, so it looks used even before
            // any reply arrives.
            _desaturation.SetDesaturate(true);
            Main.Instance.Session.ClanManager.TryGetClanGift(ChatMessage.Data);
        }
    }
}
