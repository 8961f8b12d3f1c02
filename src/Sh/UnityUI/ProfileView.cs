/*
 * The non-generic base lets the dialog keep mixed views in one list. The generic subclass's sealed
 * Init picks the typed data slice and then calls the typed Init.
 */
using UnityEngine;

namespace Sh.UnityUI
{
    public abstract class ProfileView : MonoBehaviour
    {
        public abstract void Init(ProfileData data);
        public abstract void SetScreenshotItemsState(bool isActive);
    }

    public abstract class ProfileView<TData> : ProfileView
    {
        protected TData Data;

        public sealed override void Init(ProfileData data)
        {
            Data = GetData(data);
            Init();
        }

        protected abstract TData GetData(ProfileData data);
        protected abstract void Init();

        /// <summary>
        /// By default nothing is toggled for screenshots, and subclasses override this to hide or
        /// show their items.
        /// </summary>
        public override void SetScreenshotItemsState(bool isActive)
        {
        }
    }
}
