/*
 * Declares sequential-layout value types that mirror native socket structures: a
 * length-and-pointer buffer descriptor, an address wrapper and a socket address with family, port,
 * address and an eight-byte padding array.
 */
using System;
using System.Runtime.InteropServices;
using LorveZo.Tool.TraceManager;

namespace MiviDor.Client
{
    public struct WSABUF
    {
        public int Length;      //指向长度 
        public IntPtr Buffer;    //缓存指针
    };

    //协议簇
    [StructLayout(LayoutKind.Sequential)]
    public struct in_addr
    {
        //8字节数组，每个元素对应网卡中的一个字节
        public UInt64 S_addr;
    };

    //套接字地址
    [StructLayout(LayoutKind.Sequential)]
    public struct sockaddr_in
    {
        public Int16 sin_family;        //协议簇
        public UInt16 sin_port;         //端口号
        public in_addr sin_addr;         //网络地址
        /// <summary>
        /// ByValArray with SizeConst 8 marshals this field inline as exactly eight bytes rather
        /// than as a pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] sLibNamesin_zero;
    }; 
}
