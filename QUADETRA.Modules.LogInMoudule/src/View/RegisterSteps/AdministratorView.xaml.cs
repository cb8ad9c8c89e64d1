/*
 * Registration step view that gives each new instance its own AdministratorViewModel as its
 * DataContext.
 */
using System.Windows.Controls;
using LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel.RegisterSteps;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.View.RegisterSteps
{
	/// <summary>
	/// Interaction logic for AdministratorView.xaml
	/// </summary>
	public partial class AdministratorView : UserControl
	{
		public AdministratorView()
		{
			InitializeComponent();
			DataContext = new AdministratorViewModel();
		}
	}
}
