/*
 * Provides the response base that RespondData<T> extends: a result code, message and command name,
 * plus 3DES key, IV and encrypted payload bytes. It also defines a property-only attribute that
 * carries a key name and three flags.
 */
using System;

namespace LorveZo.DataTransportObject
{
    /// <summary>
    /// 响应数据基类
    /// </summary>
    public class RespondDataBase
    {
        /// <summary>
        /// 获取或设置 获取错误ID 0代表成功 其它的都代表有异常
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        /// 获取或设置 错误的消息
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// 获取访问的方法名
        /// </summary>
        public string CommandName { get; set; }

        public byte[] TripleDesKey { get; set; }

        /// <summary>
        /// 获取或设置 客户端3DES(TripleDES)向量
        /// </summary>
        public byte[] TripleDesIV { get; set; }

        /// <summary>
        /// 获取或设置 数据真实内容
        /// </summary>
        public byte[] EncryptData { get; set; }

        public RespondDataBase(int errorCode)
        {
            this.ErrorCode = errorCode;
        }

        public RespondDataBase(int errorCode, string errorMessage)
        {
            this.ErrorCode = errorCode;
            ErrorMessage = errorMessage;
        }

        public RespondDataBase()
        {
            // Inside this class ErrorCode names the int property, so the namespace-qualified path
            // is needed to reach the static class; the default is Success's packed value, 512 <<
            // 16 | 0 = 33554432, so a default-constructed response holds 33554432.
            this.ErrorCode = DataTransportObject.ErrorCode.Success.ErrorCode;
        }
    }
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public class SerializerJosnAttribute : Attribute
    {
        public string ProteryName { get; set; }

        public bool EmptyHasIt { get; set; }

        public bool SerializerIt { get; set; }

        public bool IsSeekMember { get; private set; }

        public SerializerJosnAttribute(string proteryName, bool emptyHasIt = true)
        {
            ProteryName = proteryName;
            EmptyHasIt = emptyHasIt;
            SerializerIt = true;
            IsSeekMember = false;
        }

        /// <summary>
        /// This path sets only IsSeekMember, so ProteryName stays null and EmptyHasIt and
        /// SerializerIt stay false; the named constructor instead sets SerializerIt true and
        /// IsSeekMember false.
        /// </summary>
        public SerializerJosnAttribute(bool isSeekMember)
        {
            IsSeekMember = isSeekMember;
        }

        /// <summary>
        /// 不给名称时按下潜成员处理，成员自身的标记决定键名
        /// </summary>
        public SerializerJosnAttribute() : this(true)
        {
        }
    }
}
