/*
 * Fills a stored-present description view from the static proto and localized texts. If
 * PurchaseIcon is empty, the icon is left unset and an error with the present id is logged. Data
 * is shared with subclasses such as PresentPresenter.
 */
using Sh.Utils;
using Log = Sh.Utils.Log;

namespace Sh {
    public class StoredPresentPresenter : IPresentPresenterWithoutProfileData {
        protected readonly IPresentData Data;

        public StoredPresentPresenter(IPresentData data) {
            Data = data;
        }

        public void PrepareStoredDescription(IStoredPresentDescriptionView view) {
            var present = Data.ToProto();
            if (string.IsNullOrEmpty(present.PurchaseIcon)) {
                Log.Logger.ErrorFormat("PurchaseIcon not set in present id={0}", present.Id);
            } else {
                view.SetIcon(present.PurchaseIcon);
            }
            view.SetName(PresentsPurchasePresenter.GetLocalizedName(Data));
            view.SetShortDescription(Localization.Get("LID.Presents.Stored.ShortDescription"));
            view.SetLongDescription(Localization.Get("LID.Presents.Stored.LongDescription"));
        }
    }

}
