/*
 * Static UI helpers: material assignment over image trees, scene objects found by name, color
 * conversions, child destruction and child-count control, sprite display on a RawImage, Resources
 * loading, runtime lightmaps and replacement of a text character with instantiated objects. Scene
 * links are found by object name and cached in static fields. EnsureChildrenCount brings a parent
 * to an exact number of children, and the init overloads then walk the first children in order
 * with a callback. Symbol replacement runs as a coroutine on the target Text, one frame after the
 * call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UI
{
    public static class UIUtils
    {
        #region ImagesWithMaskFix

        public static void SetImageMaterials(Material material, GameObject parentObject)
        {
            // Inactive children are included. Images whose object also has a Mask keep their
            // material, and every other image gets this same material instance.
            var images = parentObject.GetComponentsInChildren<Image>(true);
            foreach (var image in images)
            {
                if (image.gameObject.GetComponent<Mask>()==null)
                {
                    image.material = material;
                }
            }
        }

        #endregion
        
        #region SceneLinks
        
        private static Canvas _mainCanvas;
        public static Canvas MainCanvas
        {
            get
            {
                // Each link is found by exact name on first use and then cached. Unity's null
                // check treats a destroyed object as null, so the link is looked up again once its
                // object is gone. GameObject.Find only sees active objects, and when nothing
                // matches, GetComponent on the null result throws NullReferenceException.
                return _mainCanvas != null ? _mainCanvas : (_mainCanvas = GameObject.Find("MainCanvas").GetComponent<Canvas>());
            }
        }

        private static Camera _mainCanvasCamera;
        public static Camera MainCanvasCamera
        {
            get
            {
                return _mainCanvasCamera != null ? _mainCanvasCamera : (_mainCanvasCamera = GameObject.Find("MainCanvasCamera").GetComponent<Camera>());
            }
        }

        private static Transform _guiHolder;
        public static Transform GuiHolder
        {
            get
            {
                return _guiHolder != null ? _guiHolder : (_guiHolder = GameObject.Find("GuiHolder").transform);
            }
        }
        
        private static Canvas _locationUiCanvas;
        public static Canvas LocationUICanvas
        {
            get
            {
                return _locationUiCanvas != null ? _locationUiCanvas : (_locationUiCanvas = GameObject.Find("LocationUICanvas").GetComponent<Canvas>());
            }
        }
        
        private static Canvas _tutorialUiCanvas;
        public static Canvas TutorialLocationUICanvas
        {
            get
            {
                return _tutorialUiCanvas != null ? _tutorialUiCanvas : (_tutorialUiCanvas = GameObject.Find("TutorialLocationUICanvas").GetComponent<Canvas>());
            }
        }

        private static Canvas _locationEditorUiCanvas;
        public static Canvas LocationEditorUICanvas
        {
            get
            {
                return _locationEditorUiCanvas != null ? _locationEditorUiCanvas : (_locationEditorUiCanvas = GameObject.Find("LocationEditorUICanvas").GetComponent<Canvas>());
            }
        }
        #endregion

        #region Colors

        public static Color RgbaToColor(byte r, byte g, byte b, byte a = 255)
        {
            // Maps each 0–255 byte to 0–1; for example, 128 becomes about 0.502.
            return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
        }

        public static Color HexToColor(this string hex)
        {
            // Every "0x" and "#" is removed wherever it occurs, so "#FF8000" and "0xFF8000" both
            // become "FF8000".
            hex = hex.Replace ("0x", "");
            hex = hex.Replace ("#", "");
            byte a = 255;//assume fully visible unless specified in hex
            // The first six characters are read as RRGGBB, so "FF8000" gives 255, 128, 0. Fewer
            // than six characters make Substring throw, and non-hex characters make byte.Parse
            // throw.
            byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
            byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
            byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
            //Only use alpha if the string has enough characters
            if(hex.Length == 8){
                a = byte.Parse(hex.Substring(6,2), System.Globalization.NumberStyles.HexNumber);
            }
            return new Color32(r,g,b,a);
        }

        public static string ColorToHex(Color32 color)
        {
            // Writes uppercase RRGGBB only and drops alpha, so passing the result to HexToColor
            // always gives full opacity.
            return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
        }

        public static Color DesaturateColor(Color color)
        {
            // Builds a weighted grey from the three channels; for example, pure red gives 0.3. The
            // result's alpha is 1 whatever the input alpha was.
            var yPrime = color.r * 0.3f + color.g * 0.6f + color.b * 0.11f;
            return new Color(yPrime, yPrime, yPrime);
        }

        #endregion

        #region DestroyChildren

        public static void DestroyChildren(this Transform t)
        {
            bool isApplicationPlaying = Application.isPlaying;
            // The loop always takes the first child. In play mode, Destroy takes effect later, so
            // the child is detached first to lower childCount; without that the loop would never
            // end. In edit mode, DestroyImmediate removes the child at once.
            while (t.childCount != 0)
            {
                Transform child = t.GetChild(0);
                if (isApplicationPlaying)
                {
                    child.SetParent(null);
                    GameObject.Destroy(child.gameObject);
                }
                else
                {
                    GameObject.DestroyImmediate(child.gameObject);
                }
            }
        }

        #endregion

        #region SpritesLoading

        public static bool SetSpriteToRawImage(RawImage target, Sprite sprite)
        {
            if (sprite == null)
            {
                Logger.Warning("Empty sprite!");
                return false;
            }

            target.texture = sprite.texture;
            // uvRect picks the sprite's area in 0–1 texture units; for example, a 64×64 region at
            // (128, 0) of a 256×256 texture gives (0.5, 0, 0.25, 0.25).
            target.uvRect = new Rect(sprite.textureRect.x / sprite.texture.width, sprite.textureRect.y / sprite.texture.height,
                sprite.textureRect.width / sprite.texture.width, sprite.textureRect.height / sprite.texture.height);
            var oldpivot = new Vector3(target.rectTransform.rect.width * target.rectTransform.pivot.x,
                    target.rectTransform.rect.height * target.rectTransform.pivot.y);
            // The pivot moves to the bottom-left corner, and subtracting the old pivot offset
            // below puts that corner back where it was.
            target.rectTransform.pivot = Vector2.zero;

            var oldWidth = target.rectTransform.sizeDelta.x;
            var oldHeight = target.rectTransform.sizeDelta.y;

            // Scales from sprite pixels to the current size. sizeDelta stands in for the size
            // here, and it matches the rect only when both anchors coincide.
            var relationX = oldWidth / sprite.rect.width;
            var relationY = oldHeight / sprite.rect.height;

            var diffX = relationX * sprite.textureRectOffset.x;
            var diffY = relationY * sprite.textureRectOffset.y;

            // Shrinks to the sprite's trimmed area and shifts by the trimmed offset, so the
            // visible pixels sit where the full sprite would put them. For example, size 100×100
            // with a 200×200 sprite rect and a 100×150 textureRect at offset (50, 20) gives scale
            // 0.5, a shift of (25, 10) and a new size of 50×75.
            target.transform.localPosition = target.transform.localPosition - oldpivot +
                                             new Vector3(diffX, diffY, 0);

            target.rectTransform.sizeDelta = new Vector2(relationX * sprite.textureRect.width,
                relationY * sprite.textureRect.height);
            return true;
        }

        public static Sprite LoadSpriteFromResourcesAndAssignToImage(string path, Image image)
        {
            // A missing path yields null, which is still assigned to the image and returned.
            Sprite result = Resources.Load<Sprite>(path);
            image.sprite = result;
            return result;
        }

        public static void UnloadResourcesSprite(Sprite sprite)
        {
            if (sprite == null || sprite.texture == null)
            {
                return;
            }
            // Unloads the sprite's texture, not the sprite itself.
            Resources.UnloadAsset(sprite.texture);
        }

        public static readonly Vector3 UiToWorldScale = new Vector3(0.005f, 0.005f);
        //don't know how to smart find it for for any worldToCanvasProjection, so this would be the only magic number

        #endregion

        #region Location

        public static int AddLightmap(Texture2D lightmap)
        {
            // The lightmap array is read, grown by one and written back through the setter. The
            // returned index is the new slot; for example, it is 3 when three lightmaps existed.
            var lightmapData = new LightmapData();
            lightmapData.lightmapColor = lightmap;

            var lightmaps = LightmapSettings.lightmaps;
            System.Array.Resize(ref lightmaps, lightmaps.Length + 1);
            lightmaps[lightmaps.Length - 1] = lightmapData;
            LightmapSettings.lightmaps = lightmaps;

            return lightmaps.Length - 1;
        }

        #endregion

        public static void SetLayerRecursively(GameObject go, int layer)
        {
            if (go == null) return;
            foreach (Transform trans in go.GetComponentsInChildren<Transform>(true))
            {
                trans.gameObject.layer = layer;
            }
        }


        public static void SetAnchorsToFullRect(this RectTransform rectTransform)
        {
            rectTransform.anchorMin = Vector2.zero;
            rectTransform.anchorMax = Vector2.one;
            rectTransform.offsetMin = Vector2.zero;
            rectTransform.offsetMax = Vector2.zero;
        }

        #region ChildrenLoading

        public static void EnsureChildrenCount<TChildrenType>(this Transform parent, TChildrenType prefab,
            int count)
            where TChildrenType : MonoBehaviour
        {
            int childrenCount = parent.transform.childCount;
            // Surplus children are destroyed from the end; with 5 children and a count of 3,
            // indices 4 and 3 go. Because Destroy is deferred, the counter tracks the target
            // rather than childCount. A count of zero or less destroys all children.
            for (; childrenCount > count; --childrenCount)
                GameObject.Destroy(parent.transform.GetChild(childrenCount - 1).gameObject);
            for (; count > childrenCount; ++childrenCount)
            {
                // Only one of the two loops runs per call; parenting with worldPositionStays false
                // keeps the prefab's local layout.
                var instance = UnityEngine.Object.Instantiate(prefab);
                instance.transform.SetParent(parent, false);
            }
        }

        public static void EnsureChildrenCountAndInitElements<TChildrenType, TDataType>(Transform parent,
            TChildrenType prefab, IList<TDataType> dataList, Action<TChildrenType, TDataType> initChildAction)
            where TChildrenType : MonoBehaviour
        {
            EnsureChildrenCountAndInitElements<TChildrenType>(parent, prefab, dataList.Count, (i,slot) => { initChildAction(slot, dataList[i]); });
        }

        public static void EnsureChildrenCountAndInitElements<TChildrenType>(Transform parent, TChildrenType prefab,
            int count, Action<int, TChildrenType> initChildAction) where TChildrenType : MonoBehaviour
        {
            EnsureChildrenCount(parent, prefab, count);

            // Deferred destroys leave surplus children only at indices of count or higher, so the
            // first count children are the survivors. A child lacking TChildrenType gives null,
            // which is passed on to the callback.
            for (int i = 0; i < count; ++i)
            {
                var avatar = parent.transform.GetChild(i).GetComponent<TChildrenType>();
                initChildAction(i, avatar);
            }
        }

        #endregion

        #region Symbol Replacement

        public static void ReplaceSymbol<T>(Text text, char replaceableCharacter, T prefabToReplace, Action<T> onInstantiate = null)
            where T : Component
        {
            // The coroutine runs on the Text component, so it needs an active object and stops if
            // that object is disabled or destroyed.
            text.StartCoroutine(ProcessReplaceSymbol(text, replaceableCharacter, prefabToReplace, item => item.transform, onInstantiate));
        }

        public static void ReplaceSymbol(Text text, char replaceableCharacter, GameObject prefabToReplace, Action<GameObject> onInstantiate = null)
        {
            text.StartCoroutine(ProcessReplaceSymbol(text, replaceableCharacter, prefabToReplace, item => item.transform, onInstantiate));
        }

        private static IEnumerator ProcessReplaceSymbol<T>(Text textComponent, char replaceableCharacter, T prefabToReplace, Func<T, Transform> getTransform, Action<T> onInstantiate)
            where T : UnityEngine.Object
        {
            yield return null;
            textComponent.supportRichText = true;
            string text = textComponent.text;
            // Each marker stays in the text but wrapped in a fully transparent color tag, so it
            // keeps its space while the instance drawn over it shows instead.
            textComponent.text = text.Replace(replaceableCharacter.ToString(), $"<color=#FFFFFF00>{replaceableCharacter}</color>");

            TextGenerator textGen = new TextGenerator(text.Length);
            // Layout is generated from the original string without the tags, so character i owns
            // vertices i*4 to i*4+3; for example, character 5 uses vertices 20–23.
            textGen.Populate(text, textComponent.GetGenerationSettings(textComponent.rectTransform.rect.size));

            for (var i = 0; i < text.Length; i++)
            {
                if (text[i] != replaceableCharacter)
                    continue;

                var charIndex = i * 4;

                if (charIndex < textGen.vertexCount)
                {
                    var elemPos = (textGen.verts[charIndex].position
                                   + textGen.verts[charIndex + 1].position
                                   + textGen.verts[charIndex + 2].position
                                   + textGen.verts[charIndex + 3].position)
                                  / 4;

                    // Generator positions are in canvas-scaled pixels, and dividing by scaleFactor
                    // below converts them to local units, so the instance ends up 6 local units
                    // below the quad's center.
                    elemPos.y -= textComponent.canvas.scaleFactor * 6;

                    var element = UnityEngine.Object.Instantiate(prefabToReplace, textComponent.rectTransform);
                    getTransform(element).localPosition = elemPos / textComponent.canvas.scaleFactor;

                    onInstantiate?.Invoke(element);
                }
            }
        }
        #endregion
    }
}
