// Stand-in for Xamarin.Forms' Android platform services, which a phone supplies and this machine
// can't: only what Application and the app's pages reach here. Nothing is drawn; Host prints
// what the screen would show.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace WebPageApp.Droid
{
    public class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => false;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => action();

        public Ticker CreateTicker() => throw new NotSupportedException("No animations without a screen.");

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

        public Color GetNamedColor(string name) => Color.Default;

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri) => Console.WriteLine($"open: {uri}");

        public void QuitApplication() => Environment.Exit(0);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => { if (!callback()) timer.Dispose(); }, null, interval, interval);
        }
    }

    public class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
