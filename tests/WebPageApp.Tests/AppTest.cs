using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xamarin.Forms;
using Xunit;
using WebPageApp.Droid;
using WebPageApp.Messages;

// The app's settings, its messages and the console are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebPageApp.Tests
{
    /// <summary>
    /// Each test gets settings of its own (a new local application data folder) and reads what
    /// the host prints: the screen, alerts and notifications.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        readonly StringWriter output = new StringWriter();
        readonly TextWriter console = Console.Out;
        readonly List<App> apps = new List<App>();

        protected AppTest()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
            Console.SetOut(output);
            Host.Init();
        }

        /// <summary>
        /// Launches the app as the host does: creates it and shows its MainPage.
        /// </summary>
        protected App Launch()
        {
            var app = new App();
            apps.Add(app);
            Host.Show(app);
            return app;
        }

        protected string Output
        {
            get { lock (Console.Out) return output.ToString(); }
        }

        protected int Count(string text) => Output.Split(text).Length - 1;

        protected void WaitFor(string text, int seconds = 10)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!Output.Contains(text) && DateTime.UtcNow < end)
                Thread.Sleep(50);
            Assert.Contains(text, Output);
        }

        public void Dispose()
        {
            foreach (var app in apps)
            {
                app.SendResume();
                MessagingCenter.Unsubscribe<ShowNoticeIfExistsMessage>(app.MainPage, "ShowNoticeIfExistsMessage");
                MessagingCenter.Unsubscribe<StartTaskGetNoticeMessage>(app.MainPage, "StartTaskGetNoticeMessage");
                MessagingCenter.Unsubscribe<OnResumeMessage>(app.MainPage, "OnResumeMessage");
            }
            Console.SetOut(console);
        }
    }
}
