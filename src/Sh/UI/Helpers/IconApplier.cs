/*
 * Puts a sprite onto a UI Image, either at once from a sprite in hand or asynchronously by icon
 * name through RawIconLoader, and finishes both paths through AfterApplyCommon. The options struct
 * carries sizing, throbber, scale and completion settings; it is immutable and built by chaining
 * its Set methods from Default. The dynamic path hides the image and may show a throbber until the
 * loader calls back, and the shared finishing step re-enables the image, removes throbbers and
 * runs the caller's callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Sh.ResourceLoading.Icons;

namespace Sh.UI.Helpers
{
    /// <summary> Прилагает любую иконку из любой секции ресурсов к необходимому спрайту, может работать как с композитными, так и обычными иконками об этом ниже </summary>
    public abstract class IconApplier : IIconApplier
    {
        /// <summary>
        /// Uses Default options: aspect preserved, no native size, no throbber, no scale and no
        /// callback.
        /// </summary>
        public void Apply(Image image)
        {
            this.Apply(image, IconApplierOptions.Default);
        }

        public abstract void Apply(Image image, IconApplierOptions options);

        /// <summary>
        /// Runs once the sprite is in place; the caller's callback fires last, after the image is
        /// enabled and throbbers are removed.
        /// </summary>
        protected static void AfterApplyCommon(Image image, IconApplierOptions options)
        {
            // Only ever switches preserveAspect on, so DisablePreserveAspect leaves whatever value
            // the Image already had.
            if (options.PreserveAspect)
            {
                image.preserveAspect = true;
            }
            if (options.NativeSize)
            {
                image.SetNativeSize();
            }
            if(options.Scale.HasValue)
            {
                image.transform.localScale = new Vector2(options.Scale.Value, options.Scale.Value);
            }
            image.enabled = true;
            // Called whether or not an auto throbber was created for this image.
            RawIconLoaderThrobberHelper.Destroy(image);
            if (options.CustomThrobber != null)
            {
                options.CustomThrobber.SetActive(false);
            }
            if (options.Callback != null)
            {
                options.Callback();
            }
        }
    }

    /// <summary> Простая иконка при использовании ее в не носителе потребует полной загрузки с диска </summary>
    public class SimpleIconApplier : IconApplier
    {
        private readonly Sprite _sprite;

        public SimpleIconApplier(Sprite sprite)
        {
            this._sprite = sprite;
        }

        /// <summary>
        /// Sets the sprite synchronously, so options are applied and the callback runs before Apply
        /// returns.
        /// </summary>
        public override void Apply(Image image, IconApplierOptions options)
        {
            image.sprite = this._sprite;
            AfterApplyCommon(image, options);
        }
    }

    /// <summary> Динамическая иконка работает исходя из контекста </summary>
    public class DynamicIconApplier : IconApplier
    {
        private readonly string _iconName;

        public DynamicIconApplier(string iconName)
        {
            this._iconName = iconName;
        }

        /// <summary>
        /// Hides the image while loading; the callback handed to the loader records completion and
        /// runs the common finishing step.
        /// </summary>
        public override void Apply(Image image, IconApplierOptions options)
        {
            if (options.CustomThrobber != null)
            {
                options.CustomThrobber.SetActive(true);
            }
            image.enabled = false;
            bool loaded = false;
            Action callback = () =>
            {
                loaded = true;
                AfterApplyCommon(image, options);
                if (options.CustomThrobber != null)
                {
                    options.CustomThrobber.SetActive(false);
                }
            };
            if (options.ImmediatelyLoadFromBytes)
            {
                RawIconLoader.LoadWithImmediatelyLoadingFromBytes(image, _iconName, callback);
            }
            else
            {
                RawIconLoader.Load(image, _iconName, callback);
            }
            // If the loader invoked the callback during Load, loaded is already true and no auto
            // throbber is created; otherwise one is added and later removed by AfterApplyCommon.
            if (options.AutoThrobber && !loaded)
            {
                RawIconLoaderThrobberHelper.Create(image);
            }
        }
    }

    /// <summary>
    /// Immutable apply settings; each Set method returns a copy with one field changed, so the
    /// result must be kept, as in IconApplierOptions.Default.SetNativeSize().SetCallback(done).
    /// </summary>
    public struct IconApplierOptions
    {
        public readonly bool NativeSize;
        public readonly GameObject CustomThrobber;
        public readonly bool PreserveAspect;
        public readonly bool AutoThrobber;
        public readonly bool ImmediatelyLoadFromBytes;
        public readonly float? Scale;
        public readonly Action Callback;

        public static IconApplierOptions Default
        {
            get
            {
                return new IconApplierOptions(false, null, true, false, false, null, null);
            }
        }

        private IconApplierOptions(bool useNativeSize, GameObject customThrobber, bool preserveAspect, 
            bool autoThrobber, bool immediatelyLoadFromBytes, float? scale, Action callback)
        {
            this.NativeSize = useNativeSize;
            this.CustomThrobber = customThrobber;
            this.PreserveAspect = preserveAspect;
            this.AutoThrobber = autoThrobber;
            this.ImmediatelyLoadFromBytes = immediatelyLoadFromBytes;
            this.Scale = scale;
            this.Callback = callback;
        }

        /// <summary> Установить размер иконки по умолчанию, устанавливается в размер текстуры иконки в пикселах </summary>
        public IconApplierOptions SetNativeSize()
        {
            return new IconApplierOptions(true, this.CustomThrobber, this.PreserveAspect, this.AutoThrobber, 
                this.ImmediatelyLoadFromBytes, this.Scale, this.Callback);
        }
        /// <summary> Установить кастомный объект троббера для использования иконки </summary>
        public IconApplierOptions SetCustomThrobber(GameObject value)
        {
            // Choosing a custom throbber turns AutoThrobber off, and UseAutoThrobber clears the
            // custom one, so the later of the two calls wins.
            return new IconApplierOptions(this.NativeSize, value, this.PreserveAspect, false, 
                this.ImmediatelyLoadFromBytes, this.Scale, this.Callback);
        }
        /// <summary> Сохранить отношения сторон иконки без изменений при получении итогового размера иконки на экране. Этот параметр включен по умолчанию. </summary>
        public IconApplierOptions DisablePreserveAspect()
        {
            return new IconApplierOptions(this.NativeSize, this.CustomThrobber, false, this.AutoThrobber, 
                this.ImmediatelyLoadFromBytes, this.Scale, this.Callback);
        }
        /// <summary> Все делается иконкой самостоятельно, включает собственный троббер, установщик предела загрузки </summary>
        public IconApplierOptions UseAutoThrobber()
        {
            return new IconApplierOptions(this.NativeSize, null, this.PreserveAspect, true, 
                this.ImmediatelyLoadFromBytes, this.Scale, this.Callback);
        }
        
        /// <summary>
        /// Makes DynamicIconApplier call RawIconLoader.LoadWithImmediatelyLoadingFromBytes instead
        /// of RawIconLoader.Load.
        /// </summary>
        public IconApplierOptions SetImmediatelyLoadFromBytes()
        {
            return new IconApplierOptions(this.NativeSize, this.CustomThrobber, this.PreserveAspect, this.AutoThrobber, 
                true, this.Scale, this.Callback);
        }

        /// <summary>
        /// The value becomes both the x and y local scale of the image once the icon is applied.
        /// </summary>
        public IconApplierOptions SetFinalScale(float value)
        {
            return new IconApplierOptions(this.NativeSize, this.CustomThrobber, this.PreserveAspect, this.AutoThrobber, 
                this.ImmediatelyLoadFromBytes, value, this.Callback);
        }

        public IconApplierOptions SetCallback(Action value)
        {
            return new IconApplierOptions(this.NativeSize, this.CustomThrobber, this.PreserveAspect, this.AutoThrobber, 
                this.ImmediatelyLoadFromBytes, this.Scale, value);
        }
    }
}
