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
			LoadApplication(new App());
		}
	}
}
