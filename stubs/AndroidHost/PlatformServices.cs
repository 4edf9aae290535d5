// Stand-in for Xamarin.Forms' Android platform services, which a phone supplies and this machine
// can't: only what Application and the app's pages reach here; the rest is not supported.
// Nothing is drawn; Host prints what the screen would show.
using System;
using System.IO;
using System.Reflection;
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

        public string GetHash(string input) => throw new NotSupportedException();

        public string GetMD5Hash(string input) => throw new NotSupportedException();

        public Color GetNamedColor(string name) => Color.Default;

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri) => throw new NotSupportedException();

        public void QuitApplication() => throw new NotSupportedException();

        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
    }

    public class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
