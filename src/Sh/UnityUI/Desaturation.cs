/*
 * A component added on demand to the target remembers each child graphic's material when greying
 * and puts it back when ungreying. Both the static method and the extension reuse the component if
 * the object already has one. SetEnabled passes its value straight through.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// Greys out an object and everything under it by giving its graphics the desaturating
    /// material; switching it off gives each graphic back the material it had.
    /// </summary>
    public class Desaturation : MonoBehaviour
    {
        private readonly Dictionary<Graphic, Material> _originalMaterials = new Dictionary<Graphic, Material>();
        private bool _desaturated;

        public static void SetDesaturated(GameObject target, bool value)
        {
            Desaturation desaturation = target.GetComponent<Desaturation>();
            if (desaturation == null) desaturation = target.AddComponent<Desaturation>();
            desaturation.SetDesaturate(value);
        }

        public static void SetEnabled(GameObject target, bool value)
        {
            SetDesaturated(target, value);
        }

        public void SetDesaturate(bool value)
        {
            // Returning early on a repeated value prevents a second greying from recording the
            // grey material as the original.
            if (_desaturated == value)
            {
                return;
            }

            _desaturated = value;
            // The true argument includes inactive children, so hidden graphics are greyed too.
            foreach (Graphic graphic in GetComponentsInChildren<Graphic>(true))
            {
                if (value)
                {
                    _originalMaterials[graphic] = graphic.material;
                    graphic.material = Main.Instance.MaterialsCollection.DesaturateMaterial;
                }
                else
                {
                    Material original;
                    // A graphic added after greying has no record, so it gets the default UI
                    // material.
                    graphic.material = _originalMaterials.TryGetValue(graphic, out original) ? original : Main.Instance.MaterialsCollection.DefaultUIMaterial;
                }
            }

            if (!value)
            {
                // Records are dropped after restoring, so the next greying captures the materials
                // the graphics have then.
                _originalMaterials.Clear();
            }
        }
    }

    public static class DesaturationExtensions
    {
        public static void SetDesaturated(this GameObject target, bool value)
        {
            Desaturation.SetDesaturated(target, value);
        }
    }
}
