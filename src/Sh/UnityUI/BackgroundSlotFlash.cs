/*
 * Exposes three setters: one tints the slot background, one moves the flash element by its
 * anchored position, and one scales the background equally in x and y while keeping z at 1.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class BackgroundSlotFlash : MonoBehaviour
    {
        [SerializeField]
        Image _background = default;

        [SerializeField]
        RectTransform _flash = default;

        public void SetColor(Color color)
        {
            _background.color = color;
        }

        public void SetOffset(Vector2 offset)
        {
            _flash.anchoredPosition = offset;
        }

        public void SetScale(float scale)
        {
            _background.transform.localScale = new Vector3(scale, scale, 1);
        }
    }
}
