/*
 * Event that hands a clan war reward to a character. Performing it reports the hand-out to the
 * resources manager with the reward id, target and start time. An event whose data lacks a reward
 * counts as expired and produces no chat entry.
 */
using Sh.Chat;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI;

namespace Sh.Clans.Events {
  public class ClanEventGiveOutClanReward : AbstractClanEventWithoutParticipant {
    private readonly GiveOutClanWarRewardEvent _concreteData;
    private readonly Character _target;

    public ClanEventGiveOutClanReward(BaseClanEvent serverData, GiveOutClanWarRewardEvent concreteData, Character target) : base(serverData) {
      _concreteData = concreteData;
      _target = target;
    }

    public override void PerformOnRuntime(ClanEventPerformContext context) {
      context.ResourcesManager.RewardWasGivedOut(_concreteData.RewardId, _target, _concreteData.StartTime);
    }

    public override IChatMessage CreateClanChatMessage() {
      if (!_concreteData.HasReward) {
        return null;
      }

      // Reward types the chest message view cannot show are logged and skipped instead of
      // producing an entry.
      if (!ChatCarouselItemContentClanChestRewardMessage.CanDisplay(_concreteData.Reward.Type)) {
        Utils.Log.Logger.Error("ClanEventGiveOutClanReward.CreateClanChatMessage unsupported reward type: " + _concreteData.Reward.Type);
        return null;
      }

      return new ClanChatMessageGiveOutClanReward(this);
    }

    public override bool IsExpired() {
      return !_concreteData.HasReward;
    }

    public Reward GetReward() {
      if (_concreteData.HasReward) {
        return _concreteData.Reward;
      }

      Utils.Log.Logger.Error("ClanEventGiveOutClanReward.GetReward no reward");
      // Callers get the default reward instead of null when none is present, after an error is
      // logged.
      return Reward.DefaultInstance;
    }

    public Character GetTarget() {
      return _target;
    }
  }
}
