/*
 * Request parameters for querying on-account orders, built on Prism's NotificationObject so that a
 * bound view sees each edit. Every setter first stores the value in its backing field and then
 * calls RaisePropertyChanged with a lambda that names the property. The event is raised even when
 * the new value equals the old one. Page and limit are flat fields here rather than a nested
 * RequestPagingDTO.
 */
using Microsoft.Practices.Prism.ViewModel;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    /// <summary>
    /// 挂账处理订单
    /// </summary>
    public class RequestRunUpAnAccountOrderDTO:NotificationObject
     {
         private int page;
        [SerializerJosn("page",true)]
        public int Page
        {
            get { return page; }
            set 
            { 
                page = value;
                RaisePropertyChanged(() => Page);
            }
        }

        private int limit;
        [SerializerJosn("limit", true)]
        public int Limit
        {
            get { return limit; }
            set 
            { 
                limit = value; 
                    RaisePropertyChanged(() => Limit);
            }
        }
        
        private string  status;
        [SerializerJosn("status", true)]
        public string Status
        {
            get { return status; }
            set 
            {
                status = value;
                RaisePropertyChanged(() => Status);
            }
        }

        private string endtime;
        [SerializerJosn("e_time",true)]
        public string EndTime
        {
            get { return endtime; }
            set 
            {
                endtime = value;
                RaisePropertyChanged(() => EndTime);
            }
        }

         private string keyword;
        /// <summary>
        /// Serialized under the plural "keywords", unlike the "keyword" key used by the hall and
        /// takeaway order requests.
        /// </summary>
        [SerializerJosn("keywords",true)]
        public string KeyWord
         {
             get { return keyword; }
             set 
             {
                keyword = value;                
                RaisePropertyChanged(() => KeyWord);
             }
         }

        private string starttime;
        [SerializerJosn("s_time",true)]
        public string StartTime
        {
            get { return starttime; }
            set 
            {
                starttime = value;
                RaisePropertyChanged(() => StartTime);
            }
        }
    }
}
