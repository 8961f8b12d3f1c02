/*
 * Tracks the local player's side of clan resource donations: the cooldown on asking the clan for
 * resources, and a capped count of pieces given to others within a repeating reset period.
 * Requests and donations check the clan manager first, then lock it and send a server command. The
 * matching response handler unlocks it and either records the result or shows a localized error.
 * InitDonationInfo seeds the three timing and count fields from server data, and Update must keep
 * being called so the per-period count rolls over.
 */
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Settings;
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;
using System.Linq;
using UnityEngine;

namespace Sh.Clans
{
  public class ClanDonateSystem : IClanDonateSystem
  {
    /// <summary>
    /// Shared with other clan code; its Lock and Unlock bracket every command sent from here, and
    /// CanDonate refuses while it is locked.
    /// </summary>
    private readonly ClanManager _clanManager;
    /// <summary>
    /// Server-time second at which a new donation request becomes allowed; the request cooldown is
    /// measured against it.
    /// </summary>
    private int _requestCooldownFinishTime;
    /// <summary>
    /// Pieces this player has donated in the current reset period, compared against the per-day
    /// maximum.
    /// </summary>
    private int _donatedTodayPieces;
    /// <summary>
    /// Server time at which the donated-pieces count next resets to zero.
    /// </summary>
    private int _donatedPiecesResetTime;

    public ClanDonateSystem(ClanManager clanManager)
    {
      _clanManager = clanManager;
    }

    public bool RequestIsOnCooldown()
    {
      return GetRequestLeftCooldownTime() > 0;
    }

    /// <summary>
    /// Can be negative once the cooldown has passed, which is why RequestIsOnCooldown tests for a
    /// value above zero; finish 1000 at server time 940 gives 60 seconds left. Without a clan it
    /// logs and reports no cooldown.
    /// </summary>
    public int GetRequestLeftCooldownTime()
    {
      if (!_clanManager.IsPlayerInClan())
      {
        Logger.Error("ClanDonateSystem.GetLeftCooldownTime no clan");
        return 0;
      }

      return _requestCooldownFinishTime - GameTime.ServerTime;
    }

    public void RequestDonate(ResourceType resourceType)
    {
      if (!_clanManager.Checks.CanRequestDonate())
        return;

      _clanManager.Lock();

      // Captured before sending, so the cooldown is counted from when the request left rather than
      // from when the reply arrived.
      var currentTime = GameTime.ServerTime;

      ClanCommands.SendRequestDonate(resourceType, result => OnRequestDonateResponse(result, currentTime));
    }

    private void OnRequestDonateResponse(ClanOperationResult result, int operationTime)
    {
      // Unlocked before the switch so that every outcome, including errors, releases the clan
      // manager.
      _clanManager.Unlock();

      switch (result.Result)
      {
        case ClanOperationResult.Types.Type.SUCCESS:
          // The cooldown length depends on the clan room grade at the moment the reply arrives.
          _requestCooldownFinishTime = operationTime + GetCurrentDonateRequestCooldown();
          break;
        case ClanOperationResult.Types.Type.PLAYER_HAS_NOT_CLAN:
          _clanManager.ShowErrorLid("LID.Clans.Error.YouAreNotInClan");
          break;
        case ClanOperationResult.Types.Type.CLAN_NOT_FOUND:
          _clanManager.ShowErrorLid("LID.Clans.Error.ClanNotFound");
          break;
        case ClanOperationResult.Types.Type.DONATE_NOT_AVAILABLE:
          _clanManager.ShowErrorLid("LID.Clans.Error.DonateRequestNotAvailable");
          break;
        case ClanOperationResult.Types.Type.DONATE_YOU_HAS_ACTIVE_BID:
          _clanManager.ShowErrorLid("LID.Clan.RequestResources.OnCooldown");
          break;
        default:
          _clanManager.ShowErrorWindow(null, null);
          break;
      }
    }

