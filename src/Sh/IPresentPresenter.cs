/*
 * Contracts between present presenters and their views: a presenter is handed a view interface and
 * pushes names, icons, descriptions and click handlers into it through these setters. The
 * remaining interfaces cover the small previews of a present in a profile and in a purchase.
 */
using System;
using Sh.UnityUI;

namespace Sh {
    /// <summary>
    /// Fills the views of a stored present (one the player holds to give).
    /// </summary>
    public interface IPresentPresenterWithoutProfileData {
        void PrepareStoredDescription(IStoredPresentDescriptionView view);
    }

    /// <summary>
    /// Fills the description view of a received present in a profile.
    /// </summary>
    public interface IPresentPresenter {
        void PrepareDescriptionView(IPresentDescriptionView view);
    }

    public interface IStoredPresentDescriptionView {
        void SetIcon(string iconName);
        void SetName(string name);
        void SetShortDescription(string text);
        void SetLongDescription(string text);
    }

    public interface IPresentDescriptionView {
        event Action OnDestroyed;
        void SetName(string name);
        void SetDescription(string description);
        void SetIcon(string iconName);
        void SetSenderName(string senderName, bool visible);
        /// <summary>
        /// Takes the nullable lifetime and the send time in the same form as IPresentData's
        /// GetLifeTimeSeconds and GetSendTime return them; a null lifetime is passed on for the
        /// view to handle.
        /// </summary>
        void SetLifeTime(int? lifeTimeSeconds, int sendTime);
        /// <summary>
        /// The handler receives a CharacterTooltip to prepare, and the view decides when to invoke
        /// it.
        /// </summary>
        void SetPrepareSenderTooltipHandler(Action<CharacterTooltip> handler);
        void SetPreviousPresentVisible(bool visible);
        void SetPreviousPresentHandler(Action handler);
        void SetNextPresentVisible(bool visible);
        void SetNextPresentHandler(Action handler);
        void SetNewPanelVisible(bool visible);
        void SetCanRemove(bool canRemove);
        void SetRemoveClickHandler(Action handler);
        void Hide(bool immediate);
    }

    public interface IPresentProfilePreview {
        void SetIcon(string iconName);
        void SetGlowVisible(bool visible);
    }

    public interface IPresentPurchasePreview {
        UnityEngine.RectTransform rectTransform { get; }
    }
}
