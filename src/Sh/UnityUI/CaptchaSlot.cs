/*
 * One selectable captcha answer. It keeps a tier id and shows that tier's icon, and each Init
 * draws a random background color, random mirroring, a random noise color and an added random
 * rotation. Clicks from the editor-wired OnClick go to the handler set by SetUniqueClickHandler,
 * and Checked turns the check mark and glow on or off together.
 */
using System;
using Sh.ResourceLoading.Icons;
using Sh.UI;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class CaptchaSlot : MonoBehaviour
    {
        [SerializeField] private Image _borderImage;
        [SerializeField] private Image _backgroundImage;
        [SerializeField] private Image _equipmentImage;
        [SerializeField] private Image _legendaryGlowImage;
        [SerializeField] private Image _checkMarkImage;
        [SerializeField] private Image _noizeImage;

        private bool _checked;

        /// <summary>
        /// Palette for the noise overlay; Init picks one entry at random.
        /// </summary>
        private static readonly string[] noiseColors =
        {
		    "#fd9101",
		    "#00a1ff",
		    "#005bfe",
		    "#fd4eef",
		    "#00ffc4",
		    "#19d800",
            "#fff000",
	        "#f51416",
		    "#9cff00",
		    "#a800ff",
		    "#ff5300",
		    "#fc00ac"
	    };

        /// <summary>
        /// The background color is the inventory color of a randomly chosen rarity from this list.
        /// </summary>
        private static Settings.Rarity[] rarities =
        {
            Settings.Rarity.COMMON,
            Settings.Rarity.EPIC,
            Settings.Rarity.LEGENDARY,
            Settings.Rarity.RARE,
            Settings.Rarity.UNCOMMON,
        };

        public int ID { get; private set; }
        public void Init(int id, string icon, string color)
        {
            ID = id;
            _backgroundImage.color = GetRandomColorBg();
            // The border always matches the background.
            _borderImage.color = _backgroundImage.color;
            // Set through the property so the check mark and glow start hidden.
            Checked = false;

            // Reuses an existing loader on the object or adds one.
            var iconLoader = GetComponent<RawIconLoader>();
            if (iconLoader == null)
                iconLoader = gameObject.AddComponent<RawIconLoader>();

            // The icon stays hidden until loading finishes.
            _equipmentImage.gameObject.SetActive(false);            
            iconLoader.Load(_equipmentImage, () =>
            {
                _equipmentImage.gameObject.SetActive(true);
            }, icon);

            // A tint color switches to the colored-icon material; without one, the default
            // material and white are used.
            if (!string.IsNullOrEmpty(color))
            {
                _equipmentImage.material = Main.Instance.MaterialsCollection.ColoredIconMaterial;
                _equipmentImage.color = UIUtils.HexToColor(color);
            }
            else
            {
                _equipmentImage.material = Main.Instance.MaterialsCollection.DefaultUIMaterial;
                _equipmentImage.color = Color.white;
            }

            // About half the time the icon is mirrored horizontally.
            var rnd = UnityEngine.Random.Range(0f, 1f) > 0.5f;

            _equipmentImage.transform.localScale = new Vector3(!rnd ? 1 : -1, 1, 1);
            _noizeImage.color = UIUtils.HexToColor(noiseColors[UnityEngine.Random.Range(0, noiseColors.Length)]);
            var rndAngle = UnityEngine.Random.Range(0, 360);
            // Rotate adds to the current rotation, so each Init on the same slot turns the noise
            // further.
            _noizeImage.transform.Rotate(Vector3.forward * rndAngle);
        }

        private Color GetRandomColorBg()
        {
            var rndRarity = rarities[UnityEngine.Random.Range(0, rarities.Length)];
            return RarityColors.GetColor(rndRarity, SlotColorType.Inventory);
        }

        //Use this method for business logic. (OnClick used in scene from editor)
        public void SetUniqueClickHandler(Action<CaptchaSlot> clickHandler)
        {
            // Assigning the event inside the class replaces every earlier subscriber, leaving one
            // handler.
            CustomClickHandler = clickHandler;
        }

        public event Action<CaptchaSlot> CustomClickHandler;

        //Whis method used in scene from editor
        public void OnClick()
        { 
            CustomClickHandler?.Invoke(this);
        }

        public bool Checked
        {
            get
            {
                return _checked;
            }
            set
            {
                // The check mark and glow follow the checked state.
                _checkMarkImage.gameObject.SetActive(value);
                _legendaryGlowImage.gameObject.SetActive(value);
                _checked = value;
            }
        }
    }
}