    /// <summary>
    /// The order of the checks decides which reason is reported when several apply; self-donation
    /// wins over every limit.
    /// </summary>
    public CanDonateResult CanDonate(ClanEventRequestDonate clanEvent)
    {
      if (clanEvent.Initiator.GameId == Game.Id)
      {
        //нельзя давать дары самому себе
        return CanDonateResult.CannotDonateSelf;
      }

      if (_donatedTodayPieces >= DataHelper.Clans.MaxDonatePiecesCountPerDay)
      {
        //уже переданно максимальное количество кусочков даров за день
        return CanDonateResult.CannotDonateByPerDayCount;
      }

      // Only this player's entries in the bid are summed; entries (me, 2), (other, 3), (me, 1)
      // give 3.
      var donatedPieces = clanEvent.GetData().ReceivedDonationsList
        .Sum(donation => donation.DonatedPlayer != Game.Id ? 0 : donation.DonatedPieces);

      if (donatedPieces >= DataHelper.Clans.MaxDonatePiecesCountPerBid)
      {
        //уже переданно максимальное количество кусочков для этого заказа
        return CanDonateResult.CannotDonateByPerBidCount;
      }

      if (clanEvent.GetData().LeastDonationPieces <= 0)
      {
        //заказ на запрос уже выполнен
        return CanDonateResult.CannotDonateRequestIsFull;
      }

      if (_clanManager.IsLocked())
      {
        //идёт отправка команды
        return CanDonateResult.CannotDonateLocked;
      }

      // Settings are keyed by requested resource and grade, and the check uses one piece size of
      // the resource the settings name.
      var donationSettings = DataHelper.Clans
        .GetDonationSettings(clanEvent.GetData().RequestedResource, clanEvent.GetData().DonationGrade);

      if (!_clanManager.GetPlayerResources().HasEnoughResource(donationSettings.ResourceType, donationSettings.DonatePieceSize))
      {
        //недостаточно ресурсов для передачи
        return CanDonateResult.CannotDonateNotEnoughResources;
      }

      return CanDonateResult.Success;
    }

    /// <summary>
    /// Turns each refusal reason into a warning message; only on success does it lock, count and
    /// spend.
    /// </summary>
    public void TryDonate(ClanEventRequestDonate clanEvent)
    {
      var canDonateResult = CanDonate(clanEvent);
      switch (canDonateResult)
      {
        case CanDonateResult.CannotDonateByPerBidCount:
          Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.Warning.CannotDonateByBidCount"));
          break;
        case CanDonateResult.CannotDonateByPerDayCount:
          Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.Warning.CannotDonateByCooldown"));
          break;
        case CanDonateResult.CannotDonateRequestIsFull:
          Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.Warning.CannotDonateRequestIsFull"));
          break;
        case CanDonateResult.CannotDonateLocked:
          Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.Warning.Wait"));
          break;
        case CanDonateResult.CannotDonateSelf:
          Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.Warning.CannotDonateSelf"));
          break;
        case CanDonateResult.CannotDonateNotEnoughResources:
          Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.Warning.CannotDonateNotEnoughResources"));
          break;
        case CanDonateResult.Success:
          var donationSettings = DataHelper.Clans
            .GetDonationSettings(clanEvent.GetData().RequestedResource, clanEvent.GetData().DonationGrade);

          _clanManager.Lock();

          // The period rollover runs before the increment, so a piece donated after the reset time
          // counts toward the new period.
          CheckForResetDonatesPerDay();
          _donatedTodayPieces++;
          // Resources are deducted locally at send time; the response handler does not restore
          // them on an error result.
          _clanManager.GetPlayerResources().DeltaResources(donationSettings.ResourceType, -donationSettings.DonatePieceSize);

          ClanCommands.SendDonate(clanEvent.Initiator.GameId, clanEvent.GetData().RequestedResource, donationSettings.DonatePieceSize, OnDonateResponse);
          break;
        default:
          Logger.Error("ClanDonateSystem.TryDonate unknown reason " + canDonateResult);
          break;
      }
    }

    public int GetDonatedTodayPieces()
    {
      return _donatedTodayPieces;
    }

    public int GetDonatedPiecesResetTime()
    {
      return _donatedPiecesResetTime;
    }

