/*
 * Three requests share one contract. PreloadedIconRequest and FailedIconRequest are finished from
 * the start. BundleIconRequest mirrors the progress and the finish of its bundle's load and reads
 * its icon from DynamicIcons when asked. Success is judged through GetResultState, which
 * RawIconLoader checks before it sets the sprite.
 */
using Sh.ResourceLoading.Requests;
using UnityEngine;

namespace Sh.ResourceLoading.Icons
{
    /// <summary>
    /// A request for one icon.
    /// </summary>
    public abstract class IconRequest : IResourcesRequest<Sprite>
    {
        public abstract float GetProgress();

        public abstract void Cancel();

        public abstract bool IsFinished();

        /// <summary>
        /// True only for Success, so Unknown and Failed both read as false.
        /// </summary>
        public bool Succeeded()
        {
            return GetResultState() == ResourcesRequestResult.Success;
        }

        public abstract Sprite GetResult();

        public abstract ResourcesRequestResult GetResultState();
    }

    /// <summary>
    /// An icon that is already at hand.
    /// </summary>
    public class PreloadedIconRequest : IconRequest
    {
        private readonly Sprite _sprite;

        public PreloadedIconRequest(Sprite sprite)
        {
            _sprite = sprite;
        }

        public override float GetProgress() => 1f;

        public override void Cancel()
        {
        }

        public override bool IsFinished() => true;

        public override Sprite GetResult() => _sprite;

        public override ResourcesRequestResult GetResultState() => ResourcesRequestResult.Success;
    }

    /// <summary>
    /// An icon that cannot be had.
    /// </summary>
    public class FailedIconRequest : IconRequest
    {
        /// <summary>
        /// Holds no state, so one shared instance serves every failure.
        /// </summary>
        public static readonly FailedIconRequest Instance = new FailedIconRequest();

        public override float GetProgress() => 1f;

        public override void Cancel()
        {
        }

        public override bool IsFinished() => true;

        public override Sprite GetResult() => null;

        public override ResourcesRequestResult GetResultState() => ResourcesRequestResult.Failed;
    }

    /// <summary>
    /// An icon that comes with the loading of its bundle.
    /// </summary>
    public class BundleIconRequest : IconRequest
    {
        private readonly DynamicIcons _icons;
        private readonly string _iconName;
        private readonly IResourcesRequest<FakeRequestResult> _bundleRequest;

        public BundleIconRequest(DynamicIcons icons, string iconName, IResourcesRequest<FakeRequestResult> bundleRequest)
        {
            _icons = icons;
            _iconName = iconName;
            _bundleRequest = bundleRequest;
        }

        public override float GetProgress() => _bundleRequest.GetProgress();

        public override void Cancel()
        {
            // This cancels the whole bundle load, which every BundleIconRequest for the same
            // bundle shares.
            _bundleRequest.Cancel();
        }

        public override bool IsFinished() => _bundleRequest.IsFinished();

        /// <summary>
        /// The sprite is looked up on each call rather than stored, so the result follows what the
        /// cache holds now.
        /// </summary>
        public override Sprite GetResult() => _icons.SilentGet(_iconName);

        public override ResourcesRequestResult GetResultState()
        {
            if (!IsFinished())
            {
                // Unknown while the bundle is still loading, so Succeeded stays false until it
                // finishes.
                return ResourcesRequestResult.Unknown;
            }

            // Once the load has finished, no sprite under this name means Failed, whether the
            // bundle failed or just lacks the icon.
            return GetResult() != null ? ResourcesRequestResult.Success : ResourcesRequestResult.Failed;
        }
    }
}
