namespace LorveZo.WpfClient.Transport.ClientService {
    /// <summary>
    /// 请求等待状态：是否显示等待窗口
    /// </summary>
    public class Value<TShow> {
        /// <summary>
        /// Both values are fixed here; the private setters allow no change after construction.
        /// </summary>
        public Value(bool isShowWaitingForm) {
            IsShowWaitingForm = isShowWaitingForm;
        }

        /// <summary>
        /// 是否显示等待窗口
        /// </summary>
        public bool IsShowWaitingForm { get; private set; }
    }

    /// <summary>
    /// 请求等待状态与请求结果
    /// </summary>
    public class Value<TShow, TResult> : Value<TShow> {
        /// <summary>
        /// The result is stored as given, so null or the default of TResult passes through.
        /// </summary>
        public Value(bool isShowWaitingForm, TResult result) : base(isShowWaitingForm) {
            Result = result;
        }

        /// <summary>
        /// 请求结果
        /// </summary>
        public TResult Result { get; private set; }
    }
}
