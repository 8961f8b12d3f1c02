/*
 * Renders a unit into a fresh 168×168 temporary render texture with the shared portraits camera.
 * Photo first saves the camera's and the unit's state. It then puts the unit at a fixed spot on
 * the "Portraits" layer in the idle pose at time zero and measures an anchor from the skeleton:
 * the head center, or else the top of all region attachments. It shifts the unit so that anchor
 * sits at the photo point and renders. Afterwards the camera is restored, and the unit is either
 * destroyed or returned to its saved state.
 */
using Sh.Animations;
using UnityEngine;
using Spine;
using Spine.Unity;

namespace Sh.Units.Photo
{
    public static class UnitPhotographer
    {
        /// <summary>
        /// Averages the four corners that ComputeWorldVertices writes as x,y pairs for the slot
        /// named "head". It returns null when that slot does not exist. If the slot holds something
        /// other than a RegionAttachment, the sums stay zero and the result is (0,0).
        /// </summary>
        private static Vector2? GetUnitOffset(GameObject unit)
        {
            SkeletonAnimation skeletonAnim = unit.GetComponent<SkeletonAnimation>();

            Skeleton skeleton = skeletonAnim.skeleton;
            Slot headSlot = skeleton.Slots.Find(s => s.Data.Name == "head");

            float avgX = 0;
            float avgY = 0;

            if (headSlot == null)
            {
                return null;
            }
            
            Attachment headAttachment = headSlot.Attachment;
            RegionAttachment headRegionAttachment = headAttachment as RegionAttachment;

            if (headRegionAttachment != null)
            {
                float[]
                    worldVertices =
                        new float[8]; //These are the world-space coordinates of the attachment's 4 vertices...

                headRegionAttachment.ComputeWorldVertices(headSlot.Bone, worldVertices);
                for (int j = 0; j < worldVertices.Length; j += 2)
                {
                    avgX += worldVertices[j];
                    avgY += worldVertices[j + 1];
                }
            }

            return new Vector2(avgX / 4, avgY / 4);
        }

        /// <summary>
        /// Fallback anchor used when there is no head slot. The x is the mean x of every corner of
        /// every region attachment, and the y is the highest corner y among them, the top of the
        /// drawn figure. For two attachments num is 8, so the x sum is divided by 8.
        /// </summary>
        private static Vector2 GetUnitOffsetByMaxY(GameObject unit)
        {
            SkeletonAnimation skeletonAnim = unit.GetComponent<SkeletonAnimation>();

            Skeleton skeleton = skeletonAnim.skeleton;

            float y = float.MinValue;
            float avgX = 0;
            float num = 0;
            
            foreach (Slot slot in skeleton.Slots)
            {
                Attachment slotAttachment = slot.Attachment;
                RegionAttachment regionAttachment = slotAttachment as RegionAttachment;
                if (regionAttachment != null)
                {
                    float[] worldVertices = new float[8];
                    regionAttachment.ComputeWorldVertices(slot.Bone, worldVertices);
                    for (int j = 0; j < worldVertices.Length; j += 2)
                    {
                        avgX += worldVertices[j];
                        y = Mathf.Max(y, worldVertices[j + 1]);
                        num++;
                    }
                }
            }

            return new Vector2(avgX / (float) num, y);
        }

        /// <summary>
        /// Order matters here. Both snapshots are taken before anything changes, and the anchor is
        /// measured only after the new scale, pose and direction are applied. The previous camera
        /// settings are reapplied only after Render has drawn into rt.
        /// </summary>
        public static IUnitPhotoResult Photo(GameObject unit, UnitPhotoSettings settings)
        {
            Camera camera = Main.Instance.SceneController.PortraitsCamera;
            CameraSettings prevCameraSettings = CameraSettings.Load(camera);
            IPhotographable unitComponent = unit.GetComponent<IPhotographable>();
            UnitSettings prevUnitSettings = UnitSettings.Load(unit, unitComponent);
            var visual = unitComponent.VisualController;
            if (visual != null)
            {
                visual.RefreshSkin();
            }

            RenderTexture rt = RenderTexture.GetTemporary(168, 168);

            // Brings the unit's Y scale to 0.75 times settings.Scale, whatever it was before. A
            // unit at localScale.y 1.5 gets multiplier 0.5, giving 0.75 for Default and about 1.01
            // for ChildBorn's 1.35. The 0.01 floor avoids dividing by zero.
            float desiredUnitHeight = 0.75f;
            float currentUnitHeight = Mathf.Max(0.01f, unit.transform.localScale.y);
            float unitScaleMultiplier = desiredUnitHeight / currentUnitHeight;
            // The unit is posed at world (100, 100), and the camera looks at that x from z = -1.
            // The two offsets lower the camera depending on which anchor was found.
            const int photoWorldX = 100;
            const float photoWorldY = 100f;
            const float cameraHeightOffsetByMaxY = -0.45f;
            const float cameraHeightOffsetByHead = -0.15f;

            var newUnitSettings = new UnitSettings
            {
                Position = new Vector3(photoWorldX, photoWorldY, 0),
                Layer = LayerMask.NameToLayer("Portraits"),
                Animation = AnimationData.IDLE,
                Direction = settings.Direction == DirectionType.LEFT ? AnimationDirection.LEFT : AnimationDirection.RIGHT,
                LocalScale = unit.transform.localScale * unitScaleMultiplier * settings.Scale,
                AnimationTime = 0,
                WithWeapon = settings.ShowWeapon,
                RendererColor = Color.white,
                Rotation = Quaternion.Euler(0, 0, 0),
                Selected = false
            };

            newUnitSettings.Apply(unit);

            CameraSettings newCameraSettings;
            Vector2 offset = Vector2.zero;

            // With a head, the head center goes to y 100 and the camera sits at 99.85. With
            // orthographic size 0.5 the view spans 99.35 to 100.35, so the head shows 0.15 above
            // center. Without a head, the top of the figure goes to y 100 and the camera sits at
            // 99.55, leaving the top 0.05 below the upper edge.
            Vector2? offsetNullable = GetUnitOffset(unit);
            if (offsetNullable == null)
            {
                offset = GetUnitOffsetByMaxY(unit);
                newCameraSettings.Position = new Vector3(photoWorldX, 
                    photoWorldY + cameraHeightOffsetByMaxY, -1);
            }
            else
            {
                offset = (Vector2)offsetNullable;
                newCameraSettings.Position = new Vector3(photoWorldX, 
                    photoWorldY + cameraHeightOffsetByHead, -1);
            }

            newCameraSettings.OrthographicSize = 0.5f;
            newCameraSettings.ClearFlags = CameraClearFlags.SolidColor;
            newCameraSettings.ActiveRenderTexture = rt;
            newCameraSettings.TargetTexture = rt;
            newCameraSettings.Apply(camera);

            // The offset is scaled by the unit's local scale, so it is taken as unscaled skeleton
            // coordinates. A head center of (0.1, 1.2) at scale 0.75 moves the unit by (-0.075,
            // -0.9).
            unit.transform.localPosition += (Vector3) new Vector2( -offset.x * unit.transform.localScale.x,
                -offset.y * unit.transform.localScale.y );

            camera.Render();
            prevCameraSettings.Apply(camera);
            // Object.Destroy takes effect later in the frame, so SetActive(false) hides the unit
            // at once. A destroyed unit is never restored.
            if (settings.DestroyUnitAfterPhoto)
            {
                UnityEngine.Object.Destroy(unit);
                unit.SetActive(false);
            }
            else
            {
                prevUnitSettings.Apply(unit);
            }

            return new UnitPhotographerResult(rt);
        }

