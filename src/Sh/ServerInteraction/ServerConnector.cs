/*
 * The connector is a lazily created singleton whose constructor starts a ping coroutine on Main.
 * Send numbers and queues requests, and a single SendQueue coroutine drains the queue by waiting
 * for each HTTP answer before posting the next. The _sending flag prevents a second drain from
 * starting. A failed request marks the connector offline, empties the queue and raises a critical
 * error. SendGet bypasses the queue and the numbering, and hands its answers to the request
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Google.ProtocolBuffers;
using Sh.UnityUI;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;
using ResponseHandlers = Sh.ServerInteraction.DefaultHandlers.DefaultHandlers;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// The game's connection to its server. Requests are numbered and posted one after another to
    /// the current server url through HttpCommand; the body of each answer is a run of
    /// BaseResponse messages (field 1, repeated). Every response goes to the handler bound to its
    /// type, one at a time, a handler that takes frames finishing before the next response; the
    /// response numbered like the request then completes that request.
    /// </summary>
    public class ServerConnector
    {
        /// <summary>
        /// PingCoroutine sends a PING after this many seconds without a post. FastPing switches to
        /// the shorter period.
        /// </summary>
        private const float StandardPingPeriod = 30f;
        private const float FastPingPeriod = 5f;
        // Field 1, length-delimited: one BaseResponse of the answer.
        private const uint ResponseTag = 10;

        private static ServerConnector _instance;

        /// <summary>
        /// A request stays at the head of the queue while it is in flight and is dequeued only once
        /// its answer or error has arrived.
        /// </summary>
        private readonly Queue<IGameRequest> _queue = new Queue<IGameRequest>();
        /// <summary>
        /// This grows by one for each queued request. A response carrying the same number completes
        /// that request.
        /// </summary>
        private int _lastCommandNumber;
        private string _sessionId;
        /// <summary>
        /// This is true while a SendQueue coroutine runs, and it also holds back pings during a
        /// drain.
        /// </summary>
        private bool _sending;
        private bool _online = true;
        private float _pingPeriod = StandardPingPeriod;
        private float _lastSendTime;

        /// <summary>
        /// The connector is created on first use, and its constructor needs Main.Instance in order
        /// to start the ping coroutine.
        /// </summary>
        public static ServerConnector Instance => _instance ?? (_instance = new ServerConnector());

        public ResponseHandlers DefaultHandlers { get; } = new ResponseHandlers();

        private ServerConnector()
        {
            Main.Instance.StartCoroutine(PingCoroutine());
        }

        /// <summary>
        /// False from a failed request until a request gets through again.
        /// </summary>
        public bool IsOnline()
        {
            return _online;
        }

        /// <summary>
        /// Requests that need authorization carry this session id from now on.
        /// </summary>
        public void SetSessionId(string sessionId)
        {
            _sessionId = sessionId;
        }

        public void Send(params IGameRequest[] requests)
        {
            foreach (IGameRequest request in requests)
            {
                // Numbers are given at enqueue time, so queue order matches numbering. For
                // example, after number 7 two requests get 8 and 9.
                request.SetCommandNumber(++_lastCommandNumber);
                _queue.Enqueue(request);
            }

            // A drain that is already running picks up these requests too, because it loops until
            // the queue is empty.
            if (!_sending)
            {
                Main.Instance.StartCoroutine(SendQueue());
            }
        }

        /// <summary>
        /// A GET of the server url with the request's path and query; its answer is read like a
        /// posted request's.
        /// </summary>
        public void SendGet(IGetRequest request)
        {
            // The trims prevent a double slash. For example, a url ending in '/' and the path
            // 'static/get_players_top' join with a single '/'.
            string url = GameSettings.GameUrls.ServerUrl.TrimEnd('/') + "/" + request.GetUriPath().TrimStart('/');
            HttpCommand command = new HttpCommand(url, bytes =>
            {
                // A GET answer also marks the connector online. Its responses go to the request
                // rather than to Process, so server time is not updated and no handler frames are
                // awaited.
                _online = true;
                foreach (BaseResponse response in ParseResponses(bytes))
                {
                    request.ProcessResponse(response);
                }
            }, null, request.ProcessError, GameSettings.HttpAttemptsCount, HttpCommandTimeoutType.NotCompletedInLongTime);

            foreach (KeyValuePair<string, string> pair in request.GetUriQuery())
            {
                command.AddRequestParameter(pair.Key, pair.Value);
            }

            command.Start();
        }

        public void StandardPing()
        {
            _pingPeriod = StandardPingPeriod;
        }

        public void FastPing()
        {
            _pingPeriod = FastPingPeriod;
        }

        private IEnumerator SendQueue()
        {
            _sending = true;

            while (_queue.Count > 0)
            {
                // Peek is used instead of Dequeue because the request must stay queued while it is
                // in flight.
                IGameRequest request = _queue.Peek();
                byte[] answer = null;
                string error = null;
                bool done = false;

                if (!request.IsLogDisabled)
                {
                    Logger.LogFormat("ServerConnector.Send {0} #{1}", request.GetRequestType(), request.GetCommandNumber());
                }

                // The body is built here with the current session id and a resend count of 0, so a
                // session id set later reaches only requests posted after that.
                HttpCommand command = new HttpCommand(GameSettings.GameUrls.ServerUrl, bytes =>
                {
                    answer = bytes;
                    done = true;
                }, null, text =>
                {
                    error = text;
                    done = true;
                }, GameSettings.HttpAttemptsCount, request.CreateFullMessage(_sessionId, 0).ToByteArray(), HttpCommandTimeoutType.NoProgressForShortTime);
                // The disconnect icon is shown for this request only if its type asks for it.
                command.SetDisconnectDisplayType(request.ShouldDisplayDisconnectIcon() ? DisconnectionDisplayType.ServerConnector : DisconnectionDisplayType.Empty);
                command.SetAcceptGzippedResponses(GameSettings.AcceptGzippedResponses);
                _lastSendTime = Time.realtimeSinceStartup;
                command.Start();

                // This polls once a frame until one of the two callbacks sets done.
                while (!done)
                {
                    yield return null;
                }

                _queue.Dequeue();

                // On error the failed request is completed with a null response and the error
                // text, and the loop stops.
                if (error != null)
                {
                    // The requests after a lost one would act on a state the server never saw.
                    _online = false;
                    _queue.Clear();
                    request.Complete(null, error);
                    ErrorHandler.CriticalError(ErrorType.ServerConnectorNetworkError, "ServerConnector: no connection to the server: " + error);
                    break;
                }

                _online = true;
                BaseResponse answerToRequest = null;

                // Responses carrying other numbers are still handled. Each one is processed to
                // completion, frames included, before the next begins.
                foreach (BaseResponse response in ParseResponses(answer))
                {
                    yield return Process(response);

                    // The first response with the request's number is its answer. Later ones with
                    // the same number are only processed.
                    if (response.Number == request.GetCommandNumber() && answerToRequest == null)
                    {
                        answerToRequest = response;
                    }
                }

                if (answerToRequest != null)
                {
                    // An exception thrown by the request's completion is logged so that the queue
                    // keeps draining.
                    try
                    {
                        request.Complete(answerToRequest, null);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
                else
                {
                    // With no matching number the request is dequeued without ever being
                    // completed.
                    Logger.Warning("ServerConnector: no response to " + request.GetRequestType() + " #" + request.GetCommandNumber());
                }
            }

            // This is also reached after the error break, so the next Send starts a new drain.
            _sending = false;
        }

        private IEnumerator Process(BaseResponse response)
        {
            // Server time is updated before the handler runs, so the handler sees this response's
            // time.
            if (response.HasCurrentTime)
            {
                GameTime.UpdateServerTime(response.CurrentTime);
            }

            IServerCommandHandler handler = DefaultHandlers.GetHandler(response.Type);

            // A response with no handler is skipped here, but it can still complete its request in
            // SendQueue.
            if (handler == null)
            {
                Logger.Warning("ServerConnector: no handler for response " + response.Type);
                yield break;
            }

            Logger.Log("ServerConnector.Process " + response.Type + " #" + response.Number);
            // Until StopProcessingResponse below, the ErrorHandler state records which response
            // type is being processed.
            ErrorHandler.Instance.GetState().StartProcessingResponse(response.Type);
            try
            {
                handler.Handle(response);
            }
            catch (System.Exception e)
            {
                // Logged as any script's exception, it reaches the ErrorHandler; the queue goes on.
                Debug.LogException(e);
                // The handler is aborted after the exception, and the wait below still polls
                // IsHandlingComplete.
                handler.Abort();
            }

            while (!handler.IsHandlingComplete())
            {
                yield return null;
            }

            ErrorHandler.Instance.GetState().StopProcessingResponse();
        }

        private static List<BaseResponse> ParseResponses(byte[] bytes)
        {
            List<BaseResponse> responses = new List<BaseResponse>();
            CodedInputStream stream = CodedInputStream.CreateInstance(bytes);
            uint tag;

            // ReadTag returns false at the end of the bytes, so an empty answer gives an empty
            // list.
            while (stream.ReadTag(out tag))
            {
                if (tag != ResponseTag)
                {
                    // Any other field fails the whole answer, and none of its responses are
                    // returned.
                    throw new InvalidDataException("ServerConnector: unexpected field in the answer: tag " + tag);
                }

                // The shared registry is passed so that each response's extensions are parsed and
                // GetExtension can find them.
                responses.Add(stream.ReadMessage(BaseResponse.DefaultInstance, SharedProtoRegistry.instance));
            }

            return responses;
        }

        private IEnumerator PingCoroutine()
        {
            while (true)
            {
                // The check runs once a second. For example, with the 5 s period and the last post
                // at 100 s, the first check at or after 105 s sends the ping.
                yield return new WaitForSeconds(1f);

                // No ping is sent before a session id is set or while a drain runs. Once posted,
                // the ping itself resets _lastSendTime.
                if (_sessionId != null && !_sending && Time.realtimeSinceStartup - _lastSendTime >= _pingPeriod)
                {
                    Send(new EmptyGameRequest(BaseRequest.Types.Type.PING));
                }
            }
        }
    }
}
