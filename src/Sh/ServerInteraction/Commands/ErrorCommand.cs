namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// The server could not carry out a request: the error is shown and reported with the
    /// server's ticket.
    /// </summary>
    public static class ErrorCommand
    {
        public static void Process(BaseResponse response)
        {
            ErrorResponse error = response.GetExtension(ErrorResponse.Cmd);
            ErrorHandler.Instance.GetState().SetLastServerErrorTicket(error.Ticket);
            ErrorHandler.CriticalError(ErrorType.ServerError, "Server error: " + error.Message);
        }
    }
}
