/*
 * Code-behind for the member list, exported as a non-shared MemberListView. It starts searches
 * from the key text box in two ways. After load, typing that pauses for 200 ms starts a search
 * only when the text contains "sid=", and the key is whatever follows the last occurrence.
 * Pressing Enter searches with the whole trimmed text. Both paths set the view model's Key and
 * then call LoadData.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using WpfClient.Modules.Member.ViewModel;
using LorveZo.Service.Core;

namespace WpfClient.Modules.Member.View
{
    [Export("MemberListView", typeof(object))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class MemberListView : UserControl
    {
        #region Fields

        private MemberListViewModel _DataResource;
        /// <summary>
        /// Cleared while an Enter search runs, so further key presses are ignored until LoadData
        /// returns.
        /// </summary>
        bool _flag = true;

        #endregion Fields

        #region Constructors

        public MemberListView()
        {
            this.InitializeComponent();
            this.Loaded += this.MemberListView_Loaded;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// 添加输入抖动-编辑完200ms后自动查询
        /// </summary>
        private void MemberListView_Loaded(object sender, RoutedEventArgs e)
        {
          
            try
            {
                // Throttle emits on a timer rather than the UI thread, so the subscriber hands
                // LoadData back to the UI through the Dispatcher.
                var keyup = Observable.FromEventPattern(txtKey, "TextChanged").Select(_ => txtKey.Text).Throttle(TimeSpan.FromMilliseconds(200));
                keyup.Subscribe(key =>
                       {
                           key = key.Trim();
                           if (!string.IsNullOrEmpty(key))
                           {
                               if (key.Contains("sid="))
                               {
                                   // For "abc sid=123", the last "sid=" starts at index 4, so
                                   // Substring(8) yields "123".
                                   var index = key.LastIndexOf("sid=");
                                   key = key.Substring(index + 4);

                                   if (DataResource != null)
                                   {
                                       DataResource.Key = key;
                                       this.Dispatcher.BeginInvoke((Action)(() =>
                                       {
                                           DataResource.LoadData();
                                       }), null);
                                   }
                               }
                           }
                       });

            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError(ex.Message);
            }
        }
        #endregion Methods

        [Import]
        public MemberListViewModel DataResource
        {
            // The getter returns the backing field, and the setter keeps that field and
            // DataContext in step.
            get
            {
                return _DataResource;
            }
            set
            {
                _DataResource = value;
                this.DataContext = _DataResource;
            }
        }

        private void TxtKey_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (!_flag) return;
            string key = this.txtKey.Text.Trim();
            if (e.Key == Key.Return)
            {
                if (DataResource != null)
                {
                    _flag = false;
                    DataResource.Key = key;
                    DataResource.LoadData();
                    _flag = true;
                }
            }
        }
      
    }
}
