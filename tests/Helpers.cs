/*
 * Runs test code on a single STA thread with a Windows Forms message loop, and starts the scan
 * server in-process for the tests to call. Ui.Run posts each test body to that thread and blocks
 * the test thread until the body ends, fails or times out. Until and Field are helpers for polling
 * and for reading private fields. StandIn binds the server to a free loopback port and sends the
 * phone's and desktop's JSON requests to it synchronously. Test parallelization is off, so only
 * one Run at a time uses the shared failure hook and the environment variable that Shared
 * rewrites.
 */
using Dravinex.Scaner.StandIn;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Dravinex.Tests
{
    /// <summary>
    /// Runs test code on one STA thread with a Windows Forms message loop, as the program's UI thread.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Created on first use of Ui. Every later Run posts to this same thread, so windows and
        /// state left by one test live on the thread the next test uses.
        /// </summary>
        private static readonly SynchronizationContext Context = Start();
        /// <summary>
        /// Each Run replaces this so that it fails that run's task. The ThreadException handler
        /// calls whatever Run stored last.
        /// </summary>
        private static Action<Exception> failed;

        private static SynchronizationContext Start()
        {
            SynchronizationContext context = null;
            // Start blocks on this until the new thread has made and installed its context, so the
            // value it returns is never null.
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                context = new WindowsFormsSynchronizationContext();
                SynchronizationContext.SetSynchronizationContext(context);
                // Exceptions that the message loop catches from handlers are passed through failed
                // to the running test.
                Application.ThreadException += (s, e) => failed?.Invoke(e.Exception);
                ready.Set();
                while (true)
                {
                    // Application.Exit (the program's exit) ends a loop; the next test gets a new one.
                    Application.Run();
                }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            return context;
        }

        /// <summary>
        /// The async lambda resumes on the UI context after each await, so the loop keeps pumping
        /// while body waits. The first of success, a thrown exception or a ThreadException settles
        /// the task, because the TrySet calls ignore any later outcome.
        /// </summary>
        public static void Run(Func<Task> body, int seconds = 90)
        {
            var done = new TaskCompletionSource<bool>();
            failed = e => done.TrySetException(e);
            Context.Post(async _ =>
            {
                try
                {
                    await body();
                    done.TrySetResult(true);
                }
                catch (Exception e)
                {
                    done.TrySetException(e);
                }
            }, null);
            // Waits at most seconds × 1000 ms, 90 s by default. On timeout the body keeps running
            // on the UI thread.
            if (!((IAsyncResult)done.Task).AsyncWaitHandle.WaitOne(seconds * 1000))
            {
                throw new TimeoutException("the UI test did not end in time");
            }
            // GetResult rethrows the body's own exception rather than an AggregateException.
            done.Task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// Waits, letting the message loop run, until the condition holds.
        /// </summary>
        public static async Task Until(Func<bool> condition, int seconds = 20)
        {
            // The condition is tested before the deadline, so one that already holds returns at
            // once. Otherwise it is retested every 50 ms, and each Delay lets the loop handle
            // messages between checks.
            for (var end = DateTime.Now.AddSeconds(seconds); !condition(); await Task.Delay(50))
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("condition not met in time");
                }
            }
        }

        public static T Field<T>(object owner, string name)
        {
            // Reads a non-public instance field from the owner's runtime type. A wrong name makes
            // GetField return null, and the call then fails with NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }
    }

    /// <summary>
    /// The stand-in scan server on a free loopback port, and the phone's calls to it.
    /// </summary>
    public class StandIn
    {
        private static readonly HttpClient Client = new HttpClient();
        private static StandIn shared;

        public StandIn(string newestVersion = "0.0.0.0", string setupFile = null)
        {
            // Binding port 0 lets the system pick a free port. The probe is stopped right away so
            // that the server can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new ScanServer(newestVersion, setupFile);
            // The server runs on a background thread, so it does not keep the process alive. The
            // sleep gives it time to start listening before the first request.
            new Thread(() => server.Run(new Uri(Url).Port)) { IsBackground = true }.Start();
            Thread.Sleep(300);
        }

        public string Url { get; }

        /// <summary>
        /// The shared server with no newer version, which the program is pointed at.
        /// </summary>
        public static StandIn Shared
        {
            get
            {
                // One server is made per process, but the variable is written on every get. A test
                // that pointed it at the unreachable port 1 is therefore undone the next time
                // Shared is read.
                shared = shared ?? new StandIn();
                Environment.SetEnvironmentVariable("SCANER_SERVLET_URL", shared.Url);
                return shared;
            }
        }

        public string Post(string path, object data)
        {
            // null data is sent as the JSON literal null. A non-success status throws with the
            // response body as the message.
            var content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
            var response = Client.PostAsync(Url + "/" + path, content).Result;
            var body = response.Content.ReadAsStringAsync().Result;
            if (!response.IsSuccessStatusCode)
            {
                throw new InvalidOperationException(body);
            }
            return body;
        }

        public string NewLinkId()
        {
            return JsonConvert.DeserializeObject<Scaner.Models.LinkParams>(Post("desktop/requestId", null)).Id;
        }

        public void LinkPhone(string linkId)
        {
            Post("phone/link", new { Id = linkId });
        }

        public void PushBarcode(string linkId, string barcode, decimal quantity = 0)
        {
            Post("phone/pushBarcode", new { LinkId = linkId, BarcodeData = new { Barcode = barcode, Quantity = quantity, SendBy = "phone" } });
        }

        public int CachedCount(string linkId)
        {
            // The body is a bare integer: the number of barcodes the server still holds for the
            // id.
            return int.Parse(Post("desktop/queryCachedCount", new { Id = linkId }));
        }
    }
}
