namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// For responses that only confirm a request: nothing more to do.
    /// </summary>
    public static class EmptyCommand
    {
        public static void Process(BaseResponse response)
        {
        }
    }
}
