/*
 * Builds signed request parameters for the open platform. GetSign merges the system and user
 * parameters, sorts them, and hashes SIGN_KEY plus the joined pairs with SHA-1 into lowercase hex
 * through EncryptToSHA1 and GetHexString. The helpers for URL encoding and the Unix timestamp
 * produce other parameter values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;


namespace WpfClient.Modules.MeiDa {
    public static class MeidaHelper {
        /// <summary>
        /// User parameters with empty values are dropped. A key that appears in both dictionaries
        /// throws on Add. Keys are sorted with the default culture-aware string order. The text to
        /// sign is SIGN_KEY followed by each key and its value: {a:"1", b:"x"} signs key+"a1bx".
        /// Each pair is also added to the out string as "key=value", joined by "&amp;".
        /// </summary>
        public static string GetSign(Dictionary<string, string> sysParamsDic, Dictionary<string, string> userParamsDic, out string mailParamsString) {
            Dictionary<string, string> stra_z_dic = new Dictionary<string, string>(sysParamsDic);
            foreach (var item in userParamsDic) {
                if (!string.IsNullOrEmpty(item.Value)) {
                    stra_z_dic.Add(item.Key, item.Value);
                }
            }
            stra_z_dic =
                stra_z_dic
                .OrderBy(it => it.Key)
                .ToDictionary(o => o.Key, p => p.Value);
            string content_str_for_sign = "";
            mailParamsString = "";
            foreach (var item in stra_z_dic) {
                content_str_for_sign = content_str_for_sign + string.Format("{0}{1}", item.Key, item.Value);
                mailParamsString = mailParamsString + string.Format("&{0}={1}", item.Key, item.Value);
            }
            if (mailParamsString.Length > 0) {
                // Removes the leading '&' that the loop adds before the first pair. An empty
                // parameter set leaves an empty string.
                mailParamsString = mailParamsString.Remove(0, 1);
            }
            content_str_for_sign = MeidaConfigHelper.SIGN_KEY + content_str_for_sign;
            string sign = GetUtf8(EncryptToSHA1(content_str_for_sign));
            return sign;
        }

        /// <summary>
        /// A SHA-1 digest is 20 bytes, so the result is always 40 lowercase hex characters.
        /// </summary>
        public static string EncryptToSHA1(string str) {
            Encoding enc = Encoding.UTF8;
            byte[] buffer = enc.GetBytes(str);
            SHA1 sha = SHA1.Create();
            byte[] newBytes = sha.ComputeHash(buffer);
            string newStr = GetHexString(newBytes);
            return newStr.ToLower();
        }

        public static string GetHexString(byte[] buffer) {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < buffer.Length; i++) {
                int temp = buffer[i];
                if (temp < 0) {
                    temp = temp + 256;
                }
                // Pads single-digit bytes so each byte gives exactly two characters; 10 becomes
                // 0A, not A.
                if (temp < 16) {
                    sb.Append("0");
                }
                sb.Append(temp.ToString("X")); //转成16进制
            }
            return sb.ToString();
        }

        public static string GetUtf8(string unicodeString) {
            UTF8Encoding utF8 = new UTF8Encoding();
            //用新的编码格式获取原Unicode码的字符数组，UTF-8为可变长编码格式，英文使用1个字符表示；中文需要使用2个字符。
            Byte[] encodedBytes = utF8.GetBytes(unicodeString);
            //将utf-8字符数组解码为字符串。
            string decodedString = utF8.GetString(encodedBytes);
            return decodedString;
        }

        /// <summary>
        /// Encodes one character at a time. Characters that HttpUtility leaves unchanged are kept,
        /// and the escapes of all others are upper-cased. For example, 'a b/' becomes 'a+b%2F'. A
        /// space becomes '+', which ToUpper leaves as it is.
        /// </summary>
        public static string UrlEncode(string temp, Encoding encoding) {
            var result = new StringBuilder();

            for (var i = 0; i < temp.Length; i++) {
                var t = temp[i] + "";

                string afterEncodeString = HttpUtility.UrlEncode(t, encoding);
                if (t == afterEncodeString) {
                    result.Append(t);
                }
                else {
                    result.Append(afterEncodeString.ToUpper());
                }
            }
            return result.ToString();
        }

        public static string GetTimeStamp() {
            // Whole seconds since the Unix epoch in UTC. Convert.ToInt64 rounds the double to the
            // nearest integer, with ties going to the even value.
            return GetUtf8(Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString());
        }
    }
}
