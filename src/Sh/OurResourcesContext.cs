/*
 * Variant of LocationResourcesContext whose IsOwnerResourceAvailable reads our own capacities from
 * OurResources rather than the location owner's. It keeps its own singleton, and its Instance
 * hides the base one, so LocationResourcesContext.Instance still yields the base object.
 */
using Sh.Settings;

namespace Sh
{
    public class OurResourcesContext : LocationResourcesContext
    {
        private static OurResourcesContext _instance;
        public new static OurResourcesContext Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new OurResourcesContext();
                }

                return _instance;
            }
        }

        public override bool IsOwnerResourceAvailable(ResourceType resType)
        {
            return Game.Instance.Location.OurResources.Max.Opt(resType, 0) > 0;
        }
    }
}
