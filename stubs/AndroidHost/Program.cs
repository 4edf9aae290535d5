// Stand-in for the Android host: where a phone's Android and Xamarin.Forms' Android platform create
// App and drive it, this program does their part and prints what the phone would show.
// Lines read from standard input: sleep, resume, quit.
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace WebPageApp.Droid
{
    public static class Host
    {
        static readonly object screen = new object();
        static bool initialized;

        /// <summary>
        /// What Forms.Init does on a phone: the platform services, and the screen that answers alerts.
        /// </summary>
        public static void Init()
        {
            if (initialized)
                return;
            initialized = true;
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            MessagingCenter.Subscribe<Page, AlertArguments>(screen, Page.AlertSignalName, (page, alert) =>
            {
                Console.WriteLine($"alert: {alert.Title}: {alert.Message} [{alert.Cancel}]");
                alert.SetResult(false);
            });
        }

        /// <summary>
        /// Puts the app's MainPage on the screen, as the platform does when the app is loaded.
        /// </summary>
        public static void Show(Application app)
        {
            var page = (ContentPage)app.MainPage;
            page.IsPlatformEnabled = true;
            if (page.Content is WebView webView)
                Console.WriteLine($"screen: WebView {((UrlWebViewSource)webView.Source).Url}");
            page.SendAppearing();
        }

        public static void Main()
        {
            Init();
            var app = new App();
            Show(app);
            app.SendStart();
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim() == "sleep")
                    app.SendSleep();
                else if (line.Trim() == "resume")
                    app.SendResume();
            }
        }
    }
}
