/*
 * Plain data holder with one settable Name string and no behaviour.
 */
namespace WpfClient.Modules.HallModule.View.Checkout
{
    #region


    #endregion

    public class PhoneInfo
    {
        public string Name { get; set; }
    }
}
