/*
 * Explains the location's happiness in a tooltip. Awake places a marker on the happiness bar,
 * writes each grade's bonus percent, adds one row per effect description, then caps the bonus list
 * height and fills the label with current and maximum unit counts. OnScaleClick toggles the extra
 * info part.
 */
using System;
using JetBrains.Annotations;
using Sh.Settings;
using Sh.UnityUI.Dialogs.Components;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using static Sh.Settings.LocationFeature.Types;


namespace Sh.UnityUI
{
	internal class HappinessInfoTooltip : BaseTooltip
	{
		#region Inspector

		[SerializeField]
		private RectTransform _marker;

		[SerializeField]
		private RectTransform _infoPart;

		[SerializeField]
		private GridLayoutGroup _bonusGrid;

		[SerializeField]
		private LayoutElement _effectBonusesRect;

		[SerializeField]
		private GameObject _effectDescriptionPrefab;

		[SerializeField]
		private Text _labelText;

		[SerializeField]
		private Rect _markerRect;

		[SerializeField]
		private Rect _premiumMarkerRect;

		[SerializeField]
		private Text[] _scaleCoefficients;

		#endregion

		private bool _opened;

		protected override void Awake()
		{
			base.Awake();
			SetMarkerPosition();
			InitScale();
			InitDescriptions();
			// Counts the rows InitDescriptions just added, treating each child as one row, e.g.
			// cell 40, spacing 10, 3 children and padding 20 give 50*3-10+20=160; the minimum only
			// lets the preferred height shrink to fit.
			var height = (_bonusGrid.cellSize.y + _bonusGrid.spacing.y)*_bonusGrid.transform.childCount -
			             _bonusGrid.spacing.y + _bonusGrid.padding.vertical;
			_effectBonusesRect.preferredHeight = Math.Min(_effectBonusesRect.preferredHeight, height);

			// update unit count

			var format = Localization.Get("LID.Happiness.TooltipLabel");

			_labelText.text = string.Format(format,
				Game.Instance.Location.UnitsCounter.CurrentUnitsCount,
				Game.Instance.Location.UnitsCounter.MaxUnitsCount);
		}

		private void SetMarkerPosition()
		{
			var current = Game.Instance.Location.Happiness.GetCurrent();
			var hasBonus = Main.Instance.Session.Features.HasFeature(FeatureType.ADDITIONAL_HAPPINESS);
			var rect = hasBonus ? _premiumMarkerRect : _markerRect;
			// The marker moves along the chosen rect in proportion to happiness, e.g. width 200,
			// current 30 and max 60 give an offset of 100.
			var offset = rect.width*current/Game.Instance.Location.Happiness.GetMax();
			_marker.anchoredPosition = new Vector2(rect.x + offset, rect.y);
		}

		private void InitScale()
		{
			var scaleGrades = DataHelper.GetHappiness().ScaleGradesList;
			for (var i = 0; i < scaleGrades.Count; i++)
			{
				var grade = scaleGrades[i];
				var coefficient = grade.BonusesList[0].Coefficient;
				// Grades beyond the text fields are skipped; a first coefficient of 0.15 shows
				// +15%, and -0.2 shows -20%.
				if (_scaleCoefficients.Length > i)
					_scaleCoefficients[i].text = (coefficient > 0 ? "+" : string.Empty) +
					                           (int) Mathf.Round(coefficient*100) + "%";
			}
		}

		private void InitDescriptions()
		{
			var list = DataHelper.GetHappiness().EffectDescriptionsList;
			foreach (var item in list)
			{
				var bonus = Game.Instance.Location.Happiness.GetBonusCoefficient(item.Type);
				var resourceType = BonusCoefficientManager.ResourceTypeByBonusType(item.Type);

				if (resourceType != null)
				{
					var resMax = Game.Instance.Location.LocationOwnerResources.Max.Opt(resourceType.Value);
					// Effects tied to a resource whose maximum is zero or less are left out.
					if (resMax <= 0)
						continue;
				}

				var percent = (int) Math.Round(bonus*100);
				// The sign follows the item's Negative flag, not the coefficient, and zero gets
				// none, e.g. 0.1 on a negative item reads "- 10%".
				var sign = percent == 0 ? string.Empty : (item.Negative ? "- " : "+ ");
				sign += percent + "%";

				var instance = Object.Instantiate(_effectDescriptionPrefab).GetComponent<BonusEffectdescriptionView>();
				instance.Init(item.Icon, Localization.Get(item.Description), sign);
				instance.transform.SetParent(_bonusGrid.transform, false);
			}
		}

		[UsedImplicitly] // from editor
		public void OnScaleClick()
		{
			Open(!_opened);
		}

		private void Open(bool open)
		{
			_opened = open;
			_infoPart.gameObject.SetActive(open);
		}

		public override bool ShouldBeFullScreenAligned()
		{
			return true;
		}
	}
}
