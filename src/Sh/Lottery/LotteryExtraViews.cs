using Sh.UnityUI;
using UnityEngine;

namespace Sh.Lottery
{
    /// <summary>
    /// Bottom content for a unique equipment prize of a lottery; its content is in the prefab.
    /// </summary>
    public class LotteryPrizeUniqueEquipmentItemContent : MonoBehaviour
    {
    }

    /// <summary>
    /// Explains the lottery's event resource; its text is in the prefab.
    /// </summary>
    public class LotteryResourceTooltip : BaseTooltip
    {
    }

    /// <summary>
    /// Offers an ad for more lottery resource; its content is in the prefab.
    /// </summary>
    public class WatchLotteryAdDialog : BaseDialog
    {
    }
}
