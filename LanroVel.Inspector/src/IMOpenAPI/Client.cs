using System;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Http;
using System.IO;

namespace IMOpenAPI
{
    /// <summary>
    /// A rest client that helps to send and construct the HttpRequest and to asynchronously fetch the response.
    /// The client object also manages the JSON serialization and streaming capabilities.
    /// </summary>
    public class Client
    {
        public Uri BaseAddress
        {
            get { return m_httpClient.BaseAddress; }
            set { m_httpClient.BaseAddress = value; }
        }

        // GET Methods
        public async Task<T> GetJsonAsync<T>(string uri, CancellationToken cancelToken)
        {
            // The request is disposed after the reply has been read; in a batch, the await does
            // not return until the batch is executed or aborted.
            using (var request = new HttpRequestMessage(HttpMethod.Get, uri))
            {
                return await RequestJsonAsync<T>(request, cancelToken);
            }
        }

        // DELETE Methods
        public async Task<T> DeleteJsonAsync<T>(string uri, CancellationToken cancelToken)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Delete, uri))
            {
                return await RequestJsonAsync<T>(request, cancelToken);
            }
        }

        // POST methods
        public async Task<T> PostJsonAsync<T>(string uri, CancellationToken cancelToken)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Post, uri))
            {
                return await RequestJsonAsync<T>(request, cancelToken);
            }
        }

        // PUT Methods
        public async Task<T> PutJsonAsync<T>(string uri, CancellationToken cancelToken)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Put, uri))
            {
                return await RequestJsonAsync<T>(request, cancelToken);
            }
        }

        // Methods to get the streams for the given request.

        // GET Methods
        public async Task<Stream> GetStreamAsync(string uri, CancellationToken cancelToken)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Get, uri))
            {
                return await RequestStreamAsync(request, cancelToken);
            }
        }

        // DELETE Methods
        public async Task<Stream> DeleteStreamAsync(string uri, CancellationToken cancelToken)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Delete, uri))
            {
                return await RequestStreamAsync(request, cancelToken);
            }
        }

        // POST methods
        public async Task<Stream> PostStreamAsync(string uri, CancellationToken cancelToken)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Post, uri))
            {
                return await RequestStreamAsync(request, cancelToken);
            }
        }

        // PUT Methods
        public async Task<Stream> PutStreamAsync(string uri, CancellationToken cancelToken)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Put, uri))
            {
                return await RequestStreamAsync(request, cancelToken);
            }
        }

        /// <summary>
        /// Send an HTTP request to the server and receive an HTTP response.
        /// </summary>
        /// <param name="request">An HTTP request to be sent across the network.</param>
        /// <param name="cancelToken">A token that cancels an outstanding request.</param>
        /// <returns>An HTTP response received from the server.</returns>
        protected virtual async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancelToken)
        {
            return await m_httpClient.SendAsync(request, cancelToken);
        }

        /// <summary>
        /// Check if the input response has an error code and throws an exeception from the input response if it has.
        /// </summary>
        /// <param name="response">The HTTP response.</param>
        protected static async Task ThrowOnRequestError(HttpResponseMessage response)
        {
            // Any non-2xx status reads the whole body into the exception, so the caller can see
            // the server's error text.
            if (!response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                throw new RestException { Content = content, StatusCode = response.StatusCode };
            }
        }

        /// <summary>
        /// Parse the response stream and construct and return a Typed object from it. 
        /// Note that the response should have a JSON data to construct the typed object.
        /// </summary>
        /// <param name="request"></param>
        /// <returns>A typed object from the response stream.</returns>
        private async Task<T> RequestJsonAsync<T>(HttpRequestMessage request, CancellationToken cancelToken)
        {
            // The response is disposed on return, so the JSON must be fully read inside this
            // block.
            using (var response = await SendAsync(request, cancelToken))
            {
                await ThrowOnRequestError(response);

                using (var contentStrm = await response.Content.ReadAsStreamAsync())
                    return ObjectSerializer.JsonToTypedObject<T>(contentStrm);
            }
        }

        /// <summary>
        /// Parse the response stream and construct and return a Memory Stream object from it.
        /// The stream contents are copied into the memory stream object.
        /// </summary>
        /// <param name="request"></param>
        /// <returns>A Memory stream from the response stream.</returns>
        private async Task<Stream> RequestStreamAsync(HttpRequestMessage request, CancellationToken cancelToken)
        {
            using (var response = await SendAsync(request, cancelToken))
            {
                await ThrowOnRequestError(response);

                // The body is copied out because the response and its stream are disposed when
                // this method returns; the caller owns the returned stream.
                Stream outStrm = new MemoryStream();

                // Copy the response stream into the response memory stream as we are disposing the response after return
                using (var inStrm = await response.Content.ReadAsStreamAsync())
                {
                    await inStrm.CopyToAsync(outStrm);
                    // Rewound so the caller reads from the start.
                    outStrm.Seek(0, SeekOrigin.Begin);
                    return outStrm;
                }
            }
        }

        /// <summary>
        /// One HttpClient is shared by every call of this instance; BaseAddress should be set
        /// before the first request is sent.
        /// </summary>
        private HttpClient m_httpClient = new HttpClient();
    }
}
