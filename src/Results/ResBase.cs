/*
 * Common reply envelope: code and message are kept as received, and ToObj turns the data payload
 * into a typed object, decrypting it first when it is not plain JSON.
 */
using Newtonsoft.Json;
using System;

namespace JALNEREL.Lib.Model.Results
{
    [Serializable]
    public class ResBase
    {
        /// <summary>
        /// code
        /// </summary>
        public int code { get; set; }
        /// <summary>
        /// message
        /// </summary>
        public string message { get; set; }
        /// <summary>
        /// data
        /// </summary>
        public object data { get; set; }

        /// <summary>
        /// ToObj
        /// </summary>
        public T ToObj<T>()
        {
            try
            {
                string s = data == null ? "" : data.ToString();
                if (string.IsNullOrWhiteSpace(s))
                    return default(T);

                // Json.NET stores a JSON object or array in data as a token whose text starts with
                // { or [; anything else, such as a string, is decrypted before parsing.
                if (!s.StartsWith("{") && !s.StartsWith("["))
                    s = SecureTool.AESDecrypt(s, "YOUR_AES_KEY");

                return JsonConvert.DeserializeObject<T>(s);
            }
            catch
            {
                // Any failure in decrypting or parsing also gives default(T), so callers see the
                // same result for a bad payload as for an empty one.
                return default(T);
            }
        }
    }
}
