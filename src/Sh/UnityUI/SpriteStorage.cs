/*
 * Looks sprites up by id in a list filled in the inspector. It returns the first match, or null
 * after logging a warning.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Sh.UnityUI
{
    public class SpriteStorage : MonoBehaviour
    {
        [SerializeField] private List<SpriteData> sprites;

        public Sprite GetSprite(string id)
        {
            foreach (SpriteData sprite in sprites)
                if (sprite.id == id || (string.IsNullOrEmpty(sprite.id) && id == sprite.sprite.name))
                    return sprite.sprite;
            Sh.Utils.Log.Logger.Warning("can't find sprite with id " + id);
            return default(Sprite);
        }

        [System.Serializable]
        public struct SpriteData
        {
            public string id;
            public Sprite sprite;
        }
    }
}
