// Plain stand-in for the jTTS text-to-speech engine binding that MiviDor.Speech.JttsHandler calls.
// The engine is a native program and is not rebuilt: every call answers ErrNoEngine, so the
// handler sees a failed call, as with an engine that is not installed.
namespace MiviDor.Speech
{
    public static class Jtts
    {
        /// <summary>Code returned by every call: no engine is installed.</summary>
        public const int ErrNoEngine = 1;

        public struct JTTS_CONFIG
        {
            public int nVolume;
            public ushort nCodePage;
        }

        public static int jTTS_Init(string libPath, string serialNo) { return ErrNoEngine; }

        public static int jTTS_Get(out JTTS_CONFIG config)
        {
            config = new JTTS_CONFIG();
            return ErrNoEngine;
        }

        public static int jTTS_Set(ref JTTS_CONFIG config) { return ErrNoEngine; }

        public static int jTTS_Play(string text, int flag) { return ErrNoEngine; }

        public static int jTTS_Stop() { return ErrNoEngine; }

        public static int jTTS_Pause() { return ErrNoEngine; }

        public static int jTTS_Resume() { return ErrNoEngine; }

        public static int jTTS_GetStatus() { return ErrNoEngine; }

        public static int jTTS_End() { return ErrNoEngine; }
    }
}
