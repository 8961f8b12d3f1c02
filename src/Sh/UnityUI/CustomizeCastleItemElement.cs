/*
 * Shows one castle customization item as a selectable grid cell, with its icon, optional badge,
 * unlock price, a checkmark for the item currently applied, and a tinted frame. Init stores the
 * category, item and click callback, then loads the icon and refreshes the view. It must run
 * before ItemId, UpdateView or OnClicked are used, because they all read the stored item.
 * Clan-flag items build their icon from the player's clan emblem through two asynchronous loads;
 * other items load one named icon. The frame color combines the flag set by SetSelected with the
 * lock state queried from the castle customization manager.
 */
using Sh.ResourceLoading.Icons;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI;
using Sh.Utils;
using System;
using UnityEngine;
using UnityEngine.UI;
using Log = Sh.Utils.Log;

namespace Sh.UnityUI
{
  public class CustomizeCastleItemElement : MonoBehaviour
  {
    [SerializeField]
    private GameObject _content;
    [SerializeField]
    private Image _frame;
    [SerializeField]
    private Image _iconBack;
    [SerializeField]
    private Image _icon;
    [SerializeField]
    private Image _badgeIcon;
    [SerializeField]
    private GameObject _checkmarkIcon;
    [SerializeField]
    private PriceView _price;
    [SerializeField]
    private Color _lockedColor;
    [SerializeField]
    private Color _selectedColor;
    [SerializeField]
    private Color _availableColor;
    /// <summary>
    /// Receives the item id on click; when null, a click only sends statistics.
    /// </summary>
    private Action<int> _onClicked;
    private CustomizeCastleType _category;
    /// <summary>
    /// Set only through SetSelected, and it takes precedence over the lock state in the frame
    /// color.
    /// </summary>
    private bool _isSelected;
    private CustomizeCastleItemInfo _item;

    public int ItemId
    {
      get
      {
        return this._item.Id;
      }
    }

    /// <summary>
    /// Init uses this as the GameObject name; for example, id 7 gives customize_element_7.
    /// </summary>
    public static string GetTutorialName(int id)
    {
      return "customize_element_" + id;
    }

    public void Init(CustomizeCastleType category, CustomizeCastleItemInfo item, Action<int> onClicked)
    {
      this._category = category;
      this._item = item;
      this._onClicked = onClicked;
      // Icon loading and UpdateView both read _item and _category, so those fields are assigned
      // first.
      this.LoadIcon();
      this.UpdateView();
      this.gameObject.name = CustomizeCastleItemElement.GetTutorialName(item.Id);
    }

    private void LoadIcon()
    {
      // Resets the icon to stretch over its parent with zero offsets, undoing the centered
      // native-size layout that an earlier clan emblem load may have applied to this reused cell.
      this._icon.rectTransform.anchorMin = Vector2.zero;
      this._icon.rectTransform.anchorMax = Vector2.one;
      RectTransform rectTransform = this._icon.rectTransform;
      Vector2 zero = Vector2.zero;
      this._icon.rectTransform.offsetMax = zero;
      rectTransform.offsetMin = zero;
      this._iconBack.color = Color.white;
      this._icon.color = Color.white;
      // Both images stay hidden until their load callback enables them, so a skipped or unfinished
      // load leaves the cell blank.
      this._iconBack.enabled = false;
      this._icon.enabled = false;
      if (this._category == CustomizeCastleType.CUSTOMIZE_FLAG && this._item.FlagType == CustomizeFlagType.CLAN_FLAG)
        this.LoadClanIcon();
      else
        this.LoadSimpleIcon();
    }

