// Stand-in for the ErrorJson library of the external error-feedback program: the report model the
// kitchen display fills in on a crash, and the writer that leaves it as a file for ErrorFeedback.exe.
using System;
using System.IO;
using System.Text;

namespace ErrorJson
{
    /// <summary>Crash report handed to the feedback program.</summary>
    public class JsonMode
    {
        public string AppFile { get; set; }
        public string AppName { get; set; }
        public string ErrorTitle { get; set; }
        public string ErrorInfo { get; set; }
        public string SecretKey { get; set; }
        public string EmailName { get; set; }
    }

    /// <summary>Writes the serialised report where the feedback program reads it.</summary>
    public static class JsonHande
    {
        /// <summary>Report file, in the program's folder.</summary>
        public static string FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ErrorJson.json");

        public static void WriteFile(string json)
        {
            File.WriteAllText(FileName, json, Encoding.UTF8);
        }
    }
}
