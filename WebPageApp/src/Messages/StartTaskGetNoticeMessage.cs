/*
 * Carries no data; as the sender type, it selects MainPage's start-polling handler.
 */
namespace WebPageApp.Messages
{
    public class StartTaskGetNoticeMessage
    {
    }
}
