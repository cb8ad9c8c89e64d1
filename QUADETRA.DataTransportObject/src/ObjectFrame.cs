namespace LorveZo.DataTransportObject
{
    /// <summary>
    /// 分页数据
    /// </summary>
    /// <typeparam name="T">数据实体类型</typeparam>
    public class PageData<T>
    {
        /// <summary>
        /// 获取或设置列表数据
        /// </summary>
        public T DataList { get; set; }

        /// <summary>
        /// 获取或设置总数据量
        /// </summary>
        public int DataCount { get; set; }

        /// <summary>
        /// Parameterless constructor for serializers. DataList stays null and DataCount stays 0.
        /// </summary>
        public PageData()
        {
        }

        /// <summary>
        /// DataCount is the total across all pages, not the length of DataList.
        /// </summary>
        public PageData(T pageDataList, int dataCount)
        {
            DataList = pageDataList;
            DataCount = dataCount;
        }
    }

    /// <summary>
    /// 请求数据
    /// </summary>
    public class RequestData<T> : RequestDataBase
    {
        /// <summary>
        /// 获取或设置数据
        /// </summary>
        public T Data { get; set; }

        /// <summary>
        /// Parameterless constructor for serializers. Data stays at its default value.
        /// </summary>
        public RequestData()
        {
        }

        /// <summary>
        /// Token, CommandName and the other envelope fields are left for the caller to set.
        /// </summary>
        public RequestData(T data)
        {
            Data = data;
        }
    }

    /// <summary>
    /// 请求数据基类
    /// </summary>
    public class RequestDataBase
    {
        /// <summary>
        /// 获取或设置 令牌
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// 获取访问的方法名
        /// </summary>
        public string CommandName { get; set; }

        /// <summary>
        /// 获取或设置终端设备用户代理信息
        /// </summary>
        public string UserAgent { get; set; }

        /// <summary>
        /// 获取或设置终端设备Ip地址
        /// </summary>
        public string UserHostAddress { get; set; }

        /// <summary>
        /// 获取或设置 客户端版本（由客户端指定的请求方式）
        /// </summary>
        public string ClientVersion { get; set; }

        /// <summary>
        /// 获取或设置 客户端类别 0 非登录操作 3 工作人员 4 会员
        /// </summary>
        public int ClientType { get; set; }

        /// <summary>
        /// 获取或设置 设备平台类别 1 代表PC 2 代表iphone 3 代表Android手机 
        /// </summary>
        public int PlatformType { get; set; }

        /// <summary>
        /// 获取或设置 客户端3DES(TripleDES)加密密钥
        /// </summary>
        public byte[] TripleDesKey { get; set; }

        /// <summary>
        /// 获取或设置 客户端3DES(TripleDES)向量
        /// </summary>
        public byte[] TripleDesIV { get; set; }

        /// <summary>
        /// 获取或设置 数据真实内容
        /// </summary>
        public byte[] EncryptData { get; set; }

        /// <summary>
        /// These members carry no comments. They are plain envelope fields and are sent as they
        /// are.
        /// </summary>
        public string DeviceId { get; set; }

        public int IndustryType { get; set; }

        public string From { get; set; }

    }

    /// <summary>
    /// 响应数据
    /// </summary>
    public class RespondData<T> : RespondDataBase
    {
        /// <summary>
        /// 获取或设置 实体数据
        /// </summary>
        public T Data { get; set; }

        /// <summary>
        /// Carries a failure or an explicit code together with a payload.
        /// </summary>
        public RespondData(int errorCode, string errorMessage, T data)
            : base(errorCode, errorMessage)
        {
            Data = data;
        }

        /// <summary>
        /// Goes through the base parameterless constructor, so ErrorCode starts as
        /// ErrorCode.Success's packed value.
        /// </summary>
        public RespondData(T data)
        {
            Data = data;
        }

        /// <summary>
        /// ErrorCode is set to the packed Success value, not 0.
        /// </summary>
        public RespondData()
        {
        }

    }

}
