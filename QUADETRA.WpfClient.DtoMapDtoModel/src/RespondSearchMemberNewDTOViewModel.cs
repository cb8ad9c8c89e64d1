/*
 * Carries one member record for display and binding, and every field, including amounts, points,
 * dates and flags, is held as a string. Each setter stores the value unchanged and then calls
 * RaisePropertyChangedEvent with the property's own name, so setting Name twice to the same text
 * makes two calls. The class validates, converts and computes nothing; whatever the caller
 * assigns, null or empty text included, is what bindings read back.
 */
using System;

namespace DtoMapDtoModel
{
    public class RespondSearchMemberNewDTOViewModel:NotifyObject
    {
        private Object viewtag;

        public Object ViewTag
        {
            get { return viewtag; }
            set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
        }

        /// <summary>
        /// Only ViewTag is initialized here; every other field stays null until assigned, so
        /// consumers that format or parse these strings must handle null.
        /// </summary>
        public RespondSearchMemberNewDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }

        /// <summary>
        /// Id and Sid are plain strings, and no format or uniqueness is enforced by this class.
        /// </summary>
        private string id;

        public string Id
        {
            get { return id; }
            set { id = value; RaisePropertyChangedEvent("Id"); }
        }

        private string sid;

        public string Sid
        {
            get { return sid; }
            set { sid = value; RaisePropertyChangedEvent("Sid"); }
        }

        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; RaisePropertyChangedEvent("Name"); }
        }

        private string mobile;

        public string Mobile
        {
            get { return mobile; }
            set { mobile = value; RaisePropertyChangedEvent("Mobile"); }
        }

        private string sex;

        public string Sex
        {
            get { return sex; }
            set { sex = value; RaisePropertyChangedEvent("Sex"); }
        }

        /// <summary>
        /// Birthday, LunarBirthday and the time fields below are text, so no date format is
        /// enforced, and sorting or comparing them as strings orders them by characters, not by
        /// date.
        /// </summary>
        private string birthday;

        public string Birthday
        {
            get { return birthday; }
            set { birthday = value; RaisePropertyChangedEvent("Birthday"); }
        }
        
        /// <summary>
        /// IsLunarBirthday is a string rather than a bool, so any test of it must compare text and
        /// decide how null or unexpected values count.
        /// </summary>
        private string islunarbirthday;

        public string IsLunarBirthday
        {
            get { return islunarbirthday; }
            set { islunarbirthday = value; RaisePropertyChangedEvent("IsLunarBirthday"); }
        }

        private string lunarbirthday;

        public string LunarBirthday
        {
            get { return lunarbirthday; }
            set { lunarbirthday = value; RaisePropertyChangedEvent("LunarBirthday"); }
        }

        /// <summary>
        /// AccountAmount, CountAmount and the point fields are strings, so arithmetic on them needs
        /// parsing by the caller, and that fails on null, empty or non-numeric text. Nothing here
        /// keeps TotalPoint, CountPoint and DonePoint consistent with each other.
        /// </summary>
        private string accountamount;

        public string AccountAmount
        {
            get { return accountamount; }
            set { accountamount = value; RaisePropertyChangedEvent("AccountAmount"); }
        }

        private string countamount;

        public string CountAmount
        {
            get { return countamount; }
            set { countamount = value; RaisePropertyChangedEvent("CountAmount"); }
        }

        private string totalpoint;

        public string TotalPoint
        {
            get { return totalpoint; }
            set { totalpoint = value; RaisePropertyChangedEvent("TotalPoint"); }
        }

        private string countpoint;

        public string CountPoint
        {
            get { return countpoint; }
            set { countpoint = value; RaisePropertyChangedEvent("CountPoint"); }
        }

        private string donepoint;

        public string DonePoint
        {
            get { return donepoint; }
            set { donepoint = value; RaisePropertyChangedEvent("DonePoint"); }
        }

        /// <summary>
        /// MemberLevelId and LevelByPoint are independent strings, so setting one neither updates
        /// nor checks the other.
        /// </summary>
        private string memberlevelid;

        public string MemberLevelId
        {
            get { return memberlevelid; }
            set { memberlevelid = value; RaisePropertyChangedEvent("MemberLevelId"); }
        }

        private string cid;

        public string Cid
        {
            get { return cid; }
            set { cid = value; RaisePropertyChangedEvent("Cid"); }
        }

        private string job;

        public string Job
        {
            get { return job; }
            set { job = value; RaisePropertyChangedEvent("Job"); }
        }

        private string address;

        public string Address
        {
            get { return address; }
            set { address = value; RaisePropertyChangedEvent("Address"); }
        }

        private string mark;

        public string Mark
        {
            get { return mark; }
            set { mark = value; RaisePropertyChangedEvent("Mark"); }
        }

        /// <summary>
        /// InviterId and MemberInviterId are separate fields, and assigning one leaves the other
        /// unchanged.
        /// </summary>
        private string inviterid;

        public string InviterId
        {
            get { return inviterid; }
            set { inviterid = value; RaisePropertyChangedEvent("InviterId"); }
        }

        private string userid;

        public string UserId
        {
            get { return userid; }
            set { userid = value; RaisePropertyChangedEvent("UserId"); }
        }

        private string created;

        public string Created
        {
            get { return created; }
            set { created = value; RaisePropertyChangedEvent("Created"); }
        }

        private string levelbypoint;

        public string LevelByPoint
        {
            get { return levelbypoint; }
            set { levelbypoint = value; RaisePropertyChangedEvent("LevelByPoint"); }
        }

        /// <summary>
        /// Active, like IsDel and IsLunarBirthday, is a text flag, so its meaning depends on the
        /// exact strings the caller supplies.
        /// </summary>
        private string active;

        public string Active
        {
            get { return active; }
            set { active = value; RaisePropertyChangedEvent("Active"); }
        }

        private string updated;

        public string Updated
        {
            get { return updated; }
            set { updated = value; RaisePropertyChangedEvent("Updated"); }
        }

        private string method;

        public string Method
        {
            get { return method; }
            set { method = value; RaisePropertyChangedEvent("Method"); }
        }

        /// <summary>
        /// QdTime, the notice fields and LastConsumeTime are held as text and are not derived from
        /// one another. NoticeTimes is a string too, so incrementing it means parsing it, adding,
        /// and writing back a new string.
        /// </summary>
        private string qdtime;

        public string QdTime
        {
            get { return qdtime; }
            set { qdtime = value; RaisePropertyChangedEvent("QdTime"); }
        }

        private string memberinviterid;

        public string MemberInviterId
        {
            get { return memberinviterid; }
            set { memberinviterid = value; RaisePropertyChangedEvent("MemberInviterId"); }
        }

        private string isdel;

        public string IsDel
        {
            get { return isdel; }
            set { isdel = value; RaisePropertyChangedEvent("IsDel"); }
        }

        private string lastnoticeyear;

        public string LastNoticeYear
        {
            get { return lastnoticeyear; }
            set { lastnoticeyear = value; RaisePropertyChangedEvent("LastNoticeYear"); }
        }

        private string lastconsumetime;

        public string LastConsumeTime
        {
            get { return lastconsumetime; }
            set { lastconsumetime = value; RaisePropertyChangedEvent("LastConsumeTime"); }
        }

        private string noticetimes;

        public string NoticeTimes
        {
            get { return noticetimes; }
            set { noticetimes = value; RaisePropertyChangedEvent("NoticeTimes"); }
        }

        private string lastnoticetime;

        public string LastNoticeTime
        {
            get { return lastnoticetime; }
            set { lastnoticetime = value; RaisePropertyChangedEvent("LastNoticeTime"); }
        }

        private string taskid;

        public string TaskId
        {
            get { return taskid; }
            set { taskid = value; RaisePropertyChangedEvent("TaskId"); }
        }

        /// <summary>
        /// Password and OpenMemberPassword use the same setter pattern as every other field, so
        /// assigning either makes the change call with its property name, just like any display
        /// field.
        /// </summary>
        private string password;

        public string Password
        {
            get { return password; }
            set { password = value; RaisePropertyChangedEvent("Password"); }
        }

        private string staffid;

        public string StaffId
        {
            get { return staffid; }
            set { staffid = value; RaisePropertyChangedEvent("StaffId"); }
        }

        /// <summary>
        /// SerialNumber is free text, and no format or uniqueness is checked before it is stored.
        /// </summary>
        private string serialnumber;

        public string SerialNumber
        {
            get { return serialnumber; }
            set { serialnumber = value; RaisePropertyChangedEvent("SerialNumber"); }
        }

        private string openmemberpassword;

        public string OpenMemberPassword
        {
            get { return openmemberpassword; }
            set { openmemberpassword = value; RaisePropertyChangedEvent("OpenMemberPassword"); }
        }
    }
}
