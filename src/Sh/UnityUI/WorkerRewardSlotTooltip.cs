/*
 * Tooltip that adds no behavior of its own to the base tooltip.
 */
using Sh.Settings;
using Sh.UI;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Sh.UnityUI
{
    public class WorkerRewardSlotTooltip : BaseTooltip { }
}
