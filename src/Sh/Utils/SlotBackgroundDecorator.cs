/*
 * Styles a reward slot's background Image from a SlotVisualOptions value and an optional rarity.
 * Decorate picks the sprite, shows or hides an emboss child, sets the tint, then adds or removes a
 * flash child. The emboss and flash are children of the background that are reused when found and
 * created from prefabs in Main.Instance.SpriteStorages.RewardSlotCollection when not. With a
 * rarity, the tint and the flash color come from RarityColors; without one, they come from
 * Palette.
 */
using System;
using System.Collections.Generic;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.Components;
using static Sh.UnityUI.RewardSlotCollection;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;
using Graphic = UnityEngine.UI.Graphic;

namespace Sh.Utils
{
    public class SlotBackgroundDecorator
    {
        /// <summary>
        /// A null background returns before any step runs.
        /// </summary>
        public static void Decorate(Image background, SlotVisualOptions options, Rarity? rarity = null)
        {
            if (background == null)
                return;

            SetBackgroundSprite(background, options);
            SetEmboss(background, options);
            SetBackgroundColor(background, options, rarity);
            SetFlashIfNeed(background, options, rarity);
        }

        private static void SetBackgroundSprite(Image background, SlotVisualOptions options)
        {
            // NotOverrideBack keeps whatever sprite the Image already has. Any BackResource other
            // than Filled or Framed throws.
            if (options.NotOverrideBack())
                return;
            
            switch (options.BackResource)
            {
                case SlotBackResource.Filled:
                    background.sprite = Main.Instance.SpriteStorages.RewardSlotCollection.GetNonReceivedSprite();
                    break;
                case SlotBackResource.Framed:
                    background.sprite = Main.Instance.SpriteStorages.RewardSlotCollection.GetReceivedBackSprite();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }     
        }

        /// <summary>
        /// Position offset for a newly created flash, keyed by slot color type. A type with no
        /// entry here throws KeyNotFoundException when a flash is created for it.
        /// </summary>
        private static readonly Dictionary<SlotColorType, Vector2> flashOffsets = new Dictionary<SlotColorType, Vector2>
        {
            { SlotColorType.Inventory, new Vector2(16, -14) },
            { SlotColorType.Reward, new Vector2(23, -21) },
            { SlotColorType.Craft, new Vector2(16, -14) },
            { SlotColorType.Quest, new Vector2(23, -21) },
            { SlotColorType.Resources, new Vector2(23, -21) },
            { SlotColorType.Text, new Vector2(16, -14) },
            { SlotColorType.CraftTooltip, new Vector2(23, -21) },
        };

        private static void SetEmboss(Image background, SlotVisualOptions options)
        {
            // The true argument includes inactive children, so an emboss hidden by an earlier call
            // is found and reused instead of being instantiated again.
            var emboss = background.GetComponentInChildren<ReceivedSlotBackgroundBorder>(true);
            if (options.WithEmboss)
            {
                var embossPrefab = Main.Instance.SpriteStorages.RewardSlotCollection.GetReceivedSlotBackgroundBorder();
                // The copy is parented with worldPositionStays false, so it keeps its prefab local
                // layout under the background.
                emboss = emboss ?? UnityEngine.Object.Instantiate(embossPrefab, background.transform, false);
                emboss.Refresh();
                emboss.gameObject.SetActive(true);
            }
            else
            {
                if (emboss != null)
                    emboss.gameObject.SetActive(false);
            }
        }

        private static void SetFlashIfNeed(Image background, SlotVisualOptions options, Rarity? rarity)
        {
            if (options.ShowFlash)
            {
                AddFlashImage(background, options, rarity);
            }
            else
            {
                RemoveFlashImage(background);
            }
        }
        
        private static void AddFlashImage(Image background, SlotVisualOptions options, Rarity? rarity)
        {
            if (background == null)
                return;
            
            // Only an existing flash keeps its offset and scale. On each call, only its color is
            // updated.
            var flashImage = background.GetComponentInChildren<BackgroundSlotFlash>();
            if (flashImage == null)
            {
                // The offset and scale are set before parenting. SetAsFirstSibling then puts the
                // flash behind the background's other children in UI draw order.
                flashImage = UnityEngine.Object.Instantiate(Main.Instance.SpriteStorages.RewardSlotCollection.FlashPrefab);
                if (options.SlotColorType != null)
                {
                    flashImage.SetOffset(flashOffsets[options.SlotColorType.Value]);
                }
                flashImage.SetScale(options.FlashScale);
                flashImage.transform.SetParent(background.transform, false);
                flashImage.transform.SetAsFirstSibling();
            }
            
            // Without a rarity, the flash uses the common rarity color.
            if (rarity != null)
            {
                flashImage.SetColor(RarityColors.GetColor(rarity.Value));
            }
            else
            {
                flashImage.SetColor(Palette.Rarity.Common);
            }
        }

        public static void RemoveFlashImage(Image image)
        {
            if (image == null)
                return;
            
            var flashImage = image.GetComponentInChildren<BackgroundSlotFlash>();
            if (flashImage == null) return;
            // Destroy takes effect at the end of the frame. Detaching first means a
            // GetComponentInChildren call in the same frame, such as an immediate AddFlashImage,
            // no longer finds it.
            flashImage.transform.SetParent(null);
            UnityEngine.Object.Destroy(flashImage.gameObject);
        }
        
        public static void SetBackgroundColor(Image background, SlotVisualOptions options, Rarity? rarity)
        {
            // Premium slots keep their current color whether or not a rarity is given.
            if (options.SlotType == RewardSlotType.PremiumSlot)
                return;
            if (rarity != null)
            {
                SetBackColorByRarity(background, options, rarity.Value);
                return;
            }

            // With no rarity, a Filled back takes the underlay color and a Framed back takes
            // DefaultSlot.
            background.color = options.BackResource != SlotBackResource.Filled
                ? Palette.SlotBackground.DefaultSlot
                : Palette.GetColor(Palette.Background.Underlay);
        }        
        
        private static void SetBackColorByRarity(Image background, SlotVisualOptions options, Rarity rarity)
        {
            // With no slot color type, there is nothing to pair the rarity with, so the tint falls
            // back as it does with no rarity, except that a Filled back gets the common rarity
            // color.
            if (options.IsDefault ||  options.SlotColorType == null)
            {
                background.color = options.BackResource != SlotBackResource.Filled
                    ? Palette.SlotBackground.DefaultSlot
                    : Palette.Rarity.Common;
            }
            else
            {
                background.color = RarityColors.GetColor(rarity, options.SlotColorType.Value);
            }
        }
    }
}
