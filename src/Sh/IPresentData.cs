using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh {
    /// <summary>
    /// A present: its settings (name, icon, reward, prices, life time) and, for a received one,
    /// who sent it, when, and with what message.
    /// </summary>
    public interface IPresentData {
        int GetSendTime();
        Present ToProto();
        int GetId();
        string GetNameLid();
        string GetIconName();
        Reward GetReward();
        CharacterWithClanInfo GetSender();
        string GetDescription();
        int? GetLifeTimeSeconds();
        ResourcesCollection GetResourcesPrice();
        RealPurchase GetRealPurchasePrice();
        ReceievedPresentEntry.Types.VisibilityState GetSenderVisibilityState();
        int GetEntryId();
        bool IgnoreRewardNeeded();
        bool HasViewData();
    }
}
