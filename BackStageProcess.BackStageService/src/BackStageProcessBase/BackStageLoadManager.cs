/*
 * Runs the background start-up tasks one after another and relays their progress to whoever
 * subscribes to the manager's ShowMsgEvent. BeginLoadProcess builds the task list and hands each
 * task ProcessLoadStateCallback. That callback forwards every state to the manager's own event and
 * records any Error, which stops the tasks not yet started. Tasks report through
 * LoadStateEventArgs, which carries a BackStageProcessRuningState and a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BackStageProcess.BackStageService.BackStageProcessBase
{
    /// <summary>
    /// <see cref="BackStageLoadManager"/>
    /// </summary>
    public class BackStageBase
    {
        public event EventHandler<LoadStateEventArgs> ShowMsgEvent;

        public void ShowBackStateMessage(BackStageProcessRuningState state, string outputMsg)
        {
			// Raising is skipped when nobody has subscribed, so a task can report state before any
			// callback is attached without throwing.
			if(ShowMsgEvent != null)
			{
				var args = new LoadStateEventArgs
				{
					RuningState = state,
					OutputMsg = outputMsg,
				};
				ShowMsgEvent(this, args);
			}
        }
    }

    /// <summary>
    /// 后台进程单例管理
    /// </summary>
    public class BackStageLoadManager : BackStageBase
    {
        private static readonly object ObjRoot = new object();
        private static BackStageLoadManager _instance = null;

        private BackStageLoadManager() { }

        public static BackStageLoadManager Instance
        {
            get
            {
                // Double-checked locking: the outer check avoids taking the lock once the instance
                // exists, and the inner one keeps two racing first callers from each creating an
                // instance.
                if (_instance == null)
                {
                    lock (ObjRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new BackStageLoadManager();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// 启动后台进程执行
        /// </summary>
        public void BeginLoadProcess()
        {
            var processTask = new List<IBackStageProcessRuning>()
            {
                new DeleteCacheFiles(),
                new ZipManager(), 
                new SetupMiroVelSysPluginsManager(), 
                ServiceOperation.Instance
            };

            // TakeWhile is evaluated lazily as the foreach advances, so _isOk is read just before
            // each task starts. An Error reported during one task's BeginLoad therefore skips
            // every task after it, but only if the Error arrives before that BeginLoad returns.
            var taskList = processTask.TakeWhile(task => _isOk);
            foreach (var task in taskList)
            {
                task.BeginLoad(this.ProcessLoadStateCallback);
            }
        }

        private bool _isOk = true;

        /// <summary>
        /// 加载过程回调函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProcessLoadStateCallback(object sender, LoadStateEventArgs e)
        {
            // Only Error clears _isOk; Success, Runing and MoveNext are just forwarded.
            if (e.RuningState == BackStageProcessRuningState.Error)
            {
                _isOk = false;
            }
            ShowBackStateMessage(e.RuningState, e.OutputMsg);
        }
    }

    /// <summary>
    /// 加载状态事件参数
    /// </summary>
    public class LoadStateEventArgs : EventArgs
    {
        public string OutputMsg { get; set; }
        public BackStageProcessRuningState RuningState { get; set; }
    }

    /// <summary>
    /// 加载状态
    /// </summary>
    public enum BackStageProcessRuningState
    {
        Success = 0,
        Runing = 1,
        Error = 2,
        MoveNext = 3,
    }

    /// <summary>
    /// 状态回调委托
    /// </summary>   
    public delegate void DgeProcessLoadState(BackStageProcessRuningState state, string outputMsg);

    public interface IBackStageProcessRuning
    {
        void BeginLoad(EventHandler<LoadStateEventArgs> loadCallback);
    }
}
