/*
 * Describes one customer entry in a waiting queue as bindable properties: the queue number, party
 * size, wait time, phone, source, call status and display hints for a list row. Each setter stores
 * its field and calls RaisePropertyChangedEvent with the property's name. Nothing is computed from
 * other fields, so related pairs such as Active and ActiveArr, or From and FromArr, only stay in
 * step if the caller sets both. Instances appear in RequestQueueAreaResultDTOViewModel.DataItems
 * and as callInfo in RespondQueueAreaCallItemResultDTOViewModel.
 */
using System;
using System.Linq;
namespace DtoMapDtoModel
{
    /// <summary>
    /// 队列排队情况
    /// </summary>
    public class RequestQueueAreaInfoDTOViewModel : NotifyObject
    {
        /// <summary>
        /// 显示标致
        /// </summary>
        private object viewtag;
        public object ViewTag
        {
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
            get { return viewtag; }
        }

        public RequestQueueAreaInfoDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }
        /// <summary>
        /// 队列ID
        /// </summary>
        private int id;
        /// <summary>
        /// The integer ID defaults to 0 on a new instance, so an unset ID also reads 0.
        /// </summary>
        public int ID
        {
            set
            {
                id = value;
                RaisePropertyChangedEvent("ID");
            }
            get { return id; }
        }
        /// <summary>
        /// 已排队的号码
        /// </summary>
        private string index;
        /// <summary>
        /// Index is text, so a number with leading zeros such as "007" is kept exactly as given.
        /// </summary>
        public string Index
        {
            set
            {
                index = value;
                RaisePropertyChangedEvent("Index");
            }
            get { return index; }
        }
        /// <summary>
        /// 人数
        /// </summary>
        private int personnumber;
        public int PersonNumber
        {
            set
            {
                personnumber = value;
                RaisePropertyChangedEvent("PersonNumber");
            }
            get { return personnumber; }
        }
        /// <summary>
        /// 等待时间
        /// </summary>
        private string waittime;
        /// <summary>
        /// WaitTime is stored as text with no unit or parsing, so any computation on it must
        /// convert it first.
        /// </summary>
        public string WaitTime
        {
            set
            {
                waittime = value;
                RaisePropertyChangedEvent("WaitTime");
            }
            get { return waittime; }
        }
        /// <summary>
        /// 电话号码
        /// </summary>
        private string tel;
        public string Tel
        {
            set
            {
                tel = value;
                RaisePropertyChangedEvent("Tel");
            }
            get { return tel; }
        }
        /// <summary>
        /// 顾客来源
        /// </summary>
        private string from;
        public string From
        {
            set
            {
                from = value;
                RaisePropertyChangedEvent("From");
            }
            get { return from; }
        }
        /// <summary>
        /// 顾客来源数组
        /// </summary>
        private string fromarr;
        /// <summary>
        /// FromArr is one string, not a collection. Any splitting into separate sources happens
        /// outside this class.
        /// </summary>
        public string FromArr
        {
            set
            {
                fromarr = value;
                RaisePropertyChangedEvent("FromArr");
            }
            get { return fromarr; }
        }
        /// <summary>
        /// 状态：0已过号（仍有权被叫号），1已叫号，2未叫号, -1作废（不允许被叫号）
        /// </summary>
        private int active;
        /// <summary>
        /// Only the four codes 0, 1, 2 and -1 carry meaning, but the setter accepts any int. A new
        /// instance reads 0, which is the passed-number code, not an unset marker.
        /// </summary>
        public int Active
        {
            set
            {
                active = value;
                RaisePropertyChangedEvent("Active");
            }
            get { return active; }
        }

        /// <summary>
        /// 状态名称
        /// </summary>
        private string activearr;
        /// <summary>
        /// ActiveArr is not derived from Active. Changing Active, say from 2 to 1, leaves this
        /// label untouched until it is set too.
        /// </summary>
        public string ActiveArr
        {
            set
            {
                activearr = value;
                RaisePropertyChangedEvent("ActiveArr");
            }
            get { return activearr; }
        }

        /// <summary>
        /// 是否有预约
        /// </summary>
        private bool isorder;
        public bool IsOrder
        {
            set
            {
                isorder = value;
                RaisePropertyChangedEvent("IsOrder");
            }
            get { return isorder; }
        }
        /// <summary>
        /// 叫号次数
        /// </summary>
        private int callnumber;
        /// <summary>
        /// CallNumber defaults to 0 and is not incremented by this class when Active changes.
        /// </summary>
        public int CallNumber
        {
            set
            {
                callnumber = value;
                RaisePropertyChangedEvent("CallNumber");
            }
            get { return callnumber; }
        }
        /// <summary>
        /// 是否可以呼叫顾客
        /// </summary>
        private bool isdetail;
        /// <summary>
        /// The string passed uses the lowercase-first name isDetail, matching the property exactly,
        /// so a binding path must use the same casing.
        /// </summary>
        public bool isDetail
        {
            set
            {
                isdetail = value;
                RaisePropertyChangedEvent("isDetail");
            }
            get { return isdetail; }
        }
        /// <summary>
        /// 是否存储到历史记录中
        /// </summary>
        private bool ishistory;
        public bool isHistory
        {
            set
            {
                ishistory = value;
                RaisePropertyChangedEvent("isHistory");
            }
            get { return ishistory; }
        }
        /// <summary>
        /// 控制进入列表第几行
        /// </summary>
        private int introw;
        /// <summary>
        /// IntRow is a plain int with no bounds check, so a negative value or one past the end of a
        /// list is stored as given.
        /// </summary>
        public int IntRow
        {
            set
            {
                introw = value;
                RaisePropertyChangedEvent("IntRow");
            }
            get { return introw; }
        }
        /// <summary>
        /// 控制列表背景颜色
        /// </summary>
        private string setbackground;
        /// <summary>
        /// The colour is held as a string, and no conversion to a colour happens in this class.
        /// </summary>
        public string SetBackground
        {
            set
            {
                setbackground = value;
                RaisePropertyChangedEvent("SetBackground");
            }
            get { return setbackground; }
        }
        
        
        
        
    }
}
