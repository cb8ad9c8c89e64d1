/*
 * Sends alert e-mails through a fixed SMTP account without blocking the caller. SendMessageByThead
 * packs title, body and recipients into a MessageContent and queues SendMessage on the thread
 * pool. SendMessage builds the message and sends it. Any failure there is discarded, so callers
 * never learn whether a mail went out.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Mail;
using System.Threading;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.Config;

namespace LorveZo.Tool.Common
{
    public class SmtpHelper
    {
        // QQ企业邮箱SMTP服务参数
        private static readonly string host = "smtp.exmail.qq.com";
        private static readonly string account = "alerts@mailer.example";
        private static readonly string passwrod = "<SMTP_PASSWORD>";
        private static readonly string fromEmail = "alerts@mailer.example";
        private static readonly string toEmail = "engineers@mailer.example";

        /// <summary>
        /// 以线程方式发送邮件
        /// </summary>
        /// <param name="strTitle">邮件标题</param>
        /// <param name="strContent">邮件内容</param>
        /// <param name="toEml">收件人邮箱，多个用;分割</param>
        public static void SendMessageByThead(string strTitle, string strContent, string toEml = "")
        {
            MessageContent mc = new MessageContent();
            mc.title = strTitle;
            mc.content = strContent;
            // A null or empty recipient falls back to the built-in default address.
            mc.destEmail = string.IsNullOrEmpty(toEml) ? toEmail : toEml;

            ThreadPool.QueueUserWorkItem(SendMessage, mc);
        }

        // 发送邮件
        private static void SendMessage(object data)
        {
            try
            {
                SmtpClient client = new SmtpClient();
                MessageContent mc = data as MessageContent;
                MailMessage mail = new MailMessage();
                client.Host = host;
                client.EnableSsl = true;
                client.UseDefaultCredentials = false;
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                client.Credentials = new NetworkCredential(account, passwrod);
                MailAddress from = new MailAddress(fromEmail, "C#PHP");
                mail.Subject = mc.title;
                mail.From = from;
                // Semicolon-separated recipients are turned into the comma-separated form
                // MailAddressCollection.Add accepts, e.g. a@x;b@y becomes a@x,b@y.
                mail.To.Add(mc.destEmail.Replace(';', ','));
                mail.Body = mc.content;
                mail.SubjectEncoding = Encoding.UTF8;
                // The subject is UTF-8 while the HTML body is encoded as GB2312.
                mail.BodyEncoding = Encoding.GetEncoding("GB2312");
                mail.IsBodyHtml = true;
                mail.Priority = MailPriority.Normal;
                client.Send(mail);
            }
            catch(Exception)
            {
            }
        }
    }

    /// <summary>
    /// 邮件内容
    /// </summary>
    public class MessageContent
    {
        /// <summary>
        /// 邮件标题
        /// </summary>
        public string title { get; set; }
        /// <summary>
        /// 邮件内容
        /// </summary>
        public string content { get; set; }
        /// <summary>
        /// 收件人邮箱
        /// </summary>
        public string destEmail { get; set; }
    }
}
