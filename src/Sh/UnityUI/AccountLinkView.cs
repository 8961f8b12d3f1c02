/*
 * Fills an account-link card: the linked platform's display name and icon come from the given
 * account data, and the player's name, level and rating come from the current session. A null
 * account leaves the platform name and icon as they were, but the player fields are written either
 * way.
 */
using UnityEngine;
using UnityEngine.UI;
using Sh.ServerInteraction;

namespace Sh.UnityUI
{
    public class AccountLinkView : MonoBehaviour
    {
        [SerializeField]
        private Text _platformName = default;

        [SerializeField]
        private Image _platformIcon = default;

        [SerializeField]
        private Text _name = default;

        [SerializeField]
        private Text _level = default;

        [SerializeField]
        private Text _rating = default;

        [SerializeField]
        private SpriteStorage _spriteStorage = default;

        /// <summary>
        /// Google, Game Center and Facebook have their own sprite; every other account type falls
        /// back to the Android sprite.
        /// </summary>
        private Sprite GetPlatformIcon(AccountType type)
        {
            switch (type)
            {
                case AccountType.GOOGLE_ACCOUNT:
                    return _spriteStorage.GetSprite("GOOGLE_ACCOUNT");
                case AccountType.GAME_CENTER:
                    return _spriteStorage.GetSprite("GAME_CENTER");
                case AccountType.FACEBOOK:
                    return _spriteStorage.GetSprite("FACEBOOK");
                default:
                    return _spriteStorage.GetSprite("ANDROID");
            }
        }

        public void Init(AccountData accountData)
        {
            if (accountData != null)
            {
                var name = AccountsManager.Instance.GetAlias(accountData.Account);
                // The stored alias wins. The server nick is used only when the alias is null or
                // empty and the nick is not.
                if(string.IsNullOrEmpty(name) && 
                   string.IsNullOrEmpty(accountData.Nick) == false)
                {
                    name = accountData.Nick;
                }

                if (name != null)
                {
                    // Each space becomes a line break, so a multi-word name stacks one word per
                    // line.
                    _platformName.text = name.Replace(" ", "\n");
                }

                _platformIcon.sprite = GetPlatformIcon(accountData.Type);
            }

            var player = Main.Instance.Session.Owner;

            // An empty player name shows the localized default contact text instead.
            _name.text = !string.IsNullOrEmpty(player.Name)
                ? player.Name
                : Localization.Get("LID.DefaultContact.You");

            _level.text = player.Level.ToString();
            _rating.text = player.Rating.ToString();
        }
    }
}
