/*
 * Holds a serialized list of sprites with per-sprite offsets, plus a default UI material, loaded
 * once from Resources and cached in a static field. GetSprite and GetOffset scan the list in order
 * and return the first entry whose id matches, or, for an entry with an empty id, whose sprite
 * name matches.
 */
using System.Collections.Generic;
using Sh.Utils.Log;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

[CreateAssetMenu(menuName = "Icons In Text Holder", fileName = "New IconsInTextHolder", order = 351)]
public class IconsInTextHolder : ScriptableObject
{
    [SerializeField] private List<SpriteData> sprites;
    [SerializeField] private Material _defaultUIMatierial;

    public Material DefaultUIMaterial
    {
        get { return _defaultUIMatierial; }
    }

    [System.Serializable]
    private struct SpriteData
    {
        public string id;
        public Sprite sprite;
        public Vector2 offset;
    }

    private const string ResourcesPath = "gui/data/IconsInTextHolder";
    private static IconsInTextHolder _instance;

    /// <summary>
    /// Only a non-null load is cached, so if the asset is missing every call tries Resources.Load
    /// again.
    /// </summary>
    public static IconsInTextHolder GetInstance()
    {
        if (_instance != null) return _instance;

        var instance = Resources.Load<IconsInTextHolder>(ResourcesPath);
        _instance = instance;
        return instance;
    }

    public Sprite GetSprite(string id)
    {
        foreach (var data in sprites)
        {
            // An entry with an empty id is keyed by its sprite name, so an entry with no id and a
            // sprite named "coin" answers id "coin"; no match logs a warning and returns null.
            if (data.id == id || (string.IsNullOrEmpty(data.id) && id == data.sprite.name))
            {
                return data.sprite;
            }
        }
            
        Logger.Warning("GetSprite: can't find sprite with id " + id);
        return null;
    }

    public Vector2 GetOffset(string id)
    {
        foreach (var data in sprites)
        {
            if (data.id == id || (string.IsNullOrEmpty(data.id) && id == data.sprite.name))
            {
                return data.offset;
            }
        }

        Logger.Warning("GetOffset: can't find sprite with id " + id);
        return Vector2.zero;
    }
}
