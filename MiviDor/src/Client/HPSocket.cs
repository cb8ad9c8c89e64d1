namespace MiviDor.Client
{
    /// <summary>
    /// SOCKET 错误代码
    /// </summary>
    public enum SocketError
    {
        /// <summary>
        /// 正确, 操作成功完成
        /// </summary>
        Ok = 0x00,
        /// <summary>
        /// 操作状态无效, 操作不能被执行
        /// </summary>
        IllegalState = 0x01,
        /// <summary>
        /// 无效的参数
        /// </summary>
        InvalidParam = 0x02,
        /// <summary>
        /// 无法创建 SOCKET
        /// </summary>
        SocketCreate = 0x03,
        /// <summary>
        /// 无法绑定 SOCKET 到指定的地址
        /// </summary>
        SocketBind = 0x04,
        /// <summary>
        /// 无法预投递 Connect Ex 和/或 Accept Ex
        /// </summary>
        SocketPrepare = 0x05,
        /// <summary>
        /// 无法监听 SOCKET
        /// </summary>
        SocketListen = 0x06,
        /// <summary>
        /// 无法创建完成端口
        /// </summary>
        CPCreate = 0x07,
        /// <summary>
        /// 无法创建工作线程
        /// </summary>
        WorkerThreadCreate = 0x08,
        /// <summary>
        /// 无法创建监测线程
        /// </summary>
        DetectThreadCreate = 0x09,
        /// <summary>
        /// 无法绑定 SOCKET 到完成端口
        /// </summary>
        SocketAttachToCP = 0x0A,
        /// <summary>
        /// 无法连接服务器
        /// </summary>
        ConnectServer = 0x0B,
        /// <summary>
        /// 网络错误
        /// </summary>
        Network = 0x0C,
        /// <summary>
        /// 数据处理错误, 在 TCP 模型中将导致断开连接(仅用于 C 接口)
        /// </summary>
        DataProc = 0x0D,
        /// <summary>
        /// 数据发送错误 
        /// </summary>
        DataSend = 0x0E
    }

    /// <summary>
    /// Socket 发生错误时的操作类型
    /// </summary>
    public enum SocketOperation
    {
        /// <summary>
        /// 未定义操作
        /// </summary>
        Unknown = 0x00,
        /// <summary>
        /// 客户端连入
        /// </summary>
        Acccept = 0x01,
        /// <summary>
        /// 服务端连接
        /// </summary>
        Connnect = 0x02,
        /// <summary>
        /// 发送数据
        /// </summary>
        Send = 0x03,
        /// <summary>
        /// 接收数据
        /// </summary>
        Receive = 0x04
    }

    /// <summary>
    /// 通信组件当前状态
    /// </summary>
    public enum ServiceState
    {
        /// <summary>
        /// 正在启动中
        /// </summary>
        Starting = 0,
        /// <summary>
        /// 已经启动
        /// </summary>
        Started = 1,
        /// <summary>
        /// 正在停止中
        /// </summary>
        Stoping = 2,
        /// <summary>
        /// 已经停止
        /// </summary>
        Stoped = 3
    }

    /// <summary>
    /// 应用程序事件处理结果
    /// </summary>
    public enum HandleResult
    {
        /// <summary>
        /// 正确, 继续操作
        /// </summary>
        Ok = 0,
        /// <summary>
        /// 无视, 继续进行操作, 但不触发任何操作所带动的“子”事件,
        /// </summary>
        /// <remarks>
        /// 除非特殊情况，应用程序一般不会用到该返回值
        /// </remarks>
        Ignore = 1,
        /// <summary>
        /// 错误, 终止后续操作
        /// </summary>
        Error = 2,
    }



    /// <summary>
    /// 发送是否排队
    /// </summary>
    public enum SendPolicy
    {
        Pack = 0,
        Safe = 1,
        Direct = 2
    }

    /// <summary>
    /// 确定异步通信框架中数据接收的模式
    /// </summary>
    public enum RecvPolicy
    {
        /// <summary>
        /// 串行模式
        /// </summary>
        /// <remarks>
        /// 一个通信对象的数据接收和 OnReceive 事件通知都是串行顺序进行的
        /// </remarks>
        Serial = 0,
        /// <summary>
        /// 并行模式
        /// </summary>
        /// <remarks>
        /// 一个通信对象的数据接收和 OnReceive 事件通知都是并行的, 同一对象可以同时使用多个工作线程来接收数据和触发事件。
        /// 应用程序自行保证 OnRecieve 事件的处理是线程安全的
        /// </remarks>
        Parallel = 1
    }

    /// <summary>
    /// 获取数据结果
    /// </summary>
    public enum FetchResult
    {
        /// <summary>
        /// 成功
        /// </summary>
        Ok = 0,
        /// <summary>
        /// 用户给定长度太大
        /// </summary>
        LengthTooLong = 1,
        /// <summary>
        /// 数据未找到
        /// </summary>
        DataNotFound = 2
    }

    public enum AndroidRequestTypes
    {
        NO_ACTION = 0,
        ACTION_LOGIN,
        ACTION_QUEUES,
        ACTION_QUEUEITEMS,
        ACTION_QUEUEHISTORIES,
        ACTION_QUEUE_OFFER_NUMBER,
        ACTION_QUEUE_CALL,
        ACTION_QUEUE_EAT,
        ACTION_QUEUE_PASS,

        ACTION_QUEUE_WAIT = 16,
        ACTION_QUEUE_NOFIFY = 17,
        ACTION_QUEUE_PRINT_MASTER = 18,

        ACTION_QUEUE_PRINT_BLUTOOTH = 19,
        ACTION_QUEUE_QUEST_QRCOD = 20,
        ACTION_CLIENT_PING = 21
    }

    public enum IpTypeEnum
    {
        /// <summary>
        /// 本地地址
        /// </summary>
        Localhost = 0,
        /// <summary>
        /// 自动获取
        /// </summary>
        Other = 1,
        /// <summary>
        /// 自定义
        /// </summary>
        Custom=2,
    }

    public enum AppState
    {
        Starting = 0,
        Started = 1,
        Stoping = 2,
        Stoped = 3,
        Error = 4,
        Lost = 5
    }

}
