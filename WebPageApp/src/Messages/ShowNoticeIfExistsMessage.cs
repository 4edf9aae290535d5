/*
 * Carries no data; as the sender type, it selects MainPage's show-waiting-notice handler.
 */
namespace WebPageApp.Messages
{
    public class ShowNoticeIfExistsMessage
    {
    }
}
