/*
 * Settings shell: a list of two functions whose selection loads the matching settings page into
 * Con_Frame.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Kitchen.Win.Pages.SetUp
{
    /// <summary>
    /// SetUpPage.xaml 的交互逻辑
    /// </summary>
    public partial class SetUpPage : Page
    {
        private List<Function> _Fun;

        public List<Function> Fun
        {
            get { return _Fun; }
            set { _Fun = value; }
        }

        public SetUpPage()
        {
            InitializeComponent();
            Fun = new List<Function>();
            // IDs must match the switch cases below; the list order is what the user sees.
            Fun.Add(new Function { ID = "1", Name = "本机显示菜品" });
            Fun.Add(new Function { ID = "4", Name = "系统设置"});
            this.DataContext = this;
        }

        private void SetUp_ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selValue = (sender as ListBox).SelectedItem as Function;
            // Each selection creates a new page instance; an ID with no case leaves the frame
            // unchanged.
            switch (selValue.ID)
            {
                case "1": Con_Frame.Content = new KitDishes.KitDishesPage();
                    break;
                case "4":  Con_Frame.Content = new DefaultIpSetPage();
                    break;

            }
        }
    }

    /// <summary>
    /// ID/name pair bound to the settings list; ID selects the page.
    /// </summary>
    public class Function
    {
        public string Name
        {
            get;
            set;
        }
        public string ID
        {
            get;
            set;
        }
    }
}
