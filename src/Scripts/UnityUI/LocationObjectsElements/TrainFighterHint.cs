using Sh;
using Sh.Rooms;
using UnityEngine;

namespace Scripts.UnityUI.LocationObjectsElements
{
    /// <summary>
    /// A hint over an empty, finished training room asking for a fighter to train.
    /// </summary>
    public class TrainFighterHint : MonoBehaviour
    {
        public static bool CheckVisibility(WorkersContainer workers)
        {
            return Game.IsOurNormalLocation() && workers.Empty() && !workers.GetRoom().IsUnderConstruction();
        }

        public void SetVisible(bool visible)
        {
            gameObject.SetActive(visible);
        }
    }
}
