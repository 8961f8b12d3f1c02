using Sh.Offers;
using UnityEngine;

namespace Sh.UnityUI.Offer
{
    /// <summary>
    /// An offer page's own content, loaded from the prefab its display data names; Destroy
    /// releases what it holds before the page drops it.
    /// </summary>
    public abstract class AbstractOfferCustomDisplay : MonoBehaviour
    {
        public abstract void Init(IOfferCustomDisplayData data);

        public virtual void Destroy()
        {
        }
    }
}
