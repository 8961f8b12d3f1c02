using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Crusade.CreateSquad
{
    /// <summary>
    /// A tab of the crusade squad dialog: the chosen items on top, what can be chosen below. It
    /// builds its lists on first show, tells the dialog whether it is filled, and puts its choice
    /// into the start request. Items dropped on the page's background go to the drop-fail action.
    /// </summary>
    public abstract class CreateCrusadeSquadPage : MonoBehaviour
    {
        public enum PageType
        {
            Units,
            Spells,
        }

        [SerializeField] private PageType _pageType;
        [SerializeField] private DragItemBase _background;

        protected bool _initialized;

        public PageType GetPageType()
        {
            return _pageType;
        }

        public void Show()
        {
            gameObject.SetActive(true);
            InitializeTop();
            InitializeBottom();
            if (_background != null)
            {
                _background.SetDropAction(GetDropFailAction());
            }
            _initialized = true;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public abstract bool SelectedListFilled();

        public abstract void ShowNotFilledWarning(IList<PageType> checkedTypes, Action<IList<PageType>> tryStartCrusade);

        protected abstract void InitializeTop();

        protected abstract void InitializeBottom();

        public abstract void PutDataIntoRequest(CreateCrusadeSquadBuilder builder);

        public abstract bool MinCountPlaced { get; }

        public abstract int MinCountForSquad { get; }

        protected abstract Func<DragItemBase, DragItemBase, bool> GetDropFailAction();
    }
}
