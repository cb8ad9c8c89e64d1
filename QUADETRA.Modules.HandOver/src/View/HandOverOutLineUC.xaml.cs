/*
 * Shared control exported under "HandOverOutLineUC" with UserControl as the contract type, holding
 * HandOverOutLineViewModel in DataContext. Loading asks the view model for its print data, and a
 * text box handler recomputes the amount to submit.
 */
using DtoMapDtoModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using WpfClient.Modules.HandOver.ViewModule;

namespace WpfClient.Modules.HandOver.View
{
    [Export("HandOverOutLineUC", typeof(System.Windows.Controls.UserControl))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class HandOverOutLineUC : UserControl
    {
        [Import]
        public HandOverOutLineViewModel DataSource
        {
            set
            {
                DataContext = value;
            }
            get
            {
                return DataContext as HandOverOutLineViewModel;
            }
        }

        public HandOverOutLineUC()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            DataSource.LoadPrintData();
        }

        /// <summary>
        /// Adds the typed amount to CurrentSubmitCash and stores the sum as text, so 100 in
        /// CurrentSubmitCash and "25" typed give SubmitMoney "125". If the text fails to parse, or
        /// there is no view model or request object yet, SubmitMoney stays as it was.
        /// </summary>
        private void tb_2_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (DataSource != null && DataSource.RequestHandOverOutLineDTOViewModel != null)
            {
                decimal dTemp= new decimal();
                if(decimal.TryParse((sender as TextBox).Text,out dTemp))
                {
                    DataSource.RequestHandOverOutLineDTOViewModel.SubmitMoney = (DataSource.CurrentSubmitCash + dTemp).ToString();
                }
            }
        }
    }
}