    private void OnDonateResponse(ClanOperationResult result)
    {
      _clanManager.Unlock();

      switch (result.Result)
      {
        case ClanOperationResult.Types.Type.SUCCESS:
          break;
        case ClanOperationResult.Types.Type.PLAYER_HAS_NOT_CLAN:
          _clanManager.ShowErrorWindow(Localization.Get("LID.Clans.Error.YouAreNotInClan"), null);
          break;
        case ClanOperationResult.Types.Type.CLAN_NOT_FOUND:
          _clanManager.ShowErrorWindow(Localization.Get("LID.Clans.Error.ClanNotFound"), null);
          break;
        case ClanOperationResult.Types.Type.DONATE_NOT_AVAILABLE:
          _clanManager.ShowErrorWindow(Localization.Get("LID.Clans.Error.DonateNotAvailable"), null);
          break;
        case ClanOperationResult.Types.Type.DONATE_YOU_HAS_ACTIVE_BID:
          _clanManager.ShowErrorWindow(Localization.Get("LID.Clan.RequestResources.OnCooldown"), null);
          break;
        case ClanOperationResult.Types.Type.DONATE_COUNT_PER_DAY_EXCEEDED:
          _clanManager.ShowErrorWindow(Localization.Get("LID.Clans.Warning.CannotDonateByCooldown"), null);
          break;
        case ClanOperationResult.Types.Type.DONATE_NOT_ENOUGH_RESOURCES:
          _clanManager.ShowErrorWindow(Localization.Get("LID.Clans.Warning.CannotDonateNotEnoughResources"), null);
          break;
        case ClanOperationResult.Types.Type.DONATE_BID_NOT_FOUND:
          _clanManager.ShowErrorWindow(Localization.Get("LID.Clans.Error.DonateNotFound"), null);
          break;
        case ClanOperationResult.Types.Type.DONATE_BID_INVALID:
          _clanManager.ShowErrorWindow(Localization.Get("LID.Clans.Error.DonateNotAvailable"), null);
          break;
        case ClanOperationResult.Types.Type.DONATE_MAX_PIECES_FOR_BID_EXCEEDED:
          _clanManager.ShowErrorWindow(Localization.Get("LID.Clans.Warning.CannotDonateByBidCount"), null);
          break;
        case ClanOperationResult.Types.Type.COULD_NOT_FIND_PLAYER:
          _clanManager.ShowErrorWindow(Localization.Get("LID.Clans.Error.NoSuchPlayer"), null);
          break;
        default:
          _clanManager.ShowErrorWindow(null, null);
          break;
      }
    }

    /// <summary>
    /// A room grade below 1 falls back to a full day of cooldown instead of a per-grade value.
    /// </summary>
    private int GetCurrentDonateRequestCooldown()
    {
      var clanGrade = _clanManager.GetClanRoomGrade();
      if (clanGrade < 1)
      {
        Logger.Error("GetCurrentDonateRequestCooldown no room");
        return GameScheduler.SecsInDay;
      }

      return DataHelper.Clans.GetDonateRequestCooldown(clanGrade);
    }

    /// <summary>
    /// Server values replace local state wholesale; the reset time is the only field given a
    /// fallback.
    /// </summary>
    public void InitDonationInfo(ClanDonationInfo info)
    {
      _requestCooldownFinishTime = info.DonateBidFinishTime;
      _donatedTodayPieces = info.DonatedPieces;
      _donatedPiecesResetTime = info.DonateIntervalFinishTime;

      // A zero reset time from the server is rebuilt as the next interval boundary: with an
      // interval of 86400 at server time 100000, timesCounter is 1, initTime 86400 and the reset
      // time 172800.
      if (_donatedPiecesResetTime == 0)
      {
        var timesCounter = GameTime.ServerTime / ResetDonationInterval;
        var initTime = timesCounter * ResetDonationInterval;
        _donatedPiecesResetTime = initTime + ResetDonationInterval;
      }
    }

    public void Update()
    {
      CheckForResetDonatesPerDay();
    }

    /// <summary>
    /// Clamped to at least 1 so the division in InitDonationInfo and the step in the reset check
    /// never use zero.
    /// </summary>
    private static int ResetDonationInterval => Mathf.Max(1, DataHelper.Clans.ResetDonationPeriodSeconds);

    /// <summary>
    /// Advances by one interval per call, so if several intervals have passed, repeated Update
    /// calls move the reset time forward one step at a time.
    /// </summary>
    private void CheckForResetDonatesPerDay()
    {
      if (GameTime.ServerTime >= _donatedPiecesResetTime)
      {
        _donatedPiecesResetTime += ResetDonationInterval;
        _donatedTodayPieces = 0;
      }
    }
  }
}
