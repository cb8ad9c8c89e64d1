/*
 * Prepares the web app's temporary folders under the working directory as one stage of a start-up
 * sequence. It kills other processes and subscribes the caller to ShowMsgEvent. It then makes sure
 * the queue-log, model-cache and queue folders exist, and deletes the files in the persistent
 * cache folder. An exception is logged, not thrown, and the finally block reports MoveNext either
 * way, so the sequence goes on after a failure.
 */
using System;
using System.IO;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
using BackStageProcess.BackStageService.BackStageProcessBase;

namespace BackStageProcess.BackStageService
{
    public class DeleteCacheFiles : BackStageBase, IBackStageProcessRuning
    {
        /// <summary>
        ///     删除缓存文件
        /// </summary>
        /// <param name="loadCallback"></param>
        public void BeginLoad(EventHandler<LoadStateEventArgs> loadCallback)
        {
            try
            {
                // 彻底清理进程.
                StartProgram.KillOtherProcess();
                // Subscribing before the first message lets the caller receive the Runing notice.
                // Each call adds another handler, so two BeginLoad calls on one instance deliver
                // each message twice.
                ShowMsgEvent += loadCallback;
                ShowBackStateMessage(BackStageProcessRuningState.Runing, "开始清理缓存...");
                CreateDirectory(string.Format("{0}\\MiroVelServiceTemp\\csharpphp\\webapp\\tmp\\logs\\queue", Environment.CurrentDirectory));
                CreateDirectory(string.Format("{0}\\MiroVelServiceTemp\\csharpphp\\webapp\\tmp\\cache\\models", Environment.CurrentDirectory));
                CreateDirectory(string.Format("{0}\\MiroVelServiceTemp\\csharpphp\\webapp\\tmp\\queue", Environment.CurrentDirectory));
                DirectoryInfo persistentDir = new DirectoryInfo(Environment.CurrentDirectory + "\\MiroVelServiceTemp\\csharpphp\\webapp\\tmp\\cache\\persistent");
                FileHelper.DelFiles(persistentDir);
            }
            catch (Exception ex)
            {
                SysLog.AddLog(EnumLogType.Error, ex.Message + "<br/>" + ex.StackTrace);
            }
            finally
            {
                ShowBackStateMessage(BackStageProcessRuningState.MoveNext, "");
            }
        }

        private void CreateDirectory(string path)
        {
            // Creates the folder only when it is missing; Directory.CreateDirectory also creates
            // any missing parent folders.
            if (Directory.Exists(path)==false)
            {
                Directory.CreateDirectory(path);
            }
        }
    }
}
