/*
 * Shows the premium subscription item. Its button text, headline and bonus view depend on the
 * session's premium state: active, expired, or never bought. RefreshContent sets the texts and
 * loads the icon asynchronously behind a throbber. While premium is active, RefreshBonusView shows
 * a countdown and starts a coroutine that refreshes when the time runs out. UpdateView is the
 * shared refresh path; it runs from that coroutine and from the PremiumChanged event, which is
 * subscribed only while the component is enabled.
 */
using System.Collections;
using Sh.Premium;
using Sh.ResourceLoading.Icons;
using Sh.UI;
using Sh.Utils.Log;

using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

namespace Sh.UnityUI {

public class ShopGoodContentPremium : ShopGoodContent<PremiumGoodEntity>
{
    [SerializeField]
    private Image _icon;
    [SerializeField]
    private Text _buttonText;
    [SerializeField]
    private GameObject _throbber;
    [SerializeField]
    private Text _nameText;
    [SerializeField]
    private Color _defaultTimeColor;
    [SerializeField]
    private Color _leftTimeColor;
    private IEnumerator _coroutine;

    protected override void PrepareData(PremiumGoodEntity shopGood)
    {
    }

    public override ShopGoodContentType GetShopGoodType()
    {
        return ShopGoodContentType.Premium;
    }

    public override void RefreshContent()
    {
        bool isPremiumActive = Main.Instance.Session.PremiumState.IsPremiumActive();
        // Active or expired premium shows the renew label; only a player who has never had premium
        // sees the info label.
        _buttonText.text = Localization.Get(isPremiumActive || Main.Instance.Session.PremiumState.IsPremiumWasExpired()
                                                 ? "LID.ShopDialog.Premium.RenewButton"
                                                 : "LID.ShopDialog.Premium.InfoButton");
        _nameText.text = GetLocalLocalizedName();
        var loader = GetComponent<RawIconLoader>();
        if (loader == null) loader = gameObject.AddComponent<RawIconLoader>();
        _icon.gameObject.SetActive(false);
        _throbber.SetActive(true);
        loader.Load(_icon, () =>
        {
            _icon.gameObject.SetActive(true);
            _throbber.SetActive(false);
        }, ShopGoodEntity.GetIconName());
    }

    public override void RefreshBonusView(ShopGoodBonusViewController bonusViewController)
    {
        if (Main.Instance.Session.PremiumState.IsPremiumActive())
        {
            // The warning color is used once the remaining time is at or below the account's hint
            // threshold. For example, with a threshold of 100 and 100 left, _leftTimeColor is
            // picked. GetLocalLocalizedName uses a strict less-than, so at exactly the threshold
            // the color changes but the hurry text does not appear yet.
            var timeColor = Main.Instance.Session.PremiumState.GetTimeToEnd() <= DataHelper.GetPremiumAccount(Main.Instance.Session.PremiumState.Id).RestTimeShowHintToBuy
                                ? _leftTimeColor
                                : _defaultTimeColor;
            bonusViewController.ShowTimerView(Localization.Get("LID.ShopDialog.PremiumTimerTitle"), Main.Instance.Session.PremiumState.GetTimeToEnd(), timeColor);
            _coroutine = WaitForEndOfTime();
            // Kept in _coroutine so that OnEnable can start it later if the object is inactive
            // now.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(_coroutine);
            }
        }
        else if (Main.Instance.Session.PremiumState.IsPremiumWasExpired())
        {
            // After premium has expired, a fixed "completed" text in black replaces the timer.
            bonusViewController.ShowDefaultView(Localization.Get("LID.ShopDialog.Premium.PremiumCompleted"), Color.black);
        }
        else
        {
            bonusViewController.Hide();
        }
    }

    public override string GetLocalizedName()
    {
        return ShopGoodEntity.GetLocalizedName();
    }

    public override string GetLocalizedLongDescription()
    {
        return ShopGoodEntity.GetLocalizedLongDescription();
    }

    public override ShopGoodCommon.BackgroundStateView GetBackgroundState()
    {
        return ShopGoodEntity.GetBackgroundState();
    }

    public void OnInfoClick()
    {
        ShopGoodEntity.TryPurchase();
    }

    private void UpdateView()
    {
        RefreshContent();
        OnRefreshView();
    }

    /// <summary>
    /// Returns the comfortable-play text before any premium, an empty string after expiry, the
    /// hurry text while active time left is below the hint threshold, and an empty string
    /// otherwise.
    /// </summary>
    private string GetLocalLocalizedName()
    {
        PremiumState state = Main.Instance.Session.PremiumState;
        if (!state.IsPremiumActive())
        {
            return state.IsPremiumWasExpired() ? string.Empty : Localization.Get("LID.ShopDialog.Premium.PlayComfortable");
        }

        if (state.GetTimeToEnd() < DataHelper.GetPremiumAccount(state.Id).RestTimeShowHintToBuy)
        {
            return Localization.Get("LID.ShopDialog.Premium.HurryToExtend");
        }

        return string.Empty;
    }

    private IEnumerator WaitForEndOfTime()
    {
        // The remaining time is read when the coroutine first runs and is waited as seconds;
        // UpdateView then rebuilds both the content and the bonus view.
        yield return new WaitForSeconds(Main.Instance.Session.PremiumState.GetTimeToEnd());
        UpdateView();
    }

    private void OnEnable()
    {
        Main.Instance.Session.PremiumState.PremiumChanged += UpdateView;
        if (_coroutine != null)
        {
            StartCoroutine(_coroutine);
        }
    }

    private void OnDisable()
    {
        Main.Instance.Session.PremiumState.PremiumChanged -= UpdateView;
    }
}
}
