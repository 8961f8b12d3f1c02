/*
 * Shows how a limited castle customization item can be obtained from a time-bound source: a
 * lottery, a collection set or a festival zone. Init looks up the item's source group and creates
 * a small controller for that source type. Each controller reports whether its event is running,
 * when it ends, which text to show and which screen to open. While the event runs, the block shows
 * a description, a countdown and a button that opens the source. A coroutine re-runs the layout
 * when the countdown expires, so the block can switch to its unavailable state. Disabling the
 * component stops that coroutine.
 */
using System;
using System.Collections;
using System.Linq;
using Sh.Collections;
using Sh.Festivals.TravelZone;
using Sh.Settings;
using Sh.Tutorial;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;
using Log = Sh.Utils.Log;

namespace Sh.UnityUI
{
  public class CustomizeCastleItemLimitedBlock : MonoBehaviour
  {
    [SerializeField]
    private Text _descriptionText;
    [SerializeField]
    private Text _extraDescriptionText;
    [SerializeField]
    private Timer _timer;
    [SerializeField]
    private DesaturatableButton _button;
    /// <summary>
    /// Handle of the pending end-of-event wait, or null when none is running. It is stopped before
    /// each Init and on disable, so only one wait is active at a time.
    /// </summary>
    private Coroutine _waitCoroutine;

    private CustomizeCastleItemLimitedBlock.ILimitedCustomizeItemViewController CreateController(CustomizeSourceGroup sourceGroup)
    {
      // An unknown source type throws NotImplementedException instead of returning null.
      switch (sourceGroup.SourceType)
      {
        case CustomizeSourceType.CUSTOMIZE_SOURCE_LOTTERY:
          return (CustomizeCastleItemLimitedBlock.ILimitedCustomizeItemViewController) new CustomizeCastleItemLimitedBlock.LotteryItemController(sourceGroup);
        case CustomizeSourceType.CUSTOMIZE_SOURCE_COLLECTIONS:
          return (CustomizeCastleItemLimitedBlock.ILimitedCustomizeItemViewController) new CustomizeCastleItemLimitedBlock.CollectionItemController(sourceGroup);
        case CustomizeSourceType.CUSTOMIZE_SOURCE_FESTIVAL_ZONE:
          return (CustomizeCastleItemLimitedBlock.ILimitedCustomizeItemViewController) new CustomizeCastleItemLimitedBlock.FestivalZoneItemController(sourceGroup);
        default:
          throw new NotImplementedException("Implement customize source type: " + sourceGroup.SourceType);
      }
    }

    public void Init(CustomizeCastleItemInfo item)
    {
      // Any earlier wait is cancelled first, so the previous item's expiry cannot re-initialise
      // this block.
      this.StopWaitCoroutine();
      // Without a source group id only an error is logged, and the texts keep whatever the last
      // Init set.
      if (item.ObtainRules == null || !item.ObtainRules.HasSourceGroupId)
      {
        Log.Logger.Error("No obtain rules for customizeItem " + item.Id);
      }
      else
      {
        CustomizeSourceGroup sourceGroup = DataHelper.CastleCustomize.GetSourceGroup(item.ObtainRules.SourceGroupId);
        CustomizeCastleItemLimitedBlock.ILimitedCustomizeItemViewController controller = this.CreateController(sourceGroup);
        this.InternalInit(controller);
      }
    }

    private void InternalInit(CustomizeCastleItemLimitedBlock.ILimitedCustomizeItemViewController controller)
    {
      if (controller.IsEventActive())
      {
        this._descriptionText.text = Localization.Get(controller.DescriptionLid);
        this._extraDescriptionText.gameObject.SetActive(false);
        // Remaining seconds, taken as a server-time difference. For example, an end time of 1000
        // and a server time of 940 give 60, which is used for both the timer and the wait.
        int eventEndsIn = controller.GetEndTime() - GameTime.ServerTime;
        this._timer.gameObject.SetActive(true);
        this._timer.Init(eventEndsIn, (Action<Timer>) null);
        this._button.gameObject.SetActive(true);
        this._button.SetDesaturatedState(false);
        // The lambda captures this controller, so the button opens the source chosen at init time.
        this._button.Init((Action) (() => controller.ShowUi()), (DesaturatableButton.OnButtonClickedDelegate) null);
        // After the countdown, InternalInit runs again with the same controller and re-checks
        // IsEventActive. If the event has ended, the unavailable layout appears; if not, another
        // wait starts.
        this._waitCoroutine = this.StartCoroutine(this.WaitForEndOfEvent(controller, eventEndsIn));
      }
      else
      {
        // For an inactive event, a generic unavailable text goes on top, the source's own
        // description moves to the extra line, and the timer and button are hidden.
        this._descriptionText.text = Localization.Get("LID.CustomizeCastle.Event.Unavailable");
        this._extraDescriptionText.gameObject.SetActive(true);
        this._extraDescriptionText.text = Localization.Get(controller.DescriptionLid);
        this._timer.gameObject.SetActive(false);
        this._button.gameObject.SetActive(false);
      }
    }

    private void StopWaitCoroutine()
    {
      if (this._waitCoroutine == null)
        return;
      this.StopCoroutine(this._waitCoroutine);
      this._waitCoroutine = null;
    }

    private IEnumerator WaitForEndOfEvent(CustomizeCastleItemLimitedBlock.ILimitedCustomizeItemViewController controller, int eventEndsIn)
    {
      // WaitForSeconds counts scaled time, so this wait follows Time.timeScale.
      yield return new WaitForSeconds((float) eventEndsIn);
      this.InternalInit(controller);
    }

