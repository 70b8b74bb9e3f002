// Stand-in for the scan server that the program talks to (ServletApi), and for the phone's side of
// it: an in-memory HTTP server on 127.0.0.1. Usage:
//   ScanServer.exe PORT [--version X.Y.Z.W --setup FILE]
// Without --version it has no newer version than the program. Each path takes and gives JSON
// (the models of 003_DravinexScanerModels); an error answers 400 with its message as plain text.
// Desktop: desktop/requestId, queryLinked, waitLinked?seconds=N, unlink, requestBarcode,
// queryCachedCount, uploadBarcodeMapper, newestVersion, incrementUser; pay/requestNativePay (a
// billing stand-in: it creates an order and never reports it paid). Phone: phone/link
// (LinkParams), phone/pushBarcode (PushBarcodeParams). GET setup/NAME downloads the setup file.
using Dravinex.Scaner.Models;
using Dravinex.Scaner.Models.Params;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Dravinex.Scaner.StandIn
{
    public class ScanServer
    {
        private class Link
        {
            public int Phones;
            public Queue<BarcodeObject> Barcodes = new Queue<BarcodeObject>();
            public IList<BarcodeMapper> Mappers = new List<BarcodeMapper>();
        }

        private readonly Dictionary<string, Link> links = new Dictionary<string, Link>();
        private readonly string newestVersion;
        private readonly string setupFile;
        private int users;
        private int orders;

        /// <param name="newestVersion">The newest version; 0.0.0.0 for none newer than the program.</param>
        /// <param name="setupFile">The setup file of the newest version, or null.</param>
        public ScanServer(string newestVersion, string setupFile)
        {
            this.newestVersion = newestVersion;
            this.setupFile = setupFile == null ? null : Path.GetFullPath(setupFile);
        }

        public static void Main(string[] args)
        {
            var options = new Dictionary<string, string>() { { "--version", "0.0.0.0" }, { "--setup", null } };
            for (var i = 1; i + 1 < args.Length; i += 2)
            {
                options[args[i]] = args[i + 1];
            }
            new ScanServer(options["--version"], options["--setup"]).Run(args.Length > 0 ? int.Parse(args[0]) : 8080);
        }

        /// <summary>
        /// Serves on 127.0.0.1 at the port until the process ends.
        /// </summary>
        public void Run(int port)
        {
            var prefix = string.Format("http://127.0.0.1:{0}/", port);
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("scan server stand-in on {0}, newest version {1}", prefix, newestVersion);
            while (true)
            {
                var context = listener.GetContext();
                Task.Run(() => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            var path = request.Url.AbsolutePath.Trim('/');
            try
            {
                if (path.StartsWith("setup/") && setupFile != null && path.Substring(6) == Path.GetFileName(setupFile))
                {
                    var bytes = File.ReadAllBytes(setupFile);
                    response.ContentLength64 = bytes.Length;
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                    Console.WriteLine("GET {0}: {1} bytes", path, bytes.Length);
                    return;
                }

                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                var result = JsonConvert.SerializeObject(Dispatch(path, request, body));
                if (path != "desktop/requestBarcode" || !result.Contains("\"BarcodeData\":null"))
                {
                    Console.WriteLine("{0} {1} -> {2}", path, body, result);
                }
                Write(response, 200, "application/json", result);
            }
            catch (Exception err)
            {
                Console.WriteLine("{0} -> error {1}", path, err.Message);
                Write(response, 400, "text/plain", err.Message);
            }
            finally
            {
                response.Close();
            }
        }

        private static void Write(HttpListenerResponse response, int status, string contentType, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            response.StatusCode = status;
            response.ContentType = contentType + "; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private static T Read<T>(string body)
        {
            var value = JsonConvert.DeserializeObject<T>(body);
            if (value == null)
            {
                throw new ArgumentException("缺少请求参数");
            }
            return value;
        }

        /// <summary>
        /// The link of the id, or null for an id this server does not know.
        /// </summary>
        private Link Find(string id)
        {
            Link link;
            return id != null && links.TryGetValue(id, out link) ? link : null;
        }

        private Link Known(string id)
        {
            var link = Find(id);
            if (link == null)
            {
                throw new ArgumentException("关联码不存在:" + id);
            }
            return link;
        }

        private object Dispatch(string path, HttpListenerRequest request, string body)
        {
            lock (links)
            {
                switch (path)
                {
                    case "desktop/requestId":
                        var id = Guid.NewGuid().ToString("N");
                        links.Add(id, new Link());
                        return new LinkParams() { Id = id };
                    case "desktop/queryLinked":
                        var queried = Find(Read<LinkParams>(body).Id);
                        return queried == null ? -1 : queried.Phones;
                    case "desktop/waitLinked":
                        return WaitLinked(Read<LinkParams>(body).Id, int.Parse(request.QueryString["seconds"] ?? "60"));
                    case "desktop/unlink":
                        links.Remove(Read<LinkParams>(body).Id ?? string.Empty);
                        return null;
                    case "desktop/requestBarcode":
                        var barcodes = Known(Read<RequestBarcodeParams>(body).LinkId).Barcodes;
                        return new RequestBarcodeResult() { BarcodeData = barcodes.Count > 0 ? barcodes.Dequeue() : null };
                    case "desktop/queryCachedCount":
                        var cached = Find(Read<LinkParams>(body).Id);
                        return cached == null ? 0 : cached.Barcodes.Count;
                    case "desktop/uploadBarcodeMapper":
                        var mappers = Read<BarcodeMapperParams>(body);
                        Known(mappers.LinkId).Mappers = mappers.BarcodeMapperList;
                        return mappers.BarcodeMapperList.Count;
                    case "desktop/newestVersion":
                        var version = new Version(newestVersion);
                        return new DesktopVersionResult()
                        {
                            Major = version.Major,
                            Minor = version.Minor,
                            Build = version.Build,
                            Revision = version.Revision,
                            Version = newestVersion,
                            UpgradeFile = setupFile == null ? string.Empty : string.Format("http://{0}/setup/{1}", request.Url.Authority, Path.GetFileName(setupFile))
                        };
                    case "desktop/incrementUser":
                        return ++users;
                    case "pay/requestNativePay":
                        var pay = Read<RequestPayParams>(body);
                        var orderNo = string.Format("{0:yyyyMMddHHmmss}{1:0000}", DateTime.Now, ++orders);
                        return new RequestPayResult() { OrderNo = orderNo, OrderFee = pay.TotalFee, CodeUrl = string.Format("http://{0}/pay/{1}", request.Url.Authority, orderNo) };
                    case "phone/link":
                        return ++Known(Read<LinkParams>(body).Id).Phones;
                    case "phone/pushBarcode":
                        var push = Read<PushBarcodeParams>(body);
                        if (push.BarcodeData == null || string.IsNullOrEmpty(push.BarcodeData.Barcode))
                        {
                            throw new ArgumentException("缺少条码");
                        }
                        var queue = Known(push.LinkId).Barcodes;
                        push.BarcodeData.LinkId = push.LinkId;
                        queue.Enqueue(push.BarcodeData);
                        return queue.Count;
                    default:
                        throw new ArgumentException("未知的请求:" + path);
                }
            }
        }

        /// <summary>
        /// Waits up to the given seconds for a phone to link; -1 for an unknown id.
        /// </summary>
        private int WaitLinked(string id, int seconds)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (true)
            {
                var link = Find(id);
                if (link == null || link.Phones > 0 || DateTime.Now >= until)
                {
                    return link == null ? -1 : link.Phones;
                }
                Monitor.Wait(links, 200);
            }
        }
    }
}
