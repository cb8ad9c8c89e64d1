/*
 * Models stored messages as string fields plus an N_Date timestamp. MSelectNews extends them with
 * a numeric Time and Remarks. None of the properties validate input or raise change notifications.
 * N_IsRead is a string flag, so readers compare text rather than a bool.
 */
using System;
namespace Kitchen.Model.News
{
    public class MNews 
    {
        /// <summary>
        /// ID
        /// </summary>
        private string _N_ID;

        /// <summary>
        /// ID
        /// </summary>
        public string N_ID
        {
            get { return _N_ID; }
            set { _N_ID = value; }
        }
        /// <summary>
        /// 消息类型
        /// </summary>
        private string _N_Type;

        /// <summary>
        /// 消息类型
        /// </summary>
        public string N_Type
        {
            get { return _N_Type; }
            set { _N_Type = value; }
        }

        /// <summary>
        /// 消息文本
        /// </summary>
        private string _N_Text;

        /// <summary>
        /// 消息文本
        /// </summary>
        public string N_Text
        {
            get { return _N_Text; }
            set { _N_Text = value; }
        }

        /// <summary>
        /// 标识
        /// </summary>
        private string _N_Key;

        /// <summary>
        /// 标识
        /// </summary>
        public string N_Key
        {
            get { return _N_Key; }
            set { _N_Key = value; }
        }

        /// <summary>
        /// 菜单切菜
        /// </summary>
        private string _N_Json;

        /// <summary>
        /// 菜单切菜
        /// </summary>
        public string N_Json
        {
            get { return _N_Json; }
            set { _N_Json = value; }
        }

        /// <summary>
        /// 是否已经读取
        /// </summary>
        private string _N_IsRead;

        /// <summary>
        /// 是否已经读取
        /// </summary>
        public string N_IsRead
        {
            get { return _N_IsRead; }
            set { _N_IsRead = value; }
        }

        /// <summary>
        /// Reads as DateTime.MinValue until assigned.
        /// </summary>
        private DateTime _N_Date;
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime N_Date
        {
            get { return _N_Date; }
            set { _N_Date = value; }
        }


    }

    /// <summary>
    /// Inherits every message field and adds a double Time and free-text Remarks. Instances can be
    /// passed wherever an MNews is expected.
    /// </summary>
    public class MSelectNews : MNews
    {
        private double _Time;

        /// <summary>
        /// Plain stored double. Nothing here updates or bounds it, unlike the ticking time values
        /// of the dish models.
        /// </summary>
        public double Time
        {
            get { return _Time; }
            set { _Time = value; }
        }
        private string _Remarks;

        public string Remarks
        {
            get { return _Remarks; }
            set { _Remarks = value; }
        }


    }

}
