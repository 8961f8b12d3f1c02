/*
 * Panel with three exclusive states: a reward that can be distributed, a reward already given to a
 * character, and a description. Each Init method activates exactly one child through HideAllExcept
 * and stores what that state's buttons need. The list of children is built in Awake, so the Init
 * methods rely on Awake having run first.
 */
using System.Collections.Generic;
using Sh.Clans.ClanResource;
using Sh.ServerInteraction;
using Sh.UnityUI.Dialogs.ClanWars.ClanRewards;
using Sh.UnityUI.GuiSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	public class DistributeClanRewardInfoContent : MonoBehaviour
	{
		[SerializeField]
		[Header("Contents")]
		private GameObject _distributeContent;

		[SerializeField]
		private GameObject _alreadyDistributedContent;
		
		[SerializeField]
		private GameObject _distributeDescriptionContent;

		[SerializeField]
		private Text _levelLabel;

		[SerializeField]
		private Text _nameLabel;
		
		[SerializeField]
		private RectTransform _characterInfoButtonTransform;

		private List<GameObject> _contents;

		private ClanResourceRewardElement _rewardElement;
		private Character _character;

		
		protected void Awake()
		{
			_contents = new List<GameObject>
			{
				_distributeContent,
				_alreadyDistributedContent,
				_distributeDescriptionContent,
			};
		}


		private void HideAllExcept(GameObject except)
		{
			foreach (var content in _contents)
			{
				// Compared by reference, so passing an object that is not in the list hides every
				// child.
				content.SetActive(ReferenceEquals(content, except));
			}
		}


		public void InitDistribute(ClanResourceRewardElement data)
		{
			HideAllExcept(_distributeContent);
			_rewardElement = data;
		}
		
		public void InitAlreadyDistributed(Character character)
		{
			HideAllExcept(_alreadyDistributedContent);
			_character = character;
			_levelLabel.text = StringUtils.FormatInt(character.Level);
			_nameLabel.text = character.Name;
			// The info button shows only when the tooltip context would have buttons;
			// OnCharacterInfoClicked repeats the same check.
			_characterInfoButtonTransform.gameObject.SetActive(CreateTooltipContext(character).HasButtons());
		}

		public void InitDistributeDescription()
		{
			HideAllExcept(_distributeDescriptionContent);
		}


		public void OnDistributeClicked()
		{
			// The distribute dialog opens only when the manager allows it, but the parent
			// IDistributeClanRewardInfoDialog gets HideAfterDistribute in both cases.
			if (Main.Instance.Session.ClanManager.GetClanResourceManager().PlayerCanDistributeReward(_rewardElement))
			{
				Main.Instance.GuiManager.ShowDialog<DistributeClanRewardDialog>().Init(_rewardElement);
			}
			IDistributeClanRewardInfoDialog dialog = GetComponentInParent<IDistributeClanRewardInfoDialog>();
			dialog.HideAfterDistribute();
		}
		
		
		private static CharacterTooltipContext CreateTooltipContext(Character character)
		{
			return new CharacterTooltipContext(CharacterTooltipContext.Type.ProfileAndVisit, new TooltipCharacterInfo(character));
		}


		public void OnCharacterInfoClicked()
		{
			if (_character == null || !(CreateTooltipContext(_character) is { } context) || !context.HasButtons())
				return;
			
			CharacterTooltip tooltip = Main.Instance.GuiManager.ShowTooltip<CharacterTooltip>(GetComponentInParent<GuiBase>(), _characterInfoButtonTransform.position);
			tooltip.Init(context);
			// With ignoreLayout set, a parent layout group does not reposition the tooltip away
			// from the button position.
			LayoutElement ignoreLayout = tooltip.gameObject.AddComponent<LayoutElement>();
			ignoreLayout.ignoreLayout = true;
		}
	}
}
