/*
 * Maps a sound key to a WAV file name, loads that file as a resource from the Sound folder of the
 * executing assembly, and plays it. Several keys are aliases for one file, such as "msg" and "1"
 * both giving newOrder.wav. Keys missing from the table are logged and otherwise ignored.
 */
namespace WpfClient.Modules.Baidu.NativeCode
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Resources;

    /// <summary>
    /// 百度浏览器 播放器
    /// </summary>
    public class BaiduSoundPlayer
    {
        /// <summary>
        /// 资源
        /// </summary>
        private readonly Dictionary<string, string> _soundDictionary = new Dictionary<string, string>
        {
            {"alarm", "alarm.wav"},
            {"alarm.wav", "alarm.wav"},
            {"newOrder", "newOrder.wav"},
            {"msg", "newOrder.wav"},
            {"1", "newOrder.wav"},
            {"reservation", "reservation.wav"},
            {"reminder", "reminder.wav"},
            {"cuidan.wav", "reminder.wav"},
            {"2", "reminder.wav"},
            {"requestCancelOrder", "requestCancelOrder.wav"},
            {"autoOrderPrintSucc", "autoOrderPrintSucc.wav"},
            {"autoOrderPrintFail", "autoOrderPrintFail.wav"},
            {"autoOrderFail", "autoOrderFail.wav"},
            {"crowdsourcingOrderSucc", "crowdsourcingOrderSucc.wav"},
            {"crowdsourcingOrderFail", "crowdsourcingOrderFail.wav"},
        };
        /// <summary>
        /// The request is logged before the key is checked, so unknown keys still show up in the
        /// log while playing nothing.
        /// </summary>
        public void PlaySound(string soundKey)
        {
            //log播放声音请求
            LorveZo.Tool.TraceManager.SysLogsManager.Instance.AddLogs(string.Format("收到百度播放声音请求{0}:", soundKey));
            if (!_soundDictionary.ContainsKey(soundKey))
            {
                return;
            }
            var soundName = _soundDictionary[soundKey];
            if (!soundName.EndsWith(soundName))
            {
                soundName += ".wav";
            }
            // Builds a component resource path: for key "reminder" in an assembly named A, this
            // gives "/A;component/Sound/reminder.wav".
            var volume = string.Format("/{0};component/Sound/{1}", Assembly.GetExecutingAssembly().GetName().Name, soundName);
            StreamResourceInfo streamInfo = Application.GetResourceStream(new Uri(volume, UriKind.RelativeOrAbsolute));
            // Playback happens only when a resource stream is returned.
            if (streamInfo != null)
            {
                var player = new System.Media.SoundPlayer(streamInfo.Stream);
                // SoundPlayer.Play plays on another thread, so this method returns without waiting
                // for the sound to finish.
                player.Play();
            }
        }
    }
}
