/*
 * Extension methods that turn text into an int and fill placeholder templates. StringToInt tries
 * an integer parse first, then a double parse with rounding, and yields 0 otherwise. Both
 * ReplaceValues overloads strip braces from each template token to get a lookup key, then
 * substitute that key's value into the template. The list overload repeats this for each data row
 * and joins the results line by line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace LorveZo.Tool.Common
{
    public static class StringEx
    {
        /// <summary>
        /// string强转int 
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static int StringToInt(this string str)
        {
            // Stays 0 when both parses fail, because TryParse sets its out value to 0 on failure.
            int iReturn = 0;
            if (string.IsNullOrEmpty(str))
            {
                return 0;
            }
            if (!int.TryParse(str, out iReturn))
            {
                double doubleValue = 0;
                if (double.TryParse(str, out doubleValue))
                {
                    // Convert.ToInt32 rounds half to even, so "2.5" gives 2 and "3.5" gives 4; a
                    // value outside the int range such as "1e20" throws OverflowException.
                    iReturn = Convert.ToInt32(doubleValue);
                }
            }
            return iReturn;
        }

        public static StringBuilder ReplaceValues(this string strTemplate, IList<string> templateList, IList<HashtableIndexer> replaceList)
        {
            StringBuilder returnStr = new StringBuilder();
            if (string.IsNullOrEmpty(strTemplate))
            {
                return returnStr;
            }

            if (templateList == null || !templateList.Any())
            {
                return returnStr;
            }

            if (replaceList == null || !replaceList.Any())
            {
                return returnStr;
            }

            foreach (HashtableIndexer replaceData in replaceList)
            {
                // Each row starts again from the untouched template, so one row's values never
                // carry into the next.
                string tempStr = strTemplate; foreach (string template in templateList)
                {
                    // A token such as "{name}" becomes the key "name"; a token made only of braces
                    // gives an empty key and is skipped.
                    string key = template.Replace("{", string.Empty).Replace("}", string.Empty);
                    if (!string.IsNullOrEmpty(key))
                    {
                        // The token itself is the regex pattern and the value is the replacement,
                        // so Regex.Replace interprets regex metacharacters in the token and $
                        // sequences in the value.
                        tempStr = Regex.Replace(tempStr, template, replaceData[key]);
                    }
                }
                returnStr.AppendLine(tempStr);
            }
            return returnStr;
        }

        public static string ReplaceValues(this string strTemplate, IList<string> templateList, HashtableIndexer replaceData)
        {
            string returnStr = string.Empty;
            if (string.IsNullOrEmpty(strTemplate))
            {
                return returnStr;
            }

            if (templateList == null || !templateList.Any())
            {
                return returnStr;
            }

            if (replaceData == null)
            {
                return returnStr;
            }

            returnStr = strTemplate;
            foreach (string template in templateList)
            {
                string key = template.Replace("{", string.Empty).Replace("}", string.Empty);
                if (!string.IsNullOrEmpty(key))
                {
                    returnStr = Regex.Replace(returnStr, template, replaceData[key]);
                }
            }
            return returnStr;
        }
    }
}
