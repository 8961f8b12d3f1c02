/*
 * Drives one defence object instance on a location, in battle or in UI. Init is the central step:
 * it applies color materials and object groups, subscribes to customization events for wall
 * textures and layout shifts, starts the looped sound and spawns a skeleton unit at the unit
 * anchor. It then sets up the upgrade UI manager. Later calls such as PlayAttackAnimation and
 * CreateProjectileEmitter depend on the unit and settings that Init stores. OnDestroy stops the
 * sound and removes the event handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Animations;
using Sh.Audio;
using Sh.Battle.View;
using Sh.Location;
using Sh.Settings;
using Sh.VisualEffects;
using UnityEngine;
using Log = Sh.Utils.Log;
using Object = UnityEngine.Object;

namespace Sh.Defence
{
	public class LocationDefenceObject : SelectableByColliderObject, ILocationDefenceObject, ISelectable
	{
		public enum PlacementType
		{
			MyLocation,
			VisitLocation,
			Battle,
			UI,
		}

		private Action _onClick;
		
		private DefenceObjectSettings _objectSettings;
		private SkeletonAnimationComponent _unitSkeletonAnimation;
		private LocationDefenceObjectProgressBarManager _locationUiManager;
		
		private ICustomizeViewController _customizeViewController;
		private Vector3? _diffColliderPos;
		private AudioSystemSoundLoopStopper _soundStopper;

		public void Destroy()
		{
			if (this != null && gameObject != null)
			{
				Destroy(gameObject);
			}
		}
		
		/// <summary>
		/// Fires the attack trigger only on child animators whose controller declares that
		/// parameter. The unit, if one exists, plays ATTACK_DOWN, or ATTACK when the skeleton lacks
		/// it.
		/// </summary>
		public void PlayAttackAnimation()
		{
			Animator[] animators = GetComponentsInChildren<Animator>();
			foreach (Animator animator in animators)
			{
				AnimatorControllerParameter[] parameters = animator.parameters;
				if (parameters.Any(parameter => parameter.name == LocationDefenceObjectsNaming.AttackTriggerName))
				{
					animator.SetTrigger(LocationDefenceObjectsNaming.AttackTriggerName);
				}
			}
			
			if (_unitSkeletonAnimation != null)
			{
				if (_unitSkeletonAnimation.SkeletonHasAnimation(AnimationData.ATTACK_DOWN))
				{
					_unitSkeletonAnimation.SetAnimationImmediately(AnimationData.ATTACK_DOWN);
				}
				else
				{
					Log.Logger.Error("LocationDefenceObject.PlayAttackAnimation no unit attack_down animation");
					_unitSkeletonAnimation.SetAnimationImmediately(AnimationData.ATTACK);
				}
			}
		}

		/// <summary>
		/// The projectile starts at the unit's output point for the ability's animation. Without a
		/// unit it starts at the object's own position. In both cases the target point is the
		/// object's own position.
		/// </summary>
		public ProjectileEmitter CreateProjectileEmitter(Ability ability)
		{
			if (_unitSkeletonAnimation != null)
			{
				return new ProjectileEmitter(_unitSkeletonAnimation.GetOutputProjectilePosition(new AnimationData(ability.Animation, false)),
					new ProjectileTargetPoint(transform.position));
			}
			Log.Logger.Error("LocationDefenceObject.CreateProjectileEmitter no unit on defence");
			return new ProjectileEmitter(transform.position, new ProjectileTargetPoint(transform.position));
		}

		/// <summary>
		/// Falls back to the object's root transform when the settings have no unit anchor, so a
		/// unit still gets a parent.
		/// </summary>
		private Transform GetUnitPosition()
		{
			if (_objectSettings.UnitPosition != null)
			{
				return _objectSettings.UnitPosition;
			}

			Log.Logger.Error("LocationDefenceObject GetUnitPosition transform is not specified");
			return transform;
		}

		public override void Select()
		{
			if (_onClick != null)
			{
				_onClick();
			}
		}

		public void SetOnClick(Action value)
		{
			_onClick = value;
		}

		/// <summary>
		/// Can be called again on the same instance; the earlier unit, sound and UI manager are
		/// replaced rather than duplicated.
		/// </summary>
		public void Init(IDefenceSubtypeRecord record, PlacementType placementType)
		{
			_objectSettings = GetComponent<DefenceObjectSettings>();
			if (_objectSettings != null)
			{
				foreach (DefenceObjectSettings.RendererWithMaterials rendererSettings in _objectSettings.GetAllRenderers())
				{
					DefenceObjectSettings.RendererWithMaterials settings = rendererSettings;
					Material newMaterial;
					// Colors map to materials as RED to Fire, GREEN to Poison and BLUE to Ice; any
					// other value is logged and treated as RED.
					switch (record.Data.Color)
					{
						case DefenceSubtype.Types.GraphicsColor.RED:
							newMaterial = settings.Materials.Fire;
							break;
						case DefenceSubtype.Types.GraphicsColor.GREEN:
							newMaterial = settings.Materials.Poison;
							break;
						case DefenceSubtype.Types.GraphicsColor.BLUE:
							newMaterial = settings.Materials.Ice;
							break;
						default:
							Log.Logger.Error("LocationDefenceObject.Init unexpected defence color: " + record.Data.Color);
							newMaterial = settings.Materials.Fire;
							break;
					}
					// Assigning sharedMaterial points the renderer at the material asset itself,
					// so SetTexture later changes that material for every renderer using it.
					settings.Renderer.sharedMaterial = newMaterial;
				}
				GameObject[] activeObjects;
				List<GameObject[]> disabledObjects;
				// The same color mapping picks one group to activate and the other two to
				// deactivate, so only the matching color's extras stay visible.
				switch (record.Data.Color)
				{
					case DefenceSubtype.Types.GraphicsColor.RED:
						activeObjects = _objectSettings.FireObjects;
						disabledObjects = new List<GameObject[]>() {_objectSettings.IceObjects, _objectSettings.PoisonObjects};
						break;
					case DefenceSubtype.Types.GraphicsColor.GREEN:
						activeObjects = _objectSettings.PoisonObjects;
						disabledObjects = new List<GameObject[]>() {_objectSettings.FireObjects, _objectSettings.IceObjects};
						break;
					case DefenceSubtype.Types.GraphicsColor.BLUE:
						activeObjects = _objectSettings.IceObjects;
						disabledObjects = new List<GameObject[]>() {_objectSettings.FireObjects, _objectSettings.PoisonObjects};
						break;
					default:
						Log.Logger.Error("LocationDefenceObject.Init unexpected defence color: " + record.Data.Color);
						activeObjects = _objectSettings.FireObjects;
						disabledObjects = new List<GameObject[]>() {_objectSettings.IceObjects, _objectSettings.PoisonObjects};
						break;
				}
				foreach (GameObject obj in activeObjects)
				{
					obj.SetActive(true);
				}

				foreach (GameObject[] disabled in disabledObjects)
				{
					foreach (GameObject obj in disabled)
					{
						obj.SetActive(false);
					}
				}

				_customizeViewController = CustomizeViewController.Instance;
				if (_customizeViewController != null)
				{
					if (_objectSettings.CustomizeWithWallsTexture)
					{
						// Subscribes for later wall changes and also applies the current walls
						// texture at once, so the object is right from the start.
						_customizeViewController.WallsLoaded += OnWallsLoaded;
						SetTexture(_customizeViewController.GetWallsTexture());
					}

					// The same UpdateDefencePosition handler serves both events; the initial call
					// uses the currently loaded background or bridge id.
					switch (_objectSettings.CustomizeTransform.CustomizeType)
					{
						case DefenceObjectSettings.CustomizeDependentType.NONE:
							break;
						case DefenceObjectSettings.CustomizeDependentType.BACKGROUND:
							_customizeViewController.BackgroundLoaded += UpdateDefencePosition;
							UpdateDefencePosition(_customizeViewController.GetBackgroundId());
							break;
						case DefenceObjectSettings.CustomizeDependentType.BRIDGE:
							_customizeViewController.BridgeLoaded += UpdateDefencePosition;
							UpdateDefencePosition(_customizeViewController.GetBridgeId());
							break;
					}
				}

				if (!string.IsNullOrEmpty(_objectSettings.PlaceHolder))
				{
					GameObject placeHolder = GameObject.Find(_objectSettings.PlaceHolder);
					if (placeHolder != null)
					{
						placeHolder.SetActive(false);
					}
				}

				if (!string.IsNullOrEmpty(_objectSettings.SoundId))
				{
					// Stops any loop left by an earlier Init before starting a new one, so at most
					// one loop per object is tracked.
					StopLoopedSound();
					_soundStopper = Main.Instance.Audio.PlaySoundLooped(_objectSettings.SoundId);
				}
			}
			else
			{
				// Adds an empty settings component so later code can read fields without null
				// checks. With it, GetUnitPosition falls back to the root transform and RehreshUi
				// finds no sign anchor.
				_objectSettings = gameObject.AddComponent<DefenceObjectSettings>();
				Log.Logger.Error("LocationDefenceObject.Init no defence object settings");
			}

			if (record.GradeData.HasUnit)
			{
				if (_unitSkeletonAnimation != null)
				{
					// A second Init destroys the earlier unit, so an object never carries two
					// units.
					Destroy(_unitSkeletonAnimation.gameObject);
				}
				GameObject unit = new GameObject
				{
					name = "DefenceUnit"
				};

				_unitSkeletonAnimation = unit.AddComponent<SkeletonAnimationComponent>();
				_unitSkeletonAnimation.SetUpdateInvisible(true);
				_unitSkeletonAnimation.SetVisualState(SkeletonVisualState.CreateFromSkeletonAndEquipments(
					record.GradeData.Unit.Skeleton,
					record.GradeData.Unit.EquipmentIdsList.Select(e => new EquipmentViewData(e)).ToList(),
					record.GradeData.Unit.DefaultEquipmentIdsList.Select(e => new EquipmentViewData(e)).ToList(),
					true));

				_unitSkeletonAnimation.SetAnimation(AnimationData.IDLE);
				_unitSkeletonAnimation.SetDirection(AnimationDirection.LEFT);
				_unitSkeletonAnimation.SetScale(record.GradeData.Unit.SkeletonScale, record.GradeData.Unit.SkeletonScale);
				// Forces one animation update so the unit shows its idle pose at once instead of
				// on the next frame.
				_unitSkeletonAnimation.ForceUpdateAnimation();

				// Parenting with worldPositionStays false keeps local values; setting
				// localPosition to zero then puts the unit exactly on the anchor.
				unit.transform.SetParent(GetUnitPosition(), false);
				if (placementType == PlacementType.Battle)
				{
					unit.AddComponent<TurnUnitToCamera>();
				}
				unit.transform.localPosition = Vector3.zero;
			}
			
			// Clears any attack trigger still pending from earlier use, so a re-initialised object
			// does not play a stale attack.
			Animator[] animators = GetComponentsInChildren<Animator>();
			foreach (Animator animator in animators)
			{
				AnimatorControllerParameter[] parameters = animator.parameters;
				if (parameters.Any(parameter => parameter.name == LocationDefenceObjectsNaming.AttackTriggerName))
				{
					animator.ResetTrigger(LocationDefenceObjectsNaming.AttackTriggerName);
				}
			}

			// The sign appears only on own or visited locations during an upgrade, and the
			// progress bar only on the own location. For example, an upgrading defence seen on a
			// visit gets the sign without a bar.
			bool showUnderUpgradeSign = (placementType == PlacementType.MyLocation || placementType == PlacementType.VisitLocation) && record.Type.UpgradeState.IsUpgrading();
			bool showUnderUpgradeProgressBar = showUnderUpgradeSign && placementType == PlacementType.MyLocation;
			
			RehreshUi(record, showUnderUpgradeSign, showUnderUpgradeProgressBar);
		}

		private void StopLoopedSound()
		{
			if (_soundStopper != null)
			{
				_soundStopper.Stop();
				_soundStopper = null;
			}
		}

		/// <summary>
		/// Looks up the layout entry for the given customization item id. It then moves, rotates
		/// and scales the configured transforms, toggles the dependent objects, and shifts the box
		/// collider so it keeps its offset from the moved transform.
		/// </summary>
		private void UpdateDefencePosition(int itemId)
		{
			if (_objectSettings == null)
			{
				return;
			}
			DefenceObjectSettings.CustomizeDependentPositionData customizeSettings =
				_objectSettings.CustomizeTransform.Customizations.FirstOrDefault(c => c.ItemId == itemId);
			if (customizeSettings == null)
			{
				Log.Logger.Error("No customize defence settings for prefab "+gameObject.name+" for customizeItemId = " + itemId);
				return;
			}

			Vector3 oldPos = _objectSettings.CustomizeTransform.MovedTransform.localPosition;
			_objectSettings.CustomizeTransform.MovedTransform.localPosition = customizeSettings.LocalPosition;
			_objectSettings.CustomizeTransform.MovedTransform.localRotation = Quaternion.Euler(customizeSettings.LocalRotation);
			_objectSettings.CustomizeTransform.ScaledTransform.localScale = customizeSettings.LocalScale;
			
			foreach (GameObject disabledObject in _objectSettings.CustomizeTransform.DisabledObjects)
			{
				disabledObject.SetActive(!customizeSettings.DisableObjects);
			}
			
			BoxCollider box = GetComponent<BoxCollider>();
			if (box != null)
			{
				// fixing collider position
				if (_diffColliderPos == null)
				{
					// The offset is taken once, on the first call, from the prefab's original
					// layout. For example, a center of (0,1,0) with an old position of (2,0,0)
					// gives (-2,1,0), and a new position of (5,0,0) then yields a center of
					// (3,1,0).
					_diffColliderPos = box.center - oldPos;
				}

				box.center = _diffColliderPos.Value + customizeSettings.LocalPosition;
			}
		}

		private void OnWallsLoaded(int itemId)
		{
			if (_customizeViewController == null)
			{
				return;
			}
			SetTexture(_customizeViewController.GetWallsTexture());
		}

		/// <summary>
		/// Replaces the main texture on the shared material of every configured renderer.
		/// </summary>
		private void SetTexture(Texture tex)
		{
			if (_objectSettings == null)
			{
				return;
			}
			foreach (DefenceObjectSettings.RendererWithMaterials rendererSettings in _objectSettings.GetAllRenderers())
			{
				rendererSettings.Renderer.sharedMaterial.mainTexture = tex;
			}
		}

		/// <summary>
		/// Parents without keeping the world pose, then zeroes the local position so the object
		/// sits on the new parent's origin.
		/// </summary>
		public void PositionTo(Transform newParent)
		{
			transform.SetParent(newParent, false);
			transform.localPosition = Vector3.zero;
		}

		/// <summary>
		/// Keeps an upgrade UI manager only while there is a sign anchor and something to show.
		/// Destroying the manager component triggers its own OnDestroy, which removes its widget.
		/// </summary>
		private void RehreshUi(IDefenceSubtypeRecord record, bool showGears, bool showProgressBar)
		{
			bool needLocationUiManager = _objectSettings.UnderUpgradeSignPosition != null && (showGears || showProgressBar);
			if (!needLocationUiManager)
			{
				if (_locationUiManager != null)
				{
					Destroy(_locationUiManager);
					_locationUiManager = null;
				}
				return;
			}

			if (_locationUiManager == null)
			{
				_locationUiManager = gameObject.AddComponent<LocationDefenceObjectProgressBarManager>();
			}
			_locationUiManager.Init(record, showProgressBar, _objectSettings.UnderUpgradeSignPosition);
		}

		private void OnDestroy()
		{
			StopLoopedSound();
			if (_customizeViewController == null)
			{
				return;
			}
			// Removing handlers that were never added is harmless, so all three are removed
			// whatever type of customization was used.
			_customizeViewController.WallsLoaded -= OnWallsLoaded;
			_customizeViewController.BridgeLoaded -= UpdateDefencePosition;
			_customizeViewController.BackgroundLoaded -= UpdateDefencePosition;
		}

		public void StopSounds()
		{
			StopLoopedSound();
		}
	}
}
