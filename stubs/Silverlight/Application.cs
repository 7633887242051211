// Stand-in for the Silverlight runtime: the application object, its package, installation
// (recorded in the user's isolated store), the update check, the hosting page and settings.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Text.Json;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Resources;
using System.Windows.Threading;
using Silverlight.Hosting;

namespace System.Windows
{
    public enum InstallState { NotInstalled, Installing, Installed, InstallFailed }

    public class StartupEventArgs : EventArgs
    {
        internal StartupEventArgs(IDictionary<string, string> initParams) { InitParams = initParams; }
        public IDictionary<string, string> InitParams { get; private set; }
    }

    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled) { ExceptionObject = ex; Handled = handled; }
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class CheckAndDownloadUpdateCompletedEventArgs : EventArgs
    {
        internal CheckAndDownloadUpdateCompletedEventArgs(bool updateAvailable, Exception error) { UpdateAvailable = updateAvailable; Error = error; }
        public bool UpdateAvailable { get; private set; }
        public Exception Error { get; private set; }
    }

    public delegate void CheckAndDownloadUpdateCompletedEventHandler(object sender, CheckAndDownloadUpdateCompletedEventArgs e);

    public sealed class Deployment : DependencyObject
    {
        private static Deployment current;
        private readonly Dispatcher dispatcher = new Dispatcher();

        public static Deployment Current => current ?? (current = new Deployment());
        public new Dispatcher Dispatcher => dispatcher;
    }

    [ContentProperty("RootVisual")]
    public class Application
    {
        private const string InstalledMarker = "__Installed";
        private UIElement rootVisual;

        public Application()
        {
            Current = this;
            InstallState = PluginHost.UserStore(store => store.FileExists(InstalledMarker)) ? InstallState.Installed : InstallState.NotInstalled;
        }

        public static Application Current { get; private set; }

        public event StartupEventHandler Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;
        public event EventHandler InstallStateChanged;
        public event CheckAndDownloadUpdateCompletedEventHandler CheckAndDownloadUpdateCompleted;

        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();
        public SilverlightHost Host { get; } = new SilverlightHost();
        public InstallState InstallState { get; private set; }
        public bool IsRunningOutOfBrowser => PluginHost.OutOfBrowser;

        public UIElement RootVisual
        {
            get => rootVisual;
            set
            {
                rootVisual = value;
                FrameworkElement.LayoutDirty = true;
                rootVisual?.Load();
            }
        }

        internal void RaiseStartup(IDictionary<string, string> initParams) => Startup?.Invoke(this, new StartupEventArgs(initParams));
        internal void RaiseExit() => Exit?.Invoke(this, EventArgs.Empty);

        internal static bool ReportUnhandled(Exception ex)
        {
            if (Current == null) return false;
            var args = new ApplicationUnhandledExceptionEventArgs(ex, false);
            Current.UnhandledException?.Invoke(Current, args);
            return args.Handled;
        }

        /// <summary>Installs the application; throws when it is installed already.</summary>
        public bool Install()
        {
            if (InstallState == InstallState.Installed) throw new InvalidOperationException("The application is already installed.");
            // No install prompt is shown, and the call need not come from a user-initiated event
            // as Silverlight requires. The state goes to Installing and then Installed on a later
            // dispatcher turn, and never to InstallFailed.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                SetInstallState(InstallState.Installing);
                PluginHost.UserStore(store => { store.CreateFile(InstalledMarker).Dispose(); return true; });
                SetInstallState(InstallState.Installed);
            });
            return true;
        }

        internal void Uninstall()
        {
            PluginHost.UserStore(store => { if (store.FileExists(InstalledMarker)) store.DeleteFile(InstalledMarker); return true; });
            SetInstallState(InstallState.NotInstalled);
        }

        private void SetInstallState(InstallState state)
        {
            InstallState = state;
            InstallStateChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The plug-in finds no newer version of the application.</summary>
        public void CheckAndDownloadUpdateAsync()
            => Deployment.Current.Dispatcher.BeginInvoke(() => CheckAndDownloadUpdateCompleted?.Invoke(this, new CheckAndDownloadUpdateCompletedEventArgs(false, null)));

        /// <summary>A file of the application package; null when there is none.</summary>
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            string path = Path.Combine(PluginHost.PackageDirectory, uriResource.OriginalString.TrimStart('/'));
            return File.Exists(path) ? new StreamResourceInfo(new MemoryStream(File.ReadAllBytes(path)), null) : null;
        }

        /// <summary>An entry of a zip; null when the zip has no such entry. The zip stream keeps its position.</summary>
        public static StreamResourceInfo GetResourceStream(StreamResourceInfo zipPackageStreamResourceInfo, Uri uriResource)
        {
            Stream zip = zipPackageStreamResourceInfo.Stream;
            long position = zip.Position;
            try
            {
                using (var archive = new ZipArchive(zip, ZipArchiveMode.Read, true))
                {
                    string name = uriResource.OriginalString.TrimStart('/').Replace('\\', '/');
                    ZipArchiveEntry entry = archive.GetEntry(name) ?? archive.Entries.FirstOrDefault(e => string.Equals(e.FullName, name, StringComparison.OrdinalIgnoreCase));
                    if (entry == null) return null;
                    var copy = new MemoryStream();
                    using (Stream s = entry.Open()) s.CopyTo(copy);
                    copy.Position = 0;
                    return new StreamResourceInfo(copy, null);
                }
            }
            finally
            {
                zip.Position = position;
            }
        }

        public static void LoadComponent(object component, Uri resourceLocator) => XamlLoader.Load(component, resourceLocator);
    }
}

