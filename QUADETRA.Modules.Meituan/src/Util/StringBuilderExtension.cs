/*
 * AppendFormatedLine overloads append composite-format text and then the environment newline.
 * Calls with one to three arguments bind to the fixed overloads, and other counts use the params
 * version.
 */
using System.Text;

namespace WpfClient.Modules.Meituan.Util
{
    public static class StringBuilderExtension
    {
        public static void AppendFormatedLine(this StringBuilder sb, string format, object arg0)
        {
            sb.AppendFormat(format, arg0);
            sb.AppendLine();
        }

        public static void AppendFormatedLine(this StringBuilder sb, string format, object arg0, object arg1)
        {
            sb.AppendFormat(format, arg0, arg1);
            sb.AppendLine();
        }

        public static void AppendFormatedLine(this StringBuilder sb, string format, object arg0, object arg1, object arg2)
        {
            sb.AppendFormat(format, arg0, arg1, arg2);
            sb.AppendLine();
        }

        public static void AppendFormatedLine(this StringBuilder sb, string format, params object[] args)
        {
            // A placeholder index past the arguments throws FormatException before the newline is
            // appended.
            sb.AppendFormat(format, args);
            sb.AppendLine();
        }
    }
}
