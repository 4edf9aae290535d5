/*
 * Checks launching: a device ID is saved on the first launch and then kept, the welcome alert is
 * shown once, and the web view follows the SiteUrl setting.
 */
using System;
using Plugin.Settings;
using Xamarin.Forms;
using Xunit;

namespace WebPageApp.Tests
{
    public class AppTests : AppTest
    {
        const string Welcome = "alert: Welcome: New notices from the site arrive as notifications while the app is in the background.";

        [Fact]
        public void FirstLaunchSavesADeviceIdAndWelcomesOnce()
        {
            var first = Launch();
            var id = CrossSettings.Current.GetValueOrDefault("DeviceID", Guid.Empty);
            Assert.NotEqual(Guid.Empty, id);
            Assert.Equal(1, Count(Welcome));

            ((Page)first.MainPage).SendDisappearing();
            ((Page)first.MainPage).SendAppearing();
            // A second launch reads the saved settings, so it is expected neither to change the ID
            // nor to welcome again.
            Launch();

            Assert.Equal(id, CrossSettings.Current.GetValueOrDefault("DeviceID", Guid.Empty));
            Assert.Equal(1, Count(Welcome));
        }

        [Fact]
        public void MainPageShowsTheSiteUrlSetting()
        {
            Launch();
            CrossSettings.Current.AddOrUpdateValue("SiteUrl", "http://127.0.0.1:8123/");
            Launch();

            // The first launch had no SiteUrl yet, so it shows the default.
            Assert.Contains("screen: WebView http://localhost:8000/\n", Output);
            Assert.Contains("screen: WebView http://127.0.0.1:8123/\n", Output);
        }
    }
}
