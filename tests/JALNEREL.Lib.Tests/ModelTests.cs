/*
 * Checks that server replies deserialize into the result, cache and QQ models through Json.NET,
 * and that ResBase.ToObj turns the data value into a typed object. Encrypt uses the same AES
 * settings as SecureTool.AESDecrypt, so the test can exercise the decrypt path without a server.
 * The theory lists the inputs for which ToObj must give null rather than throw.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using JALNEREL.Lib.Model.Caches;
using JALNEREL.Lib.Model.QQs;
using JALNEREL.Lib.Model.Results;
using Newtonsoft.Json;
using Xunit;

namespace JALNEREL.Lib.Tests
{
    public class ModelTests
    {
        [Fact]
        public void ServerRepliesReadIntoListAndNestedModels()
        {
            // Total and List sit beside code and message, so one reply carries the status fields
            // and a page of items; CreateDate is compared with a DateTime built from the same
            // parts.
            var items = JsonConvert.DeserializeObject<ResArticleItems>(
                "{\"code\":1,\"message\":\"ok\",\"Total\":7,\"List\":[{\"Id\":3,\"Subject\":\"茶叶\",\"ProductNum\":5,\"CreateDate\":\"2026-01-02T03:04:05\"}]}");
            Assert.Equal(1, items.code);
            Assert.Equal("ok", items.message);
            Assert.Equal(7, items.Total);
            Assert.Equal("茶叶", items.List[0].Subject);
            Assert.Equal(5, items.List[0].ProductNum);
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), items.List[0].CreateDate);

            // sessionid is above the Int32 range, so the assertion below checks that it is stored
            // as a long; exact is a number at the top level and a string inside buddy.
            var qq = JsonConvert.DeserializeObject<CollQQRetcode>(
                "{\"retcode\":0,\"result\":{\"sret\":2,\"exact\":1,\"buddy\":{\"exact\":\"1\",\"sessionid\":9876543210,\"info_list\":[{\"uin\":\"10001\",\"nick\":\"n\",\"age\":30}]}}}");
            Assert.Equal(2, qq.result.sret);
            Assert.Equal(9876543210L, qq.result.buddy.sessionid);
            Assert.Equal("10001", qq.result.buddy.info_list[0].uin);
            Assert.Equal(30, qq.result.buddy.info_list[0].age);
        }

        [Fact]
        public void ToObjReadsPlainJsonObjectAndArray()
        {
            var one = JsonConvert.DeserializeObject<ResBase>("{\"code\":0,\"data\":{\"Id\":5,\"ProvinceName\":\"浙江\"}}");
            Assert.Equal("浙江", one.ToObj<ProvinceModel>().ProvinceName);

            // Here data is an array, so ToObj has to deserialize into the list type; the first
            // element has no CountryID, and only the second one is checked.
            var many = JsonConvert.DeserializeObject<ResBase>("{\"code\":0,\"data\":[{\"Id\":1},{\"Id\":2,\"CountryID\":86}]}");
            var list = many.ToObj<List<ProvinceModel>>();
            Assert.Equal(2, list.Count);
            Assert.Equal(86, list[1].CountryID);
        }

        [Fact]
        public void ToObjDecryptsAnEncryptedPayload()
        {
            // The test relies on ToObj decrypting with this same key string.
            string cipher = Encrypt("{\"Id\":7,\"ProvinceName\":\"广东\"}", "YOUR_AES_KEY");
            var reply = JsonConvert.DeserializeObject<ResBase>("{\"code\":0,\"data\":\"" + cipher + "\"}");
            var province = reply.ToObj<ProvinceModel>();
            Assert.Equal(7, province.Id);
            Assert.Equal("广东", province.ProvinceName);
        }

        /// <summary>
        /// Each input must give null from ToObj: data absent, data empty, data that is neither JSON
        /// nor Base64, and Base64 text that does not decrypt.
        /// </summary>
        [Theory]
        [InlineData("{\"code\":0}")]
        [InlineData("{\"code\":0,\"data\":\"\"}")]
        [InlineData("{\"code\":0,\"data\":\"not ciphertext\"}")]
        [InlineData("{\"code\":0,\"data\":\"QUJD\"}")]
        public void ToObjGivesDefaultForMissingOrBadData(string json)
        {
            Assert.Null(JsonConvert.DeserializeObject<ResBase>(json).ToObj<ProvinceModel>());
        }

        /// <summary>
        /// The scheme ResBase expects: AES-256 ECB, PKCS7, key the UTF-8 bytes zero-padded to 32.
        /// </summary>
        static string Encrypt(string plain, string key)
        {
            // CopyTo throws for a key longer than 32 UTF-8 bytes, whereas AESDecrypt truncates
            // such a key.
            byte[] keyBytes = new byte[32];
            Encoding.UTF8.GetBytes(key).CopyTo(keyBytes, 0);
            using (var aes = Aes.Create())
            {
                aes.Key = keyBytes;
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.PKCS7;
                byte[] data = Encoding.UTF8.GetBytes(plain);
                return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
