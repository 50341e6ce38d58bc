/*
 * Builds and sends HTTP requests for the program. MultiPartFormData collects multipart/form-data
 * parts as byte arrays and joins them with a closing delimiter, and its Boundary format is what
 * UploadFile expects. HttpClient keeps cookies, headers and options in public fields shared across
 * calls: SetHeader applies them to each new HttpWebRequest, AnalyzeCookies merges each response's
 * Set-Cookie back into Cookies, and AnalyzeBody picks a text encoding from the response header or
 * the page's own charset. DownloadHtml, UploadFile and DownloadFile each store the live request in
 * the request field, so StopRequest can abort it from another thread. They also leave StatusCode
 * and Location for the caller to read after they return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using System.Collections;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
namespace JALNEREL.Lib.Net
{
    /// <summary>
    /// Usage order: construct with the text encoding, call AddFormField and AddFile for each part,
    /// then call GetFullFormData once. Each part starts with the Boundary line and ends with a line
    /// break, and parts are sent in the order they were added.
    /// </summary>
    public class MultiPartFormData
    {

        /// <summary>
        /// Stored with the two leading dashes that begin each delimiter line in the body. Header
        /// and UploadFile strip them with Substring(2) to get the boundary parameter for
        /// Content-Type.
        /// </summary>
        public string Boundary = "---------------------------7db1851cd1158";

        /// <summary>
        /// Encodes every header line, field value and delimiter. File bytes are added raw and are
        /// not re-encoded.
        /// </summary>
        Encoding encode = Encoding.UTF8;

        public MultiPartFormData(System.Text.Encoding encoding)
        {
            this.encode = encoding;
        }

        /// <summary>
        /// Holds the parts in send order. GetFullFormData and Header sum the lengths of these
        /// arrays.
        /// </summary>
        System.Collections.Generic.List<byte[]> FormDatas = new List<byte[]>();

        /// <summary>
        /// 添加表单项
        /// </summary>
        public void AddFormField(string fieldName, string fieldValue)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(Boundary);
            // Field name and value are inserted as given, with no quoting or escaping. AppendLine
            // ends each line with Environment.NewLine, which is CRLF on Windows.
            sb.AppendLine("Content-Disposition: form-data; name=\"" + fieldName + "\"");
            sb.AppendLine();
            // The AppendLine after the value supplies the line break that ends this part before
            // the next delimiter.
            sb.AppendLine(fieldValue);
            var bytValue = encode.GetBytes(sb.ToString());
            FormDatas.Add(bytValue);
        }

        /// <summary>
        /// 添加文件
        /// </summary>
        /// <param name="fieldName">表单项名</param>
        /// <param name="value">本地文件路径</param>
        public void AddFile(string fieldName, string value)
        {
            // Only the file-name part of the path is sent, lower-cased. A null path becomes an
            // empty name.
            var header = "Content-Disposition: form-data; name=\"" + fieldName + "\"; filename=\"" + System.IO.Path.GetFileName(value ?? "").ToLower() + "\"";
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(Boundary);
            sb.AppendLine(header);
            sb.AppendLine("Content-Type: " + GetFileContentType(value));
            sb.AppendLine();

            var bytValue = encode.GetBytes(sb.ToString());
            FormDatas.Add(bytValue);
            // If the file does not exist, the part is still added, with its headers and an empty
            // body.
            if (System.IO.File.Exists(value))
            {
                byte[] bytes;
                var fs = new System.IO.FileStream(value, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                bytes = new byte[fs.Length];
                fs.Read(bytes, 0, bytes.Length);
                fs.Close();
                fs.Dispose();
                fs = null;
                FormDatas.Add(bytes);
            }
            // Ends the file part so the next delimiter begins on its own line.
            FormDatas.Add(encode.GetBytes("\r\n"));//行尾追加换行符
        }

        /// <summary>
        /// 添加文件
        /// </summary>
        /// <param name="fieldName">表单项名</param>
        /// <param name="fileName">文件名</param>
        /// <param name="fileContent">文件内容</param>
        public void AddFile(string fieldName, string fileName, byte[] fileContent)
        {
            // The content type is guessed from the file name's extension, as in the path overload.
            AddFile(fieldName, fileName, fileContent, GetFileContentType(fileName));
        }

        /// <summary>
        /// 添加文件
        /// </summary>
        /// <param name="fieldName">表单项名</param>
        /// <param name="fileName">文件名</param>
        /// <param name="fileContent">文件内容</param>
        /// <param name="ContentType">文件类型</param>
        public void AddFile(string fieldName, string fileName, byte[] fileContent, string ContentType)
        {
            // fileName must not be null, since ToLower is called on it directly.
            var header = "Content-Disposition: form-data; name=\"" + fieldName + "\"; filename=\"" + fileName.ToLower() + "\"";

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(Boundary);
            sb.AppendLine(header);
            sb.AppendLine("Content-Type: " + ContentType);
            sb.AppendLine();

            var bytValue = encode.GetBytes(sb.ToString());
            FormDatas.Add(bytValue);
            // The array is stored by reference, so changing it before GetFullFormData changes what
            // is sent.
            FormDatas.Add(fileContent);
            FormDatas.Add(encode.GetBytes("\r\n"));//行尾追加换行符
        }

        private string GetFileContentType(string fileName)
        {
            string sType;
            // Only .jpg, .jpeg, .gif and .png get image types, compared case-insensitively after
            // ToLower. Anything else, including no extension, is sent as application/octet-stream.
            string fileExtension = System.IO.Path.GetExtension(fileName).ToLower();
            switch (fileExtension)
            {
                case ".jpg":
                case ".jpeg":
                    sType = "image/pjpeg";
                    break;
                case ".gif":
                    sType = "image/gif";
                    break;
                case ".png":
                    sType = "image/png";
                    break;
                default:
                    sType = "application/octet-stream";
                    break;
            }
            return sType;
        }

        /// <summary>
        /// 获得表单数据
        /// </summary>
        public byte[] GetFullFormData()
        {
            int OFF = 0;
            int TotalLength = 0;

            // The closing delimiter is the boundary plus two dashes. It is appended to FormDatas,
            // so it counts in Header's length once this method has run. Call this method once,
            // after the last part.
            string endBoundary = Boundary + "--\r\n";
            byte[] endBoudBytes = encode.GetBytes(endBoundary);
            FormDatas.Add(endBoudBytes);

            // Works in two passes: the first sums lengths to size the result exactly, and the
            // second copies each part at the running offset OFF. For example, parts of 60, 1000, 2
            // and 45 bytes give 1107 bytes, copied at offsets 0, 60, 1060 and 1062.
            foreach (byte[] arrTemp in FormDatas)
            {
                TotalLength += arrTemp.Length;
            }

            byte[] full = new byte[TotalLength];
            foreach (byte[] arrTemp in FormDatas)
            {
                arrTemp.CopyTo(full, OFF);
                OFF += arrTemp.Length;
            }
            return full;
        }

        /// <summary>
        /// Returns text for hand-written request headers: Content-Type with the boundary parameter,
        /// then Content-Length equal to the current sum of part lengths, then a blank line. Read it
        /// after GetFullFormData, or the length leaves out the closing delimiter.
        /// </summary>
        public string Header
        {
            get
            {
                int TotalLength = 0;
                foreach (byte[] arrTemp in FormDatas)
                {
                    TotalLength += arrTemp.Length;
                }

                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Content-Type: multipart/form-data; boundary=" + Boundary.Substring(2));
                sb.AppendLine("Content-Length: " + TotalLength.ToString());
                sb.AppendLine();
                return sb.ToString();
            }
        }
    }

    /// <summary>
    /// One instance carries cookies, headers and the last status between calls, so successive
    /// requests on it share one session. The request field holds only one in-flight request, so an
    /// instance should run one request at a time.
    /// </summary>
    public class HttpClient : IDisposable
    {
        /// <summary>
        /// Used only to turn multipart post bodies into bytes in DownloadHtml, and fixed to
        /// GB2312.
        /// </summary>
        System.Text.Encoding RequestEncoding = System.Text.Encoding.GetEncoding("gb2312");

        /// <summary>
        /// Set by StopRequest and reset at the start of each request method. Only DownloadFile's
        /// read loop checks it.
        /// </summary>
        private bool Stop = false;

        /// <summary>
        /// 默认超时30秒
        /// </summary>
        public int TimeOut = 30;
        /// <summary>
        /// Parsed as a Uri in SetHeader. A value that does not parse is left out of requests
        /// without raising an error.
        /// </summary>
        public string Referer = string.Empty;

        /// <summary>
        /// Off by default, so 3xx responses come back to the request methods, which turn the
        /// Location header into an absolute URL. DownloadFile turns redirects on for its own
        /// request.
        /// </summary>
        public bool AllowAutoRedirect = false;
        /// <summary>
        /// Maps cookie name to value. Filled by AnalyzeCookies and sent with every later request
        /// from this instance until Dispose clears it.
        /// </summary>
        public Hashtable Cookies = new Hashtable();
        /// <summary>
        /// Overwritten by AnalyzeBody with the encoding chosen for each response body.
        /// </summary>
        public Encoding ResponseEncoding = System.Text.Encoding.GetEncoding("gb2312");

        /// <summary>
        /// Holds the status of the most recent response, or GatewayTimeout after a timeout. It is
        /// not reset when a request starts, so after other failures it still holds the earlier
        /// value.
        /// </summary>
        public HttpStatusCode StatusCode = 0;
        /// <summary>
        /// Set only for 3xx responses and not cleared otherwise, so check StatusCode before using
        /// it.
        /// </summary>
        public string Location = string.Empty;
        /// <summary>
        /// The in-flight request, which each request method clears in its finally block.
        /// </summary>
        public HttpWebRequest request = null;
        /// <summary>
        /// When true, SetHeader adds the x-requested-with: XMLHttpRequest header.
        /// </summary>
        public bool xMLHttpRequest = false;

        /// <summary>
        ///  false 转义 ； true 原样发送
        /// </summary>
        public bool dontEscape = false;

        /// <summary>
        /// 设置header头
        /// </summary>
        public Hashtable HeaderValues = new Hashtable();

        /// <summary>
        /// When true, DownloadHtml installs ValidateServerCertificate as the process-wide
        /// certificate callback. It stays installed for all later requests in the process.
        /// </summary>
        public bool CheckedSSL = false;

        /// <summary>
        /// When set, used to decode every response body instead of the encoding taken from the
        /// response header.
        /// </summary>
        public Encoding AnalyzeEncoding = null;

        public HttpClient()
        {
            // A process-wide setting, applied on every construction, that allows up to 200
            // concurrent connections per host.
            System.Net.ServicePointManager.DefaultConnectionLimit = 200;
        }

        public HttpClient(Encoding encoding)
            : this()
        {
            // AnalyzeBody replaces this with the detected encoding after the first response.
            this.ResponseEncoding = encoding;
        }

        public void Dispose()
        {
            // Clears only the cookies. Header values and other settings stay, and no network
            // resources are released here.
            Cookies.Clear();
        }

        private void SetHeader(HttpWebRequest request)
        {

            if (!string.IsNullOrEmpty(this.Referer))
            {
                try
                {
                    // The Uri round-trip normalises the referer. An unparsable value throws and is
                    // skipped.
                    Uri urlRefere = new Uri(this.Referer);
                    request.Referer = urlRefere.AbsoluteUri;
                }
                catch { ; }
            }
            request.Accept = "image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/msword, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/x-shockwave-flash, application/x-ms-application, application/x-ms-xbap, application/vnd.ms-xpsdocument, application/xaml+xml, */*";
            request.AllowAutoRedirect = this.AllowAutoRedirect;
            request.KeepAlive = true;
            // TimeOut is in seconds. For example, the default 30 becomes 30000 milliseconds for
            // both the connection and each read or write.
            request.Timeout = this.TimeOut * 1000;
            request.ReadWriteTimeout = TimeOut * 1000;
            // Turning off Expect: 100-continue sends POST bodies at once instead of waiting for
            // the server's 100 reply.
            request.ServicePoint.Expect100Continue = false;
            request.UserAgent = "Mozilla/5.0 (Windows NT 10.0; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/45.0.2454.101 Safari/537.36 QIHU 360SE";

            request.Headers.Set("Cache-Control", "no-cache");
            request.Headers.Set("Accept-Language", "zh-cn");
            if (xMLHttpRequest) request.Headers.Set("x-requested-with", "XMLHttpRequest");

            // Custom headers are written after the defaults, so they replace any header of the
            // same name. They go through SetHeaderValue, which also accepts names such as Accept
            // or Referer that WebHeaderCollection.Set refuses.
            if (HeaderValues.Count > 0)
            {
                foreach (string key in HeaderValues.Keys)
                {
                    SetHeaderValue(request.Headers, key, HeaderValues[key].ToString());
                }
            }

            // The Cookie header is set after HeaderValues, so a non-empty cookie list replaces any
            // Cookie entry from HeaderValues.
            string coo = GetCookies();
            if (coo != "")
            {
                request.Headers["Cookie"] = coo;
            }
            // Asks for gzip or deflate and decompresses transparently, so AnalyzeBody and
            // DownloadFile see plain bytes.
            request.AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate;
        }

        public void SetHeaderValue(WebHeaderCollection header, string name, string value)
        {
            // Writes directly into WebHeaderCollection's non-public InnerCollection through
            // reflection, skipping the restricted-header check that the public setters apply. If
            // the runtime has no such property, the call does nothing.
            var property = typeof(WebHeaderCollection).GetProperty("InnerCollection", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (property != null)
            {
                var collection = property.GetValue(header, null) as System.Collections.Specialized.NameValueCollection;
                collection[name] = value;
            }
        }

        private string GetCookies()
        {
            string cook = "";
            foreach (System.Collections.DictionaryEntry item in Cookies)
                cook += ";" + item.Key.ToString() + "=" + item.Value.ToString();
            if (cook != "")
                return cook.Substring(1);
            else
                return string.Empty;
        }

        public void AnalyzeCookies(string HeaderCookie)
        {
            if (string.IsNullOrEmpty(HeaderCookie)) return;
            // WebHeaderCollection joins several Set-Cookie headers with commas. Splitting on both
            // ',' and ';' therefore gives each name=value pair and each attribute as a separate
            // piece.
            var cookies = HeaderCookie.Split(new char[] { ',', ';' });
            foreach (var cookie in cookies)
            {
                // Pieces without '=' are skipped. This also drops flags such as HttpOnly and the
                // day-and-time part left over when an expires value is split at its comma.
                if (string.IsNullOrEmpty(cookie) || cookie.Contains("=") == false)
                {
                    continue;
                }
                // The domain, expires, path, max-age, samesite and version attributes are
                // recognised by prefix, ignoring case and surrounding spaces.
                if (cookie.Trim().ToLower().IndexOf("domain=") == 0 || cookie.Trim().ToLower().IndexOf("expires=") == 0 || cookie.Trim().ToLower().IndexOf("path=") == 0
                    || cookie.Trim().ToLower().IndexOf("max-age=") == 0 || cookie.Trim().ToLower().IndexOf("samesite=") == 0 || cookie.Trim().ToLower().IndexOf("version=") == 0) continue;
                // Splits at the first '=', so values may contain '='. For example, a=b=c gives
                // name a and value b=c. The name is trimmed of the space left after a ',' or ';'.
                int x = cookie.IndexOf("=");
                String cookieName = cookie.Substring(0, x).Trim();
                String cookieValue = cookie.Substring(x + 1, cookie.Length - x - 1);

                // An empty value never overwrites a cookie already held, but a new name with an
                // empty value is still stored.
                if (string.IsNullOrEmpty(cookieValue) && Cookies[cookieName] != null)
                {
                    continue;
                }

                Cookies[cookieName] = cookieValue;
            }
        }

        /// <summary>
        /// 验证证书
        /// </summary>
        public bool ValidateServerCertificate(
            object sender,
            X509Certificate certificate,
            X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            // Accepts the server only when sslPolicyErrors is None. Any name mismatch, chain error
            // or missing certificate rejects the connection.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        private string AnalyzeBody(HttpWebResponse response)
        {
            // Chooses the decoding from AnalyzeEncoding or the response header, and records it in
            // ResponseEncoding before reading.
            Encoding encoding = AnalyzeEncodingHeader(response);

            this.ResponseEncoding = encoding;

            Stream streamReceive = response.GetResponseStream();
            // A null stream gives an empty string.
            if (streamReceive == null) return string.Empty;

            // StreamReader still honours a byte order mark, so CurrentEncoding can differ from the
            // encoding passed in.
            var myStreamReader = new StreamReader(streamReceive, encoding);
            try
            {
                var responseHtml = myStreamReader.ReadToEnd();
                //去掉\0字符
                if (!string.IsNullOrEmpty(responseHtml))
                {
                    // NUL characters are removed, so later string handling and regex matching see
                    // plain text.
                    responseHtml = responseHtml.Replace("\0", "");
                }
                //解决乱码
                Encoding encodingHtml = AnalyzeEncodingHtml(responseHtml);
                // The repair applies only when ISO-8859-1 was used and the page declares something
                // else. ISO-8859-1 maps each byte from 0 to 255 to one character, so GetBytes
                // restores the exact original bytes, which are then decoded with the page's
                // charset. For example, the two bytes of one GB2312 character, first read as two
                // Latin-1 characters, become that single character again.
                if (myStreamReader.CurrentEncoding != encodingHtml && myStreamReader.CurrentEncoding == Encoding.GetEncoding("ISO-8859-1"))
                {
                    var bytBuffer = myStreamReader.CurrentEncoding.GetBytes(responseHtml);
                    responseHtml = encodingHtml.GetString(bytBuffer);

                    // ResponseEncoding then reports the charset actually used.
                    this.ResponseEncoding = encodingHtml;
                }

                return responseHtml;
            }
            finally
            {
                // Closing the reader and stream here covers both the normal return and any read
                // failure. The response itself is closed by the calling method.
                if (myStreamReader != null) myStreamReader.Close();
                if (streamReceive != null) streamReceive.Close();
            }
        }

        private Encoding AnalyzeEncodingHeader(HttpWebResponse response)
        {
            //在属性的class中自定义的编码优先（因为一些编码封装后例如 response.CharacterSet="ISO-8859-1" ! 确定是utf-8的了）
            if (this.AnalyzeEncoding != null) return this.AnalyzeEncoding;

            Encoding encoding;

            #region 获得当前编码

            //从网站返回Header获取编码
            if (string.IsNullOrEmpty(response.CharacterSet))
            {
                //response.CharacterSet比如：Shift_JIS会返回空！
                //所以使用这种方法来判断
                string strOContentType = response.ContentType.ToLower();
                // The substring checks run in this order, so a content type naming utf-8 wins over
                // any later name. With no charset named at all, ISO-8859-1 is chosen, which lets
                // AnalyzeBody repair the text from the page's meta charset.
                if (strOContentType.Contains("utf-8")) encoding = Encoding.GetEncoding("utf-8");
                else if (strOContentType.Contains("utf-7")) encoding = Encoding.UTF7;
                else if (strOContentType.Contains("big5")) encoding = Encoding.GetEncoding("BIG5");
                else if (strOContentType.Contains("gbk")) encoding = Encoding.GetEncoding("gbk");
                else if (strOContentType.Contains("gb2312")) encoding = Encoding.GetEncoding("GB2312");
                else encoding = Encoding.GetEncoding("ISO-8859-1");
            }
            else
            {
                // utf8 is rewritten to utf-8 before lookup. GetEncoding throws ArgumentException
                // for charset names it does not know.
                encoding = Encoding.GetEncoding(response.CharacterSet.Replace("utf8", "utf-8"));
            }
            #endregion

            return encoding;
        }

        private static Encoding AnalyzeEncodingHtml(string html)
        {
            // Finds the first charset= in the text, quoted or not. An unquoted match runs to the
            // next whitespace, so content="text/html; charset=gbk"> captures gbk">, and the
            // Replace calls strip the quote and '>' to leave GBK.
            Regex regex = new Regex(@"charset\s*=\s*(?:""(?<1>[^""]*)""|(?<1>\S+))", RegexOptions.IgnoreCase);
            Match matchs = regex.Match(html);
            // No match gives an empty group value, which falls through to the GB2312 default.
            string charset = matchs.Groups[1].Value.Replace("\"", "").Replace(">", "").Replace("'", "").ToUpper();

            Encoding encodingHtml;
            // Names are compared after upper-casing. Any name not listed here also becomes GB2312.
            if (charset == "UTF-8") encodingHtml = Encoding.GetEncoding("utf-8");
            else if (charset == "UTF-7") encodingHtml = Encoding.UTF7;
            else if (charset == "UNICODE") encodingHtml = Encoding.Unicode;
            else if (charset == "GB2312") encodingHtml = Encoding.GetEncoding("GB2312");
            else if (charset == "BIG5") encodingHtml = Encoding.GetEncoding("BIG5");
            else if (charset == "GBK") encodingHtml = Encoding.GetEncoding("GBK");
            else encodingHtml = Encoding.GetEncoding("GB2312");

            return encodingHtml;
        }

        /// <summary>
        /// 停止请求
        /// </summary>
        public void StopRequest()
        {
            // The flag is seen only by DownloadFile's chunk loop. Aborting makes a pending
            // GetResponse or read throw, and the running method turns that into its usual failure
            // result.
            this.Stop = true;
            // request is null between calls, so stopping an idle client only sets the flag. Each
            // request method resets the flag on entry, so that stop does not affect the next
            // request.
            if (this.request != null)
            {
                try
                {
                    this.request.Abort();
                }
                catch { ; }
            }
        }

        #region - 其他回调结构等 -

        /// <summary>
        /// Raised by DownloadFile after each chunk, on the downloading thread. It passes the
        /// response's Content-Length (-1 when unknown) and the bytes received so far in this call.
        /// </summary>
        public delegate void OnDownProgressEventHandle(long FileLength, long DonwLoadedLength);
        public event OnDownProgressEventHandle OnDonwLoadProgress;
        #endregion

        #region - 上传文件 -
        public string UploadFile(string url, byte[] data, string boundary)
        {
            this.Stop = false;
            HttpWebResponse response = null;

            try
            {
                // Unlike DownloadHtml, no scheme is added, the proxy is left at its default and no
                // certificate callback is installed, so url must already be absolute.
                request = (System.Net.HttpWebRequest)HttpWebRequest.Create(url);
                SetHeader(request);
                request.Method = "POST";
                // boundary must carry the two leading dashes, as MultiPartFormData.Boundary does.
                // A value shorter than two characters throws and ends in the empty-string result.
                // data should be the full body from GetFullFormData.
                request.ContentType = "multipart/form-data; boundary=" + boundary.Substring(2);
                request.ContentLength = data.Length;
                var rs = request.GetRequestStream();
                rs.Write(data, 0, data.Length);
                rs.Close();
                rs = null;

                response = (HttpWebResponse)request.GetResponse();
                // Set-Cookie is merged before the status check, so cookies from redirect and 404
                // responses are kept.
                AnalyzeCookies(response.Headers.Get("Set-Cookie"));
                this.StatusCode = response.StatusCode;
                if (this.StatusCode == HttpStatusCode.NotFound)
                {
                    return string.Empty;
                }

                if ((int)this.StatusCode / 100 == 3)
                {
                    this.Location = response.Headers["Location"];
                    if (this.Location.IndexOf("http://") != 0)
                    {
                        if (this.Location.StartsWith("?"))
                        {
                            String orgURL = url.IndexOf("?") > -1 ? url.Substring(0, url.IndexOf("?")) : url;
                            this.Location = orgURL + this.Location;
                        }
                        else
                        {
                            this.Location = StringTool.GetAbsoluteURL(url, this.Location);
                        }
                    }
                }
                // The body of a redirect response is still read and returned.
                return AnalyzeBody(response);
            }
            catch (WebException ex)
            {
                // HTTP error statuses arrive here with the response attached. StatusCode and the
                // error page's decoded body are returned as for a success.
                if (ex.Response != null)
                {
                    this.StatusCode = ((HttpWebResponse)ex.Response).StatusCode;
                    return AnalyzeBody((HttpWebResponse)ex.Response);
                }
                else
                {
                    // Matches the framework's Chinese-language timeout message. Any other failure
                    // with no response, such as a refused connection, leaves StatusCode unchanged.
                    if (ex.Message.Contains("超时"))
                    {
                        this.StatusCode = HttpStatusCode.GatewayTimeout;
                    }
                    return string.Empty;
                }
            }
            catch
            {
                return string.Empty;
            }

            finally
            {
                if (response != null)
                {
                    response.Close();
                    response = null;
                }

                // Clearing request here means StopRequest has nothing to abort after this method
                // returns.
                if (this.request != null)
                {
                    this.request = null;
                }
            }
        }
        #endregion

        #region - 下载 -

        public string DownloadHtml(string url, string postData, WebProxy proxyObject = null)
        {
            if (string.IsNullOrEmpty(url)) return string.Empty;
            if (!url.Contains("http://") && !url.Contains("https://")) url = "http://" + url;
            this.Stop = false;


            if (CheckedSSL)//使用自定义证书验证
            {
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
            }

            // This setting is also process-wide: it enables TLS 1.0, 1.1 and 1.2 for this and
            // every later request once any https URL is fetched.
            if (url.Contains("https://"))
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            HttpWebResponse response = null;
            try
            {
                // With dontEscape, the Uri(string, bool) constructor keeps the URL's characters
                // exactly as given instead of escaping them.
                if (dontEscape)
                {
                    request = (HttpWebRequest)HttpWebRequest.Create(new Uri(url, true));
                }
                else
                {
                    request = (System.Net.HttpWebRequest)HttpWebRequest.Create(url);
                }


                SetHeader(request);
                // A null proxy argument sets Proxy to null, so the system proxy is bypassed rather
                // than used.
                if (proxyObject != null)
                {
                    request.Proxy = proxyObject;
                }
                else
                {
                    request.Proxy = null;
                }

                //绑定Post数据
                if (!string.IsNullOrEmpty(postData))
                {
                    request.Method = "POST";
                    byte[] postBytes;

                    // The body type is picked from the text itself, in this order: a leading run
                    // of dashes like a multipart delimiter means multipart, containing <?xml means
                    // XML, starting with {" means JSON, and anything else is a URL-encoded form.
                    int offset = postData.IndexOf("-----------------------");
                    if (offset == 0)
                    {
                        offset = postData.IndexOf('\r');
                        // The boundary is read from the first line, from index 2 up to the first
                        // '\r'. For example, a first line of -- followed by B gives boundary B. If
                        // '\r' is missing or falls within the first two characters, everything
                        // from index 2 on is used.
                        string BOUNDARY = offset > 2 ? postData.Substring(2, offset - 2) : postData.Substring(2);
                        request.ContentType = "multipart/form-data; boundary=" + BOUNDARY;
                        // Multipart text goes through RequestEncoding (GB2312), so this path
                        // carries string bodies only. Binary file parts go through UploadFile with
                        // bytes from GetFullFormData.
                        postBytes = this.RequestEncoding.GetBytes(postData);

                    }
                    else
                        if (postData.Contains("<?xml "))
                        {
                            request.ContentType = "text/xml;charset=GBK";
                            // Encoding.ASCII turns every non-ASCII character into '?', so such
                            // characters must already be escaped in XML bodies.
                            postBytes = Encoding.ASCII.GetBytes(postData);
                        }
                        else
                            if (postData.StartsWith("{\""))
                            {
                                request.ContentType = "application/json;charset=utf-8";
                                // JSON bodies are encoded as UTF-8, as the content type declares.
                                postBytes = Encoding.UTF8.GetBytes(postData);
                            }
                            else
                            {
                                request.ContentType = "application/x-www-form-urlencoded";
                                // The same ASCII rule applies here: percent-encode non-ASCII form
                                // values before calling.
                                postBytes = Encoding.ASCII.GetBytes(postData);
                            }

                    // Content-Length is the byte count after encoding, not the string length.
                    request.ContentLength = postBytes.Length;
                    var rs = request.GetRequestStream();
                    rs.Write(postBytes, 0, postBytes.Length);
                    rs.Close();
                    rs = null;
                }
                else
                {
                    //使用Get协议 
                    request.Method = "GET";
                }

                response = (HttpWebResponse)request.GetResponse();
                AnalyzeCookies(response.Headers.Get("Set-Cookie"));

                this.StatusCode = response.StatusCode;
                if (this.StatusCode == HttpStatusCode.NotFound)
                {
                    return string.Empty;
                }

                // Redirects are handled as in UploadFile.
                if ((int)this.StatusCode / 100 == 3)
                {
                    this.Location = response.Headers["Location"];
                    if (this.Location.IndexOf("http://") != 0)
                    {
                        if (this.Location.StartsWith("?"))
                        {
                            String orgURL = url.IndexOf("?") > -1 ? url.Substring(0, url.IndexOf("?")) : url;
                            this.Location = orgURL + this.Location;
                        }
                        else
                        {
                            this.Location = StringTool.GetAbsoluteURL(url, this.Location);
                        }
                    }
                }

                //get response html
                return AnalyzeBody(response);
            }
            catch (WebException webEx)
            {
                // Every WebException, including HTTP error statuses, is logged with the URL before
                // it is handled.
                LogTool.Write(url + "::" + webEx.Message);
                if (webEx.Response != null)
                {
                    this.StatusCode = ((HttpWebResponse)webEx.Response).StatusCode;
                    // For error statuses the error page body is returned and StatusCode holds the
                    // error code. A non-empty return therefore does not by itself mean success, so
                    // check StatusCode.
                    return AnalyzeBody((HttpWebResponse)webEx.Response);
                }
                else
                {
                    if (webEx.Message.Contains("超时"))
                    {
                        this.StatusCode = HttpStatusCode.GatewayTimeout;
                    }
                    return string.Empty;
                }
            }
            catch (System.Exception ee)
            {
                // Other exceptions, such as an unknown charset in AnalyzeBody, are logged with a 2
                // after the URL and give an empty string.
                LogTool.Write(url + "::2" + ee.Message);
                return string.Empty;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                    response = null;
                }

                if (this.request != null)
                {
                    // Aborting a finished request ends it for good, and clearing the field leaves
                    // StopRequest nothing to abort.
                    this.request.Abort();
                    this.request = null;
                }
            }
        }

        /// <summary>
        /// 下载
        /// </summary>
        /// <param name="fileUrl">绝对路径</param>
        /// <param name="localFile">本地文件</param>
        /// <param name="Override">是否覆盖</param>
        public void DownloadFile(string fileUrl, string localFile, bool Override)
        {
            string postData = "";
            if (fileUrl.Contains("?") && !fileUrl.EndsWith("?"))
            {
                postData = fileUrl.Substring(fileUrl.IndexOf("?") + 1);
                fileUrl = fileUrl.Substring(0, fileUrl.IndexOf("?"));
            }
            // This overload discards the image type that the inner call returns.
            DownloadFile(fileUrl, postData, localFile, Override);
            return;
        }

        public string DownloadFile(string fileUrl, string postData, string localFile, bool bOverride)
        {
            string imgType = string.Empty;
            this.Stop = false;
            FileStream outfs = null;
            // The file is opened before any network call and outside the try, so an unopenable
            // path throws to the caller. Create empties an existing file, while OpenOrCreate keeps
            // its contents for resuming.
            if (bOverride)
            {
                outfs = new FileStream(localFile, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            }
            else
            {
                outfs = new FileStream(localFile, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite);
            }
            HttpWebResponse response = null;

            try
            {
                request = (System.Net.HttpWebRequest)HttpWebRequest.Create(fileUrl);
                SetHeader(request);
                // Redirects are always followed for file downloads, whatever AllowAutoRedirect
                // says.
                request.AllowAutoRedirect = true;

                // To resume, a partial file makes a Range header request bytes from its current
                // length, and the stream moves to the end so new data is appended. For example, a
                // 4000-byte file requests bytes from 4000 on and writes from offset 4000. The file
                // was just opened at position 0, so seeking Length from Current lands at the end.
                if (!bOverride)
                {
                    if (outfs.Length > 0)
                    {
                        request.AddRange(Convert.ToInt32(outfs.Length));
                        outfs.Seek(outfs.Length, SeekOrigin.Current);//移动到文件尾部
                    }
                }

                if (!string.IsNullOrEmpty(postData))
                {
                    request.Method = "POST";
                    // Post data is sent as ASCII URL-encoded form text.
                    byte[] postBytes = Encoding.ASCII.GetBytes(postData);
                    request.ContentType = "application/x-www-form-urlencoded";
                    request.ContentLength = postBytes.Length;
                    var rs = request.GetRequestStream();
                    rs.Write(postBytes, 0, postBytes.Length);
                    rs.Close();
                    rs = null;
                }
                else
                {
                    request.Method = "GET";
                }

                try
                {
                    // A failed request returns the empty type at once. The local file stays as
                    // opened, which is empty when overwriting.
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch
                {
                    return imgType;
                }

                // The image type comes only from these substrings of Content-Type, checked in this
                // order. Other types give an empty string.
                if (response.ContentType.ToLower().Contains("gif")) imgType = "gif";
                else if (response.ContentType.ToLower().Contains("png")) imgType = "png";
                else if (response.ContentType.ToLower().Contains("jpg")) imgType = "jpg";

                long remoteLength = 0;
                // Data is copied in 5120-byte chunks.
                byte[] remoteData = new byte[5120];
                int n = 0;
                AnalyzeCookies(response.Headers.Get("Set-Cookie"));
                this.StatusCode = response.StatusCode;
                // A server that ignores Range answers with the whole body instead of 206, so the
                // partial file is emptied and written again from the start.
                if (outfs.Position > 0 && this.StatusCode != HttpStatusCode.PartialContent)
                {
                    outfs.SetLength(0);
                }

                var rsReceive = response.GetResponseStream();
                // With a Range request, this Content-Length counts only the remaining bytes, while
                // the progress count starts at zero for this call.
                long FileLength = (int)response.ContentLength;
                while (true)
                {
                    // Checked once per chunk, so the partial file stays after a stop and can be
                    // resumed with bOverride false.
                    if (this.Stop) break;
                    n = rsReceive.Read(remoteData, 0, remoteData.Length);
                    // Read returning 0 marks the end of the response body.
                    if (n == 0) break;
                    outfs.Write(remoteData, 0, n);
                    remoteLength += n;

                    //回调进度
                    if (this.OnDonwLoadProgress != null)
                    {
                        OnDonwLoadProgress(FileLength, remoteLength);
                    }
                }
                rsReceive.Close();
                rsReceive.Dispose();
                rsReceive = null;
                return imgType;
            }
            catch (Exception ex)
            {
                // Failures during the transfer are logged, and the type found so far is returned.
                // Bytes already written stay in the file.
                LogTool.Write(ex);
                return imgType;
            }
            finally
            {
                // Closing the file here covers every exit path, including the early return after a
                // failed GetResponse.
                outfs.Close();
                outfs.Dispose();
                if (this.request != null)
                {
                    this.request.Abort();
                    this.request = null;
                }
            }
        }
        #endregion
    }

}
