/*
 * Returns lost resources. Each resource type and amount goes into the dialog, and Apply adds the
 * whole collection to our location's resources as a delta, skipping any location that is not our
 * normal one.
 */
using Sh.Settings;
using Sh.UnityUI;

namespace Sh
{
    public class ResourcesRecoveryElement : ILossRecoveryElement
    {
        private readonly ResourcesCollection _resources;

        public ResourcesRecoveryElement(ResourcesCollection resources)
        {
            _resources = resources;
        }

        public void ShowInDialog(ILossRecoveryNotificationView dialog)
        {
            foreach (var pair in _resources)
            {
                dialog.AddResource(pair.Key, pair.Value);
            }
        }

        public void Apply()
        {
            if (Game.IsNotOurNormalLocation())
            {
                return;
            }
            
            Game.Instance.Location.OurResources.DeltaResources(_resources);
        }
    }
}
