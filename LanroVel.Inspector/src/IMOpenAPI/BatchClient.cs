using System;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Http;
using System.IO;
using System.Text;
using MimeKit;
using System.Collections.Generic;

namespace IMOpenAPI
{
	/// <summary>
	/// A client that sends HTTP requests as a batch of HTTP requests to the server.
	/// This client allows multiple requests to be sent at the same time. The
	/// client handles serializing all requests into a batch object and provides
	/// an instance of HttpResponseMessage as if each request had been sent individually.
	/// The caller must use the returned task correctly; callers should only await or
	/// suspend on the returned task after sending <b>all</b> requests that are
	/// to be part of a single batch.
	/// </summary>
	public class BatchClient : Client
	{
        public Uri BatchEndpoint { get; set; }
        /// <summary>
        /// Starts every pending task of the current batch; each one then throws
        /// TaskCanceledException instead of reading a reply.
        /// </summary>
        public void AbortBatch()
		{
			Batch batch;
			lock (this)
			{
				batch = m_batch;
				m_batch = new Batch();
			}
			batch.AbortBatch();
		}

        public async Task ExecuteBatchAsync(CancellationToken cancelToken = default(CancellationToken))
        {
            Batch batch;
            // The pending batch is swapped for an empty one under the lock; requests sent from now
            // on join the next batch.
            lock (this)
            {
                batch = m_batch;
                m_batch = new Batch();
            }

            try
            {
                using (var request = new HttpRequestMessage(HttpMethod.Post, BatchEndpoint))
                {
                    await batch.PrepareBatch(request, cancelToken);
                    using (var response = await base.SendAsync(request, cancelToken))
                    {
                        // A failed batch reply throws before DispatchBatch; the per-request tasks
                        // are then started by AbortBatch in the catch below.
                        await ThrowOnRequestError(response);
                        await batch.DispatchBatch(response, cancelToken);
                    }
                }
            }
            catch
            {
                batch.AbortBatch();
                throw;
            }
        }
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancelToken)
		{
            Task<HttpResponseMessage> task;
            // Resolving the URI and adding the part share the lock so a concurrent
            // ExecuteBatchAsync cannot swap the batch between them.
            lock (this)
            {
                // Relative request URIs are resolved against BaseAddress here, because the
                // serialized part carries an absolute URI rather than going through HttpClient.
                request.RequestUri = new Uri(BaseAddress, request.RequestUri.OriginalString);
                task = m_batch.AddRequest(request);
            }
            return await task;
		}

