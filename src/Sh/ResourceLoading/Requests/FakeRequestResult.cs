/*
 * Single shared value used as the result type of requests whose only outcome is done or not done.
 */
namespace Sh.ResourceLoading.Requests
{
    public class FakeRequestResult
    {
        private FakeRequestResult()
        {
            
        }

        public static readonly FakeRequestResult Instance = new FakeRequestResult();
    }
}
