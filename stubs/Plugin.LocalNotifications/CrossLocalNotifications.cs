// Stand-in for the Xam.Plugins.Notifier package (not served here): only the member that
// WebPageApp calls. Each notification is written to standard output, in place of the phone's
// notification shade.
using System;

namespace Plugin.LocalNotifications
{
    public static class CrossLocalNotifications
    {
        public static ConsoleNotifications Current { get; } = new ConsoleNotifications();
    }

    public class ConsoleNotifications
    {
        public void Show(string title, string body)
        {
            Console.WriteLine($"notification: {title}: {body}");
        }
    }
}
