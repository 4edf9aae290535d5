/*
 * Fetches the site's notice.txt in a loop on a background task that Start begins and Stop cancels.
 * Each new nonempty notice is stored in the LastNotice and Notice settings and shown as a
 * notification.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using Plugin.Settings;
using Plugin.LocalNotifications;

namespace WebPageApp
{
    /// <summary>
    /// Polls the site's notice.txt, at once and then every 30 seconds, until stopped.
    /// A new notice raises a local notification and is kept as the waiting notice.
    /// </summary>
    public class TaskGetNotice
    {
        /// <summary>
        /// Shared by every instance; its default 100 s timeout bounds a request that gets no
        /// answer.
        /// </summary>
        static readonly HttpClient client = new HttpClient();
        static readonly TimeSpan interval = TimeSpan.FromSeconds(30);

        readonly string noticeUrl;
        CancellationTokenSource cancellation;

        public TaskGetNotice(string siteUrl)
        {
            noticeUrl = siteUrl + "notice.txt";
        }

        public void Start()
        {
            // Cancels the earlier loop first, so a second Start replaces the running loop instead
            // of adding another.
            Stop();
            cancellation = new CancellationTokenSource();
            _ = PollAsync(cancellation.Token);
        }

        public void Stop()
        {
            cancellation?.Cancel();
            cancellation = null;
        }

        async Task PollAsync(CancellationToken token)
        {
            try
            {
                while (true)
                {
                    await GetNoticeAsync(token);
                    // The wait starts after the request ends, so polls are 30 s apart plus the
                    // time each request takes.
                    await Task.Delay(interval, token);
                }
            }
            catch (OperationCanceledException) when (token.IsCancellationRequested)
            {
            }
        }

        /// <summary>
        /// Errors and timeouts skip only this poll; cancellation by Stop is left to reach
        /// PollAsync, where it ends the loop.
        /// </summary>
        async Task GetNoticeAsync(CancellationToken token)
        {
            string notice;
            try
            {
                using (var response = await client.GetAsync(noticeUrl, token))
                {
                    if (!response.IsSuccessStatusCode)
                        return;
                    // Trim turns "  Closed on Monday\n" into "Closed on Monday".
                    notice = (await response.Content.ReadAsStringAsync()).Trim();
                }
            }
            catch (HttpRequestException)
            {
                return;
            }
            catch (OperationCanceledException) when (!token.IsCancellationRequested)
            {
                // The site did not answer within the client's timeout.
                return;
            }
            // An empty or whitespace-only body, or the text already notified, raises nothing, so
            // one notice served many times notifies only once.
            if (notice.Length == 0 || notice == CrossSettings.Current.GetValueOrDefault("LastNotice", string.Empty))
                return;
            CrossSettings.Current.AddOrUpdateValue("LastNotice", notice);
            CrossSettings.Current.AddOrUpdateValue("Notice", notice);
            CrossLocalNotifications.Current.Show("New notice", notice);
        }
    }
}
