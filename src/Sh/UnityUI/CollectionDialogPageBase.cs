/*
 * Base class for pages of the collections dialog. Init must run first; OnShow and OnHide are empty
 * hooks for subclasses.
 */
using Sh.Collections;
using UnityEngine;

namespace Sh.UnityUI
{
    public abstract class CollectionDialogPageBase : MonoBehaviour
    {
        protected ICollectionSetManager Manager { get; private set; }

        public void Init(ICollectionSetManager manager)
        {
            // Manager is assigned before OnInit runs, so overrides can already use it, and only
            // Init can set it.
            Manager = manager;
            OnInit();
        }

        protected virtual void OnInit()
        {

        }

        public virtual void OnShow()
        {

        }

        public virtual void OnHide()
        {

        }
    }
}
