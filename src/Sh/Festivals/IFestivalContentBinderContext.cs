/*
 * Gives a festival content provider access to the festival's id, data and sibling providers while
 * it binds after initialization.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Google.ProtocolBuffers;
using Sh.Festivals.GlobalProgress;
using Sh.Festivals.RatingTop;
using Sh.Festivals.TravelZone;
using Sh.Offers.Logic;
using Sh.Rewards.AdditionalViews;
using Sh.Rooms;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.Screens.MainScreenComponents;

namespace Sh.Festivals
{
    public interface IFestivalContentBinderContext
    {
        /// <summary>
        /// Returns the typed protobuf extension values of the given content type, read from
        /// FestivalContent records through a generated extension descriptor.
        /// </summary>
        ReadOnlyCollection<TExtension> GetDataExtensions<TExtension>(FestivalContentType contentType, GeneratedExtensionLite<FestivalContent, TExtension> extension);

        /// <summary>
        /// Returns each provider of the given content type that is typed as T, paired with its
        /// FestivalContent, so one provider can reach another's instance and data.
        /// </summary>
        ReadOnlyCollection<KeyValuePair<T, FestivalContent>> GetContentProviders<T>(FestivalContentType contentType) where T : class, IFestivalContentProvider;

        int FestivalId { get; }
    }
}
