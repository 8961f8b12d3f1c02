/*
 * Builds and tears down the artifact visual effect inside a battle popup container: CreateContent
 * spawns the effect by name, places it at the container's origin and sets up its view controller
 * with icon and rarity, and ReleaseContent detaches and stops it.
 */
using Sh.Battle.DisplayController;
using Sh.Battle.View;
using Sh.Settings;
using Sh.Utils.Log;
using Sh.VisualEffects;
using Sh.VisualEffects.Factory;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.LocationObjectsElements
{
	public class ArtifactEffectRecord : IUnitBattlePopupRecord
	{
		public const string ArtifactEffectName = "eff_Artefact";

		private readonly string _iconId;
		private readonly Rarity _rarity;

		private IVisualEffect _content;
		private ArtifactEffectViewController _viewController;

		public ArtifactEffectRecord(string iconId, Rarity rarity)
		{
			_iconId = iconId;
			_rarity = rarity;
		}

		public void CreateContent(RectTransform container)
		{
			_content = EffectsFactory.Instance.Create(ArtifactEffectName);
			// A failed load yields an EmptyEffect, which is released at once, and no view
			// controller is set up.
			if (_content is EmptyEffect)
			{
				Logger.Warning("Artifact effect was not not loaded");
				ReleaseContent();
				return;
			}

			_content.SetParent(container);
			Transform contentTransform = ((MonoBehaviour) _content).transform;
			contentTransform.localScale = Vector3.one;
			contentTransform.localPosition = Vector3.zero;

			_viewController = contentTransform.GetComponent<ArtifactEffectViewController>();
			if (_viewController == null)
			{
				_viewController = contentTransform.gameObject.AddComponent<ArtifactEffectViewController>();
			}

			_viewController.Init(_iconId, _rarity);
		}

		public void ReleaseContent()
		{
			// Returns early when nothing is held, so a second call or one after a failed load does
			// nothing.
			if (_content == null)
			{
				return;
			}

			_content.SetParent(null);
			_content.Stop();
			_content = null;
		}
	}
}
