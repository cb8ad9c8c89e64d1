/*
 * Collects static helpers for the service. Typed getters read GlobalConfig app settings through
 * CheckAppSettings, which throws when a key is absent, and they rethrow parse failures as
 * InvalidOperationException. Reflection copiers match properties by case-insensitive name and
 * convert values, and one of them uses ConvertIntDateTime to turn Unix-second strings into local
 * times. Further helpers read version records from Script/VersionRecord.config, list a version's
 * .sql files, validate strings with regexes, label payment keys and hash with MD5. UrlEncode
 * passes encoded bytes through UrlEncodeToBytes, CurrentUrlEncode and CurrentUrlEncodeToBytes to
 * CurrentUrlEncodeChar one byte at a time, while UrlDecode collects bytes through GetChar, GetInt
 * and WriteCharBytes and decodes them once at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;
using LorveZo.Service.Core.Enums;
using LorveZo.Service.Core.Entity;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.Collections;
using System.Security.Cryptography;

namespace LorveZo.Service.Core.Helpers
{
    public class Util
    {
        /// <summary>
        /// Text form of a zero date; TransSourceToDes maps a source string equal to it to
        /// 2001-01-01 instead of trying to parse it.
        /// </summary>
        public const string ErroTimestr = "0000-00-00 00:00:00";

        /// <summary>
        /// CheckAppSettings either returns true or throws, so a missing key raises
        /// InvalidOperationException; a present value that Int32.Parse rejects, such as "1.5" or
        /// "", is rethrown the same way with the key in the message.
        /// </summary>
        public static int GetIntSetting(string key)
        {
            if (CheckAppSettings(key))
            {
                try
                {
                    return Int32.Parse(GlobalConfig.Instance.AppSettingsCollection[key].Value);
                }
                catch
                {
                    throw new InvalidOperationException(string.Format("获取int类型的配置项：{0}失败", key));
                }
            }
            return 0;
        }

        /// <summary>
        /// Does not call CheckAppSettings: a missing key fails inside the try when .Value is read
        /// on null, so absent and unparsable values both end as the same InvalidOperationException.
        /// </summary>
        public static DateTime GetDateTimeSetting(string key)
        {
            try
            {
                return DateTime.Parse(GlobalConfig.Instance.AppSettingsCollection[key].Value);
            }
            catch
            {
                throw new InvalidOperationException(string.Format("获取datetime类型配置项{0}失败", key));
            }
        }

        /// <summary>
        /// Surrounding whitespace is trimmed, so " abc " is returned as "abc"; a missing key throws
        /// through CheckAppSettings.
        /// </summary>
        public static string GetStringSetting(string key)
        {
            if (CheckAppSettings(key))
            {
                return GlobalConfig.Instance.AppSettingsCollection[key].Value.Trim();
            }
            return string.Empty;
        }

        /// <summary>
        /// Boolean.Parse accepts only true or false, in any letter case and with surrounding
        /// whitespace; "1" or "yes" throws.
        /// </summary>
        public static bool GetBoolSetting(string key)
        {
            if (CheckAppSettings(key))
            {
                try
                {
                    return Boolean.Parse(GlobalConfig.Instance.AppSettingsCollection[key].Value);
                }
                catch
                {
                    throw new InvalidOperationException(string.Format("获取bool类型的配置项：{0}失败", key));
                }
            }
            return false;
        }

        public static double GetDoubleSetting(string key)
        {
            if (CheckAppSettings(key))
            {
                try
                {
                    return Convert.ToDouble(GlobalConfig.Instance.AppSettingsCollection[key].Value);
                }
                catch
                {
                    throw new InvalidOperationException(string.Format("获取double类型的配置项：{0}失败", key));
                }
            }
            return 0;
        }

        /// <summary>
        /// A null entry for key is turned into an exception here, never into a false result.
        /// </summary>
        private static bool CheckAppSettings(string key)
        {
            if (GlobalConfig.Instance.AppSettingsCollection[key] != null)
            {
                return true;
            }
            else
            {
                throw new InvalidOperationException(string.Format("缺少配置项：{0}", key));
            }
        }
        /// <summary>
        /// Runs action and hands any exception to exceptionHandler instead of letting it propagate;
        /// an exception thrown by the handler itself does propagate.
        /// </summary>
        public static void DoWork(Action action, Action<Exception> exceptionHandler)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                exceptionHandler(ex);
            }
        }

        /// <summary>
        /// 通过遍历引射原数据对象和目标对象的属性和值出现来匹配，性能不好，数据量大的时候不推荐
        /// </summary>
        /// <typeparam name="S">原对象类型</typeparam>
        /// <typeparam name="D">目标对象类型</typeparam>
        /// <returns></returns>
        public static D TransSourceToDes<S, D>(S source)
        {
            // Pairs each source property with destination properties of the same name, ignoring
            // case. The first successful set ends the inner loop, while a failed one is logged
            // before further name matches are tried. D needs a public parameterless constructor,
            // and properties with no match keep their defaults.
            D des = Activator.CreateInstance<D>();

            PropertyInfo[] sp = source.GetType().GetProperties();
            PropertyInfo[] dp = des.GetType().GetProperties();
            foreach (var sP in sp)
            {
                foreach (var dP in dp)
                {
                    if (sP.Name.ToLower() != dP.Name.ToLower())
                        continue;
                    try
                    {
                        //1,属性相同的直接拷贝                      
                                string sourceText = sP.GetValue(source, null) as string;
                        // sourceText is null whenever the source property is not a string, so the
                        // two string checks below are skipped for such values.
                        if (sP.PropertyType == dP.PropertyType)
                        {
                            dP.SetValue(des, sP.GetValue(source, null), null);
                        }
                        else if(sourceText==ErroTimestr)
                        {
                            // The zero-date sentinel becomes 2001-01-01; if the destination is not
                            // a DateTime, SetValue throws, and the pair is logged and skipped.
                            dP.SetValue(des, DateTime.Parse("2001-01-01"), null);
                        }
                        else if(sourceText=="false"||sourceText=="true")
                        {
                            // Only the exact lowercase strings reach here: "true" becomes 1 for an
                            // int destination, and otherwise the bool itself is set; "True" falls
                            // through to Convert.ChangeType.
                            bool sourceFlag=bool.Parse(sourceText);
                            if (dP.PropertyType==typeof(int))
                                dP.SetValue(des, sourceFlag? 1:0, null);
                            else
                             dP.SetValue(des,sourceFlag, null);
                        }
                        else  //2,类型不同，需要转化
                        {
                            // A string of positive seconds is read as a Unix timestamp, so "86400"
                            // becomes ConvertIntDateTime(86400), one day after the local-time
                            // epoch. Unparsable text, zero, negative values and non-string sources
                            // all become 2001-01-01.
                            if (dP.PropertyType == typeof(DateTime))
                            {
                                double seconds = 0;
                                    Double.TryParse(sourceText, out seconds);
                                if (seconds > 0)
                                {
                                    dP.SetValue(des, ConvertIntDateTime(seconds), null);
                                }
                                else
                                {
                                    dP.SetValue(des, DateTime.Parse("2001-01-01"), null);
                                }
                            }
                            else
                            {
                                // Other mismatches use Convert.ChangeType, so the string "12"
                                // becomes the int 12; a null value for a value-type destination or
                                // unconvertible text throws and is logged.
                                object obj = Convert.ChangeType(sP.GetValue(source, null), dP.PropertyType);                            
                                dP.SetValue(des, obj, null);
                            }
                            
                        }
                    }      
                    catch (Exception ex)
                    {
                        // After logging, continue tries any further destination property with the
                        // same name ignoring case; the break below is reached only after a
                        // successful set.
                        LogHelper.Instance.LogError(string.Format("对象转化错误,目标属性名称：{0} 目标类型：{1} 原值：{2}",dP.Name, dP.PropertyType, sP.GetValue(source, null)),ex);
                        continue;
                    }
                    break;
                }
            }
            return des;
        }



        /// <summary>
        /// 通过遍历引射原数据对象和目标对象的属性和值出现来匹配，性能不好，数据量大的时候不推荐
        /// </summary>
        /// <typeparam name="S">原对象类型</typeparam>
        /// <typeparam name="D">目标对象类型</typeparam>
        /// <returns></returns>
        public static void TransSourceToDes<S, D>(S source, D des)
        {
            // Uses the same name matching as above but fills an existing des: equal types are
            // copied and others go through Convert.ChangeType, with none of the sentinel,
            // true/false or Unix-seconds handling.
            PropertyInfo[] sp = source.GetType().GetProperties();
            PropertyInfo[] dp = des.GetType().GetProperties();
            foreach (var sP in sp)
            {
                foreach (var dP in dp)
                {
                    if (sP.Name.ToLower() != dP.Name.ToLower())
                        continue;
                    try
                    {
                        //1,属性相同的直接拷贝
                        if (sP.PropertyType == dP.PropertyType)
                        {
                            dP.SetValue(des, sP.GetValue(source, null), null);
                        }
                        else  //2,类型不同，需要转化
                        {
                            object obj = Convert.ChangeType(sP.GetValue(source, null), dP.PropertyType);
                            dP.SetValue(des, obj, null);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Instance.LogError("TransSourceToDes<S, D>对象转化错误", ex);
                        continue;
                    }
                    break;
                }
            }

        }
        /// <summary>
        /// 通过遍历引射原数据对象和目标对象的属性和值出现来匹配，性能不好，数据量大的时候不推荐
        /// </summary>
        /// <typeparam name="D">目标对象类型</typeparam>
        /// <returns></returns>
        public static D TransSourceToDes<D>(object source)
        {
            // Takes the source as object, so its runtime type supplies the properties. For
            // differing types, a null source value is skipped, which leaves the destination's
            // default, and a value that Convert.ChangeType rejects is replaced by null.
            D des = Activator.CreateInstance<D>();

            PropertyInfo[] sp = source.GetType().GetProperties();
            PropertyInfo[] dp = des.GetType().GetProperties();
            foreach (var sP in sp)
            {
                foreach (var dP in dp)
                {
                    if (sP.Name.ToLower() != dP.Name.ToLower())
                        continue;
                    try
                    {
                        //1,属性相同的直接拷贝
                        if (sP.PropertyType == dP.PropertyType)
                        {
                            dP.SetValue(des, sP.GetValue(source, null), null);
                        }
                        else  //2,类型不同，需要转化
                        {
                            var sourceValue = sP.GetValue(source, null);
                            if (sourceValue != null)
                            {
                                object obj = new object();
                                try
                                {
                                    obj = Convert.ChangeType(sourceValue, dP.PropertyType);
                                }
                                catch (Exception)
                                {

                                    obj = null;
                                }
                                // SetValue still runs with null after a failed conversion; if that
                                // throws, the outer catch logs it and tries the next name match.
                                dP.SetValue(des, obj, null);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Instance.LogError("对象转化错误", ex);
                        continue;
                    }
                    break;
                }
            }
            return des;
        }


        /// <summary>
        /// 通过遍历引射原数据对象和目标对象的属性和值出现来匹配，性能不好，数据量大的时候不推荐
        /// </summary>
        /// <typeparam name="S">原对象类型</typeparam>
        /// <typeparam name="D">目标对象类型</typeparam>
        /// <returns></returns>
        public static void TransSourceToDes2<S, D>(S source, D des)
        {
            // Same body as the two-argument TransSourceToDes overload; only the log message
            // differs.
            PropertyInfo[] sp = source.GetType().GetProperties();
            PropertyInfo[] dp = des.GetType().GetProperties();
            foreach (var sP in sp)
            {
                foreach (var dP in dp)
                {
                    if (sP.Name.ToLower() != dP.Name.ToLower())
                        continue;
                    try
                    {
                        //1,属性相同的直接拷贝
                        if (sP.PropertyType == dP.PropertyType)
                        {
                            dP.SetValue(des, sP.GetValue(source, null), null);
                        }
                        else  //2,类型不同，需要转化
                        {
                            object obj = Convert.ChangeType(sP.GetValue(source, null), dP.PropertyType);
                            dP.SetValue(des, obj, null);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Instance.LogError("TransSourceToDes2对象转化错误", ex);
                        continue;
                    }
                    break;
                }
            }
        }
        /// <summary>
        /// 整数型转化为datetime类型
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static DateTime ConvertIntDateTime(double d)
        {
            // Interprets d as seconds since 1970-01-01 UTC and returns local time.
            // TimeZone.ToLocalTime treats the unspecified-kind epoch as UTC, so in UTC+8 the base
            // is 1970-01-01 08:00 and d = 3600 gives 09:00.
            return TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(d);
        }

        /// <summary>
        /// Inverse of ConvertIntDateTime: returns the seconds between time and the same local
        /// epoch, ignoring time's Kind; 1970-01-01 09:00 in UTC+8 gives 3600.
        /// </summary>
        public static double ConvertDateTimeInt(System.DateTime time)
        {
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            return (time - startTime).TotalSeconds;
        }

        /// <summary>
        /// 通过标签名字过去xml的列表
        /// </summary>
        /// <param name="tagName"></param>
        /// <returns></returns>
        public static IEnumerable<T> GetXmlNodes<T>(string tagName) where T : class
        {
            List<T> ts = new List<T>();
            // Looks for Script/VersionRecord.config under the current directory, then under the
            // application base directory, and throws FileNotFoundException if neither exists.
            string path = Path.Combine(Environment.CurrentDirectory, "Script", "VersionRecord.config");
            if (!System.IO.File.Exists(path))
            {
                path = string.Format(@"{0}\Script\{1}", AppDomain.CurrentDomain.BaseDirectory, "VersionRecord.config");
                if (!System.IO.File.Exists(path))
                    throw new System.IO.FileNotFoundException(string.Format("找不到配置文件:{0}", "VersionRecord.config"));
            }
            XElement xElement = XElement.Load(path);
            // Descendants matches elements named tagName at any depth; each element becomes a new
            // T, which needs a public parameterless constructor.
            IEnumerable<XElement> nodes = from p in xElement.Descendants(tagName)
                                          select p;
            foreach (var item in nodes)
            {
                var obj = Activator.CreateInstance(typeof(T)) as T;
                if (item.HasAttributes)
                {
                    foreach (var attr in item.Attributes())
                    {
                        // Each attribute sets the first property whose name matches ignoring case,
                        // converting the attribute text with Convert.ChangeType; attributes with
                        // no matching property are ignored, and unconvertible text throws out of
                        // the method. Example: Order="3" on a T with an int Order property sets 3.
                        var attrName = attr.Name.ToString();
                        var finder = from proper in obj.GetType().GetProperties()
                                     where proper.Name.ToLower().Equals(attrName.ToLower())
                                     select proper;
                        if (finder != null)
                        {

                            var proper = finder.FirstOrDefault();
                            if (proper != null)
                            {
                                //字符串类型转化为目标类型
                                proper.SetValue(obj, Convert.ChangeType(item.Attribute(attrName).Value, proper.PropertyType), null);
                            }
                        }
                    }
                }
                // Elements without attributes still add a T left at its defaults.
                ts.Add(obj);
            }
            return ts;
        }

        /// <summary>
        /// 某个版本文件夹中的sql文件名称
        /// </summary>
        /// <param name="versinName"></param>
        /// <returns></returns>
        public static string[] GetSqlFileNames(string versinName)
        {
            // Tries Script/versinName under the current directory, then under the base directory.
            // If neither exists, the miss is logged and null is returned; otherwise the result
            // holds the full paths of the .sql files directly inside that folder.
            string dirctory = Path.Combine(Environment.CurrentDirectory, "Script", versinName);
            if (!Directory.Exists(dirctory))
            {
                dirctory = Path.Combine(@AppDomain.CurrentDomain.BaseDirectory, "Script", versinName);
                if (!Directory.Exists(dirctory))
                {
                    LogHelper.Instance.LogError(string.Format("根据版本名称获取该版本的升级文件名称 目录路径不存在 dirctory:{0}", dirctory));
                }
            }
            string[] sqlFiles = null;
            if (Directory.Exists(dirctory))
            {
                sqlFiles = Directory.GetFiles(dirctory, "*.sql");
            }
            return sqlFiles;
        }

        /// <summary>
        /// 是否是合法的手机号码
        /// </summary>
        public static bool IsMobile(string s)
        {
            // Accepts exactly eleven ASCII digits starting with 1, such as 12345678901; null or
            // empty input returns false before the regex runs.
            if (string.IsNullOrEmpty(s))
                return false;
            string strRegex = "^(1)[0-9]{10}$";
            Regex re = new Regex(strRegex);
            return re.IsMatch(s);
        }

        /// <summary>
        /// 是否为整数
        /// </summary>
        public static bool IsInteger(string s)
        {
            // The pattern also matches the empty string, so "" returns true; \d matches any
            // Unicode decimal digit, and a null s throws from Regex.IsMatch.
            string pattern = @"^\d*$";
            return Regex.IsMatch(s, pattern);

        }

        /// <summary>
        /// 是否为两位小数
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static bool IsTwoDecimal(string s)
        {
            // Needs one or more digits, optionally followed by one character and one or two
            // digits: "3" and "3.14" pass, while "3.145" and ".5" fail.
            string pattern = @"^[0-9]+(.[0-9]{1,2})?$";
            return Regex.IsMatch(s, pattern);

        }

        /// <summary>
        /// 根据付款方式的键获取值
        /// </summary>
        public static string GetCheckTypeName(string checkType)
        {
            // Unknown keys and null return string.Empty. The key set overlaps
            // CommandTypes.PayTypeDic but differs from it: dead_account, mobile_bank and unite
            // exist only here, cash_coupon exists only there, and card has a different label.
            string typeName = string.Empty;
            switch (checkType)
            {
                case "cash": typeName = "现金"; break;
                case "card": typeName = "卡内余额"; break;
                case "bank": typeName = "银行卡"; break;
                case "ious": typeName = "挂账"; break;
                case "dead_account": typeName = "死账"; break;
                case "mobile_bank": typeName = "手机网银"; break;
                case "unite": typeName = "联合结账"; break;
                case "custom": typeName = "自定义收款"; break;
                case "online": typeName = "在线支付"; break;
                case "wxpay": typeName = "微信支付"; break;
                case "alipay": typeName = "支付宝"; break;
                default: break;
            }
            return typeName;
        }

        /// <summary>
        /// 十六进制数字
        /// </summary>
        private static char[] hexChars = "0123456789abcdef".ToCharArray();

        /// <summary>
        /// md5编码方法             
        /// </summary>
        public static string Md5(string password)
        {
            // Encoding.Default depends on the platform and, on .NET Framework, on the system code
            // page, so non-ASCII input can hash differently across machines. The result is 32
            // lowercase hex characters, and null or empty input gives string.Empty.
            if (!string.IsNullOrEmpty(password))
            {
                Byte[] clearBytes = Encoding.Default.GetBytes(password);
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                Byte[] hashedBytes = md5.ComputeHash(clearBytes);
                string strResult = BitConverter.ToString(hashedBytes).Replace("-", "");
                if (string.IsNullOrEmpty(strResult))
                {
                    return string.Empty;
                }
                return strResult.ToLower();
            }
            return string.Empty;
        }

        #region UrlDecode and UrlEncode methods

        public static string UrlDecode(string str)
        {
            return Util.UrlDecode(str, Encoding.UTF8);
        }

        public static string UrlDecode(string s, Encoding e)
        {
            // Input with neither '%' nor '+' is returned as is, skipping byte collection.
            if (null == s)
                return null;

            if (s.IndexOf('%') == -1 && s.IndexOf('+') == -1)
                return s;

            if (e == null)
                e = Encoding.UTF8;

            long len = s.Length;
            // Decoded bytes are gathered first and turned into text once at the end with e, so a
            // run of escapes such as %E4%B8%AD forms one UTF-8 character.
            List<byte> bytes = new List<byte>();

            for (int i = 0; i < len; i++)
            {
                char ch = s[i];

                // A '%' counts as an escape only if at least two characters follow and the next
                // one is not '%'; otherwise it falls through to the literal path below.
                if (ch == '%' && i + 2 < len && s[i + 1] != '%')
                {
                    int c;

                    // %uXXXX needs four characters after 'u', and i += 5 plus the loop increment
                    // skips all six; for example, %u0041 yields 'A'.
                    if (s[i + 1] == 'u' && i + 5 < len)
                    {
                        // unicode hex sequence
                        c = Util.GetChar(s, i + 2, 4);

                        // If the four digits are not all hex, only '%' is written, and 'u' and the
                        // following characters are then copied literally.
                        if (c == -1)
                            WriteCharBytes(bytes, '%', e);
                        else
                        {
                            WriteCharBytes(bytes, (char)c, e);
                            i += 5;
                        }
                    }
                    else if ((c = Util.GetChar(s, i + 1, 2)) != -1)
                    {
                        // Two hex digits give one raw byte, so %41 gives 0x41, and i += 2 skips
                        // the digits.
                        WriteCharBytes(bytes, (char)c, e);
                        i += 2;
                    }
                    else
                    {
                        // A '%' followed by non-hex characters is kept literally.
                        WriteCharBytes(bytes, '%', e);
                    }

                    continue;
                }

                // '+' decodes to a space, so "a+b" becomes "a b".
                if (ch == '+')
                    WriteCharBytes(bytes, ' ', e);
                else
                    WriteCharBytes(bytes, ch, e);
            }

            byte[] buf = bytes.ToArray();
            bytes = null;
            return e.GetString(buf, 0, buf != null ? buf.Length : 0);
        }

        /// <summary>
        /// Characters above 255 are encoded with e; all others, including 128 to 255, are added as
        /// the single byte equal to their code.
        /// </summary>
        private static void WriteCharBytes(IList buf, char ch, Encoding e)
        {
            if (ch > 255)
                foreach (byte b in e.GetBytes(ch.ToString()))
                    buf.Add(b);
            else
                buf.Add((byte)ch);
        }

        /// <summary>
        /// Parses length hex digits starting at offset into an int and returns -1 on any non-hex or
        /// non-ASCII character; "4E2D" gives ((4*16+14)*16+2)*16+13 = 20013. Callers check the
        /// bounds beforehand.
        /// </summary>
        private static int GetChar(string str, int offset, int length)
        {
            int val = 0;
            int end = length + offset;
            for (int i = offset; i < end; i++)
            {
                char c = str[i];

                if (c > 127)
                    return -1;

                int current = Util.GetInt((byte)c);

                if (current == -1)
                    return -1;

                val = (val << 4) + current;
            }

            return val;
        }

        /// <summary>
        /// Maps one hex digit in either case to 0-15, and anything else to -1.
        /// </summary>
        private static int GetInt(byte b)
        {
            char c = (char)b;
            if (c >= '0' && c <= '9')
                return c - '0';

            if (c >= 'a' && c <= 'f')
                return c - 'a' + 10;

            if (c >= 'A' && c <= 'F')
                return c - 'A' + 10;

            return -1;
        }

        public static string UrlEncode(string str)
        {
            return Util.UrlEncode(str, Encoding.UTF8);
        }

        /// <summary>
        /// Null and empty input return early. Otherwise a first scan returns s unchanged when every
        /// character is an ASCII letter, a digit or one of ! ( ) * - . _, and any other character
        /// causes the whole string to be encoded.
        /// </summary>
        public static string UrlEncode(string s, Encoding Enc)
        {
            if (null == s)
                return null;

            if (s == "")
                return "";

            bool needEncode = false;
            int len = s.Length;
            for (int i = 0; i < len; i++)
            {
                char c = s[i];
                if ((c < '0') || (c < 'A' && c > '9') || (c > 'Z' && c < 'a') || (c > 'z'))
                {
                    if (Util.NotEncoded(c))
                        continue;

                    needEncode = true;
                    break;
                }
            }

            if (!needEncode)
                return s;

            // avoided GetByteCount call
            byte[] bytes = new byte[Enc.GetMaxByteCount(s.Length)];
            // Only the first realLen bytes hold the encoded string and the rest of the worst-case
            // buffer is ignored; the escaped output is pure ASCII.
            int realLen = Enc.GetBytes(s, 0, s.Length, bytes, 0);
            return Encoding.ASCII.GetString(Util.UrlEncodeToBytes(bytes, 0, realLen));
        }

        /// <summary>
        /// 编码
        /// </summary>
        /// <param name="bytes">编码内容</param>
        /// <param name="offset">偏移量</param>
        /// <param name="count">截取长度</param>
        /// <returns></returns>
        public static byte[] UrlEncodeToBytes(byte[] bytes, int offset, int count)
        {
            // Null input gives null, whereas CurrentUrlEncodeToBytes throws for it.
            if (bytes == null)
                return null;

            return Util.CurrentUrlEncode(bytes, offset, count);
        }

        /// <summary>
        /// 判断不需要转义字符字母数字和'- _ . ! * ( )'不需要转义
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static bool NotEncoded(char c)
        {
            // Lists the punctuation that passes through unescaped; letters and digits are handled
            // by the callers' range checks.
            return (c == '!' || c == '(' || c == ')' || c == '*' || c == '-' || c == '.' || c == '_');
        }

        protected static byte[] CurrentUrlEncode(byte[] bytes, int offset, int count)
        {
            return Util.CurrentUrlEncodeToBytes(bytes, offset, count);
        }

        /// <summary>
        /// 对字节数组进行编码
        /// </summary>
        /// <param name="bytes">编码内容</param>
        /// <param name="offset">偏移量</param>
        /// <param name="count">截取长度</param>
        /// <returns></returns>
        protected static byte[] CurrentUrlEncodeToBytes(byte[] bytes, int offset, int count)
        {
            // An empty array returns empty before the range checks, so offset 0 is accepted for
            // it; otherwise offset must index inside the array, and offset + count must not go
            // past its end.
            if (bytes == null)
                throw new ArgumentNullException("bytes");

            int len = bytes.Length;
            if (len == 0)
                return new byte[0];

            if (offset < 0 || offset >= len)
                throw new ArgumentOutOfRangeException("offset");

            if (count < 0 || count > len - offset)
                throw new ArgumentOutOfRangeException("count");

            // Each byte is widened to a char in 0-255 and escaped on its own, so a multi-byte
            // UTF-8 character becomes several %xx groups.
            MemoryStream result = new MemoryStream(count);
            int end = offset + count;
            for (int i = offset; i < end; i++)
                Util.CurrentUrlEncodeChar((char)bytes[i], result, false);

            return result.ToArray();
        }

        /// <summary>
        /// Encode单个字符
        /// </summary>
        /// <param name="c">需要UrlEncode的字符，用于对十六进制数的输出进行赋值</param>
        /// <param name="result">写入缓冲流</param>
        /// <param name="isUnicode">判断是否采用utf-8编码</param>
        protected static void CurrentUrlEncodeChar(char c, Stream result, bool isUnicode)
        {
            // Characters above 255 become %u plus four lowercase hex digits, so code 0x4E2D gives
            // %u4e2d.
            if (c > 255)
            {
                int idx;
                int i = (int)c;

                result.WriteByte((byte)'%');
                result.WriteByte((byte)'u');
                idx = i >> 12;
                result.WriteByte((byte)hexChars[idx]);
                idx = (i >> 8) & 0x0F;
                result.WriteByte((byte)hexChars[idx]);
                idx = (i >> 4) & 0x0F;
                result.WriteByte((byte)hexChars[idx]);
                idx = i & 0x0F;
                result.WriteByte((byte)hexChars[idx]);
                return;
            }

            if (c > ' ' && Util.NotEncoded(c))
            {
                result.WriteByte((byte)c);
                return;
            }
            // Space becomes '+', which UrlDecode turns back into a space.
            if (c == ' ')
            {
                result.WriteByte((byte)'+');
                return;
            }
            // Other characters outside 0-9, A-Z and a-z become % plus two lowercase hex digits:
            // '/' (0x2F) gives %2f, and byte 0xE4 gives %e4. When isUnicode is set, values above
            // 127 get %u00 instead, giving %u00e4; the byte-array caller always passes false.
            if ((c < '0') ||
                (c < 'A' && c > '9') ||
                (c > 'Z' && c < 'a') ||
                (c > 'z'))
            {
                if (isUnicode && c > 127)
                {
                    result.WriteByte((byte)'%');
                    result.WriteByte((byte)'u');
                    result.WriteByte((byte)'0');
                    result.WriteByte((byte)'0');
                }
                else
                    result.WriteByte((byte)'%');

                int idx = ((int)c) >> 4;
                result.WriteByte((byte)hexChars[idx]);
                idx = ((int)c) & 0x0F;
                result.WriteByte((byte)hexChars[idx]);
            }
            else
                result.WriteByte((byte)c);
        }

        #endregion
    }
}
