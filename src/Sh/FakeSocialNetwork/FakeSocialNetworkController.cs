namespace Sh
{
    /// <summary>
    /// The fake social network of the player's own location: it lives with the location, and its
    /// wall posts are dropped when the location goes.
    /// </summary>
    public class FakeSocialNetworkController : ITimeDependentBehaviour
    {
        public TimeDependentType GetTimeDependentType()
        {
            return TimeDependentType.LocationBehaviour;
        }

        public int GetTimeDependentId()
        {
            return 0;
        }

        public void UpdateGameTime()
        {
        }

        public void Destroy()
        {
            FakeSocialNetworkState.Clear();
        }
    }
}
