/*
 * Drives a Spine skeleton on a Unity object. SetVisualState swaps the skeleton asset when its name
 * changes and stores the weapon suffix and requested skins, then Refresh merges the matching skins
 * into one and applies the skin color. Animation requests go through SetAnimation, which queues a
 * request behind an essential animation via its Next link, or through SetAnimationImmediately,
 * which plays on track 0 at once or waits for Update until the Spine component has run its own
 * update. Spine start, end, complete and custom events are passed on to listeners registered per
 * AnimationEventType, and the remaining members derive world positions from bones and keep facing
 * as the sign of the x scale.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.Utils.Log;
using Spine;
using Spine.Unity;
using UnityEngine;
using Animation = Spine.Animation;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.Animations {
	public class SkeletonAnimationComponent : MonoBehaviour {
		private static readonly Vector3 NormalScale = new Vector3(0.6f, 0.6f, 1f);

		private static readonly AnimationData DefaultAnimation = AnimationData.IDLE;
		private bool _needInitialize = true;

		/// <summary>
		/// Skin names requested by the last visual state; Refresh filters them against _skinSets
		/// before building the combined skin.
		/// </summary>
		private HashSet<string> _skins;
		/// <summary>
		/// Skin sets of the current skeleton from SkeletonSkinNamesCache, keyed by the second
		/// underscore-separated part of each skin name.
		/// </summary>
		private Dictionary<string, List<string>> _skinSets;
		private SkeletonAnimation _spineAnimation;
		private string _skeletonName;

		private Skeleton _skeleton;
		private AnimationData _currentAnimation;
		/// <summary>
		/// Appended as "_suffix" to an animation name only when the skeleton has that variant: with
		/// suffix "sword", "attack" resolves to "attack_sword" if it exists, otherwise stays
		/// "attack".
		/// </summary>
		private string _weaponSuffix = string.Empty;
		private AnimationDirection _currentDirection = AnimationDirection.RIGHT;
		private MeshRenderer _meshRenderer;
		/// <summary>
		/// Set when an animation was requested before the Spine component had updated; Update
		/// applies it later.
		/// </summary>
		private bool _needUpdateAnimation;
		private Dictionary<AnimationEventType, List<SkeletonAnimationComponent.EventHandler>> _eventListeners;
		/// <summary>
		/// Kept so Refresh can reapply its SkinColor.
		/// </summary>
		private SkeletonVisualState _lastState;

		private void Awake() {
			// Facing is stored in the sign of x, so the scale setters below keep that sign.
			transform.localScale = NormalScale;
			// Reuses an existing SkeletonAnimation on the object or adds one.
			_spineAnimation = gameObject.GetComponent<SkeletonAnimation>();
			if (_spineAnimation == null) {
				_spineAnimation = gameObject.AddComponent<SkeletonAnimation>();
			}
			_meshRenderer = gameObject.GetComponent<MeshRenderer>();
			_meshRenderer.receiveShadows = false;
			_meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			_meshRenderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
			_skins = new HashSet<string>();
			_eventListeners = new Dictionary<AnimationEventType, List<EventHandler>>();
		}

		public void AddFramerateController() {
			// High quality keeps Spine's own frame rate; lower qualities get the zoom-based
			// throttling, with at most one controller per object.
			if (DeviceUtils.GraphicsQuality == GraphicsQuality.High) {
				return;
			}

			if (GetComponent<SkeletonAnimationFramerateController>() == null) {
				gameObject.AddComponent<SkeletonAnimationFramerateController>();
			}
		}

		public void Flash(Color color, float duration) {
			StartCoroutine(FlashCoroutine(color, duration));
		}

		private IEnumerator FlashCoroutine(Color color, float duration) {
			while (duration > 0f) {
				// Blends from white toward the color with a triangle wave over the remaining time:
				// PingPong(x, 1) rises 0→1 and falls back every 0.5 s of duration, e.g. 0.6 s left
				// gives PingPong(2.4, 1) = 0.4.
				var t = Mathf.PingPong(duration * 4f, 1f);
				SetColor(Color.Lerp(Color.white, color, t));
				duration -= Time.deltaTime;
				yield return null;
			}
			// Ends on white so the tint does not stay after the flash.
			SetColor(Color.white);
		}

		public void SetVisualState(SkeletonVisualState state) {
			_lastState = state;
			// Only a changed skeleton name reloads the asset; a state with the same name just
			// replaces skins and suffix.
			if (_skeletonName != state.SkeletonName) {
				InitSkeleton(state.SkeletonName);
			}
			_weaponSuffix = state.WeaponSuffix;

			_skins = state.CloneSkins();
			// Makes Refresh reset the Spine state and subscribe the event handlers again.
			_needInitialize = true;
			Refresh();
		}

		private void InitSkeleton(string newSkeletonName) {
			_skeletonName = newSkeletonName;
			var skeletonAssetData = AnimationUtils.GetSkeleton(_skeletonName);
			_spineAnimation.skeletonDataAsset = skeletonAssetData;
			_spineAnimation.Reset();
			// This Skeleton, built from the asset data, is what skins, colors and bone queries
			// use; it is handed to the Spine component at the end.
			_skeleton = new Skeleton(skeletonAssetData.GetSkeletonData(false));
			if (_skeleton != null) {
				_skinSets = SkeletonSkinNamesCache.GetSkinSets(_skeletonName, _skeleton);
			}

			// The running animation survives a skeleton swap only if the new skeleton has one with
			// that exact name; otherwise idle is used.
			if (_currentAnimation == null || !HasAnimation(_currentAnimation.Name)) {
				_currentAnimation = DefaultAnimation;
			}
			SetAnimationImmediately(_currentAnimation);
			_spineAnimation.skeleton = _skeleton;
		}

		private void Refresh() {
			IList<string> skinsToShow = AnimationUtils.GetSkinsToShow(_skins, _skinSets);
			if (_needInitialize) {
				InitAnimationState();
			}
			// With no skin to show, the method stops before setting skin, pose or skin color.
			if (!AddSkins(skinsToShow, out var skin)) {
				return;
			}

			_spineAnimation.skeleton.SetSkin(skin);
			// Resets bones and slots so the attachments of the combined skin are shown from the
			// setup pose.
			_spineAnimation.skeleton.SetToSetupPose();

			if (_currentAnimation == null) {
				SetAnimationImmediately(DefaultAnimation);
			}

			SetSkinColor(_lastState.SkinColor);
		}

		private void InitAnimationState() {
			// Handlers are attached to the state present after Reset, so reset and subscription
			// stay together behind _needInitialize.
			_spineAnimation.Reset();
			_needInitialize = false;
			_spineAnimation.state.Start += AnimationStarted;
			_spineAnimation.state.End += AnimationEnded;
			_spineAnimation.state.Complete += AnimationCompleted;
			_spineAnimation.state.Event += AnimationEventHandled;
		}

		private void AnimationEventHandled(Spine.AnimationState state, int trackIndex, Spine.Event e) {
			var eventType = AnimationEventType.GetByName(e.Data.Name);
			ProcessEventHandle(eventType);
		}

		private void AnimationCompleted(Spine.AnimationState state, int trackIndex, int loopcount) {
			// Chains to Next only when it is a different animation; an animation whose Next is
			// itself loops in UpdateAnimation. Clearing an essential current animation first makes
			// SetAnimation play Next at once instead of queuing it again.
			if (_currentAnimation.Next != null && _currentAnimation.Next != _currentAnimation) {
				var animation = _currentAnimation.Next;
				if (_currentAnimation.Essential) {
					_currentAnimation = null;
				}
				SetAnimation(animation);
			}

			// Listeners get COMPLETED after any chained animation was requested.
			ProcessEventHandle(AnimationEventType.COMPLETED);
		}

		private void AnimationEnded(Spine.AnimationState state, int trackIndex) {
			ProcessEventHandle(AnimationEventType.END);
		}

		private void AnimationStarted(Spine.AnimationState state, int trackIndex) {
			ProcessEventHandle(AnimationEventType.START);
		}

		private void ProcessEventHandle(AnimationEventType eventType) {
			if (_eventListeners.ContainsKey(eventType)) {
				// Iterates over a copy so handlers may add or remove listeners during dispatch.
				var handlers = new List<EventHandler>(_eventListeners[eventType]);
				foreach (var handler in handlers) {
					handler(eventType);
				}
			}
		}

		/// <summary>
		/// Merges the attachments of every listed skin into one new skin named "current"; returns
		/// false only when the list is empty.
		/// </summary>
		private bool AddSkins(IEnumerable<string> skinsToShow, out Skin resultSkin) {
			resultSkin = null;
			var hasSkins = false;
			foreach (string skinToShow in skinsToShow) {
				Skin skin = _skeleton.data.FindSkin(skinToShow);
				if (resultSkin == null) {
					resultSkin = new Skin("current");
				}
				AddSkinToResult(skin, resultSkin);
				hasSkins = true;
			}
			return hasSkins;
		}

		private void AddSkinToResult(Skin skin, Skin resultSkin) {
			resultSkin.CopyAttachmentsFrom(skin, _skeleton);
		}

		private bool HasAnimation(string value) {
			return _skeleton.Data.FindAnimation(value) != null;
		}

		public bool HasAnimationWithWeapon(string value, string weaponSuffix) {
			return HasAnimation(value + "_" + weaponSuffix);
		}

		//обертка на отсутствующие функции, например у hero скелета нет attack, он есть в _oneHanded или наоборот
		public bool SkeletonHasAnimation(AnimationData animationData) {
			// True when either the weapon-suffixed or the plain name exists in the skeleton.
			return HasAnimation(animationData.Name + "_" + _weaponSuffix) || HasAnimation(animationData.Name);
		}

		/// <summary>
		/// Falls back to the plain name when no suffix is set or no suffixed variant exists.
		/// </summary>
		private string GetFullAnimationName(string animationName) {
			if (string.IsNullOrEmpty(_weaponSuffix)) {
				return animationName;
			}
			if (HasAnimation(animationName + "_" + _weaponSuffix)) {
				animationName += "_" + _weaponSuffix;
			}
			return animationName;
		}

		public AnimationData GetCurrentAnimationData() {
			return _currentAnimation;
		}

		public float GetAnimationDuration(string animationName) {
			if (_spineAnimation == null) {
				return 0;
			}
			// Resolves the weapon variant first, so this is the duration of the animation that
			// would actually play; unknown names give 0.
			var animation = _spineAnimation.Skeleton.Data.FindAnimation(GetFullAnimationName(animationName));
			return animation != null ? animation.Duration : 0;
		}

		public float GetCurrentAnimationTime() {
			if (_spineAnimation == null || _spineAnimation.state == null) {
				return 0f;
			}
			// Track 0 is the only track this component plays on.
			if (_spineAnimation.state.GetCurrent(0) != null) {
				return _spineAnimation.state.GetCurrent(0).Time;
			}

			// With no entry on track 0, reports the full duration of the current animation, looked
			// up by its plain name.
			if (_currentAnimation != null) {
				var animation = _spineAnimation.Skeleton.Data.FindAnimation(_currentAnimation.Name);
				if (animation != null) {
					return animation.duration;
				}
			}
			Logger.Error("SkeletonAnimationComponent.GetCurrentAnimationTime should not be here");
			return 0f;
		}

		//если вызывать до первого AddSkins, то ничего не сделает
		private void SetCurrentAnimationTime(float value) {
			if (_spineAnimation == null || _spineAnimation.state.GetCurrent(0) == null) {
				Logger.Error("SetCurrentAnimationTime no spineAnimation or current track");
				return;
			}
			_spineAnimation.state.GetCurrent(0).Time = value;
		}

		public void SetAnimation(AnimationData value) {
			// Requesting the animation already current does nothing, so it is not restarted.
			if (_currentAnimation != null && _currentAnimation.Name == value.Name) {
				return;
			}

			// An essential animation is not interrupted: the request becomes its Next and
			// AnimationCompleted plays it; a later request replaces an earlier queued one.
			if (_currentAnimation != null && _currentAnimation.Essential) {
				_currentAnimation.Next = value;
				return;
			}

			SetAnimationImmediately(value);
		}

		public void SetAnimationImmediately(AnimationData value) {
			_currentAnimation = value;
			// Spine's state is used only after SkeletonAnimation has updated; before that the
			// request waits for Update.
			if (_spineAnimation.UpdateCalled) {
				UpdateAnimation();
				return;
			}

			_needUpdateAnimation = true;
		}

		private void UpdateAnimation() {
			var animationName = GetFullAnimationName(_currentAnimation.Name);
			if (!HasAnimation(animationName)) {
				// Falls back to idle through SetAnimation, so while an essential animation is
				// current idle is only stored as its Next.
				SetAnimation(AnimationData.IDLE);
				Logger.Warning("Can't apply animation, cause animation " + animationName + " not exists in " + (_skeletonName ?? "[null]") + "!");
				return;
			}
			// Loops only when the animation's Next refers to itself.
			_spineAnimation.state.SetAnimation(0, animationName, _currentAnimation == _currentAnimation.Next);
		}

		/// <summary>
		/// breakMix clears track 0 so the animation starts without mixing from the previous one;
		/// NaN for timeFromStart keeps the start time, and ForcedUpdate runs after the time is set.
		/// </summary>
		public void ForceUpdateAnimation(bool breakMix = false, float timeFromStart = float.NaN) {
			if (breakMix) {
				_spineAnimation.state.ClearTrack(0);
			}
			UpdateAnimation();
			if (!float.IsNaN(timeFromStart)) {
				SetCurrentAnimationTime(timeFromStart);
			}
			_spineAnimation.ForcedUpdate();
		}

		public void AddListener(AnimationEventType eventType, SkeletonAnimationComponent.EventHandler listener) {
			List<EventHandler> handlers;
			// Creates the list on first use; a listener already present is not added a second
			// time.
			if (_eventListeners.ContainsKey(eventType)) {
				handlers = _eventListeners[eventType];
			} else {
				handlers = new List<EventHandler>();
				_eventListeners.Add(eventType, handlers);
			}
			if (handlers.Contains(listener)) {
				return;
			}
			handlers.Add(listener);
		}

		public void RemoveListener(AnimationEventType eventType, SkeletonAnimationComponent.EventHandler listener) {
			if (!_eventListeners.ContainsKey(eventType)) {
				Logger.Warning("can't find event listener for type " + eventType.Type);
				return;
			}

			var handlers = _eventListeners[eventType];
			// Removes one occurrence; an unknown type or listener only logs a warning.
			var index = handlers.IndexOf(listener);
			if (index < 0) {
				Logger.Warning("can't find event listener for type " + eventType.Type);
				return;
			}
			handlers.RemoveAt(index);
		}

		public void SetScale(float value) {
			SetScale(value, value);
		}

		public void SetScale(float x, float y) {
			SetScale(x, y, 1f);
		}

		public float GetScale() {
			return Mathf.Abs(transform.localScale.x);
		}

		private void SetScale(float x, float y, float z) {
			// Keeps the current sign of x so scaling does not change facing; y and z are taken as
			// given.
			transform.localScale = new Vector3(Mathf.Sign(transform.localScale.x) * Mathf.Abs(x), y, z);
		}

		public void SetDirection(AnimationDirection direction) {
			if (direction == null || _currentDirection == direction) {
				return;
			}
			_currentDirection = direction;
			// Uses the magnitude of x times the direction's ScaleX, leaving y and z unchanged.
			transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * _currentDirection.ScaleX, transform.localScale.y, transform.localScale.z);
		}

		public AnimationDirection GetDirection() {
			return _currentDirection;
		}

		protected void Update() {
			//animation update must be called after SkeletonAnimation.Update and _spineAnimation.state != null and never early
			if (_needUpdateAnimation && _spineAnimation.UpdateCalled) {
				UpdateAnimation();
				_needUpdateAnimation = false;
			}
		}

		public void SetUpdateInvisible(bool value) {
			_spineAnimation.UpdateInvisible = value;
		}

		public void SetNormalScale() {
			SetScale(NormalScale.x, NormalScale.y);
		}

		public Vector3 GetBoneCenterWorldPosition(Bone bone) {
			// Takes the point halfway along the bone's length, maps it through the bone matrix and
			// adds the object's position.
			return transform.position + bone.GetMatrix4x4().MultiplyPoint(new Vector3(bone.Data.Length / 2, 0f, 0f));
		}

		public Vector3 GetBoneWorldPosition(string boneName) {
			var bone = _spineAnimation.skeleton.FindBone(boneName);
			if (bone == null) {
				Logger.Error("no bone with name '" + boneName + "'");
				return transform.position;
			}
			return GetBoneWorldPosition(bone);
		}

		private Vector3 GetBoneWorldPositionWithAdjust(Bone bone, Vector3 localAdjust) {
			// Bone world coordinates are in skeleton space; TransformVector applies the object's
			// rotation and scale, including the facing flip, before its position is added.
			return transform.position + transform.TransformVector(new Vector3(bone.WorldX, bone.WorldY, 0f) + localAdjust);
		}

		private Vector3 GetBoneWorldPosition(Bone bone) {
			return transform.position + transform.TransformVector(new Vector3(bone.WorldX, bone.WorldY, 0f));
		}

		public Vector3 GetOutputProjectilePosition(AnimationData animationData) {
			return GetBoneWorldPosition(GetThrowBoneName(animationData));
		}

		public Vector3 GetInputProjectileWorldPosition(bool useHeightOnly) {
			var bone = _spineAnimation.skeleton.FindBone("body");
			var renderer = GetComponent<Renderer>();
			// Uses 1.3 as height when the renderer bounds have zero height.
			var height = renderer.bounds.size.y > 0f ? renderer.bounds.size.y : 1.3f;
			if (bone == null) {
				Logger.Warning("GetInputProjectileWorldPosition no bone body");
				return transform.position + new Vector3(0f, height / 2, 0f);
			}
			var result = GetBoneCenterWorldPosition(bone);
			if (useHeightOnly) {
				// Keeps the bone's height but aligns x with the object's position.
				result.x = transform.position.x;
			}
			return result;
		}

		public Bone GetHeadBone() {
			var bone = _spineAnimation.skeleton.FindBone("head");
			// Falls back to the neck bone; null when neither exists.
			bone = bone ?? _spineAnimation.skeleton.FindBone("neck");
			return bone;
		}

		public Vector3 GetHeadLocalPosition() {
			var bone = GetHeadBone();
			if (bone == null) {
				return Vector3.zero;
			}
			return new Vector3(bone.WorldX, bone.WorldY, 0f);
		}

		public Vector3 GetAboveHeadWorldPosition() {
			var bone = GetHeadBone();
			if (bone == null) {
				Logger.Warning("GetAboveHeadWorldPosition no head or neck bone");
				var renderer = GetComponent<Renderer>();
				var height = renderer.bounds.size.y > 0f ? renderer.bounds.size.y : 1.3f;
				return transform.position + new Vector3(0f, height, 0f);
			}

			// Adds the per-skeleton adjustment in skeleton space before transforming, then centers
			// x on the object.
			var result = GetBoneWorldPositionWithAdjust(bone, DataHelper.SkeletonViews.GetAboveHeadAdjust(_skeletonName));
			result.x = transform.position.x;
			return result;
		}

		public Vector3 GetHealthBarAdjustPosition() {
			const float yCoordModifier = -0.55f;
			var result = GetAboveHeadWorldPosition();
			// Returns an offset relative to the object, 0.55 local units below the above-head
			// point after the object's scale is applied.
			var adjust = transform.TransformVector(new Vector3(0f, yCoordModifier));
			return result - gameObject.transform.position + adjust;
		}

		public string GetThrowBoneName(AnimationData animationData) {
			var weaponAnimationData = DataHelper.GetWeaponAnimationData(_weaponSuffix);
			// The first entry whose animation name matches wins; with no match, the default
			// entry's bone name is returned.
			foreach (var animationNameToProjectileBoneName in weaponAnimationData.AnimationNameToProjectileBoneNameList) {
				if (animationNameToProjectileBoneName.AnimationName == animationData.Name) {
					return animationNameToProjectileBoneName.BoneName;
				}
			}
			return WeaponAnimationData.Types.AnimationAndBone.DefaultInstance.BoneName;
		}

		public void SetColor(Color color) {
			if (_skeleton == null) {
				return;
			}
			_skeleton.SetColor(color);
		}

		private void SetSkinColor(Color color) {
			if (_skeleton == null) {
				return;
			}
			_skeleton.SetSkinColor(color);
		}

		public Color GetColor() {
			if (_skeleton == null) {
				return Color.white;
			}
			return _skeleton.GetColor();
		}

		public string GetSkeletonName() {
			return _skeletonName;
		}

		public void SetDrawOrder(int value) {
			var meshRenderer = gameObject.GetComponent<MeshRenderer>();
			meshRenderer.sortingOrder = value;
		}

		public IEnumerable<string> GetAllAnimations() {
			// Plain animation names from the skeleton data, with no weapon suffix handling.
			return _skeleton.Data.animations.Select(skeletonAnimation => skeletonAnimation.name);
		}

		public delegate void EventHandler(AnimationEventType type);
	}
}
