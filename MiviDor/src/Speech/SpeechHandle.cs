/*
 * Speaks queued text one item at a time on a single background loop. Speek queues text from a
 * task, and RecvEnQueue adds it under a lock and wakes the loop. Speak dequeues until the queue is
 * empty, then blocks on an AutoResetEvent. Init must be called once to start the loop, and text
 * queued before that waits. Also plays a sound file in a loop and counts the frames of an AMR file
 * to give its length in whole seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace MiviDor.Speech
{
    public class SpeechHandle
    {
        static readonly JttsHandler Jtts = new JttsHandler();

        static readonly Queue<string> SpeekQue = new Queue<string>();

        static readonly object LockObject = new object();

        /// <summary>
        /// Starts true, so the loop blocks until the first message arrives.
        /// </summary>
        static bool _recvPauseFlag = true;

        /// <summary>
        /// An AutoResetEvent keeps a Set that arrives while the loop is not waiting. A message
        /// queued just as the loop pauses therefore still lets the next WaitOne return at once.
        /// </summary>
        static readonly AutoResetEvent RecvDetailCollectedEvent = new AutoResetEvent(false);

        public static void Init()
        {
            Observable.Start(Speak);
        }

        public static void Speek(string text)
        {
            Task.Factory.StartNew(RecvEnQueue, text);
        }

        private static void Speak()
        {
            while (true)
            {
                if (_recvPauseFlag)
                {
                    RecvDetailCollectedEvent.WaitOne();
                }
                var text = RecvDeQueue();
                if (!string.IsNullOrEmpty(text))
                {
                    try
                    {
                        Jtts.Speak(text);
                        // A fixed 5-second pause follows each utterance before the next is taken.
                        // If speaking throws, End is called on the engine and the loop goes on
                        // with the next item.
                        Thread.Sleep(5000);
                    }
                    catch (Exception)
                    {
                        End();
                    }
                }
                else
                {
                    RecvPause();
                }
            }
        }

        /// <summary>
        /// 信息入队列
        /// </summary>
        public static void RecvEnQueue(object msg)
        {
            // The object parameter matches the Task.Factory.StartNew state overload used by Speek.
            // Null is ignored, and any other value is queued as its ToString().
            if (msg == null)
                return;
            lock (LockObject)
            {
                SpeekQue.Enqueue(msg.ToString());
            }
            RecvResume();
        }

        /// <summary>
        /// 信息出队列
        /// </summary>
        private static string RecvDeQueue()
        {
            lock (LockObject)
            {
                if (SpeekQue.Count <= 0)
                    return "";

                return SpeekQue.Dequeue();

            }
        }

        public static void RecvResume()
        {
            _recvPauseFlag = false;
            RecvDetailCollectedEvent.Set();
        }

        public static void RecvPause()
        {
            _recvPauseFlag = true;
        }

        public static void End()
        {
            if (Jtts != null)
            {
                Jtts.End();
            }
        }

        public static void Play(string soundPath)
        {
            var sp = new System.Media.SoundPlayer
            {
                SoundLocation = soundPath
            };
            // Starts looped playback of the file at soundPath.
            sp.PlayLooping();
        }

        /// <summary>
        /// 使用方式：传入语音文件的路径，下面方法会返回该文件的播放时长(秒数)
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static long GetAmrFileDuration(string fileName)
        {
            long duration;
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            long file_len = 0;
            int amr_band_byte_count = 6;
            // After the 6-byte header, each step reads one frame header byte and takes bits 3 to 6
            // as an index into FRAMESIZEBYTE. It then skips that many bytes plus the header byte,
            // so indexes 9 to 15 advance by one byte.
            int[] FRAMESIZEBYTE = { 12, 13, 15, 17, 19, 20, 26, 31, 5, 0, 0, 0, 0, 0, 0, 0 };
            file_len += amr_band_byte_count;
            long file_length = fs.Length;
            byte[] _1BYTE = new byte[1];
            int count = 0;
            while (file_len < file_length)
            {
                fs.Seek(file_len, SeekOrigin.Begin); //游标后移
                if (1 != fs.Read(_1BYTE, 0, 1)) break;
                byte FT = (byte)((_1BYTE[0] >> 3) & 0x0F); //用右移和掩码获取包头中的FT       
                file_len += (FRAMESIZEBYTE[FT] + 1); //跳到下一帧
                count++;
            }
            // Integer division truncates, so 149 frames give 2980 / 1000 = 2 seconds. A file of 6
            // bytes or less gives 0.
            duration = count * 20 / 1000; //每帧20毫秒，帧数乘以20再除以1000得到秒数

            fs.Close();
            return duration;
        }
    }
}
