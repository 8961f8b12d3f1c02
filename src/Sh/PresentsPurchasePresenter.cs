/*
 * Drives the dialog where the player picks a present and then sends or buys it for the recipient
 * held in IProfilePresentsData. ShowDialog builds a presenter, which opens the dialog, fills its
 * texts and present lists, and then subscribes to the session's present changes and to the
 * dialog's events. Because of that order, the first fill happens before any event can arrive. A
 * selection goes through SetCurrentPresent. The send button runs SendCurrentPresent, then
 * ConfirmSendPresent, then CompleteSendPresent, which check restrictions, ask for confirmation and
 * finally call the session. Once the present is sent, _dialog becomes null, and the handlers that
 * touch the view return early.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Rewards;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;
using UnityEngine;

#endregion

namespace Sh
{
    public class PresentsPurchasePresenter
    {
        #region Constants

        /// <summary>
        /// Shared comparer, used both to build the catalogue set and to test reserved presents
        /// against it in GetHiddenReservedPresents.
        /// </summary>
        private static readonly PresentsEqualityComparerById PresentsEqualityComparer = new PresentsEqualityComparerById();

        #endregion

        #region Private vars

        /// <summary>
        /// The open purchase dialog. CompleteSendPresent sets it to null, and after that
        /// OnPresentsChanged and SetCurrentPresent do nothing.
        /// </summary>
        private PresentsPurchaseDialog _dialog;

        private readonly IProfilePresentsData _data;

        /// <summary>
        /// Present picked in the dialog, or null when none is picked. Every send step returns early
        /// while it is null.
        /// </summary>
        private IPresentData _currentPresent;

        /// <summary>
        /// Text typed into the dialog's description field. It is sent with the present and copied
        /// when the dialog is rebuilt.
        /// </summary>
        private string _description;

        /// <summary>
        /// Visibility passed to the session with the present. OnVisibilityStateChanged maps the
        /// dialog's toggle onto it.
        /// </summary>
        private ReceievedPresentEntry.Types.VisibilityState _visibilityState;

        #endregion

        #region Private methods

        /// <summary>
        /// Opening the dialog here gives each presenter its own freshly shown dialog, so
        /// PrepareView and SubscribeHandlers must be called after construction.
        /// </summary>
        private PresentsPurchasePresenter(IProfilePresentsData data)
        {
            _data = data;
            _dialog = Main.Instance.GuiManager.ShowDialog<PresentsPurchaseDialog>();
        }

        /// <summary>
        /// Sets the fixed texts and handlers first, then the present lists, then preselects the
        /// first reserved present that no catalogue list offers.
        /// </summary>
        private void PrepareView()
        {
            _dialog.SetTitle(Localization.Get("LID.PresentsPurchase.Title"));
            _dialog.SetDescriptionPlaceholder(Localization.Get("LID.PresentsPurchase.DescriptionPlaceHolder"));
            _dialog.SetChangeVisibilityDescription(Localization.Get("LID.PresentsPurchase.ChangeVisibilityDescription"));
            _dialog.SetRealPurchaseDesription(Localization.Get("LID.PresentsPurchase.RealPurchaseDescription"));
            _dialog.SetLifeTimeDescription(Localization.Get("LID.PresentsPurchase.LifeTimeDescription"));
            _dialog.SetAdditionalPresentText(Localization.Get("LID.PresentsPurchase.AdditionalPresent"));
            _dialog.SetSendPresentHandler(Localization.Get("LID.PresentsPurchase.Send"), SendCurrentPresent);

            _dialog.SetRecipientName(_data.GetRecipient().Character.Name);

            _dialog.SetCurrentPresentName(string.Empty);

            _dialog.SetSelectElementHandler(SetCurrentPresent);

            _dialog.SetAdditionalPresentPanelVisible(false);
            _dialog.SetLifeTimePanelVisible(false);

            // Fills the lists at once, before SubscribeHandlers runs. Passing Game.Id makes the
            // character check in OnPresentsChanged pass.
            OnPresentsChanged(Game.Id, true);

            // select first present that is no longer available (but is already bought)
            IPresentData firstReservedPresent = GetHiddenReservedPresents().FirstOrDefault();
            // When every reserved present is still in a catalogue list, nothing is preselected
            // here.
            if (firstReservedPresent != null)
            {
                _dialog.TrySelectPresentForResources(firstReservedPresent);
            }
        }

        private void SubscribeHandlers()
        {
            Main.Instance.Session.Presents.OnPresentsChanged += OnPresentsChanged;

            _dialog.OnDescriptionChanged += OnDescriptionChanged;
            _dialog.OnVisibilityStateChanged += OnVisibilityStateChanged;

            // Destruction of the dialog is the only route to Dispose, which removes the session
            // subscription so the session stops calling into this presenter.
            _dialog.OnDestroyed += Dispose;
        }

        /// <summary>
        /// Unsubscribe from event handlers
        /// </summary>
        private void Dispose()
        {
            // Only the session event is removed here; the dialog's own events are left as they
            // are.
            Main.Instance.Session.Presents.OnPresentsChanged -= OnPresentsChanged;
        }

        /// <summary>
        /// Rebuilds the three present lists and the tab visibility when presents of the player's
        /// own character change. Changes for other characters, and any change after the dialog is
        /// gone, are ignored.
        /// </summary>
        private void OnPresentsChanged(int characterId, bool addedOrRemoved)
        {
            if (characterId != Game.Id || _dialog == null)
            {
                return;
            }

            // Ресурсы
            {
                // Example: catalogue [A, B, C] with hidden reserved R becomes [A, B, R, C], and
                // [A] becomes [A, R].
                List<IPresentData> presentsForResources = DataHelper.Presents.GetPresentsForResources(_data.GetAvailableGroups());
                // Reserved presents missing from the catalogue go at index 2, or at the end if
                // the list has fewer than two entries.
                presentsForResources.InsertRange(Math.Min(2, presentsForResources.Count), GetHiddenReservedPresents());

                _dialog.SetPresentsForResources(presentsForResources);
                // The resources tab starts hidden. When there are no real-purchase and no
                // temporary presents, no tab is shown at all.
                _dialog.SetTabsVisible(PresentsTabType.Resources, false);
            }

            // Реал
            {
                // Both optional tabs are hidden first and shown again only when their list is
                // non-empty, so a tab whose list has emptied since the last call disappears.
                _dialog.SetTabsVisible(PresentsTabType.Temporary, false);
                _dialog.SetTabsVisible(PresentsTabType.RealPurchase, false);

                List<IPresentData> presentsForRealPurchase = DataHelper.Presents.GetPresentsForRealPurchase(_data.GetAvailableGroups());
                if (presentsForRealPurchase.Count > 0)
                {
                    _dialog.SetPresentsForRealPurchase(presentsForRealPurchase);

                    _dialog.SetTabsVisible(PresentsTabType.Resources, true);
                    _dialog.SetTabsVisible(PresentsTabType.RealPurchase, true);

                    // Tabs get empty click handlers, so switching tabs triggers nothing in this
                    // presenter.
                    _dialog.SetResourcesTabClickHandler(() => { });
                    _dialog.SetRealPurchaseTabClickHandler(() => { });
                }
            }

            // Временные
            {
                List<IPresentData> presentsTemporary = DataHelper.Presents.GetPresentsTemporary(_data.GetAvailableGroups());
                if (presentsTemporary.Count > 0)
                {
                    _dialog.SetPresentsTemporary(presentsTemporary);

                    _dialog.SetTabsVisible(PresentsTabType.Resources, true);
                    _dialog.SetTabsVisible(PresentsTabType.Temporary, true);

                    _dialog.SetResourcesTabClickHandler(() => { });
                    _dialog.SetTemporaryTabClickHandler(() => { });
                }
            }

            // Re-applying the selection after the lists change updates the Buy/Send label and the
            // panels. For example, the label turns to Buy once the last reserved copy of a
            // price-less present is gone.
            SetCurrentPresent(_currentPresent); // trigger refresh of existing present data
        }

        /// <summary>
        /// Returns reserved presents that appear in none of the three catalogue lists for the
        /// recipient's groups. Without this step, those presents would not show up in the dialog.
        /// </summary>
        private IEnumerable<IPresentData> GetHiddenReservedPresents()
        {
            // Avoid duplicates
            {
                HashSet<IPresentData> availablePresents = new HashSet<IPresentData>(PresentsEqualityComparer);
                availablePresents.UnionWith(DataHelper.Presents.GetPresentsForResources(_data.GetAvailableGroups()));
                availablePresents.UnionWith(DataHelper.Presents.GetPresentsForRealPurchase(_data.GetAvailableGroups()));
                availablePresents.UnionWith(DataHelper.Presents.GetPresentsTemporary(_data.GetAvailableGroups()));

                List<IPresentData> result = new List<IPresentData>();
                // The result is copied into a list, so the lookup set is only used while this
                // method runs and callers can enumerate the result more than once.
                result.AddRange(Main.Instance.Session.Presents.GetReservedPresents()
                    .Where(reservedPresent => !availablePresents.Contains(reservedPresent, PresentsEqualityComparer)));

                return result;
            }
        }

        #endregion

        /// <summary>
        /// Public entry point. No reference is returned; the presenter stays reachable only through
        /// the handlers it subscribes.
        /// </summary>
        public static void ShowDialog(IProfilePresentsData data)
        {
            PresentsPurchasePresenter presenter = new PresentsPurchasePresenter(data);
            presenter.PrepareView();
            presenter.SubscribeHandlers();
        }

        /// <summary>
        /// Reopens the dialog with the same recipient, selection, description and visibility; it is
        /// the cancel action of the resource-purchase confirmation. It does nothing when no present
        /// was selected.
        /// </summary>
        private static void RestoreDialogFromSource(PresentsPurchasePresenter source)
        {
            if (source._currentPresent == null)
            {
                return;
            }

            PresentsPurchasePresenter presenter = new PresentsPurchasePresenter(source._data);
            presenter._description = source._description;
            presenter._currentPresent = source._currentPresent;
            presenter._visibilityState = source._visibilityState;

            presenter.PrepareView();
            presenter.SubscribeHandlers();
        }

        private void OnDescriptionChanged(string text)
        {
            _description = text;
        }

        /// <summary>
        /// A true toggle means hidden and false means visible.
        /// </summary>
        private void OnVisibilityStateChanged(bool state)
        {
            _visibilityState = state
                ? ReceievedPresentEntry.Types.VisibilityState.HIDDEN
                : ReceievedPresentEntry.Types.VisibilityState.VISIBLE;
        }

        /// <summary>
        /// Uses the reward's full name when the present has a reward, otherwise its localized name
        /// LID, otherwise an empty string. Only newline characters are trimmed from both ends, so
        /// "Rose\n" becomes "Rose" but surrounding spaces stay.
        /// </summary>
        public static string GetLocalizedName(IPresentData present)
        {
            string presentNameLid = present.GetNameLid();
            string result = presentNameLid == null ? string.Empty : Localization.Get(presentNameLid);

            if (present.GetReward() != null)
            {
                result = RewardsHelper.GetLocalizedFullName(present.GetReward());
            }

            return result.Trim(new[] { '\n' });
        }

        /// <summary>
        /// Falls back to the default fail LID when the present defines none or an empty one.
        /// </summary>
        public static string GetRestrictionFailLid(Present presentData)
        {
            return !string.IsNullOrEmpty(presentData.RestrictionFailLid) ? presentData.RestrictionFailLid : "LID.PresentsPurchase.SendFail.Default";
        }

        /// <summary>
        /// Stores the selection and updates the dialog from it; it serves both as the dialog's
        /// select handler and as the refresh after list changes. Null clears the name and hides the
        /// life-time and additional-present panels.
        /// </summary>
        private void SetCurrentPresent(IPresentData present)
        {
            if (_dialog == null)
            {
                return;
            }

            _currentPresent = present;

            if (present == null)
            {
                _dialog.SetCurrentPresentName(string.Empty);
                _dialog.SetLifeTimePanelVisible(false);
                _dialog.SetAdditionalPresentPanelVisible(false);

                return;
            }

            IPresentsController presents = Main.Instance.Session.Presents;

            _dialog.SetCurrentPresentName(GetLocalizedName(_currentPresent));
            // Reads Buy only when the present has no resource price and no reserved copy. A
            // real-money present with 0 reserved shows Buy, the same present with 1 reserved shows
            // Send, and any resource-priced present shows Send.
            _dialog.SetSendPresentText(present.GetResourcesPrice() == null && presents.GetReservedPresentsCount(present) <= 0
                ? Localization.Get("LID.PresentsPurchase.Buy")
                : Localization.Get("LID.PresentsPurchase.Send"));

            int? lifeTimeSeconds = present.GetLifeTimeSeconds();

            if (lifeTimeSeconds.HasValue)
            {
                _dialog.SetLifeTimePanelVisible(true);
                _dialog.SetLifeTime(lifeTimeSeconds.Value);
            }
            else
            {
                _dialog.SetLifeTimePanelVisible(false);
            }

            // The additional-present panel needs both a reward and view data.
            _dialog.SetAdditionalPresentPanelVisible(_currentPresent.GetReward() != null && _currentPresent.HasViewData());
            _dialog.SetDescriptionPanel(present);
        }

        /// <summary>
        /// Send-button handler. It checks send restrictions only when the present defines some,
        /// then moves on to confirmation; a failed check shows the present's fail message and
        /// stops.
        /// </summary>
        private void SendCurrentPresent()
        {
            if (_currentPresent == null)
            {
                return;
            }

            if (!_currentPresent.ToProto().SendRestrictionsNullOrEmpty)
            {
                if (_data.CheckSendRestrictions(_currentPresent))
                {
                    ConfirmSendPresent();
                }
                else
                {
                    Main.Instance.GuiManager.ShowMessage(Localization.Get(GetRestrictionFailLid(_currentPresent.ToProto())));
                }
            }
            else
            {
                ConfirmSendPresent();
            }
        }

        /// <summary>
        /// Picks the confirmation by priority: a reserved copy asks a yes/no question with no cost;
        /// otherwise a resource price opens the buy dialog; otherwise the present goes out without
        /// confirmation.
        /// </summary>
        private void ConfirmSendPresent()
        {
            if (_currentPresent == null)
            {
                return;
            }

            ResourcesCollection price = _currentPresent.GetResourcesPrice();

            if (Main.Instance.Session.Presents.IsReservedPresent(_currentPresent))
            {
                SimpleDialog dialog = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
                dialog.InitYesNoDialog(
                    Localization.Get("LID.PresentsPurchase.Confirm.Title"),
                    Localization.Get("LID.PresentsPurchase.Confirm.$1.$2", GetLocalizedName(_currentPresent), _data.GetRecipient().Character.Name),
                    Localization.Get("LID.Yes"),
                    Localization.Get("LID.No"));

                dialog.OnYesNo += result =>
                {
                    if (result)
                    {
                        CompleteSendPresent();
                    }
                };
            }
            else if (price != null)
            {
                // Only the first entry of the price is shown in the buy dialog. First throws on an
                // empty collection, so a non-null price must hold at least one entry.
                KeyValuePair<ResourceType, int> firstPrice = price.First();
                BuyForResourceDialog dialog = Main.Instance.GuiManager.ShowDialog<BuyForResourceDialog>();
                // Declining reopens the purchase dialog through RestoreDialogFromSource with the
                // current choices.
                dialog.InitBuyForResource(
                    Localization.Get("LID.PresentsPurchase.Confirm.Title"),
                    Localization.Get("LID.PresentsPurchase.Confirm.$1.$2", GetLocalizedName(_currentPresent), _data.GetRecipient().Character.Name),
                    firstPrice.Key,
                    firstPrice.Value,
                    CompleteSendPresent,
                    () => RestoreDialogFromSource(this),
                    () => true);
            }
            else
            {
                CompleteSendPresent();
            }
        }

        /// <summary>
        /// Passes the present, recipient id, visibility and description to the session, then closes
        /// the dialog unless a diamond purchase is still running. In that case the dialog stays
        /// open and _dialog keeps its value.
        /// </summary>
        private void CompleteSendPresent()
        {
            if (_currentPresent == null)
            {
                return;
            }

            Main.Instance.Session.Presents.TryBuyOrSendPresent(_currentPresent, _data.GetRecipient().Character.Id, _visibilityState, _description);

            if (_dialog != null && !ShopManager.DiamondPurchaseInProgress)
            {
                _dialog.Hide(false);
                _dialog = null;
            }
        }
    }

    /// <summary>
    /// Treats two previews as equal when both are non-null and share the same rectTransform object;
    /// two nulls compare unequal.
    /// </summary>
    public class PresentPurchasePreviewEqualityComparer: IEqualityComparer<IPresentPurchasePreview>
    {
        #region Implementation of IEqualityComparer<in IPresentPurchasePreview>

        /// <summary>
        /// Определяет, равны ли два указанных объекта <see cref="IPresentPurchasePreview"/>.
        /// </summary>
        /// <returns>
        /// Значение true, если указанные объекты равны, в противном случае — значение false.
        /// </returns>
        /// <param name="x">Первый сравниваемый объект <see cref="IPresentPurchasePreview"/>.</param><param name="y">Второй сравниваемый объект  <see cref="IPresentPurchasePreview"/>.</param>
        public bool Equals(IPresentPurchasePreview x, IPresentPurchasePreview y)
        {
            return y != null && x != null && ReferenceEquals(x.rectTransform, y.rectTransform);
        }

        /// <summary>
        /// Возвращает хэш-код заданного объекта.
        /// </summary>
        /// <returns>
        /// Хэш-код заданного объекта.
        /// </returns>
        /// <param name="obj">Объект <see cref="IPresentPurchasePreview"/>, для которого возвращается хэш-код.</param>
        public int GetHashCode(IPresentPurchasePreview obj)
        {
            // Matches Equals by hashing the same rectTransform. A null preview or a null
            // rectTransform throws here.
            return obj.rectTransform.GetHashCode();
        }

        #endregion
    }
}
