/*
 * Declares a public helper class that has no fields or methods.
 */
namespace LorveZo.WpfClient.Booter.Shell.Common
{
    public class SendSmsHelper
    {




    }
}
