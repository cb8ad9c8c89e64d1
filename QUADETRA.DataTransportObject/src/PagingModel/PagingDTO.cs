/*
 * Paging metadata read from list replies (PagingDTO) and the page and limit sent with list
 * requests (RequestPagingDTO). PagingDTO binds lower-case reply keys through DataMember names and
 * implements INotifyPropertyChanged by hand for Page, PrevPage, NextPage and PageCount.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.PagingModel
{
    [DataContract]
    public class PagingDTO : INotifyPropertyChanged
    {
        private int _page;
        [DataMember(Name="page")]
        public int Page
        {
            get { return _page; }
            set
            {
                _page = value;
                // Raised on every set, even when the value is unchanged; the null check skips the
                // call when no handler is attached, as on a freshly created object.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Page"));
                }
            }
        }

        /// <summary>
        /// Current, Count, Order and Limit are auto-properties that raise no change event, so a
        /// bound view misses later edits to them.
        /// </summary>
        [DataMember(Name="current")]
        public int Current { get; set; }

        [DataMember(Name="count")]
        public int Count { get; set; }

        private bool _prevPage;

        [DataMember(Name="prevPage")]
        public bool PrevPage
        {
            get { return _prevPage; }
            set
            {
                _prevPage = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("PrevPage"));
                }
            }
        }

        private bool _nextPage;

        [DataMember(Name="nextPage")]
        public bool NextPage
        {
            get { return _nextPage; }
            set
            {
                _nextPage = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("NextPage"));
                }
            }
        }

        private int _pageCount;
        [DataMember(Name="pageCount")]
        public int PageCount {
            get { return _pageCount; }
            set
            {
                _pageCount = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("PageCount"));
                }
            }
        }

        [DataMember(Name="order")]
        public string Order { get; set; }

        [DataMember(Name="limit")]
        public int Limit { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// Request-side paging, keyed through SerializerJosn rather than DataMember and without change
    /// notification.
    /// </summary>
    public class RequestPagingDTO
    {
        [SerializerJosn("page", true)]
        public int Page { get; set; }

        [SerializerJosn("limit", true)]
        public int Limit { get; set; }
    }
}
