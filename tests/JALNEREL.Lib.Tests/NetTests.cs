/*
 * Runs HttpClient and MultiPartFormData against a LocalServer on the loopback address, so each
 * test sees exactly what the client sent and controls the reply. Handlers run on pool threads and
 * store what they saw in captured locals, which the test reads after the client call returns. The
 * tests cover page decoding and session reuse, the content types of posted text, redirects and
 * error statuses, a refused connection, multipart upload, resumed and stopped downloads, and
 * cookie parsing.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using JALNEREL.Lib.Net;
using Xunit;

namespace JALNEREL.Lib.Tests
{
    /// <summary>
    /// An HttpListener on 127.0.0.1 at a free port; each request goes to the handler on its own
    /// thread and its response is closed afterwards.
    /// </summary>
    sealed class LocalServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly string Url;

        public LocalServer(Action<HttpListenerContext> handle)
        {
            // HttpListener prefixes must end in a slash; a request to any path below this prefix
            // reaches the handler.
            Url = "http://127.0.0.1:" + FreePort() + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            // Requests are accepted on a background thread, so the constructor returns at once and
            // the thread cannot keep the test process alive.
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    // GetContext throws once Dispose closes the listener, and that ends the loop.
                    try { context = listener.GetContext(); }
                    catch { return; }
                    // Each request runs on the pool, so a handler that blocks, as in
                    // StopRequestLeavesPartialFile, does not hold up later requests.
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        // Handler exceptions are swallowed so that the response is still closed
                        // and the client is not left waiting.
                        try { handle(context); } catch { }
                        try { context.Response.Close(); } catch { }
                    });
                }
            }) { IsBackground = true }.Start();
        }

        public static int FreePort()
        {
            // Binding to port 0 lets the OS pick a free port; the probe is stopped so that the
            // caller can use that number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public static string ReadBody(HttpListenerRequest request)
        {
            // The body is read as UTF-8, so posts in other encodings are compared on ASCII content
            // only.
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) return reader.ReadToEnd();
        }

        public static void Send(HttpListenerResponse response, byte[] body)
        {
            // The length is set before the write, so the response carries a Content-Length header
            // and is not chunked.
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }

        public void Dispose() { listener.Close(); }
    }

    public class MultiPartFormDataTests
    {
        [Fact]
        public void BodyHoldsPartsInOrderAndHeaderCountsIt()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            File.WriteAllText(path, "file-on-disk");
            try
            {
                var form = new MultiPartFormData(Encoding.UTF8);
                form.AddFormField("title", "标题");
                form.AddFile("doc", path);
                // The name is given in mixed case, but the expected body has it lower-cased with
                // an image/png type, so the part type is expected to come from the extension.
                form.AddFile("img", "Photo.PNG", new byte[] { 1, 2, 3 });
                byte[] full = form.GetFullFormData();
                string body = Encoding.UTF8.GetString(full);

                // Each fragment must appear after the end of the one before it, so the list checks
                // both presence and order; the last entry checks that the file bytes are followed
                // by CRLF.
                string[] inOrder = { "name=\"title\"", "标题", "name=\"doc\"; filename=\"" + Path.GetFileName(path) + "\"",
                    "Content-Type: application/octet-stream", "file-on-disk",
                    "name=\"img\"; filename=\"photo.png\"", "Content-Type: image/png", "\u0001\u0002\u0003\r\n" };
                int at = 0;
                foreach (string part in inOrder)
                {
                    int found = body.IndexOf(part, at, StringComparison.Ordinal);
                    Assert.True(found >= at, part);
                    at = found + part.Length;
                }
                // Boundary holds the delimiter as it is written in the body, which is two dashes
                // longer than the header's boundary parameter; hence the Substring(2).
                Assert.EndsWith("\r\n" + form.Boundary + "--\r\n", body);
                Assert.Contains("boundary=" + form.Boundary.Substring(2), form.Header);
                // The header is expected to state the byte length of the whole body.
                Assert.Contains("Content-Length: " + full.Length, form.Header);
            }
            finally { File.Delete(path); }
        }
    }

    public class HttpClientTests
    {
        [Fact]
        public void GetDecodesPageFromMetaCharsetAndKeepsSession()
        {
            string cookieSeen = null, tokenSeen = null, refererSeen = null;
            using (var server = new LocalServer(c =>
            {
                if (c.Request.Url.AbsolutePath == "/login")
                {
                    // The first reply sets a cookie and sends GB2312 bytes whose charset is named
                    // only in a meta tag, not in the Content-Type header.
                    c.Response.Headers.Add("Set-Cookie", "sid=abc; path=/");
                    c.Response.ContentType = "text/html";
                    LocalServer.Send(c.Response, Encoding.GetEncoding("gb2312").GetBytes("<meta charset=\"gb2312\"><p>中文页面</p>"));
                }
                else
                {
                    cookieSeen = c.Request.Headers["Cookie"];
                    tokenSeen = c.Request.Headers["X-Token"];
                    refererSeen = c.Request.Headers["Referer"];
                    LocalServer.Send(c.Response, Encoding.UTF8.GetBytes("ok"));
                }
            }))
            {
                var client = new HttpClient();
                // The client must find the charset inside the page to decode the Chinese text and
                // must report it in ResponseEncoding.
                string html = client.DownloadHtml(server.Url + "login", null);
                Assert.Contains("中文页面", html);
                Assert.Equal("gb2312", client.ResponseEncoding.WebName);
                Assert.Equal(HttpStatusCode.OK, client.StatusCode);

                // The added header, the Referer and the cookie from the first reply must all reach
                // the next request from the same client, and only the cookie's name and value go
                // back, without its path.
                client.HeaderValues["X-Token"] = "t1";
                client.Referer = server.Url + "login";
                Assert.Equal("ok", client.DownloadHtml(server.Url + "next", null));
                Assert.Equal("sid=abc", cookieSeen);
                Assert.Equal("t1", tokenSeen);
                Assert.Equal(server.Url + "login", refererSeen);
            }
        }

        [Fact]
        public void PostSendsFormJsonXmlAndMultipartWithTheirContentTypes()
        {
            string seen = null;
            // The handler overwrites seen on each post, so every assertion checks only the latest
            // request.
            using (var server = new LocalServer(c => seen = c.Request.ContentType + "|" + LocalServer.ReadBody(c.Request)))
            {
                var client = new HttpClient();
                // The content type is expected to follow the shape of the body: key=value pairs
                // are form-encoded, braces give JSON, an XML declaration gives text/xml with GBK,
                // and a body that opens with a boundary line gives multipart.
                client.DownloadHtml(server.Url, "a=1&b=2");
                Assert.Equal("application/x-www-form-urlencoded|a=1&b=2", seen);
                client.DownloadHtml(server.Url, "{\"a\":1}");
                Assert.Equal("application/json;charset=utf-8|{\"a\":1}", seen);
                client.DownloadHtml(server.Url, "{\"name\":\"张三\"}");
                Assert.Equal("application/json;charset=utf-8|{\"name\":\"张三\"}", seen);
                client.DownloadHtml(server.Url, "<?xml version=\"1.0\"?><a/>");
                Assert.Equal("text/xml;charset=GBK|<?xml version=\"1.0\"?><a/>", seen);
                // The boundary parameter expected is the body's first line without its first two
                // dashes.
                string multipart = "-----------------------------B1\r\nContent-Disposition: form-data; name=\"x\"\r\n\r\n1\r\n-----------------------------B1--\r\n";
                client.DownloadHtml(server.Url, multipart);
                Assert.Equal("multipart/form-data; boundary=---------------------------B1|" + multipart, seen);
            }
        }

        [Fact]
        public void RedirectAndErrorStatusesComeBackWithTheirData()
        {
            using (var server = new LocalServer(c =>
            {
                string path = c.Request.Url.AbsolutePath;
                if (path == "/a/b.html") { c.Response.StatusCode = 302; c.Response.Headers.Add("Location", "../c.html"); }
                else if (path == "/q") { c.Response.StatusCode = 302; c.Response.Headers.Add("Location", "?page=2"); }
                else { c.Response.StatusCode = 500; c.Response.ContentType = "text/html; charset=utf-8"; LocalServer.Send(c.Response, Encoding.UTF8.GetBytes("服务器错误")); }
            }))
            {
                var client = new HttpClient();
                client.DownloadHtml(server.Url + "a/b.html", null);
                Assert.Equal(HttpStatusCode.Found, client.StatusCode);
                Assert.Equal(server.Url + "c.html", client.Location);

                client.DownloadHtml(server.Url + "q?page=1", null);
                Assert.Equal(server.Url + "q?page=2", client.Location);

                // An error status still returns the body as text, and StatusCode holds that
                // status.
                Assert.Equal("服务器错误", client.DownloadHtml(server.Url + "broken", null));
                Assert.Equal(HttpStatusCode.InternalServerError, client.StatusCode);
            }
        }

        [Fact]
        public void RefusedConnectionGivesEmptyTextAndIsLogged()
        {
            // Nothing listens on the fresh port, and the GUID path makes sure the matching log
            // line comes from this test.
            string url = "http://127.0.0.1:" + LocalServer.FreePort() + "/refused-" + Guid.NewGuid();
            Assert.Equal("", new HttpClient().DownloadHtml(url, null));
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", DateTime.Now.ToString("yyyy-MM-dd") + ".log");
            // The failure line is expected to hold the URL followed by two colons; the path
            // repeats LogTool's log folder and daily file name.
            Assert.Contains(url + "::", File.ReadAllText(log));
        }

        [Fact]
        public void UploadFileSendsTheMultipartBodyWhole()
        {
            byte[] received = null;
            string type = null;
            using (var server = new LocalServer(c =>
            {
                type = c.Request.ContentType;
                var copy = new MemoryStream();
                c.Request.InputStream.CopyTo(copy);
                received = copy.ToArray();
                LocalServer.Send(c.Response, Encoding.UTF8.GetBytes("{\"code\":1}"));
            }))
            {
                var form = new MultiPartFormData(Encoding.UTF8);
                form.AddFormField("name", "v");
                // The file part holds all 256 byte values, which shows the body is sent byte for
                // byte, with no text conversion.
                form.AddFile("file", "a.jpg", Enumerable.Range(0, 256).Select(i => (byte)i).ToArray());
                byte[] data = form.GetFullFormData();

                Assert.Equal("{\"code\":1}", new HttpClient().UploadFile(server.Url + "upload", data, form.Boundary));
                Assert.Equal(data, received);
                Assert.Equal("multipart/form-data; boundary=" + form.Boundary.Substring(2), type);
            }
        }

        /// <summary>
        /// 20000 bytes cycle through 0 to 250, so a body that starts at the wrong offset no longer
        /// matches.
        /// </summary>
        static readonly byte[] Payload = Enumerable.Range(0, 20000).Select(i => (byte)(i % 251)).ToArray();

        [Fact]
        public void DownloadFileWritesBodyAndResumesFromPartialFile()
        {
            string range = null, request = null;
            using (var server = new LocalServer(c =>
            {
                range = c.Request.Headers["Range"];
                request = c.Request.HttpMethod + " " + c.Request.Url.AbsolutePath + " " + LocalServer.ReadBody(c.Request);
                // /full ignores Range and answers 200 with the whole body.
                int from = range == null || c.Request.Url.AbsolutePath == "/full" ? 0 : int.Parse(range.Substring(6).TrimEnd('-'));
                // A nonzero start gets 206 with the rest of the payload; the start comes from
                // dropping the six-character prefix of bytes=4000-, which gives 4000.
                if (from > 0) c.Response.StatusCode = 206;
                c.Response.ContentType = "image/png";
                LocalServer.Send(c.Response, Payload.Skip(from).ToArray());
            }))
            {
                string file = Path.GetTempFileName();
                try
                {
                    var client = new HttpClient();
                    long lastTotal = 0, lastDone = 0;
                    client.OnDonwLoadProgress += (total, done) => { lastTotal = total; lastDone = done; };
                    // The temp file starts empty, so no Range header is expected; the return value
                    // is expected to be the subtype of the image/png content type, and progress
                    // must end with both counts at 20000.
                    Assert.Equal("png", client.DownloadFile(server.Url + "img", "", file, true));
                    Assert.Equal(Payload, File.ReadAllBytes(file));
                    Assert.Equal(Payload.Length, lastTotal);
                    Assert.Equal(Payload.Length, lastDone);
                    Assert.Null(range);
                    Assert.Equal("GET /img ", request);

                    // A 4000-byte partial file must make the client ask for bytes=4000- and append
                    // the 206 reply to that file.
                    File.WriteAllBytes(file, Payload.Take(4000).ToArray());
                    // This overload is expected to send the URL's query as a POST body to the bare
                    // path, as the recorded request shows.
                    client.DownloadFile(server.Url + "img?id=5", file, false);
                    Assert.Equal("bytes=4000-", range);
                    Assert.Equal("POST /img id=5", request);
                    Assert.Equal(Payload, File.ReadAllBytes(file));

                    File.WriteAllBytes(file, Payload.Take(4000).ToArray());
                    // /full ignores Range and answers 200, so the client must write the whole body
                    // over the partial file; appending it would leave 24000 bytes.
                    client.DownloadFile(server.Url + "full", "", file, false);
                    Assert.Equal("bytes=4000-", range);
                    Assert.Equal(Payload, File.ReadAllBytes(file));
                }
                finally { File.Delete(file); }
            }
        }

        [Fact]
        public void StopRequestLeavesPartialFile()
        {
            var release = new ManualResetEvent(false);
            using (var server = new LocalServer(c =>
            {
                // The server promises the whole payload but sends only 8000 bytes and then waits,
                // so the download is stalled mid-body when StopRequest is called.
                c.Response.ContentLength64 = Payload.Length;
                c.Response.OutputStream.Write(Payload, 0, 8000);
                c.Response.OutputStream.Flush();
                release.WaitOne(10000);
            }))
            {
                string file = Path.GetTempFileName();
                try
                {
                    var client = new HttpClient();
                    var started = new ManualResetEvent(false);
                    // The first progress event shows that bytes have arrived before the request is
                    // stopped.
                    client.OnDonwLoadProgress += (total, done) => started.Set();
                    var download = new Thread(() => client.DownloadFile(server.Url + "slow", "", file, true));
                    download.Start();
                    Assert.True(started.WaitOne(10000));
                    client.StopRequest();
                    Assert.True(download.Join(10000));
                    long length = new FileInfo(file).Length;
                    // The file must keep what arrived: at least one byte and fewer than the whole
                    // payload.
                    Assert.InRange(length, 1, Payload.Length - 1);
                }
                finally { release.Set(); File.Delete(file); }
            }
        }

        [Fact]
        public void AnalyzeCookiesSkipsAttributesAndKeepsValuesOverEmpty()
        {
            var client = new HttpClient();
            // Attribute pairs such as path, domain and expires, and the bare HttpOnly flag, must
            // not become cookies. A later empty value must not replace 1, while a first empty
            // value for c is kept, and only the first '=' splits name from value.
            client.AnalyzeCookies("a=1; path=/; domain=example.test; expires=Wed, 21 Oct 2026 07:28:00 GMT; HttpOnly");
            client.AnalyzeCookies("a=");
            client.AnalyzeCookies("b=x=y");
            client.AnalyzeCookies("c=");
            Assert.Equal(3, client.Cookies.Count);
            Assert.Equal("1", client.Cookies["a"]);
            Assert.Equal("x=y", client.Cookies["b"]);
            Assert.Equal("", client.Cookies["c"]);
        }
    }
}
