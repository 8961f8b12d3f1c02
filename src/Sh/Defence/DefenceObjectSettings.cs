/*
 * Holds per-prefab data that LocationDefenceObject.Init reads to dress a defence object. It lists
 * the renderers and the materials for each color, the object groups to switch on or off per color,
 * and the anchors for the unit and the upgrade sign. It also holds layout changes keyed by a
 * customization item id, an optional scene object to hide, and an optional looped sound.
 */
using System;
using UnityEngine;

namespace Sh.Defence
{
    public class DefenceObjectSettings : MonoBehaviour
    {
        /// <summary>
        /// Links one renderer to the three materials it can take; the defence color decides which
        /// one is assigned.
        /// </summary>
        [Serializable]
        public struct RendererWithMaterials
        {
            [Serializable]
            public struct MaterialSettings
            {
                public Material Fire;
                public Material Ice;
                public Material Poison;
            }

            public Renderer Renderer;
            public MaterialSettings Materials;
        }

        /// <summary>
        /// Chooses which customization event moves this object: none, a background change or a
        /// bridge change.
        /// </summary>
        public enum CustomizeDependentType
        {
            NONE,
            BACKGROUND,
            BRIDGE,
        }

        [Serializable]
        public class CustomizeDependentPositionData
        {
            /// <summary>
            /// Matched against the id that the customization controller reports for the current
            /// background or bridge.
            /// </summary>
            public int ItemId;

            public Vector3 LocalPosition;

            public Vector3 LocalRotation;

            /// <summary>
            /// Defaults to one, so an entry with no scale set leaves the scaled transform at its
            /// normal size.
            /// </summary>
            public Vector3 LocalScale = Vector3.one;

            /// <summary>
            /// When true, every object in DisabledObjects is deactivated for this item; when false,
            /// they are reactivated.
            /// </summary>
            public bool DisableObjects;
        }

        [Serializable]
        public struct CustomizeDependentTransform
        {
            public CustomizeDependentType CustomizeType;

            public Transform MovedTransform;

            public Transform ScaledTransform;

            public GameObject[] DisabledObjects;

            public CustomizeDependentPositionData[] Customizations;
        }

        [SerializeField]
        private RendererWithMaterials[] _colorRenderers;

        [SerializeField]
        public Transform UnitPosition;

        [SerializeField]
        public Transform UnderUpgradeSignPosition;

        public GameObject[] FireObjects;
        public GameObject[] IceObjects;
        public GameObject[] PoisonObjects;

        public bool CustomizeWithWallsTexture;

        /// <summary>
        /// Read only when CustomizeType is BACKGROUND or BRIDGE, and then MovedTransform and
        /// ScaledTransform must both be set.
        /// </summary>
        public CustomizeDependentTransform CustomizeTransform;

        /// <summary>
        /// Name of a scene object that is searched for globally and hidden once this defence is
        /// initialised.
        /// </summary>
        public string PlaceHolder;

        public string SoundId;

        public RendererWithMaterials[] GetAllRenderers()
        {
            return _colorRenderers;
        }
    }
}
