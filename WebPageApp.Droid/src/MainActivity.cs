using Android.App;
using Android.Content.PM;
using Android.OS;

namespace WebPageApp.Droid
{
	[Activity(Label = "WebPageApp", MainLauncher = true, Theme = "@style/Theme.AppCompat.Light.DarkActionBar",
		ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
	public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
			// From Android 13 an app that targets it posts notifications only once the user allows them.
			if (Build.VERSION.SdkInt >= BuildVersionCodes.Tiramisu)
				RequestPermissions(new[] { global::Android.Manifest.Permission.PostNotifications }, 0);
			LoadApplication(new App());
		}
	}
}
