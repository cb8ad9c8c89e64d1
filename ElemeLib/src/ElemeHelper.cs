/*
 * Builds a signed Eleme request URL in steps, each taking the previous step's string. GetStringA
 * merges the system and user parameters, sorts them by key and joins them into a query. GetStringB
 * puts the base URL and API path in front and the secret behind. GetStringC hex-encodes that text,
 * CalcSignature hashes the hex, and GetFinalUrl adds the result as "sig" to the system parameters
 * to form the URL. The class keeps no state of its own.
 */
namespace ElemeLib
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.IO;

    public static class ElemeHelper
    {
        public static string GetStringA(Dictionary<string, string> sysParamsDic, Dictionary<string, string> userParamsDic)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>(sysParamsDic);
            foreach (KeyValuePair<string, string> pair in userParamsDic)
            {
                // Add throws ArgumentException when a user key repeats a system key.
                dictionary.Add(pair.Key, pair.Value);
            }

            // Sorting fixes the parameter order, so the signature does not depend on insertion
            // order. Values are not URL-encoded. For example, {timestamp=1, consumer_key=k}
            // becomes "consumer_key=k&timestamp=1".
            dictionary = dictionary.OrderBy(it => it.Key).ToDictionary(p => p.Key, o => o.Value);

            StringBuilder builder = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in dictionary)
            {
                builder.AppendFormat("&{0}={1}", pair.Key, pair.Value);
            }
            string query = RemoveFirstAnd(builder);//移除开头的&

            return GetUtf8(query);
        }

        public static string GetStringB(string baseUrl, string apiStr, string strA, string consumerSecret)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("{0}{1}?{2}{3}", new object[] { baseUrl, apiStr, strA, consumerSecret });

            return GetUtf8(builder.ToString());
        }

        public static string GetStringC(string strB)
        {
            byte[] buffer = Encoding.UTF8.GetBytes(strB);

            // Each byte becomes two uppercase hex digits, so "ab" becomes "6162".
            return GetUtf8(GetHexString(buffer));
        }

        public static string CalcSignature(string strC)
        {
            return GetUtf8(EncryptToSHA1(strC));
        }

        public static string GetFinalUrl(string baseUrl, string apiStr, Dictionary<string, string> sysParamsDic, string sig)
        {

            // This mutates the caller's dictionary. Because Add throws on an existing "sig" key,
            // the same dictionary cannot go through this method twice.
            sysParamsDic.Add("sig", sig);

            // Reassignment only changes the local variable; the caller's dictionary keeps the
            // added sig in its original order.
            sysParamsDic = sysParamsDic.OrderBy(it => it.Key).ToDictionary(p => p.Key, o => o.Value);

            StringBuilder sysParamsResult = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in sysParamsDic)
            {
                sysParamsResult.AppendFormat("&{0}={1}", pair.Key, pair.Value);
            }
            string query = RemoveFirstAnd(sysParamsResult);//移除开头的&

            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("{0}{1}?{2}", baseUrl, apiStr, query);

            return GetUtf8(builder.ToString());
        }

        public static string RemoveFirstAnd(StringBuilder sb)
        {
            string txt = sb.ToString();
            // Only one leading "&" is removed, and an empty builder yields an empty string.
            if (txt.StartsWith("&"))
            {
                txt = txt.Remove(0, 1);
            }
            return txt;
        }

        public static string GetUtf8( string unicodeString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] encodedBytes = encoding.GetBytes(unicodeString);
            return encoding.GetString(encodedBytes);
        }

        public static string GetHexString(byte[] buffer)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < buffer.Length; i++)
            {
                int byteValue = buffer[i];
                if (byteValue < 0)
                {
                    byteValue += 0x100;
                }
                // Pads single-digit values, so 0x0A becomes "0A".
                if (byteValue < 0x10)
                {
                    builder.Append("0");
                }
                builder.Append(byteValue.ToString("X"));
            }

            return builder.ToString();
        }

        public static string EncryptToSHA1(string str)
        {
            Encoding encoding = Encoding.UTF8;
            // Lowercasing first means the uppercase hex from GetStringC is hashed as lowercase.
            // The result is 40 lowercase hex characters.
            byte[] bytes = encoding.GetBytes(str.ToLower());
            SHA1 sha = SHA1.Create();
            byte[] array = sha.ComputeHash(bytes);
            string hexString = GetHexString(array);
            return hexString.ToLower();
        }

        public static string GetTimeStamp()
        {
            // Seconds since the Unix epoch in UTC, with the double rounded to the nearest whole
            // second by Convert.ToInt64.
            return GetUtf8(Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString());
        }

        /// <summary>
        /// Encodes one character at a time and uppercases only the characters that change. For
        /// example, "a b/" becomes "a+b%2F".
        /// </summary>
        public static string UrlEncode(string temp, Encoding encoding)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < temp.Length; i++)
            {
                string unicodeStr = temp[i].ToString();
                string encodeStr = HttpUtility.UrlEncode(unicodeStr, encoding);
                if (unicodeStr == encodeStr)
                {
                    builder.Append(unicodeStr);
                }
                else
                {
                    builder.Append(encodeStr.ToUpper());
                }
            }
            return builder.ToString();
        }
    }
}
