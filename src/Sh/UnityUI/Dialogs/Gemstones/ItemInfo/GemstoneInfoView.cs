/*
 * Fills the info panel for a gemstone. It shows a gemstone slot view without level bar or
 * selection icon, the gem's name, its level out of the maximum, a stat line, optional equipment
 * and character lines, and an experience bar. ShouldShowShortInfo switches the layout: short info
 * shows both paddings and hides the level text and experience bar, while full info does the
 * opposite. Share-to-chat sends the gemstone entry.
 */
namespace Sh.UnityUI.Dialogs.Gemstones.ItemInfo
{
	using System.Linq;
	using UnityEngine;
	using UnityEngine.UI;
	using UnityUI.Dialogs.ShareToChat;
	using Utils;
	using Logger = Utils.Log.Logger;

	public class GemstoneInfoView: GemItemInfoView
	{
		[SerializeField]
		private GemstoneView _gemstoneViewPrefab;
		[SerializeField]
		private Transform _gemstoneViewContainer;
		[SerializeField]
		private Text _gemstoneName;
		[SerializeField]
		private Text _gemstoneLevel;
		[SerializeField]
		private Text _gemstoneOnCharacterText;
		[SerializeField]
		private Text _gemstoneShortDescription;
		[SerializeField]
		private ProgressBarDual _experienceProgressBar;
		[SerializeField]
		private GameObject _experienceProgressBarHolder;
		[SerializeField]
		private GameObject _topPadding;
		[SerializeField]
		private GameObject _bottomPadding;
		[SerializeField]
		[Header("Stat")]
		private Image _statIcon;
		[SerializeField]
		private Text _statLabel;
		[SerializeField]
		[Header("Equipment")]
		private GameObject _equipmentNamePanel;
		[SerializeField]
		private Text _equipmentNameLabel;
		[Header("Character")]
		[SerializeField]
		private GameObject _characterNamePanel;
		[SerializeField]
		private Text _characterNameLabel;

		private GemstoneData Data { get; set; }

		private GemstoneView _gemstoneView;

		public override void Init(GemDragItemData data)
		{
			Data = data as GemstoneData;
			if (Data == null)
			{
				Logger.Error("GemstoneInfoView.Init wrong data!");
				return;
			}
			UpdateView();
		}

		public override bool IsShareToChatButtonVisible()
		{
			return Game.IsOurNormalLocation() && Data != null && Data.Gemstone != null;
		}

		public override void HandleShareToChat(ShareToChatDialogButtons buttonsType)
		{
			var shareToChatDialog = Main.Instance.GuiManager.ShowDialog<ShareToChatDialog>();
			shareToChatDialog.Init(new ShareGemstoneController(Data.Gemstone.Entry, buttonsType));
		}

		private void UpdateView()
		{
			if (Data == null)
			{
				return;
			}

		    // The top padding is shown only in the short layout.
		    _topPadding.SetActive(Data.ShouldShowShortInfo);

		    if (!string.IsNullOrEmpty(Data.Gemstone.Description.ShortDescription))
		    {
		        _gemstoneShortDescription.text = Localization.Get(Data.Gemstone.Description.ShortDescription);
		    }
		    else
		    {
		        // Hidden when there is no short description key. Nothing here re-activates it, so
		        // it stays hidden for later Init calls.
		        _gemstoneShortDescription.gameObject.SetActive(false);
		    }

            if (_gemstoneView == null)
			{
				_gemstoneView = Instantiate(_gemstoneViewPrefab);
				_gemstoneView.transform.SetParent(_gemstoneViewContainer, false);
			}

			_gemstoneView.Init(Data);
			// Called after Init because Init runs RefreshView, which can change the level bar and
			// selection icon.
			_gemstoneView.HideLevelBarAndSelectionIcon();
			_gemstoneView.SetReceivedBackground(true);

			_gemstoneName.text = Localization.Get("LID.GemStoneInfoDialog.Header", Data.Gemstone.GetName());
			// Shows the current level and the Level of the last entry in the description's
			// LevelsList, for example 3 and 10. The text is empty in the short layout.
			_gemstoneLevel.text = !Data.ShouldShowShortInfo ? Localization.Get("LID.GemStoneInfoDialog.Level", Data.Gemstone.Level.Level, Data.Gemstone.Description.LevelsList.Last().Level) : string.Empty;
			_gemstoneOnCharacterText.gameObject.SetActive(Data.Unit != null);

			_statIcon.sprite = Main.Instance.SpriteStorages.StatIcons.GetSprite(Data.Gemstone.GetStatIcon());
			SetColorizedParameter(_statLabel, Localization.Get(Data.Gemstone.GetStatName()), StringUtils.FormatInt(Data.Gemstone.GetStatParametrValue()), true);

			_equipmentNamePanel.SetActive(Data.IsInEquipment());
			if (Data.IsInEquipment())
			{
				SetColorizedParameter(_equipmentNameLabel, Localization.Get("LID.GemStoneInfoDialog.Equipment"), Data.Equipment.GetName(), false);
			}
			_characterNamePanel.SetActive(Data.Unit != null);
			if (Data.Unit != null)
			{
				SetColorizedParameter(_characterNameLabel, Localization.Get("LID.GemStoneInfoDialog.OnCharacter"), Data.Unit.UnitName, false);
			}

			_experienceProgressBarHolder.SetActive(!Data.ShouldShowShortInfo);
			_bottomPadding.SetActive(Data.ShouldShowShortInfo);

			var experienceForRender = Data.GetExperienceForRender();
			// Init takes the level's experience limit. SetProgress then receives the current
			// experience as both of its values.
			_experienceProgressBar.Init(experienceForRender.CurrentLevelExperienceLimit);
			_experienceProgressBar.SetProgress(experienceForRender.CurrentExperience, experienceForRender.CurrentExperience);
			_experienceProgressBar.SetValue(string.Format("{0}/{1}", StringUtils.FormatInt(experienceForRender.CurrentExperience), StringUtils.FormatInt(experienceForRender.CurrentLevelExperienceLimit)));
		}

		private static void SetColorizedParameter(Text text, string parameterName, string parameterValue, bool withDelimeter)
		{
			// Prefixes six spaces, then writes the name (with a colon when withDelimeter is true)
			// in the first color and the value in the second. For example, "Attack" and "120" give
			// "Attack:" followed by "120".
			text.text = string.Format("      <color=#46E9FEFF>{0}{1}</color> <color=#FFFC35FF>{2}</color>", parameterName, withDelimeter ? ":" : string.Empty, parameterValue);
		}
	}
}
