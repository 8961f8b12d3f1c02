/*
 * Fills a tooltip with the name, description and icon of a resource type from game data. If the
 * data is missing or the description is empty, it logs and hides the tooltip one frame later
 * instead of filling it.
 */
using System.Collections;
using Sh.Settings;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Tooltips
{
    public class ResourceTooltip : BaseTooltip
    {
        [SerializeField] private Text _caption;
        [SerializeField] private Text _description;
        [SerializeField] private Image _icon;

        public void Init(ResourceType resource)
        {
            var resourceDescription = DataHelper.GetResourceDescription(resource);
            if (resourceDescription == null)
            {
                Logger.Error("ResourceTooltip.Init no description for " + resource);
                // Runs as a coroutine, so the object must be active; Hide comes one frame later.
                StartCoroutine(AutoHide());
                return;
            }

            if (string.IsNullOrEmpty(resourceDescription.Description))
            {
                Logger.Warning("ResourceTooltip.Init empty description for " + resource);
                StartCoroutine(AutoHide());
                return;                
            }
            
            _caption.text = Localization.Get(resourceDescription.Name);
            _description.text = Localization.Get(resourceDescription.Description);

            // Without a sprite the icon object is hidden, so a previously assigned sprite is not
            // shown.
            var sprite = Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(resource);
            if (sprite != null)
            {
                _icon.sprite = sprite;
                _icon.gameObject.SetActive(true);
            }
            else
            {
                _icon.gameObject.SetActive(false);
            }
        }

        private IEnumerator AutoHide()
        {
            yield return null;
            Hide();
        }
    }
}
