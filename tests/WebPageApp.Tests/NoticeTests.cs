/*
 * Drives the app through start, sleep and resume against a local TestSite and checks what the host
 * prints. The tests cover the waiting-notice alert, notifications, polling stopping on resume, and
 * polling going on after error statuses, empty bodies, a closed port and a request that gets no
 * answer.
 */
using Plugin.Settings;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace WebPageApp.Tests
{
    public class NoticeTests : AppTest
    {
        readonly TestSite site = new TestSite();

        App LaunchOnSite(string url)
        {
            CrossSettings.Current.AddOrUpdateValue("SiteUrl", url);
            return Launch();
        }

        [Fact]
        public void StartShowsTheWaitingNoticeOnce()
        {
            CrossSettings.Current.AddOrUpdateValue("Notice", "Closed on Monday");
            var app = LaunchOnSite(site.Url);

            // Two starts with one stored notice must give only one alert, since showing the notice
            // clears the setting.
            app.SendStart();
            app.SendStart();

            Assert.Equal(1, Count("alert: Notice: Closed on Monday [OK]"));
        }

        [Fact]
        public void SleepPollsTheSiteAndNotifiesANewNotice()
        {
            // The leading blanks and the line end are trimmed before the notice is compared and
            // stored.
            site.Notice = "  Closed on Monday\n";
            var app = LaunchOnSite(site.Url);

            app.SendSleep();

            WaitFor("notification: New notice: Closed on Monday\n");
            Assert.Equal("Closed on Monday", CrossSettings.Current.GetValueOrDefault("Notice", ""));
        }

        [Fact]
        public void ResumeStopsPollingThenShowsTheWaitingNotice()
        {
            site.Notice = "Closed on Monday";
            var app = LaunchOnSite(site.Url);
            app.SendSleep();
            WaitFor("notification: New notice: Closed on Monday");

            app.SendResume();
            Assert.Contains("alert: Notice: Closed on Monday [OK]", Output);

            // Holding the answer lets the test resume while the second request is still waiting,
            // so that request's late notice must be dropped.
            var hold = new TaskCompletionSource();
            site.Hold = hold.Task;
            site.Notice = "Open on Sunday";
            app.SendSleep();
            site.WaitForRequests(2);
            app.SendResume();
            // Released only after resume has cancelled the poll, so the app no longer reads this
            // answer.
            hold.SetResult();
            site.WaitForAnswers(2);

            Assert.DoesNotContain("Open on Sunday", Output);
        }

        [Fact]
        public void TheSameNoticeTwiceNotifiesOnce()
        {
            // Trim removes only outer blanks, so the inner line break stays part of the notice.
            site.Notice = "Closed on Monday\r\nOpen on Sunday";
            var app = LaunchOnSite(site.Url);
            app.SendSleep();
            WaitFor("notification: New notice: Closed on Monday");
            app.SendResume();

            app.SendSleep();
            // The second poll serves the same text, which matches LastNotice and raises nothing.
            site.WaitForAnswers(2);
            app.SendResume();

            Assert.Equal(1, Count("notification:"));
            Assert.Equal(1, Count("alert: Notice:"));
        }

        [Fact]
        public void AnErrorStatusOrAnEmptyNoticeRaisesNothing()
        {
            site.Status = 500;
            site.Notice = "Server error";
            var app = LaunchOnSite(site.Url);
            app.SendSleep();
            site.WaitForAnswers(1);
            app.SendResume();

            site.Status = 200;
            // Whitespace only, so it trims to empty.
            site.Notice = " \n";
            app.SendSleep();
            site.WaitForAnswers(2);
            app.SendResume();

            Assert.DoesNotContain("notification:", Output);
            Assert.DoesNotContain("alert: Notice:", Output);
        }

        [Fact]
        public void PollingGoesOnEvery30SecondsAfterAnUnreachableSite()
        {
            // Nothing listens on this port at first, so the first poll fails with a connection
            // error.
            var port = TestSite.FreePort();
            var app = LaunchOnSite($"http://127.0.0.1:{port}/");
            app.SendSleep();
            // The site starts only after the first poll has failed; the 40 s wait covers the 30 s
            // pause before the next poll.
            Thread.Sleep(1000);

            using (var later = new TestSite(port) { Notice = "Closed on Monday" })
                WaitFor("notification: New notice: Closed on Monday", 40);
        }

        [Fact]
        public void PollingGoesOnAfterASiteThatDoesNotAnswer()
        {
            var hold = new TaskCompletionSource();
            site.Hold = hold.Task;
            site.Notice = "Closed on Monday";
            var app = LaunchOnSite(site.Url);
            app.SendSleep();
            site.WaitForRequests(1);

            // Past HttpClient's 100 s timeout; the next poll comes 30 s after it.
            Thread.Sleep(105000);
            // The timed-out request's answer goes unread, so the notification must come from a
            // later poll.
            hold.SetResult();

            WaitFor("notification: New notice: Closed on Monday", 40);
        }
    }
}
