/*
 * Shows one account card in an account choice, either for the account in use or for another
 * account returned by an account check. The parameterless Init reads the current account and
 * session player and shows the stay button. The Init taking server data shows that account's
 * details and the load button instead, so each card offers one of the two actions.
 */
using UnityEngine;
using UnityEngine.UI;
using Sh.ServerInteraction;

namespace Sh.UnityUI
{
    public class AccountView : MonoBehaviour
    {
        [SerializeField] private Text _name = default;
        [SerializeField] private Text _level = default;
        [SerializeField] private Text _rating = default;
        [SerializeField] private Text _lastPlayed = default;
        [SerializeField] private Image _platformImage = default;
        [SerializeField] public Button loadButton = default;
        [SerializeField] public Button stayButton = default;
        [SerializeField] private SpriteStorage spriteStorage = default;

        private Sprite GetPlatformIcon(AccountType type)
        {
            switch (type)
            {
                case AccountType.GOOGLE_ACCOUNT:
                    return spriteStorage.GetSprite("GOOGLE_ACCOUNT");
                case AccountType.GAME_CENTER:
                    return spriteStorage.GetSprite("GAME_CENTER");
                case AccountType.FACEBOOK:
                    return spriteStorage.GetSprite("FACEBOOK");
                default:
                    return spriteStorage.GetSprite("ANDROID");
            }
        }

        public void Init()
        {
            _platformImage.sprite = GetPlatformIcon(AccountsManager.Instance.CurrentAccount.Type);

            var player = Main.Instance.Session.Owner;

            _name.text = !string.IsNullOrEmpty(player.Name)
                ? player.Name
                : Localization.Get("LID.DefaultContact.You");

            _level.text = player.Level.ToString();
            _rating.text = player.Rating.ToString();

            // Last-played time is hidden for the account in use, along with the load button.
            _lastPlayed.gameObject.SetActive(false);
            loadButton.gameObject.SetActive(false);
            stayButton.gameObject.SetActive(true);
        }

        public void Init(CheckAccountResponse.Types.AccountDataExt accountData)
        {
            _platformImage.sprite = GetPlatformIcon(accountData.AccountData.Type);

            // Level and rating are written only when the server sent them; otherwise the texts
            // keep whatever the prefab or an earlier Init left.
            if (accountData.HasLevel)
            {
                _level.text = accountData.Level.ToString();
            }

            if (accountData.HasRating)
            {
                _rating.text = accountData.Rating.ToString();
            }

            // An empty name from the server falls back to the localized default contact text.
            if (!string.IsNullOrEmpty(accountData.Name))
            {
                _name.text = !string.IsNullOrEmpty(accountData.Name)
                    ? accountData.Name
                    : Localization.Get("LID.DefaultContact.You");
            }
            else
            {
                _name.text = Localization.Get("LID.DefaultContact.You");
            }

            // A zero timestamp counts as absent. The shown value is the seconds elapsed between
            // server time and the last login, formatted by DateUtils.
            if (accountData.HasLastLoginTime && accountData.LastLoginTime != 0)
            {
                _lastPlayed.gameObject.SetActive(true);
                _lastPlayed.text = Localization.Get("LID.Account.LastPlayedTime",
                    DateUtils.FormatSeconds(GameTime.ServerTime - accountData.LastLoginTime, 2));
            }

            loadButton.gameObject.SetActive(true);
            stayButton.gameObject.SetActive(false);
        }
    }
}
