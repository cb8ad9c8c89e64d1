/*
 * Backs the table-picking popup. The view binds to Seats and invokes SelectTableCommand with a
 * seat, which publishes that seat's Id and No through the event aggregator and then hides the
 * window. CloseCommand hides the window without publishing anything. Seats starts empty, and
 * nothing in this class fills it.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.MefTool;

namespace WpfClient.Modules.ReservationModule.ViewModel
{
    /// <summary>
    /// 选择桌位窗口ViewModel：选中的桌位以 ReservationWinEvent（桌位ID, 桌位号）发给预订界面
    /// </summary>
    public class SelectTableViewModel : PopWindowViewModelBase
    {
        private readonly IEventAggregator eventAggregator;

        /// <summary>
        /// 可选的桌位
        /// </summary>
        public ObservableCollection<SeatModel> Seats { get; private set; }

        /// <summary>
        /// 选择桌位命令
        /// </summary>
        public ICommand SelectTableCommand { get; set; }

        public SelectTableViewModel(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            Seats = new ObservableCollection<SeatModel>();
            SelectTableCommand = new RelayCommand(DoSelectTable);
            CloseCommand = new RelayCommand(() => IsShowing = false);
        }

        /// <summary>
        /// Only a SeatModel parameter publishes and closes the popup; any other parameter, or null,
        /// is ignored and the popup stays open.
        /// </summary>
        private void DoSelectTable(object obj)
        {
            var seat = obj as SeatModel;
            if (seat == null) return;
            eventAggregator.GetEvent<ReservationWinEvent>().Publish(new Tuple<string, string>(seat.Id, seat.No));
            IsShowing = false;
        }
    }
}
