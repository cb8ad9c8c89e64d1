/*
 * Tracks paging state and the enable flags for stepping back and forward: the two commands move
 * PageIndex, the PageIndex setter recomputes UpEnable and NextEnable, and then an event is raised
 * for subscribers. The PageCount setter can only turn NextEnable on, so the flags match the page
 * position only when PageCount is set before PageIndex changes. TotalCont and PageSize are stored
 * values; nothing here derives PageCount from them.
 */
using System;
using System.Windows.Input;
using LorveZo.WpfClient.Transport;
using LorveZo.WpfClient.Business;
using LorveZo.Tool.DataTool;

namespace WpfClient.Modules.Member.Model
{
   public class PageViewModel : BindableBase
   {
       public ICommand UpPageCommand { get; set; }
       public ICommand NextPageCommand { get; set; }
       #region 页码

       private int _PageIndex;

       public int PageIndex
       {
           get { return _PageIndex; }
           set
           {
               if (_PageIndex != value)
               {
                   _PageIndex = value;
                   OnPropertyChanged("PageIndex");

                   // Worked cases with PageCount 5: index 5 gives Up on and Next off, and index 1
                   // gives Next on and Up off. With PageCount 1, index 1 turns both off; with
                   // PageCount 0, index 1 also turns both off.
                   if (value == PageCount && value > 1)
                   {
                       NextEnable = false;
                       UpEnable = true;
                   }
                   else if (value < PageCount && value == 1)
                   {
                       NextEnable = true;
                       UpEnable = false;
                   }
                   else if (value == PageCount && value == 1)
                   {
                       NextEnable = false;
                       UpEnable = false;
                   }
                   else if (value == 1 && PageCount == 0)
                   {
                       UpEnable = false;
                       NextEnable = false;
                   }
                   else
                   {
                       // Any other combination lands here, such as index 3 of 5, but also an index
                       // above PageCount or below 1; each of these enables both flags.
                       NextEnable = true;
                       UpEnable = true;
                   }
               }
           }
       }

       public event EventHandler OnUpPageCmdHandler;

       private void UpPageCmdHandler()
       {
           if (this.OnUpPageCmdHandler != null)
           {
               // Subscribers get null EventArgs and must read PageIndex from the sender, which
               // already holds the new value.
               this.OnUpPageCmdHandler(this, null);
           }
       }

       public event EventHandler OnNextPageCmdHandler;

       private void NextPageCmdHandler()
       {
           if (this.OnNextPageCmdHandler != null)
           {
               this.OnNextPageCmdHandler(this, null);
           }
       }

       private int _PageSize;

       public int PageSize
       {
           get { return _PageSize; }
           set
           {
               if (_PageSize != value)
               {
                   _PageSize = value;
                   OnPropertyChanged("PageSize");
               }

           }
       }

       private int _PageCount;

       public int PageCount
       {
           get { return _PageCount; }
           set
           {
               if (_PageCount != value)
               {
                   _PageCount = value;
                   OnPropertyChanged("PageCount");
                   // This never disables anything: if PageIndex is already 1 and PageCount drops
                   // from 5 to 1, NextEnable stays true, though NextPageCommand then does nothing
                   // because PageIndex is not below PageCount.
                   if (PageCount > 1 && PageCount != PageIndex)
                   {
                       NextEnable = true;
                   }
               }
           }
       }

       private int _TotalCont;

       /// <summary>
       /// Changing TotalCont does not alter PageCount or either flag.
       /// </summary>
       public int TotalCont
       {
           get { return _TotalCont; }
           set
           {
               if (_TotalCont != value)
               {
                   _TotalCont = value;
                   OnPropertyChanged("TotalCont");
               }
           }
       }

       private bool _UpEnable;

       public bool UpEnable
       {
           get { return _UpEnable; }
           set
           {
               if (_UpEnable != value)
               {
                   _UpEnable = value;
                   OnPropertyChanged("UpEnable");
               }
           }
       }

       private bool _NextEnable;

       public bool NextEnable
       {
           get { return _NextEnable; }
           set
           {
               if (_NextEnable != value)
               {
                   _NextEnable = value;
                   OnPropertyChanged("NextEnable");
               }
           }
       }
        #endregion


        public PageViewModel()
        {
            UpEnable = false;
            NextEnable = false;
            UpPageCommand = new RelayCommand(() =>
            {
                // The bounds check keeps PageIndex at 1 or above; the decrement goes through the
                // setter, so the flags are updated before OnUpPageCmdHandler fires.
                if (PageIndex > 1)
                {
                    PageIndex--;
                    this.UpPageCmdHandler();
                }
            });
            NextPageCommand = new RelayCommand(() =>
            {
                // Stepping stops at PageCount; with PageCount 0 this command does nothing,
                // whatever NextEnable shows.
                if (PageIndex < PageCount)
                {
                    PageIndex++;
                    this.NextPageCmdHandler();
                }
            });
        }
    }
}
