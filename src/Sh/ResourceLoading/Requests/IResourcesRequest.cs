namespace Sh.ResourceLoading.Requests
{
    /// <summary>
    /// An asynchronous resource load that can be polled, cancelled and read.
    /// </summary>
    public interface IResourcesRequest<T>
    {
        float GetProgress();

        void Cancel();

        /// <summary>
        /// Check IsFinished before Succeeded and GetResult.
        /// </summary>
        bool IsFinished();

        bool Succeeded();

        /// <summary>
        /// Метод GetResult() выполняет проверку на необходимость вызова метода Cancel(),
        /// хоть это и не всегда нужно. Если мы закопируем данный метод, например, в
        /// блок finally, который будет выполняться всегда, то результат выполнения данного
        /// метода (кеширование ресурса) будет отменён.
        /// </summary>
        T GetResult();

        /// <summary>
        /// Tells apart the ways a finished load could fail.
        /// </summary>
        ResourcesRequestResult GetResultState();
    }
}
