/*
 * Final registration step, bound to the singleton whose RegisterComplete flag NewRegisterWindow
 * resets on creation and checks before closing.
 */
using System.Windows.Controls;
using LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel.RegisterSteps;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.View.RegisterSteps
{
	/// <summary>
	/// Interaction logic for RegisterCompleteView.xaml
	/// </summary>
	public partial class RegisterCompleteView : UserControl
	{
		public RegisterCompleteView()
		{
			InitializeComponent();
			DataContext = Singleton<RegisteredCompleteViewModel>.Instance;
		}
	}
}
