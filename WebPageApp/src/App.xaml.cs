/*
 * Creates the root page, flagging a first launch when no device ID has been saved yet, then turns
 * the app's start, sleep and resume events into MessagingCenter messages for other code to handle.
 */
using System;
using System.Collections.Generic;

using Plugin.Settings;
using Plugin.LocalNotifications;
using Xamarin.Forms;
using WebPageApp.Messages;

namespace WebPageApp
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            bool isFirstTime = false;
            // A missing setting comes back as Guid.Empty, which counts as a first launch.
            var id = CrossSettings.Current.GetValueOrDefault("DeviceID", Guid.Empty);
            if (id == Guid.Empty)
            {
                // Once a new ID is saved, later runs read a non-empty ID, so isFirstTime stays
                // false.
                CrossSettings.Current.AddOrUpdateValue("DeviceID", Guid.NewGuid());
                isFirstTime = true;
            }
            MainPage = new MainPage(isFirstTime);
        }

        protected override void OnStart()
        {
            // Handle when your app starts
            MessagingCenter.Send<ShowNoticeIfExistsMessage>(new ShowNoticeIfExistsMessage(), "ShowNoticeIfExistsMessage");
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
            MessagingCenter.Send<StartTaskGetNoticeMessage>(new StartTaskGetNoticeMessage(), "StartTaskGetNoticeMessage");
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
            MessagingCenter.Send <OnResumeMessage> (new OnResumeMessage(),"OnResumeMessage");
        }
    }
}
