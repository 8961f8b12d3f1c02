/*
 * A dialog for a unique castle customization prize from a lottery, showing its title, hint,
 * optional video, a received label and a tooltip. Both Init paths take the customization item from
 * the prize's reward extension and fill the shared view through InternalInit. They then pass the
 * dialog to a decorator, which can insert custom content through SetCustomContent. The canvas
 * starts transparent and becomes visible one frame after Awake.
 */
using Sh.Lottery;
using Sh.Rewards;
using Sh.ServerInteraction;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
  public class UniqueCustomizeDialog : BaseDialog, IDialogWithBottomContent
  {
    [SerializeField]
    private CanvasGroup _canvasGroup;
    [SerializeField]
    private GameObject _receivedLabel;
    [SerializeField]
    private Text _titleText;
    [SerializeField]
    private Text _hintText;
    [SerializeField]
    private GameObject _buttonsContainer;
    [SerializeField]
    private UiVideoPlayer _videoPlayer;
    [SerializeField]
    private RectTransform _customContentHolder;
    [SerializeField]
    private RectTransform _closeButtonHolder;
    private string _tooltipLid;

    private void Awake()
    {
      this._canvasGroup.alpha = 0.0f;
      this.StartCoroutine(this.FadeIn());
    }

    private System.Collections.IEnumerator FadeIn()
    {
      // Waits one frame before making the dialog visible.
      yield return null;
      this._canvasGroup.alpha = 1f;
    }

    private void OnDestroy()
    {
      this.StopAllCoroutines();
    }

    public void Init(ILotteryPrize prize)
    {
      Reward reward = prize.GetReward();
      CastleCustomizeReward extension = reward.GetExtension<CastleCustomizeReward>(CastleCustomizeReward.Ext);
      this.InternalInit(extension.Item.CategoryType, extension.Item.ItemId, prize.GetUniqueCustomizeView());
      LotteryPrizeUniqueCustomizeItemContent.Decorate(this, extension.Item.CategoryType, extension.Item.ItemId);
      // Only the direct prize path turns on the close button here.
      this._closeButtonHolder.gameObject.SetActive(true);
    }

    public void InitForLotteryReward(ShowRewardDialogContext context)
    {
      Reward reward = context.LotteryPrize.GetReward();
      CastleCustomizeReward extension = reward.GetExtension<CastleCustomizeReward>(CastleCustomizeReward.Ext);
      this.InternalInit(extension.Item.CategoryType, extension.Item.ItemId, context.LotteryPrize.GetUniqueCustomizeView());
      LotteryPrizeApplyContent.Decorate(this, context);
    }

    private void InternalInit(CustomizeCastleType itemType, int itemId, UniqueCustomizeView uniqueView)
    {
      // The tooltip id is kept for ShowTooltip, which localises it on demand.
      this._tooltipLid = uniqueView.TooltipLid;
      this._titleText.text = Localization.Get(uniqueView.NameLid);
      this._hintText.text = Localization.Get(uniqueView.HintLid);
      // The received label shows when the item is already unlocked.
      this._receivedLabel.SetActive(!Game.Instance.Location.CustomizeCastleManager.IsItemLocked(itemType, itemId));
      if (!string.IsNullOrEmpty(uniqueView.Video))
        this._videoPlayer.LoadAndPlay(uniqueView.Video, (System.Action<bool>) null);
      // Custom content starts hidden, and only SetCustomContent shows it again.
      this._customContentHolder.gameObject.SetActive(false);
    }

    public void SetCustomContent(Transform content)
    {
      this._customContentHolder.gameObject.SetActive(true);
      // Passing false keeps the content's local layout instead of its world position.
      content.SetParent(this._customContentHolder.transform, false);
      this._buttonsContainer.SetActive(true);
    }

    public void ShowTooltip(Transform buttonTransform)
    {
      SimpleTooltip tooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(this, buttonTransform.position);
      string descriptionText = Localization.Get(this._tooltipLid);
      tooltip.Init(descriptionText, SimpleTooltip.ArrowPointing.Up);
    }
  }
}
