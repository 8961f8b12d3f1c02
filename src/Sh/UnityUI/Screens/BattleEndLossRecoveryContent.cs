using UnityEngine;

namespace Sh.UnityUI.Screens
{
    /// <summary>
    /// The battle end screen's block about losses the player may get back.
    /// </summary>
    public class BattleEndLossRecoveryContent : MonoBehaviour { }
}