    private void LoadClanIcon()
    {
      // Without a clan there is no emblem to read, so the images stay hidden and only a warning is
      // logged.
      if (!Main.Instance.Session.ClanManager.IsPlayerInClan())
      {
        Log.Logger.Warning("Init clan emblem when not in clan");
      }
      else
      {
        ClanInfo.Types.ClanEmblem clanEmblem = Main.Instance.Session.ClanManager.GetPlayerClan().Emblem;
        ClanEmblemBack back = DataHelper.Clans.GetClanEmblemBack(clanEmblem.BackId);
        RawIconLoader backLoader = RawIconLoader.GetOrCreate(this._iconBack.gameObject);
        // The background is tinted in the callback with the clan color referenced by the emblem
        // back.
        backLoader.Load(this._iconBack, (Action) (() =>
        {
          this._iconBack.preserveAspect = true;
          this._iconBack.enabled = true;
          this._iconBack.color = UIUtils.HexToColor(DataHelper.Clans.GetClanColor(back.ClanColor).UiHexColor);
        }), "clanBack1", (string) null);
        RawIconLoader iconLoader = RawIconLoader.GetOrCreate(this._icon.gameObject);
        ClanEmblemIcon icon = DataHelper.Clans.GetEmblemIcon(clanEmblem.IconId);
        // Icons without clan colors load under a different key prefix, and the callback gives them
        // a centered native-size layout instead of stretching.
        string key = !icon.ClanColorsNullOrEmpty ? "clanIcon" + icon.Id : "clanEmblemIcon" + icon.Id;
        iconLoader.Load(this._icon, (Action) (() =>
        {
          this._icon.preserveAspect = true;
          this._icon.enabled = true;
          if (icon.ClanColorsNullOrEmpty)
          {
            // With both anchors at the center and zero offsets, SetNativeSize controls the size;
            // the icon is then moved 16 units down.
            Vector2 center = new Vector2(0.5f, 0.5f);
            this._icon.rectTransform.anchorMax = center;
            this._icon.rectTransform.anchorMin = center;
            this._icon.rectTransform.offsetMax = Vector2.zero;
            this._icon.rectTransform.offsetMin = Vector2.zero;
            this._icon.SetNativeSize();
            this._icon.rectTransform.anchoredPosition = new Vector2(0.0f, -16f);
          }
          // The icon uses the emblem's icon color when one is set and white otherwise.
          this._icon.color = !clanEmblem.HasIconColorId ? Color.white : UIUtils.HexToColor(DataHelper.Clans.GetClanColor(clanEmblem.IconColorId).UiHexColor);
        }), key, (string) null);
      }
    }

    private void LoadSimpleIcon()
    {
      // An item with no icon name has nothing to load, so its icon stays hidden.
      if (string.IsNullOrEmpty(this._item.IconName))
        return;
      RawIconLoader iconLoader = RawIconLoader.GetOrCreate(this._icon.gameObject);
      Image icon = this._icon;
      Action success = (Action) (() =>
      {
        this._icon.preserveAspect = true;
        this._icon.enabled = true;
      });
      string fileName = this._item.IconName;
      string stickerName = null;
      iconLoader.Load(icon, success, fileName, stickerName);
    }

    public void UpdateView()
    {
      bool showPrice = false;
      // A price appears only for a locked item whose obtain rules carry an unlock price, and only
      // the first price entry is shown.
      if (Game.Instance.Location.CustomizeCastleManager.IsItemLocked(this._category, this.ItemId) && this._item.HasObtainRules && this._item.ObtainRules.HasUnlockPrice)
      {
        showPrice = true;
        this._price.Init(this._item.ObtainRules.UnlockPrice.ValuesList[0].Type, this._item.ObtainRules.UnlockPrice.ValuesList[0].Value, true, false, false);
      }
      // The badge shows whenever BadgeIcon is non-null, so an empty string still counts as
      // present.
      this._badgeIcon.gameObject.SetActive(this._item.BadgeIcon != null);
      if (this._item.BadgeIcon != null)
      {
        this._badgeIcon.sprite = Main.Instance.SpriteStorages.SlotStickerSprites.GetSprite(this._item.BadgeIcon);
        this._badgeIcon.SetNativeSize();
      }
      this._price.gameObject.SetActive(showPrice);
      this._checkmarkIcon.SetActive(Game.Instance.Location.CustomizeCastleManager.IsItemCurrent(this._category, this._item.Id));
      this.UpdateFrameColor();
    }

    public void OnClicked()
    {
      if (this._onClicked != null)
        this._onClicked(this.ItemId);
      // Statistics are sent on every click, even when no callback was given.
      StatisticsCommands.SendCustomizationItemSelected(this._category, this.ItemId);
    }

    public void SetSelected(bool selected)
    {
      this._isSelected = selected;
      // A selected cell scales its content by 1.16, which makes it 16% larger.
      this._content.transform.localScale = this._isSelected ? new Vector3(1.16f, 1.16f, 1.16f) : Vector3.one;
      this.UpdateFrameColor();
    }

    private void UpdateFrameColor()
    {
      // Selection wins over lock state: a selected locked item shows _selectedColor. Otherwise a
      // locked item shows _lockedColor and an unlocked one shows _availableColor.
      if (this._isSelected)
        this._frame.color = this._selectedColor;
      else
        this._frame.color = !Game.Instance.Location.CustomizeCastleManager.IsItemLocked(this._category, this.ItemId) ? this._availableColor : this._lockedColor;
    }
  }
}
