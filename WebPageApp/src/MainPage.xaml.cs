/*
 * Shows the site named by the SiteUrl setting, or a local default, in the web view, and ties three
 * messages to one notice poller built for the same site. The Notice setting carries a notice from
 * the poller to the page: polling writes it, and ShowNoticeIfExists shows it and clears it. On the
 * resume message, polling stops before the waiting notice is shown.
 */
using Plugin.Settings;
using Xamarin.Forms;
using WebPageApp.Messages;

namespace WebPageApp
{
    public partial class MainPage : ContentPage
    {
        readonly TaskGetNotice taskGetNotice;
        bool isFirstTime;

        public MainPage(bool isFirstTime)
        {
            InitializeComponent();

            this.isFirstTime = isFirstTime;
            var siteUrl = CrossSettings.Current.GetValueOrDefault("SiteUrl", "http://localhost:8000/");
            webView.Source = siteUrl;
            taskGetNotice = new TaskGetNotice(siteUrl);

            MessagingCenter.Subscribe<ShowNoticeIfExistsMessage>(this, "ShowNoticeIfExistsMessage", message => ShowNoticeIfExists());
            MessagingCenter.Subscribe<StartTaskGetNoticeMessage>(this, "StartTaskGetNoticeMessage", message => taskGetNotice.Start());
            MessagingCenter.Subscribe<OnResumeMessage>(this, "OnResumeMessage", message =>
            {
                taskGetNotice.Stop();
                ShowNoticeIfExists();
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (isFirstTime)
            {
                // Cleared at once, so later OnAppearing calls on this page show no welcome.
                isFirstTime = false;
                DisplayAlert("Welcome", "New notices from the site arrive as notifications while the app is in the background.", "OK");
            }
        }

        /// <summary>
        /// Shows the notice that the background polling kept, once.
        /// </summary>
        void ShowNoticeIfExists()
        {
            var notice = CrossSettings.Current.GetValueOrDefault("Notice", string.Empty);
            if (notice.Length == 0)
                return;
            // Cleared before the alert, so a second call shows nothing until polling stores a new
            // notice.
            CrossSettings.Current.AddOrUpdateValue("Notice", string.Empty);
            DisplayAlert("Notice", notice, "OK");
        }
    }
}
