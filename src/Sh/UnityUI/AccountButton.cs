/*
 * Switches an account button between its on and off looks and can desaturate both looks. SetTurned
 * shows one graphic object, hides the other and points the Button's target graphic at the matching
 * Graphic, so press tints land on the visible one. SetGrayscaled swaps the material of both target
 * graphics between the default UI material and the desaturate material from Main.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    [RequireComponent(typeof(Button))]
    public class AccountButton : MonoBehaviour
    {
        [SerializeField]
        GameObject onGraphic = default;

        [SerializeField]
        GameObject offGraphic = default;

        [SerializeField]
        Graphic onTargetGraphic = default;

        [SerializeField]
        Graphic offTargetGraphic = default;

        [SerializeField]
        Button button = default;

        public void SetTurned(bool value)
        {
            onGraphic.SetActive(value);
            offGraphic.SetActive(!value);
            if (button == null)
            {
                throw new UnityException("Button is null");
            }
            button.targetGraphic = !value ? offTargetGraphic : onTargetGraphic;
        }

        public void SetGrayscaled(bool value)
        {
            SetGrayscaledToGraphics(onTargetGraphic, value);
            SetGrayscaledToGraphics(offTargetGraphic, value);
        }

        private void SetGrayscaledToGraphics(Graphic target, bool grayscale)
        {
            // Targets that are missing or carry no Image are skipped.
            if (target && target.GetComponent<Image>())
            {
                target.GetComponent<Image>().material = !grayscale
                    ? Main.Instance.MaterialsCollection.DefaultUIMaterial
                    : Main.Instance.MaterialsCollection.DesaturateMaterial;
            }
        }
    }
}
