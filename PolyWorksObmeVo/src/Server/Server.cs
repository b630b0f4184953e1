using System;
using System.IO;
using System.IO.Pipes;

namespace PolyWorksObmeVo.Server
{
    class Server
    {
        string Name { set; get; }
        NamedPipeServerStream CurrentServer { get; set; }
        bool Stop { get; set; } = false;

        public void StartDispatch()
        {
            Stop = false;
            Name = "ObmeVoPipe";
            LaunchNewPipe();
        }

        /// <summary>
        /// Closing the pipe completes the pending wait, and the callback sees Stop set.
        /// </summary>
        public void StopDispatch()
        {
            lock (this)
            {
                Stop = true;
                if(CurrentServer!=null)
                {
                    if(CurrentServer.IsConnected)
                    {
                        CurrentServer.Disconnect();
                    }
                    CurrentServer.Close();
                }
            }
        }

        /// <summary>
        /// No new pipe once stopped: a request answered while StopDispatch runs would otherwise
        /// leave a pipe listening after the stop.
        /// </summary>
        private void LaunchNewPipe()
        {
            lock (this)
            {
                if (Stop)
                {
                    return;
                }
                // Only one instance of this pipe name may exist at a time; a second server process
                // using the same name fails here.
                CurrentServer = new NamedPipeServerStream(Name, PipeDirection.InOut, 1, PipeTransmissionMode.Byte,
                                                      PipeOptions.Asynchronous);
                // Wait for a connection
                CurrentServer.BeginWaitForConnection(ConnectionCallback, CurrentServer);
            }
        }

        /// <summary>
        /// Runs on an I/O thread once a client connects, or when the pipe is closed by
        /// StopDispatch; the early return skips EndWaitForConnection and the relaunch, so the loop
        /// ends.
        /// </summary>
        public void ConnectionCallback(IAsyncResult ar)
        {
            //If stop command is called this thread should stop immediatly
            if (Stop) return;// We dont want to notify if we want to stop.


            using (var pipeServer = (NamedPipeServerStream)ar.AsyncState)
            {
                try
                {
                    // End waiting for the connection
                    pipeServer.EndWaitForConnection(ar);

                    if(pipeServer.IsConnected)
                    {
                        Dispatch(pipeServer);

                        // Flush the pipe to allow the client to read the pipe's contents.
                        pipeServer.WaitForPipeDrain();
                    }


                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            }

            // Runs even after an exception, so a failed request still leaves a listening pipe;
            // maxNumberOfServerInstances is 1, so this instance must already be disposed.
            LaunchNewPipe();
        }

        public void Dispatch(NamedPipeServerStream pipeServer)
        {
            var reader = new StreamReader(pipeServer);
            var api = new ServerApi();

            // Exactly one request message is read per connection; the pipe is then drained and
            // disposed.
            var mIO = new MessageIO();
            var msg = mIO.Read(reader);
            
            object obj = null;

            if (msg.Action == "HelloWorld")
            {
                var name = MessageIO.ConvertJsonContent<string>(msg.Content);
                obj = api.HelloWorld(name);
            }

            // For any action other than HelloWorld, obj stays null and a null content is still
            // sent with status OK.
            var content = MessageIO.CreateJsonContent(obj);

            var returnMessage = new Message()
            {
                Status = Status.OK,
                Action = "HelloWorldResponse",
                Content = content,
                ContentLength = content.Length
            };
            var writer = new StreamWriter(pipeServer);
            mIO.Write(writer, returnMessage);
        }

        
    }

    class ServerApi
    {
        public string HelloWorld(string name)
        {
            return "Hello " + name;
        }
    }
}
