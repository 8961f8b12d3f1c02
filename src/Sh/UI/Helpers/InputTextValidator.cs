/*
 * Filters characters typed into a UI InputField and provides a pixel-level raycast filter for UI
 * images, plus a small sprite-and-scale value type. InputTextValidator hooks the field's
 * onValidateInput in Awake and answers each typed character with itself or with a zero character,
 * which the field does not insert. RaycastMask maps a screen point into the mask sprite's texture
 * and accepts the hit only where that pixel is opaque or, in the white mode, not near white.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UI.Helpers
{
    public class InputTextValidator : MonoBehaviour
    {
        protected void Awake()
        {
            // Needs an InputField on the same object; without one GetComponent returns null and
            // the subscription throws.
            var inputField = GetComponent<InputField>();

            inputField.onValidateInput += delegate (string input, int charIndex, char addedChar) { return ValidateChar(addedChar); };
        }

        /// <summary>
        /// Rejects surrogate halves, unassigned code points and the OtherSymbol category, then,
        /// among the rest, a fixed list of single characters and inclusive code unit ranges;
        /// anything else is kept.
        /// </summary>
        private char ValidateChar(char addedChar)
        {
            bool valid = true;

            var unicodeCategory = char.GetUnicodeCategory(addedChar);

            // Each half of a UTF-16 surrogate pair has category Surrogate, so characters above
            // U+FFFF, which need such a pair, are refused here.
            if (unicodeCategory == UnicodeCategory.Surrogate || unicodeCategory == UnicodeCategory.OtherNotAssigned || unicodeCategory == UnicodeCategory.OtherSymbol)
            {
                valid = false;
            }
            else
            {
                switch (addedChar)
                {
                    case '©':
                    case '®':
                    case '‼':
                    case '⁉':
                    case '™':
                    case 'ℹ':
                    case '\u2328':
                    case '\u23CF':
                    case '\u25B6':
                    case '\u25C0':
                    case '\u260E':
                    case '\u2611':
                    case '\u2618':
                    case '\u261D':
                    case '\u2620':
                    case '\u2626':
                    case '\u262A':
                    case '\u2660':
                    case '\u2663':
                    case '\u2668':
                    case '\u267B':
                    case '\u267F':
                    case '\u2699':
                    case '\u26C8':
                    case '\u26D1':
                    case '\u26FD':
                    case '\u2702':
                    case '\u2705':
                    case '\u270F':
                    case '\u2712':
                    case '\u2714':
                    case '\u2716':
                    case '\u271D':
                    case '\u2721':
                    case '\u2728':
                    case '\u2744':
                    case '\u2747':
                    case '\u274C':
                    case '\u274E':
                    case '\u2757':
                    case '\u27A1':
                    case '\u27B0':
                    case '\u27BF':
                    case '\u3030':
                    case '\u303D':
                    case '\u3297':
                    case '\u3299':
                    case '\u2B50':
                    case '\u2B55':
                        valid = false;
                        break;
                    default:
                        if (InRange(addedChar, '↔', '↙') || InRange(addedChar, '↩', '↪') ||
                            InRange(addedChar, '⌚', '⌛') || InRange(addedChar, '⏩', '⏳') ||
                            InRange(addedChar, '⏸', '⏺') || InRange(addedChar, '▪', '▫') ||
                            InRange(addedChar, '◻', '◾') || InRange(addedChar, '☀', '☄') ||
                            InRange(addedChar, '☔', '☕') || InRange(addedChar, '☢', '☣') ||
                            InRange(addedChar, '☮', '☯') || InRange(addedChar, '☸', '☺') ||
                            InRange(addedChar, '♈', '♓') || InRange(addedChar, '♥', '♦') ||
                            InRange(addedChar, '⚒', '⚔') || InRange(addedChar, '⚖', '⚗') ||
                            InRange(addedChar, '⚛', '⚜') || InRange(addedChar, '⚠', '⚡') ||
                            InRange(addedChar, '⚪', '⚫') || InRange(addedChar, '⚰', '⚱') ||
                            InRange(addedChar, '⚽', '⚾') || InRange(addedChar, '⛄', '⛅') ||
                            InRange(addedChar, '⛎', '⛏') || InRange(addedChar, '⛓', '⛔') ||
                            InRange(addedChar, '⛩', '⛪') || InRange(addedChar, '⛰', '⛵') ||
                            InRange(addedChar, '⛷', '⛺') || InRange(addedChar, '✈', '✍') ||
                            InRange(addedChar, '✳', '✴') || InRange(addedChar, '❓', '❕') ||
                            InRange(addedChar, '❣', '❤') || InRange(addedChar, '➕', '➗') ||
                            InRange(addedChar, '⤴', '⤵') || InRange(addedChar, '⬅', '⬇') ||
                            InRange(addedChar, '⬛', '⬜'))
                        {
                            valid = false;
                        }
                        break;
                }
            }

            // Char.MinValue is the zero character, and a zero return from onValidateInput makes
            // the InputField drop the typed character.
            return valid ? addedChar : Char.MinValue;
        }

        private bool InRange(char check, char min, char max)
        {
            return check >= min && check <= max;
        }
    }
    /// <summary>
    /// Attach to an Image so its graphic raycasts hit only where the mask sprite has content, with
    /// Unity UI consulting IsRaycastLocationValid for pointer rays that reach the rect.
    /// </summary>
    [RequireComponent(typeof(Image))]
    [RequireComponent(typeof(RectTransform))]

    /// <summary> 
    /// Маска для RaycastTarget кнопок и проверки при нажатии (растровая, без сглаживания) 
    /// Присоединяется к изображению с желаемой адаптацией
    /// </summary>
    public class RaycastMask : MonoBehaviour, ICanvasRaycastFilter
    {
        [SerializeField]
        private bool _imageIsWhiteRGBWithoutAlpha; //если белый без альфа то работает только обратная цветовая модель

        [SerializeField]
        private Sprite _mask;

        private void Start()
        {
            // Falls back to the Image's own sprite, so the mask then follows the displayed
            // picture's pixels.
            if (_mask == null)
            {
                Sh.Utils.Log.Logger.Error("RaycastMask start no mask. Using sprite instead");
                _mask = this.GetComponent<Image>().sprite;
            }
        }

        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            var rectTransform = (RectTransform)this.transform;
            Vector2 localPos;
            // A false result means the screen point could not be projected onto the rect's plane,
            // which counts as a miss.
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, sp, eventCamera, out localPos))
            {
                return false;
            }
            // Local coordinates are relative to the pivot; adding pivot times size and dividing by
            // size gives 0..1 across the rect: width 200, pivot 0.5, local x -50 gives (-50 + 100)
            // / 200 = 0.25.
            var locX = localPos.x + rectTransform.pivot.x * rectTransform.rect.width;
            locX /= rectTransform.rect.width;
            var locY = localPos.y + rectTransform.pivot.y * rectTransform.rect.height;
            locY /= rectTransform.rect.height;
            Vector2 normalizedPos = new Vector2(locX, locY);

            var r = _mask.textureRect;

            // The normalized point is scaled into the sprite's textureRect, so an atlas-packed
            // sprite reads from its own region of the shared texture.
            var xCoord = Mathf.FloorToInt(r.x + r.width * normalizedPos.x);
            var yCoord = Mathf.FloorToInt(r.y + r.height * normalizedPos.y);

            try
            {
                // In this mode a pixel is a hit unless its grayscale reaches 0.99, so near-white
                // areas let clicks pass; otherwise any alpha above 0 is a hit.
                if (_imageIsWhiteRGBWithoutAlpha)
                {
                    var pixelColor = _mask.texture.GetPixel(xCoord, yCoord);
                    return pixelColor.grayscale < 0.99f;
                }
                return _mask.texture.GetPixel(xCoord, yCoord).a > 0;
            }
            catch (UnityException e)
            {
                // GetPixel throws UnityException on a texture without read access; the filter then
                // removes itself, so later raycasts on this object are no longer filtered.
                Sh.Utils.Log.Logger.Error("Mask texture not readable, set your sprite to Texture Type 'Advanced' and check 'Read/Write Enabled'\n" + e.Message);
                Destroy(this);
            }

            return false;
        }
    }

    /// <summary>
    /// Pairs a sprite with the scale to draw it at; Empty and ForDefaultScale both use scale 1,
    /// Empty with a null sprite.
    /// </summary>
    public struct SpriteWithScale
    {
        public Sprite Sprite;
        public float Scale;

        public static SpriteWithScale Empty()
        {
            return new SpriteWithScale {Sprite = null, Scale = 1};
        }

        public static SpriteWithScale ForDefaultScale(Sprite sprite)
        {
            return new SpriteWithScale { Sprite = sprite, Scale = 1f };
        }

        public static SpriteWithScale ForCustomScale(Sprite sprite, float scale)
        {
            return new SpriteWithScale { Sprite = sprite, Scale = scale };
        }
    }
}
