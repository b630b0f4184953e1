/*
 * Opens one websocket to a local endpoint and re-raises each incoming message through
 * MessageReceived. StartListening is ignored while a socket exists. StopListening closes, waits
 * for, disposes and clears the socket, so listening can start again afterwards.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using WebSocket4Net;

namespace PolyWorksObmeVo.Polyworks
{
    class PushNotificationsManager
    {
        WebSocket Websocket { get; set; }
        public string Uri { get; set; }
        public event EventHandler<WebSocket4Net.MessageReceivedEventArgs> MessageReceived;

        public PushNotificationsManager()
        {
            Uri = "ws://localhost:8080/api/userdata/v1/watch";
            Websocket = null;
        }

        public void StartListening()
        {
            if (Websocket != null)
                return;

            // Uri is read here, so any change to it must come before this call.
            Websocket = new WebSocket(Uri);
            Websocket.MessageReceived += Websocket_MessageReceived;
            Websocket.Open();
        }

        /// <summary>
        /// Awaits the websocket to close
        /// Throws an exception if the websocket wasn't closed before the timeout.
        /// </summary>
        public async Task StopListening()
        {
            if (Websocket == null)
                return;

            int TimeoutInMilliseconds = 20000;
            int MillisecondsPerLoop = 50;
            int timeElapsed = 0;
            Websocket.Close();

            // Polls every 50 ms; because the check uses <=, the wait can last about 20050 ms
            // before giving up.
            while ((Websocket.State != WebSocketState.Closed) && (timeElapsed <= TimeoutInMilliseconds))
            {
                await Task.Delay(MillisecondsPerLoop);
                timeElapsed += MillisecondsPerLoop;
            }
            var isWebsocketClosed = (Websocket.State == WebSocketState.Closed);

            // The socket is disposed and cleared even when it did not close, so after the throw
            // below the manager can still start again.
            Websocket.Dispose();
            Websocket = null;

            if (!isWebsocketClosed)
                throw new Exception("Cloud not close websocket connection");
        }

        private void Websocket_MessageReceived(object sender, EventArgs e)
        {
            MessageReceived?.Invoke(sender, e as MessageReceivedEventArgs);
        }
    }
}