		private Batch m_batch = new Batch();
		private class Batch
		{
			Boolean m_isCancelled = false;
			public Task<HttpResponseMessage> AddRequest(HttpRequestMessage request)
			{
				// create a message-part
				var requestPart = new MimePart("application/http");
				requestPart.ContentTransferEncoding = ContentEncoding.Binary;
				requestPart.Content = new MimeContent(Serialize(request));

				// task is created and started on completion of the response task
				int partIndex = m_multipartRequest.Count;
				// The task is created cold and only started by DispatchBatch or AbortBatch, so
				// awaiting it before the batch is executed or aborted never completes.
				var responseTask = new Task<HttpResponseMessage>(()=>ExtractResponse(partIndex));

				// store in pending lists
				m_multipartRequest.Add(requestPart);
				m_tasks.Add(responseTask);

				// return response task
				return responseTask;
			}
			public void AbortBatch()
			{
				// Must be set before the tasks start, since ExtractResponse checks it when each
				// task runs.
				m_isCancelled = true;
				foreach (var task in m_tasks) {
					task.Start();
				}
			}
			public async Task PrepareBatch(HttpRequestMessage request, CancellationToken cancelToken)
			{
				// serialize the batch request into stream
				var contentStrm = new MemoryStream();
				await m_multipartRequest.WriteToAsync(contentStrm, true, cancelToken);
				contentStrm.Seek(0, SeekOrigin.Begin);

				// assign content 
				request.Content = new StreamContent(contentStrm);

				// modify the content-type
				var ctype = m_multipartRequest.ContentType;
				// The boundary is added by hand so the header matches the boundary used in the
				// written body.
				var ctvalue = ctype.MimeType + "; boundary=" + ctype.Boundary;
				request.Content.Headers.TryAddWithoutValidation("Content-Type", ctvalue);
			}
			public async Task DispatchBatch(HttpResponseMessage response, CancellationToken cancelToken)
			{
				// dispatch the batch response to the tasks
				using (var inStrm = await response.Content.ReadAsStreamAsync())
				{
					var mpart = await MimeEntity.LoadAsync(ContentType.Parse(response.Content.Headers.ContentType.ToString()), inStrm, cancelToken);
					// If the reply is not multipart this is null and every task faults when it
					// indexes it.
					m_multipartResponse = mpart as Multipart;
					foreach (var task in m_tasks)
					{
						task.Start();
					}
					// Clearing stops a later AbortBatch on this batch from starting the same tasks
					// again, which would throw.
					m_tasks.Clear();
				}
			}
			private HttpResponseMessage ExtractResponse(int partIndex)
			{
				if (m_isCancelled) { 
                    throw new TaskCanceledException(); 
				}
				// get the part based on taskID
				var responsePart = m_multipartResponse[partIndex];

				// copy the response into a memory stream for parsing
				var outStrm = new MemoryStream();
				responsePart.WriteTo(outStrm, true);
				outStrm.Seek(0, SeekOrigin.Begin);

				// deserialize into response message
				return Deserialize(outStrm);
			}
			private static Stream Serialize(HttpRequestMessage request)
			{
				// serialize the request as an HTTP MIME message
				Stream requestStrm = new MemoryStream();
				using (var writer = new StreamWriter(requestStrm, Encoding.ASCII, 1024, leaveOpen:true)) {
					// serialize the method line
					writer.WriteLine(request.Method.ToString() + " " + request.RequestUri.AbsoluteUri + " HTTP/" + request.Version?.ToString());
					foreach (var header in request.Headers)
					{
						writer.WriteLine(header.Key + ": " + (header.Value == null ? "" : String.Join(", ", header.Value)));
					}
					if (request.Content != null)
					{
						foreach (var header in request.Content.Headers)
						{
							writer.WriteLine(header.Key + ": " + (header.Value == null ? "" : String.Join(", ", header.Value)));
						}
					}
					writer.WriteLine();
				}
				if (request.Content != null)
					request.Content.CopyToAsync(requestStrm).Wait();

				return requestStrm;
			}

			private static HttpResponseMessage Deserialize(Stream stream)
			{
				var response = new HttpResponseMessage();
				int resLength = 0;

				// read one line at a time from stream
				// important to read one line at a time else we risk
				// processing more bytes than required
				using (var reader = new StreamReader(stream, Encoding.ASCII, false, bufferSize: 1024, leaveOpen: true)) {

					// read the response start line {version reason code}
					var responseStart = reader.ReadLine();
					// The 2 counts the CRLF that ReadLine strips, so resLength is the byte offset
					// of the body; a bare LF ending would shift it by one per line.
					resLength += responseStart.Length + 2;
					var resParts = responseStart.Split(new[] { ' ' }, 3);
					// A start line such as "HTTP/1.1 200 OK" splits into version, code and reason;
					// a missing reason phrase makes this index fail.
					response.ReasonPhrase = resParts[2];
					response.StatusCode = (System.Net.HttpStatusCode)Int32.Parse(resParts[1]);
					response.Version = new System.Version(resParts[0].Split('/')[1]);

					// read headers one at a time
					// keep going until we reach the empty line that marks the end
					// of the headers
					var headerLine = reader.ReadLine();
					resLength += headerLine.Length + 2;
					while (headerLine.Length != 0)
					{
						var boundary = headerLine.IndexOf(':');
						// Headers are all added to the response headers, including content
						// headers, which TryAddWithoutValidation accepts or drops without
						// throwing.
						response.Headers.TryAddWithoutValidation(headerLine.Substring(0, boundary), headerLine.Substring(boundary + 1).Trim());
						headerLine = reader.ReadLine();
						resLength += headerLine.Length + 2;
					}

				}

				// assign just the remaining stream to the content
				stream.Seek(resLength, SeekOrigin.Begin);
				response.Content = new StreamContent(stream);

				return response;
			}

			private Multipart m_multipartRequest = new Multipart("mixed");
			private Multipart m_multipartResponse = new Multipart("mixed");
			private List<Task<HttpResponseMessage>> m_tasks = new List<Task<HttpResponseMessage>>();
		}
	}
}
