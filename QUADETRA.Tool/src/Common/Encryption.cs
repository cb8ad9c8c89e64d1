using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace LorveZo.Tool.Common
{
   public class Encryption
    {
       /// <summary>
       /// md5加密
       /// </summary>
       public static string Md5Encrypt(string input)
       {
           string cl = input;
           MD5 md5 = MD5.Create();
           byte[] s = md5.ComputeHash(Encoding.UTF8.GetBytes(cl));
           StringBuilder sb = new StringBuilder();
           for (int i = 0; i < s.Length; i++)
           {
               sb.Append(s[i].ToString("x2"));
           }
           return sb.ToString().ToLower();
       }
    }
}
