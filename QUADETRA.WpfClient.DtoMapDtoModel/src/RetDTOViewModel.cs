/*
 * Holds a member record: identifiers, mobile, name, account, point, level, a password flag and
 * value, a description and a level expiry. Every member except HasMemberPsd is a string. Each
 * setter writes its field and raises a change notification with a literal matching the property
 * name, with no comparison against the old value. The constructor only sets ViewTag, so strings
 * start as null and HasMemberPsd starts false. RespondSearchMemberDTOViewModel creates one of
 * these for its Ret member.
 */
using System.ComponentModel.DataAnnotations;

namespace DtoMapDtoModel
{
    public class RetDTOViewModel : NotifyObject
    {
        private  object viewtag;
        public object ViewTag
        {
            get { return viewtag; }
            set 
            { 
                viewtag = value; 
                RaisePropertyChangedEvent("ViewTag"); 
            }
        }
        public RetDTOViewModel()
        {
            ViewTag=new DynamicViewModel();
		}
        
        private  string id;
        public string Id
        {
            get { return id; }
            set 
            { 
                id = value; 
                RaisePropertyChangedEvent("Id"); 
            }
        }
        
        /// <summary>
        /// Sid sits next to Id as a separate string; the two are not linked here.
        /// </summary>
        private  string sid;
        public string Sid
        {
            get { return sid; }
            set 
            { 
                sid = value; 
                RaisePropertyChangedEvent("Sid"); 
            }
        }
        
        private  string mobile;
        public string Mobile
        {
            get { return mobile; }
            set 
            { 
                mobile = value; 
                RaisePropertyChangedEvent("Mobile"); 
            }
        }
        
        private  string name;
        public string Name
        {
            get { return name; }
            set 
            { 
                name = value; 
                RaisePropertyChangedEvent("Name"); 
            }
        }
        
        private  string account;
        public string Account
        {
            get { return account; }
            set 
            { 
                account = value; 
                RaisePropertyChangedEvent("Account"); 
            }
        }
        
        /// <summary>
        /// Account and Point are strings, so numeric balances are stored as text and any arithmetic
        /// needs a conversion first; an unset value is null, not zero.
        /// </summary>
        private  string point;
        public string Point
        {
            get { return point; }
            set 
            { 
                point = value; 
                RaisePropertyChangedEvent("Point"); 
            }
        }
        
        private  string level;
        public string Level
        {
            get { return level; }
            set 
            { 
                level = value; 
                RaisePropertyChangedEvent("Level"); 
            }
        }
        
        /// <summary>
        /// HasMemberPsd and Password are set independently; nothing here keeps the flag consistent
        /// with whether Password is empty.
        /// </summary>
        private  bool hasmemberpsd;
        public bool HasMemberPsd
        {
            get { return hasmemberpsd; }
            set 
            { 
                hasmemberpsd = value; 
                RaisePropertyChangedEvent("HasMemberPsd"); 
            }
        }
        
        private  string password;
        public string Password
        {
            get { return password; }
            set 
            { 
                password = value; 
                RaisePropertyChangedEvent("Password"); 
            }
        }
        
        private  string desc;
        public string Desc
        {
            get { return desc; }
            set 
            { 
                desc = value; 
                RaisePropertyChangedEvent("Desc"); 
            }
        }
        
        /// <summary>
        /// MemberLevelExpired is a string with no date parsing, so its format is whatever was
        /// assigned, and it is not checked against Level.
        /// </summary>
        private  string memberlevelexpired;
        public string MemberLevelExpired
        {
            get { return memberlevelexpired; }
            set 
            { 
                memberlevelexpired = value; 
                RaisePropertyChangedEvent("MemberLevelExpired"); 
            }
        }
    }
}
