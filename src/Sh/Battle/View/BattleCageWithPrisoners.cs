/*
 * Builds the prisoner cage shown on the battlefield for unit rewards. Init places one generated
 * unit per unit reward at the scene points CharactersPoint1, CharactersPoint2 and so on. It shows
 * the cage only when at least one prisoner was placed. Open plays the cage's "Destroy" animation
 * along with the prisoners' fun animations; Clear destroys the prisoners and freezes the cage
 * animation again.
 */
using System.Collections.Generic;
using Sh.Animations;
using Sh.ServerInteraction.OfflineMode;
using Sh.Settings;
using Sh.Units;
using UnityEngine;
using Unit = Sh.Units.Unit;

namespace Sh.Battle.View {
    public class BattleCageWithPrisoners {

        private GameObject _cageRootObject;
        private Animator _cageAnimator;

        private readonly List<Unit> _prisonerList = new List<Unit>();

        public void Init(IList<Reward> rewards) {
            _cageRootObject = GameObject.Find("CageGroup");
            if (_cageRootObject == null) {
                return;  
            }

            // The cage root is the parent of "CageGroup", so toggling it shows or hides that whole
            // hierarchy.
            _cageRootObject = _cageRootObject.transform.parent.gameObject;
            if (_cageRootObject == null) {
                return;
            }

            int unitPointers = 1;
            // Prisoners are appended to the list, so Clear is what removes those of an earlier
            // Init.
            foreach (Reward reward in rewards) {
                if (reward.Type != Reward.Types.Type.UNIT_REWARD) {
                    continue;
                }

                GameObject prisonerPoint = GameObject.Find($"CharactersPoint{unitPointers}");
                if (prisonerPoint == null) {
                    // Stops at the first missing point, so rewards beyond the available points are
                    // not shown.
                    break;
                }

                Unit prisoner = OfflineUnitGenerator.GenerateFromUnitInfo(reward.GetExtension(ServerInteraction.UnitReward.Ext).Unit);
                prisoner.transform.position = Vector3.zero;
                prisoner.transform.localScale = new Vector3(.65f, .65f);
                prisoner.transform.SetParent(prisonerPoint.transform, false);
                // Integer Random.Range excludes 100, so values 0 to 50 (51 of 100) face right.
                prisoner.SkeletonAnimation.SetDirection(Random.Range(0, 100) <= 50 ? AnimationDirection.RIGHT : AnimationDirection.LEFT);
                prisoner.VisualController.RefreshSkin();
                _prisonerList.Add(prisoner);

                unitPointers++;
            }

            if (_prisonerList.Count > 0) {
                _cageRootObject.SetActive(true);
                var cage = GameObject.Find("Cage");

                if (cage != null) {
                    _cageAnimator = cage.GetComponent<Animator>();
                    var particleSystem = cage.GetComponentInChildren<ParticleSystem>(true);
                    if (particleSystem != null) {
                        var main = particleSystem.main;
                        // Looping is turned off so the cage particles play once.
                        main.loop = false;
                    }
                }
            }
            else {
                _cageRootObject.SetActive(false);
                _cageAnimator = null;
            }
        }

        public void Open() {
            if (_cageAnimator != null && _prisonerList.Count > 0) {
                _cageAnimator.Play("Destroy");
                _cageAnimator.speed = 1;

                foreach (var prisoner in _prisonerList) {
                    prisoner.SkeletonAnimation.SetAnimation(WishComponent.CreateFunAnimation(prisoner, false));
                }
            }
        }

        public void Clear() {
            foreach (var prisoner in _prisonerList) {
                Object.Destroy(prisoner.gameObject);
            }
            _prisonerList.Clear();

            if (_cageAnimator != null) {
                _cageAnimator.Rebind();
                _cageAnimator.Play("Destroy");
                // Rebind resets the animator, then speed 0 holds "Destroy" at its start until Open
                // sets the speed back to 1.
                _cageAnimator.speed = 0;
            }
        }
    }
}
