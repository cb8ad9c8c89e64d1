using System.Collections.Generic;

using System.Runtime.Serialization;

using LorveZo.DataTransportObject.PagingModel;
using Microsoft.Practices.Prism.ViewModel;

namespace WpfClient.Moudlues.Message.Model
{  
    /// <summary>
    /// 聊天记录模型
    /// </summary>
    [DataContract()]
    public class ChattingRecordsModel
    {
        /// <summary>
        /// Mirrors the shop service's JSON envelope: result flag, payload under "data", a message
        /// under "msg" and an "action" value.
        /// </summary>
        [DataMember(Name = "result")]
        public bool Result { get; set; }
        /// <summary>
        /// 结果数据
        /// </summary>
        [DataMember(Name = "data")]
        public UserChatData Data { get; set; }
        /// <summary>
        /// 返回消息
        /// </summary>
        [DataMember(Name = "msg")]
        public string Msg { get; set; }
        /// <summary>
        /// 跳转html
        /// </summary>
        [DataMember(Name = "action")]
        public string Action { get; set; }
    }



    /// <summary>
    /// One chat line from the detail response; derives from NotificationObject so the display-only
    /// URL and location properties can update a bound view after deserialization.
    /// </summary>
    [DataContract]
    public class ChatContent : NotificationObject
    {

        //图片
        [IgnoreDataMember]
        private string _userImgUrl;
        //图片位置
        [IgnoreDataMember]
        private int _userImgLocation;
        //图片地址
        [IgnoreDataMember]
        private string _imageUrl;
        //语音地址
        [IgnoreDataMember]
        private string _voiceUrl;

        /// <summary>
        /// 编号
        /// </summary>
        [DataMember(Name = "id")]
        public string Id
        {
            get;
            set;
        }


        /// <summary>
        /// 消息类型
        /// </summary>
        [DataMember(Name = "msg_type")]
        public string MsgType { get; set; }

        /// <summary>
        /// 消息内容
        /// </summary>
        [DataMember(Name = "content")]
        public string Content { get; set; }

        /// <summary>
        /// 是否为新
        /// </summary>
        [DataMember(Name = "is_new")]
        public bool IsNew { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        [DataMember(Name = "created")]
        public string Created { get; set; }

        /// <summary>
        /// Wire name is "created_time"; kept as an int next to the string "created", so both forms
        /// of the time arrive together.
        /// </summary>
        [DataMember(Name = "created_time")]
        public int CreatedTime { get; set; }

        /// <summary>
        /// Mapped from "source_object" and kept as a raw string; this class does not interpret it.
        /// </summary>
        [DataMember(Name = "source_object")]
        public string SourceObject { get; set; }



        /// <summary>
        /// Not a DataMember, so it is never read from or written to JSON and is only set on the
        /// client.
        /// </summary>
        public string UserImgUrl
        {
            get { return _userImgUrl; }
            set
            {

                // Raises PropertyChanged only on a real change, so setting the same value again
                // does not refresh the binding.
                if (_userImgUrl != value)
                {
                    _userImgUrl = value;
                    this.RaisePropertyChanged(() => this.UserImgUrl);
                }

            }

        }

        /// <summary>
        /// Client-side value with no DataMember; the int comparison skips notification when the
        /// value is unchanged.
        /// </summary>
        public int UserImgLocation
        {
            get { return _userImgLocation; }
            set
            {
                if (!(_userImgLocation == value))
                {
                    _userImgLocation = value;
                    this.RaisePropertyChanged(() => this.UserImgLocation);
                }
            }
        }


        /// <summary>
        /// object.Equals handles null on either side, so clearing an already-null URL raises no
        /// event.
        /// </summary>
        public string ImageUrl
        {
            get { return _imageUrl; }
            set
            {

                if (!object.Equals(_imageUrl, value))
                {
                    _imageUrl = value;
                    this.RaisePropertyChanged(() => this.ImageUrl);
                }

            }

        }

        public string VoiceUrl
        {
            get { return _voiceUrl; }
            set
            {
                if (!object.Equals(_voiceUrl, value))
                {
                    _voiceUrl = value;
                    this.RaisePropertyChanged(() => this.VoiceUrl);
                }
            }

        }
    }

    /// <summary>
    /// Only the nickname is mapped; other fields the service sends for this user are ignored.
    /// </summary>
    [DataContract]
    public class CWchatUser
    {
        [DataMember(Name = "nickname")]
        public string Nickname { get; set; }
    }

    /// <summary>
    /// Payload of a chat detail response: the message list, the user under the key "CWchatUser",
    /// and paging info.
    /// </summary>
    [DataContract]
    public class UserChatData
    {
        /// <summary>
        /// 聊天内容
        /// </summary>
         [DataMember(Name = "list")]
        public IList<ChatContent> List { get; set; }
        /// <summary>
        ///用户信息
        /// </summary>
         [DataMember(Name = "CWchatUser")]
        public CWchatUser CWchatUser { get; set; }


         /// <summary>
         /// The service fills paging, but GetChatContents always asks for page 1 and sizes the
         /// request through its limit instead.
         /// </summary>
         [DataMember(Name = "paging")]
         public PagingDTO Paging { get; set; }

    }
}