namespace System.Windows.Interop
{
    public sealed class SilverlightHost
    {
        /// <summary>The address the application was loaded from.</summary>
        public Uri Source => PluginHost.Source;
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream, string contentType) { Stream = stream; ContentType = contentType; }
        public Stream Stream { get; private set; }
        public string ContentType { get; private set; }
    }
}

namespace System.Windows.Browser
{
    /// <summary>The hosting page; the host prints each call as "page: ...".</summary>
    public sealed class HtmlWindow
    {
        public object Invoke(string name, params object[] args)
        {
            PluginHost.Print("page: " + name + "(" + string.Join(", ", args ?? new object[0]) + ")");
            // This always returns null, whereas Silverlight runs the page's script function and
            // returns its result.
            return null;
        }

        public object Eval(string code)
        {
            PluginHost.Print("page: eval " + code);
            // This evaluates nothing and returns null, whereas Silverlight's Eval runs the script
            // and returns its value.
            return null;
        }
    }

    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }
}

namespace System.IO.IsolatedStorage
{
    /// <summary>Key/value settings kept in a file of the user's isolated store.</summary>
    public sealed class IsolatedStorageSettings
    {
        private const string FileName = "__LocalSettings";
        private static IsolatedStorageSettings applicationSettings;
        private readonly Dictionary<string, string> values;

        private IsolatedStorageSettings()
        {
            values = PluginHost.UserStore(store =>
            {
                if (!store.FileExists(FileName)) return new Dictionary<string, string>();
                using (var reader = new StreamReader(store.OpenFile(FileName, FileMode.Open, FileAccess.Read)))
                    return JsonSerializer.Deserialize<Dictionary<string, string>>(reader.ReadToEnd());
            });
        }

        public static IsolatedStorageSettings ApplicationSettings => applicationSettings ?? (applicationSettings = new IsolatedStorageSettings());

        public object this[string key]
        {
            get => values[key];
            // Values are kept as their ToString text, so the getter gives back a string rather
            // than the stored object as Silverlight does. Each set also writes the store at once
            // instead of waiting for Save.
            set { values[key] = value?.ToString(); Save(); }
        }

        public bool Contains(string key) => values.ContainsKey(key);

        public void Add(string key, object value)
        {
            values.Add(key, value?.ToString());
            Save();
        }

        public void Save() => PluginHost.UserStore(store =>
        {
            using (var writer = new StreamWriter(store.CreateFile(FileName)))
                writer.Write(JsonSerializer.Serialize(values));
            return true;
        });
    }
}
