/*
 * Acts on one obstacle's game object. RemoveObstacle pays the removal price from local resources,
 * sends the removal command and marks the object with a RemoveStateHolder. ForceRemove works only
 * on objects so marked and charges diamonds for the time left; the holder component is the state
 * that tells the two cases apart.
 */
using Sh.ServerInteraction.Commands;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UI;
using UnityEngine;

namespace Sh.Obstacles
{
    /// <summary>
    /// The player's actions on an obstacle: start its removal at its price, or pay diamonds to
    /// finish a removal in progress.
    /// </summary>
    public class ObstacleWorkHelper
    {
        private readonly GameObject _obstacle;

        public ObstacleWorkHelper(GameObject obstacle)
        {
            _obstacle = obstacle;
        }

        public void RemoveObstacle()
        {
            ObstacleBase obstacleBase = _obstacle.GetComponent<ObstacleBase>();
            // A holder means removal has already started; returning here keeps the price from
            // being paid twice.
            if (_obstacle.GetComponent<RemoveStateHolder>() != null)
                return;

            ResourcesCollection price = ResourcesCollection.CreateFromData(obstacleBase.Obstacle.RemovePrice);
            if (!Game.Instance.Location.OurResources.HasEnoughResources(price))
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.NotEnoughResources"), ColorUtils.Warning);
                return;
            }

            // Resources are deducted locally before the command is sent. The holder tracks the
            // removal from the current server time over the obstacle's removal duration.
            Game.Instance.Location.OurResources.DeltaResources(price.Invert());
            RemoveObstacleCommand.Send(_obstacle);
            _obstacle.AddComponent<RemoveStateHolder>().Init(GameTime.ServerTime, obstacleBase.Obstacle.RemoveTime);
            Game.Instance.Location.SetState(LocationState.MainStateDefault.Instance);
        }

        public void ForceRemove(bool withConfirmDialog = false)
        {
            RemoveStateHolder removeState = _obstacle.GetComponent<RemoveStateHolder>();
            if (removeState == null)
                return;

            if (withConfirmDialog)
            {
                var dialog = Main.Instance.GuiManager.ShowDialog<BuyForResourceDialog>();
                // Confirming calls Force and cancelling does nothing. The last callback is true
                // only while the obstacle object still exists and its removal is not ready yet.
                dialog.InitBuyForResource(Localization.Get("LID.ForceRemove.Title"), Localization.Get("LID.ForceRemove.Descr"),
                    ResourceType.DIAMOND, GetForcePrice(removeState), () => Force(removeState), () => { },
                    () => _obstacle != null && !removeState.IsReadyToRemove());
                return;
            }

            Force(removeState);
        }

        private static int GetForcePrice(RemoveStateHolder removeState)
        {
            // Priced from the seconds left under the remove-obstacle process type.
            return MoneyUtils.GetDiamondsToForce(removeState.SecondsLeft, ProcessTimeCost.Types.ProcessType.REMOVE_OBSTACLE_PROCESS);
        }

        private void Force(RemoveStateHolder removeState)
        {
            // Recomputed here, so a confirmed dialog charges the price at confirmation time, which
            // may differ from the one shown.
            int diamonds = GetForcePrice(removeState);
            Game.Instance.Location.OurResources.TryDoActionForDiamonds(diamonds, () =>
            {
                // The same amount is deducted locally and sent with the force command before the
                // holder is marked forced.
                Game.Instance.Location.OurResources.DeltaResources(ResourceType.DIAMOND, -diamonds);
                RemoveObstacleCommand.SendForce(_obstacle, diamonds);
                removeState.Force();
            });
        }
    }
}
