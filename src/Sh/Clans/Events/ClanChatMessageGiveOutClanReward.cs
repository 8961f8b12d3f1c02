/*
 * Chat entry for a clan reward hand-out: it keeps the reward event for the view and is drawn by
 * the clan chest reward carousel item.
 */
using System;
using Sh.Chat;
using Sh.Clans.Events;
using Sh.UnityUI;

namespace Sh.Clans.Events {
  public class ClanChatMessageGiveOutClanReward : BaseClanEventChatMessage {
    private readonly ClanEventGiveOutClanReward _event;

    public ClanChatMessageGiveOutClanReward(ClanEventGiveOutClanReward data) : base(data, null) {
      _event = data;
    }

    public ClanEventGiveOutClanReward Event {
      get { return _event; }
    }

    public override Type GetViewType() {
      return typeof(ChatCarouselItemContentClanChestRewardMessage);
    }
  }
}
