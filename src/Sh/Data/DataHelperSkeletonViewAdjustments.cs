/*
 * Gives per-skeleton display offsets and scales for photos and above-head markers, falling back to
 * fixed defaults. The repeated settings are read from the data stream and then indexed by skeleton
 * name in a dictionary built lazily on the first lookup. Clear resets both, so the next lookup
 * rebuilds the index from newly read data.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using UnityEngine;

namespace Sh.Data
{
    public class DataHelperSkeletonViewAdjustments : IDataHelperElement
    {
        private static readonly Vector3 _defaultPhotoPosition = new Vector3(0f, -1.1f);
        private static readonly Vector3 _defaultAboveHeadAdjust = new Vector3(0, 1.4f);
        
        private readonly IMessagesCollection<SkeletonViewAdjustment> _data;

        /// <summary>
        /// Null until the first SkeletonViewAdjustments access; ToDictionary throws if two entries
        /// share a skeleton name.
        /// </summary>
        private Dictionary<string, SkeletonViewAdjustment> _skeletonViewAdjustmentsTmp;

        private Dictionary<string, SkeletonViewAdjustment> SkeletonViewAdjustments
        {
            get
            {
                return _skeletonViewAdjustmentsTmp ??
                       (_skeletonViewAdjustmentsTmp = _data.GetCollection()
                           .ToDictionary(s => s.Skeleton, s => s));
            }
        }
        
        public DataHelperSkeletonViewAdjustments()
        {
            _data =
                MessagesReaderFactory.CreateForRepeated(SkeletonViewAdjustment.DefaultInstance,
                    962u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _data.SetDataReader(reader);
        }

        public void Clear()
        {
            _data.Clear();
            // Dropping the cache here makes the index follow the next data set instead of keeping
            // entries built from the old one.
            _skeletonViewAdjustmentsTmp = null;
        }

        public Vector3 GetPhotoPosition(string skeletonName)
        {
            if (string.IsNullOrEmpty(skeletonName) || !SkeletonViewAdjustments.ContainsKey(skeletonName))
            {
                return _defaultPhotoPosition;
            }

            var skeletonResizeParams = SkeletonViewAdjustments[skeletonName];
            // A configured offset replaces the default rather than adding to it, and Z is always
            // 0.
            return !skeletonResizeParams.HasPhotoOffset ? 
                _defaultPhotoPosition : 
                new Vector3(skeletonResizeParams.PhotoOffset.X, skeletonResizeParams.PhotoOffset.Y, 0);
        }

        /// <summary>
        /// When false is returned, scale is left untouched, so callers keep their own value.
        /// </summary>
        public bool TryGetPhotoScale(string skeletonName, ref float scale)
        {
            if (string.IsNullOrEmpty(skeletonName) || !SkeletonViewAdjustments.ContainsKey(skeletonName))
            {
                return false;
            }

            var skeletonResizeParams = SkeletonViewAdjustments[skeletonName];
            if (skeletonResizeParams.HasPhotoScale)
            {
                scale = skeletonResizeParams.PhotoScale;
                return true;
            }

            return false;
        }
        
        public Vector3 GetAboveHeadAdjust(string skeletonName)
        {
            if (string.IsNullOrEmpty(skeletonName) || !SkeletonViewAdjustments.ContainsKey(skeletonName))
            {
                return _defaultAboveHeadAdjust;
            }

            var skeletonResizeParams = SkeletonViewAdjustments[skeletonName];
            // Unlike the photo offset, this adjustment is added to the default: an adjustment of
            // (0, 0.2, 0) yields (0, 1.6, 0).
            return !skeletonResizeParams.HasAboveHeadAdjust
                ? _defaultAboveHeadAdjust
                : _defaultAboveHeadAdjust + skeletonResizeParams.AboveHeadAdjust.ToUnity();
        }
    }
}
