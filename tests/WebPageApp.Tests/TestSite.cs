/*
 * Runs an HttpListener on a loopback port and answers requests one at a time from a background
 * loop. Each request is counted when it arrives and again once it is answered, so tests can wait
 * for either point.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace WebPageApp.Tests
{
    /// <summary>
    /// The site on 127.0.0.1: answers every request with Status and Notice, once Hold is released.
    /// </summary>
    public sealed class TestSite : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        int asked;
        int answered;

        /// <summary>
        /// Read afresh for each request, so a change applies to the next answer.
        /// </summary>
        public string Notice = "";
        public int Status = 200;
        /// <summary>
        /// Awaited after a request is counted; while it is pending, later requests wait too, since
        /// the loop serves one request at a time.
        /// </summary>
        public Task Hold = Task.CompletedTask;

        public TestSite(int port = 0)
        {
            Url = $"http://127.0.0.1:{(port == 0 ? FreePort() : port)}/";
            listener.Prefixes.Add(Url);
            listener.Start();
            _ = Task.Run(Serve);
        }

        public string Url { get; }

        public static int FreePort()
        {
            // Binding port 0 lets the system pick an unused port, which is then released for the
            // caller.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void WaitForRequests(int count) => WaitUntil(() => Volatile.Read(ref asked) >= count);

        /// <summary>
        /// Waits until the site has answered that many requests, and a little more for the app to read the answer.
        /// </summary>
        public void WaitForAnswers(int count)
        {
            WaitUntil(() => Volatile.Read(ref answered) >= count);
            // Gives the app time to read the body and act on it after the response closes.
            Thread.Sleep(300);
        }

        static void WaitUntil(Func<bool> done)
        {
            var end = DateTime.UtcNow.AddSeconds(10);
            // Gives up quietly after 10 s; the caller's later asserts then report the failure.
            while (!done() && DateTime.UtcNow < end)
                Thread.Sleep(50);
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // Closing the listener in Dispose makes this throw, which ends the loop.
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                Interlocked.Increment(ref asked);
                await Hold;
                var body = Encoding.UTF8.GetBytes(Notice);
                context.Response.StatusCode = Status;
                try
                {
                    context.Response.OutputStream.Write(body);
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // The app stopped waiting for this answer.
                }
                // Counted even when writing failed, so a wait for answers also ends on requests
                // the app has abandoned.
                Interlocked.Increment(ref answered);
            }
        }

        public void Dispose() => listener.Close();
    }
}
