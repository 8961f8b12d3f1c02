/*
 * Carousel entry that shows one clan's emblem, name, invite policy, member count and rating, and
 * opens that clan's details when clicked. Each Init creates a new emblem instance under the
 * container; Clear destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using Sh;
using Sh.Clans;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.Clans;

namespace Scripts.UnityUI.Dialogs.Clans {
	public class ClanInfoCarouselItem : CarouselItem<ClanInfoItem> {
		[SerializeField]
		ClanEmblemView _emblemPrefab;
		[SerializeField]
		RectTransform _emblemContainer;
		[SerializeField]
		Text _clanName;
		[SerializeField]
		Text _policy;
		[SerializeField]
		Text _membersCount;
		[SerializeField]
		Text _ratingValue;

		IClanData _clan;
		ClanEmblemView _emblem;

		public override ClanInfoItem Data {
			get; protected set;
		}

		public override void Init(ClanInfoItem data) {
			Data = data;
			_clan = data.GetClan();
			_emblem = Instantiate(_emblemPrefab);
			_emblem.Init(_clan.Emblem);
			_emblem.transform.SetParent(_emblemContainer, false);
			_clanName.text = _clan.Name;
			_policy.text = ClanUtils.GetClanTypeLocalization(_clan.InvitePolicy);
			// Shown as the formatted current and maximum member counts joined by "/".
			_membersCount.text = _clan.MembersCount.FormatInt() + "/" + _clan.MaxMembersCount.FormatInt();
			_ratingValue.text = _clan.Rating.FormatInt();
		}

		public override void Clear() {
			if(_emblem != null) {
				_emblem.transform.SetParent(null);
				Destroy(_emblem.gameObject);
				_emblem = null;
			}
		}

		public void OnClicked() {
			// With a dialog context, the existing clan dialog switches to a child context whose
			// BackContext is that context; otherwise open dialogs are closed and a new ClanDialog
			// is opened with the item's callback.
			if(Data.HasClanDialogContext()) {
				var context = ClanDialogStateContext.CreateForClanInfo(Data.GetClanDialogContext(), _clan);
				context.Dialog.SetPages(context, context.GetFirstTabType());
			} else {
				Main.Instance.GuiManager.CloseActiveDialogs();
				var clanDialog = Main.Instance.GuiManager.ShowDialog<ClanDialog>();
				clanDialog.Init(false, _clan, Data.GetShowPreviousDialogAction());
			}
		}
	}
}
