using UnityEngine;

namespace Sh.UI.BattleMap
{
    /// <summary>
    /// A point on a map screen; clicks on it go to its concrete view.
    /// </summary>
    public class BaseMapPointView : MonoBehaviour
    {
        protected IMapPointConcreteView _concreteView;

        public void HandleClick()
        {
            if (_concreteView != null)
            {
                _concreteView.HandleClick();
            }
        }
    }
}