        /// <summary>
        /// Holds the camera fields Photo changes plus the global RenderTexture.active. Load and
        /// Apply form a save/restore pair.
        /// </summary>
        private struct CameraSettings
        {
            public float OrthographicSize;
            public CameraClearFlags ClearFlags;
            public RenderTexture TargetTexture;
            public Vector3 Position;
            public RenderTexture ActiveRenderTexture;

            public static CameraSettings Load(Camera camera)
            {
                return new CameraSettings
                {
                    OrthographicSize = camera.orthographicSize,
                    ClearFlags = camera.clearFlags,
                    TargetTexture = camera.targetTexture,
                    Position = camera.transform.position,
                    ActiveRenderTexture = RenderTexture.active
                };
            }

            public void Apply(Camera camera)
            {
                camera.transform.position = Position;
                camera.orthographicSize = OrthographicSize;
                camera.clearFlags = ClearFlags;
                camera.targetTexture = TargetTexture;
                RenderTexture.active = ActiveRenderTexture;
            }
        }

        /// <summary>
        /// Holds the unit's transform, layer, pose and display flags. Load needs SkeletonAnimation
        /// to be set, and weapon and selection read as false without a visual controller.
        /// </summary>
        private struct UnitSettings
        {
            public Vector3 LocalScale;
            public int Layer;
            public Vector3 Position;
            public AnimationData Animation;
            public float AnimationTime;
            public AnimationDirection Direction;
            public bool WithWeapon;
            public Color RendererColor;
            public Quaternion Rotation;
            public bool Selected;

            public static UnitSettings Load(GameObject unit, IPhotographable unitComponent)
            {
                return new UnitSettings
                {
                    LocalScale = new Vector3(unit.transform.localScale.x, unit.transform.localScale.y, unit.transform.localScale.z),
                    Layer = unit.layer,
                    Position = unit.transform.position,
                    Animation = unitComponent.SkeletonAnimation.GetCurrentAnimationData(),
                    AnimationTime = unitComponent.SkeletonAnimation.GetCurrentAnimationTime(),
                    Direction = unitComponent.SkeletonAnimation.GetDirection(),
                    WithWeapon = unitComponent.VisualController != null && unitComponent.ShowWeapon,
                    RendererColor = unitComponent.SkeletonAnimation.GetColor(),
                    Rotation = unit.transform.rotation,
                    Selected = unitComponent.VisualController != null && unitComponent.VisualController.Selected
                };
            }

            /// <summary>
            /// Sets the transform and layer, then the animation and direction. ForceUpdateAnimation
            /// then evaluates the pose at AnimationTime so the skeleton matches at once, which the
            /// anchor measurement relies on. A null Animation is logged and the current one is
            /// kept.
            /// </summary>
            public void Apply(GameObject unit)
            {
                unit.transform.localScale = LocalScale;
                unit.layer = Layer;
                unit.transform.position = Position;
                unit.transform.rotation = Rotation;

                var unitComponent = unit.GetComponent<IPhotographable>();
                unitComponent.ShowWeapon = WithWeapon;
                var skeletonAnim = unitComponent.SkeletonAnimation;
                if (Animation != null)
                {
                    skeletonAnim.SetAnimationImmediately(Animation);
                }
                else
                {
                    Sh.Utils.Log.Logger.Error("UnitPhotographer.UnitSettings.Apply: no animation");
                }
                skeletonAnim.SetDirection(Direction);  
                skeletonAnim.ForceUpdateAnimation(true, AnimationTime);
                skeletonAnim.SetColor(RendererColor);
                if (unitComponent.VisualController != null)
                {
                    unitComponent.VisualController.SetSelected(Selected);
                }
            }
        }
    }
}