    private void OnDisable()
    {
      // Clearing the handle here means a re-enabled block needs a new Init to resume the
      // countdown.
      this.StopWaitCoroutine();
    }

    /// <summary>
    /// Source-specific behaviour for the block. GetEndTime is read as an absolute server time, and
    /// InternalInit calls it only after IsEventActive has returned true.
    /// </summary>
    private interface ILimitedCustomizeItemViewController
    {
      bool IsEventActive();

      int GetEndTime();

      void ShowUi();

      string DescriptionLid { get; }
    }

    private class LotteryItemController : CustomizeCastleItemLimitedBlock.ILimitedCustomizeItemViewController
    {
      private readonly int _lotteryId;

      public LotteryItemController(CustomizeSourceGroup sourceGroup)
      {
        this._lotteryId = sourceGroup.SourceId;
        this.DescriptionLid = sourceGroup.DescriptionLid;
      }

      public bool IsEventActive()
      {
        // Active for as long as the session has this lottery.
        return Main.Instance.Session.Lotteries.HasLottery(this._lotteryId);
      }

      public int GetEndTime()
      {
        return Main.Instance.Session.Lotteries.GetLottery(this._lotteryId).GetEndTime();
      }

      public void ShowUi()
      {
        // Other dialogs are closed first, and then the lottery dialog opens for this lottery id.
        Main.Instance.GuiManager.CloseActiveDialogs();
        Main.Instance.GuiManager.ShowDialog<Lottery.LotteryDialog>().Init(Main.Instance.Session.Lotteries.GetLottery(this._lotteryId));
      }

      public string DescriptionLid { get; private set; }
    }

    private class CollectionItemController : CustomizeCastleItemLimitedBlock.ILimitedCustomizeItemViewController
    {
      private readonly int _setId;

      public CollectionItemController(CustomizeSourceGroup sourceGroup)
      {
        this._setId = sourceGroup.SourceId;
        this.DescriptionLid = sourceGroup.DescriptionLid;
      }

      public bool IsEventActive()
      {
        ICollectionSetManager collectionSet = this.GetCollectionSet();
        // An unknown set counts as inactive.
        if (collectionSet == null)
          return false;
        ICollectionTimeManager time = collectionSet.GetTime();
        // Active only when the set is not flagged finished and its full finish time is not yet in
        // the past.
        return !time.IsEventFinished() && !(time.GetFullFinishServerTime() < GameTime.ServerTime);
      }

      public int GetEndTime()
      {
        // There is no null check on the set here; InternalInit calls this only after IsEventActive
        // found the set.
        return this.GetCollectionSet().GetTime().GetFullFinishServerTime();
      }

      public void ShowUi()
      {
        Main.Instance.GuiManager.CloseActiveDialogs();
        Main.Instance.GuiManager.ShowDialog<CollectionsDialog>().Init(this.GetCollectionSet(), (System.Action) null);
      }

      public string DescriptionLid { get; private set; }

      private ICollectionSetManager GetCollectionSet()
      {
        return Main.Instance.Session.Collections.GetCollectionSet(this._setId);
      }
    }

    private class FestivalZoneItemController : CustomizeCastleItemLimitedBlock.ILimitedCustomizeItemViewController
    {
      private readonly int _festivalZoneId;

      public FestivalZoneItemController(CustomizeSourceGroup sourceGroup)
      {
        this._festivalZoneId = sourceGroup.SourceId;
        this.DescriptionLid = sourceGroup.DescriptionLid;
      }

      public bool IsEventActive()
      {
        // Requires at least one active festival zone, and then requires this particular zone to be
        // active by time.
        if (Main.Instance.Session.TravelMap.FestivalZones.HasActive())
        {
          FestivalContentTravelZoneProvider zone = this.GetZone();
          if (zone != null)
            return zone.IsActiveByTime;
        }
        return false;
      }

      public int GetEndTime()
      {
        FestivalContentTravelZoneProvider zone = this.GetZone();
        // Returns the earlier of the switch-off time and the end time; for example, switch-off 500
        // and end 600 give 500.
        return zone.SwitchOffTime >= zone.EndTime ? zone.EndTime : zone.SwitchOffTime;
      }

      private FestivalContentTravelZoneProvider GetZone()
      {
        // Returns the first zone with a matching id, or null.
        return Main.Instance.Session.TravelMap.FestivalZones.GetFestivalZones().FirstOrDefault<FestivalContentTravelZoneProvider>((System.Func<FestivalContentTravelZoneProvider, bool>) (z => z.ZoneId == this._festivalZoneId));
      }

      public void ShowUi()
      {
        Main.Instance.GuiManager.CloseActiveDialogs();
        // Opens the global map, and then tries to point an arrow at the festival button.
        Main.Instance.Session.TravelMap.ShowGlobalMap();
        this.TryShowArrowOnZone();
      }

      private void TryShowArrowOnZone()
      {
        // Skipped while a scheduled tutorial reports that it is scheduling.
        if (ScheduledTutorialEntity.IsSchedulingNow())
          return;
        // Builds a one-step subtutorial that shows a downward arrow on the UI element named
        // festival_button, offset by 0, 75.
        TutorialStep step = TutorialStepBuilder.Create().AddActionShowArrowOnUi("festival_button", ArrowOrientation.DOWN, new TutorialGameStateId?(), new Pair(0, 75)).Build();
        Main.Instance.Session.Tutorial.ScheduleSubtutorial(step);
      }

      public string DescriptionLid { get; private set; }
    }
  }
}
