/*
 * Declares one member, which shows the phone window for given content.
 */
namespace MiviDor.SystemMessage
{
    public interface ISystemMessage
    {
        void ShowPhoneWindow(SystemMessageContentModel data);
    }
}
