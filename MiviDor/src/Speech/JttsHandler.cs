/*
 * Wraps the static Jtts speech API behind one instance. The constructor starts the engine, reads
 * its current settings and writes them back with only the code page changed to that of the process
 * default encoding. Speak, Stop, Pause, Resume and Status forward to the matching Jtts call and
 * send any nonzero result to JttsErrMsg. End shuts the engine down. Exceptions are caught only
 * during construction; the other methods let them propagate.
 */
using System;
using System.Text;
using LorveZo.Tool;
using LorveZo.Tool.Config;

namespace MiviDor.Speech
{
    public  class JttsHandler
    {
        /// <summary>
        /// Counts reported failures and stops growing at 3.
        /// </summary>
        private int _hintNum = 0;

        public JttsHandler()
        {
            try
            {
                int iResult = Jtts.jTTS_Init(null, null);

                Jtts.JTTS_CONFIG struJTTSConfig = new Jtts.JTTS_CONFIG();
                struJTTSConfig.nVolume = 14;
                iResult = Jtts.jTTS_Get(out struJTTSConfig);

                // Only the code page is replaced in the struct fetched by jTTS_Get, so every other
                // engine setting goes back unchanged through jTTS_Set.
                struJTTSConfig.nCodePage = (ushort)System.Text.Encoding.Default.CodePage;
                Jtts.jTTS_Set(ref struJTTSConfig);
            }
            catch (Exception ex)
            {
                // An init failure is logged and swallowed, so the constructor still returns and
                // later calls reach an uninitialised engine.
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
            }
        }

        private void JttsErrMsg(int iErr)
        {
            // After three failures the counter stays at 3. Later errors change nothing.
            if (_hintNum < 3)
            {
                _hintNum++;
            }
        }

        /// <summary>
        /// Returns 0 on success, otherwise the engine's nonzero code unchanged.
        /// </summary>
        public int Speak(string str)
        {
            int iResult = Jtts.jTTS_Play(str, 0);
            if (0 != iResult)
            {
                JttsErrMsg(iResult);
                return iResult;
            }
            return 0;
        }

        public void Stop()
        {
            int iResult = Jtts.jTTS_Stop();
            if (0 != iResult)
            {
                JttsErrMsg(iResult);
            }
        }

        public void Pause()
        {
            int iResult = Jtts.jTTS_Pause();
            if (0 != iResult)
            {
                JttsErrMsg(iResult);
            }
        }

        public void Resume()
        {
            int iResult = Jtts.jTTS_Resume();
            if (0 != iResult)
            {
                JttsErrMsg(iResult);
            }
        }

        public void Status()
        {
            int iResult = Jtts.jTTS_GetStatus();
            if (0 != iResult)
            {
                // The status value is shifted down by 10 before reporting, e.g. a status of 12 is
                // passed on as 2.
                JttsErrMsg(iResult - 10);
            }
        }

        public void End()
        {
            Jtts.jTTS_End();
        }
    }
}
