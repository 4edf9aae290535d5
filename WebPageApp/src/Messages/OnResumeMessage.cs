/*
 * Carries no data; as the sender type, it selects MainPage's stop-then-show handler.
 */
namespace WebPageApp.Messages
{
    public class OnResumeMessage
    {
    }
}
