/*
 * Holds the clan system's public events and a nested subclass that raises them, so subscribers can
 * only listen while the holder of the mutable instance fires them. Raising methods skip any event
 * with no subscribers, and a clan data change also raises PlayerClanChanged when that clan is the
 * player's own.
 */
using System;
using System.Collections.Generic;

namespace Sh.Clans
{
  public class ClanEventsDispatcher
  {
    public event Action PlayerEntersOrLeavesClan; // вход/выход из клана
    public event Action PlayerRoleChanged; // смена роли
    public event Action LockStateChanged; // блокировка системы кланов

    public event Action PlayerClanChanged; // изменение данных клана игрока

    public event Action<IClanDataFull> ClanDataChanged;

    public event Action<IEnumerable<IClanData>> ClanSearchResult; // результат поиска кланов
    public event Action<bool> DuelExistenceChanged;
    public event Action<string> MessageOfTheDayChanged;

    /// <summary>
    /// Наследник, через который вызываются события диспетчера.
    /// </summary>
    public class MutableClanEventsDispatcher : ClanEventsDispatcher
    {
      private readonly ClanManager _clanManager;

      public MutableClanEventsDispatcher(ClanManager clanManager)
      {
        _clanManager = clanManager;
      }

      /// <summary>
      /// ClanDataChanged fires first for any clan, then PlayerClanChanged only if the player is in
      /// a clan whose Id equals the changed clan's Id.
      /// </summary>
      public void CallClanDataChanged(IClanDataFull clan)
      {
        ClanDataChanged?.Invoke(clan);
        if (PlayerClanChanged != null && _clanManager.IsPlayerInClan() && _clanManager.GetPlayerClan().Id == clan.Id)
        {
          PlayerClanChanged();
        }
      }

      public void CallClanSearchResult(List<IClanData> clans)
      {
        ClanSearchResult?.Invoke(clans);
      }

      public void CallPlayerEntersOrLeavesClan()
      {
        PlayerEntersOrLeavesClan?.Invoke();
      }

      public void CallLockChanged()
      {
        LockStateChanged?.Invoke();
      }

      public void CallPlayerRoleChanged()
      {
        PlayerRoleChanged?.Invoke();
      }

      public void CallDuelExistenceChanged(bool exists)
      {
        DuelExistenceChanged?.Invoke(exists);
      }

      public void CallMessageOfTheDayChanged(string message)
      {
        MessageOfTheDayChanged?.Invoke(message);
      }
    }
  }
}
