/*
 * Defines a line-based message format and connects a COM add-in to a server. Each message is a
 * header line "status action length" followed by exactly that many characters of content, usually
 * JSON built by the helper methods. Write sends the header line, then the content, then flushes.
 * Read parses the header and then reads the content by its declared length. ServerAddin creates
 * and starts a Server when the add-in connects, and stops that same instance when it disconnects.
 */
using ExcelDna.Integration;
using ExcelDna.Integration.Extensibility;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PolyWorksObmeVo.Server
{
    /// <summary>
    /// ContentLength is the number sent in the header; it is kept separately from Content, and the
    /// two are not checked against each other when writing.
    /// </summary>
    class Message
    {
        public Status Status { get; set; }        
        public string Action { get; set; }
        public int ContentLength { get; set; }
        public char[] Content { get; set; }
    }

    class MessageIO
    {
        public static char[] CreateJsonContent(object obj) => JsonConvert.SerializeObject(obj).ToCharArray();
        public static T ConvertJsonContent<T>(char[] content) => JsonConvert.DeserializeObject<T>(new string(content));
        /// <summary>
        /// For example, status 0, action "get" and length 12 give "0 get 12". An action that
        /// contains a space would make the header split into more than three parts, and Read would
        /// reject it.
        /// </summary>
        public static string ConvertHeader(Message request)=>((int)request.Status).ToString() + " " + request.Action + " " + request.ContentLength;

        /// <summary>
        /// Parses only the header and leaves the content in the stream, so the caller must consume
        /// ContentLength characters before the next header can be read.
        /// </summary>
        public static Message Parse(StreamReader stream)
        {
            Message message = new Message();
            string[] headerArg=stream.ReadLine().Split(' ');
            if(headerArg.Length==3) //trois element dans la requete ==> status/action/taille
            {
                // int.Parse throws on a non-numeric field, while the enum cast accepts any
                // integer, including values with no named Status member.
                message.Status = (Status)int.Parse(headerArg[0]);
                message.Action = headerArg[1];
                message.ContentLength = int.Parse(headerArg[2]);                
            }
            else
            {
                throw new Exception("bad request ");
            }
            return message;
        }

        public void Write(StreamWriter writer, Message request)
        {
            string header = ConvertHeader(request);
            writer.WriteLine(header);
            // No newline follows the content; the reader finds where the content ends from the
            // header's length alone.
            writer.Write(request.Content);
            writer.Flush();
        }
        public Message Read(StreamReader stream)
        {
            Message message = new Message();
            string[] headerArg = stream.ReadLine().Split(' ');
            if (headerArg.Length == 3) //trois element dans la requete ==> status/action/taille
            {
                message.Status = (Status)int.Parse(headerArg[0]);
                message.Action = headerArg[1];
                message.ContentLength = int.Parse(headerArg[2]);
            }
            else
            {
                throw new Exception("bad request ");
            }
            // A negative length is rejected here, before ReadContent allocates a buffer.
            if (message.ContentLength < 0)
            {
                throw new Exception("bad request ");
            }
            message.Content = ReadContent(stream, message.ContentLength);
            return message;
        }

        /// <summary>
        /// The buffer starts at most 4096 characters long and doubles as needed, capped at length.
        /// For length 10000 it grows 4096, then 8192, then 10000. A length of 0 returns an empty
        /// array.
        /// </summary>
        private static char[] ReadContent(StreamReader stream, int length)
        {
            char[] buffer = new char[Math.Min(length, 4096)];
            int total = 0;
            while (total < length)
            {
                if (total == buffer.Length)
                {
                    // The long cast keeps the doubling from overflowing int before the cap is
                    // applied.
                    Array.Resize(ref buffer, (int)Math.Min((long)buffer.Length * 2, length));
                }
                int read = stream.ReadBlock(buffer, total, buffer.Length - total);
                if (read == 0)
                {
                    // ReadBlock returns 0 only at end of stream, so content shorter than declared
                    // ends the loop early.
                    break;
                }
                total += read;
            }
            // Trims the buffer to the characters actually read when the stream ended early.
            if (total != buffer.Length)
            {
                Array.Resize(ref buffer, total);
            }
            return buffer;
        }
    }

    [ComVisible(true)]
    public class ServerAddin : ExcelComAddIn
    {
        private Server Server { get; set; }

        public override void OnConnection
        (
            object Application,
            ext_ConnectMode ConnectMode,
            Object AddInInst,
            ref Array custom
        )
        {
            this.Server = new Server();
            this.Server.StartDispatch();
        }

        public override void OnDisconnection
        (
            ext_DisconnectMode RemoveMode,
            ref Array custom
        )
        {
            // Stops the instance that OnConnection created and stored in this property.
            this.Server.StopDispatch();
        }
    }
}
