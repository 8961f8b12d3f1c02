/*
 * Loading task that calls AnimationUtils.ClearCacheLight, then reports itself finished.
 */
using Sh.Animations;

namespace Sh
{
    class UnloadSkeletonsTask : LoadingBaseTask {
        public UnloadSkeletonsTask() {
        }

        protected override void Perform() {
            AnimationUtils.ClearCacheLight();
            Finished();
        }
    }
}
