/*
 * Keeps a unit's skeleton skin in step with its state: callers mark it dirty or toggle the weapon,
 * and the skin is rebuilt from the Unit through SkeletonVisualState and pushed into the
 * SkeletonAnimationComponent. Awake adds a new animation component, while ReAwake only looks up
 * existing components, so ReAwake needs one already present on the object. Dirty and
 * follower-reset requests are consumed on the next Update, so several requests in one frame lead
 * to one rebuild or one reset.
 */
using System.Collections.Generic;
using Sh.Animations;
using Spine.Unity;

using UnityEngine;

namespace Sh.Units
{
    public class UnitVisualController : MonoBehaviour
    {
        /// <summary>
        /// Set by SetDirty and cleared by every refresh method, so a direct refresh also cancels a
        /// pending rebuild in Update.
        /// </summary>
        private bool _dirty;
        private SkeletonAnimationComponent _skeleton;
        private Unit _unit;
        private bool _withWeapon;
        private bool _isResetSkeletonFollower;
        private SkeletonRenderer _skeletonRenderer;

        public bool Selected { get { return _skeletonRenderer.Selected; } }

        protected void Awake()
        {
            _unit = gameObject.GetComponent<Unit>();
            // AddComponent attaches a new animation component each time Awake runs; ReAwake uses
            // GetComponent instead.
            _skeleton = gameObject.AddComponent<SkeletonAnimationComponent>();
            _skeletonRenderer = GetComponent<SkeletonRenderer>();
        }

        public void ReAwake()
        {
            _unit = gameObject.GetComponent<Unit>();
            _skeleton = gameObject.GetComponent<SkeletonAnimationComponent>();
            _skeletonRenderer = GetComponent<SkeletonRenderer>();
        }

        public SkeletonAnimationComponent GetSkeletonAnimationComponent()
        {
            return _skeleton;
        }

        public void EnableFramerateController()
        {
            _skeleton.AddFramerateController();
        }

        protected void Update()
        {
            if (_dirty)
                RefreshSkin();

            // The follower reset is deferred to Update, so any number of requests in one frame
            // make a single call on the unit.
            if (_isResetSkeletonFollower)
            {
                _unit.ResetSkeletonFollower();
                _isResetSkeletonFollower = false;
            }
        }

        public void SetDirty()
        {
            _dirty = true;
        }

        public void ResetSkeletonFollower()
        {
            _isResetSkeletonFollower = true;
        }

        public void SetSelected(bool value)
        {
            _skeletonRenderer.Selected = value;
        }

        public void RefreshSkinWithEquipmentView(IEquipmentVisual equipmentView)
        {
            _dirty = false;
            _skeleton.SetVisualState(SkeletonVisualState.CreateFromUnitWithEquipmentView(_unit, _withWeapon, equipmentView));
            // Unlike RefreshSkin, no current animation time is read first; NaN is passed in its
            // place.
            _skeleton.ForceUpdateAnimation(false, float.NaN);
        }

        public void RefreshSkinWithEquipmentView(IEnumerable<IEquipmentVisual> equipmentViewsRange)
        {
            _dirty = false;
            _skeleton.SetVisualState(SkeletonVisualState.CreateFromUnitWithEquipmentViewsRange(_unit, _withWeapon, equipmentViewsRange));
            _skeleton.ForceUpdateAnimation(false, float.NaN);
        }

        public void RefreshSkin()
        {
            _dirty = false;
            // The playing animation's time is read before the visual state is replaced, so it can
            // still be passed to the forced update after the new state is set.
            float animTime = _skeleton.GetCurrentAnimationTime();
            _skeleton.SetVisualState(SkeletonVisualState.CreateFromUnit(_unit, _withWeapon));
            _skeleton.ForceUpdateAnimation(false, animTime);
        }

        public bool ShowWeapon
        {
            get
            {
                return _withWeapon;
            }
            set
            {
                // Only a real change triggers RefreshSkin, so assigning the current value does not
                // rebuild the skin.
                if (_withWeapon != value)
                {
                    _withWeapon = value;
                    RefreshSkin();
                }
            }
        }
    }
}
