/*
 * String helpers for the HTTP tools. HttpClient.DownloadHtml and UploadFile call GetAbsoluteURL to
 * turn a relative redirect target into an absolute URL.
 */
using System;

namespace JALNEREL.Lib
{
    public static class StringTool
    {
        #region - URL -
        /// <summary>
        /// 获取绝对路径
        /// </summary>
        /// <param name="baseUrl">基准地址</param>
        /// <param name="url">相对或绝对地址</param>
        /// <returns>绝对地址, 如 ("http://h/a/b.html", "../c.html") 得 "http://h/c.html"</returns>
        public static string GetAbsoluteURL(string baseUrl, string url)
        {
            // An absolute url comes back unchanged by the Uri(Uri, string) constructor.
            return new Uri(new Uri(baseUrl), url).AbsoluteUri;
        }
        #endregion
    }
}
