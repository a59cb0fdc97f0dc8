// Stand-in for the phone platform: plays Forms.Init, registers the platform's services, creates the App,
// shows the current page as text and takes typed taps from standard input.
using System.Diagnostics.Tracing;
using System.Reflection;
using IconMobileApp;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host;

public static class Phone
{
    static Page shown;
    static string alerts = "";

    // An alert is shown above the page and answered at once with its accept button.
    static Phone() => MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Phone), Page.AlertSignalName, (page, alert) =>
    {
        alerts += $"! {alert.Title}: {alert.Message}\n";
        alert.SetResult(true);
    });

    public static void Main()
    {
        Console.WriteLine(Start());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try { Console.WriteLine(Do(line)); }
            catch (Exception e) { Console.WriteLine(e.Message); }
        }
    }

    public static string Start()
    {
        Device.PlatformServices = new Platform();
        Device.Info = new Screen();
        Http.Listener ??= new Http();
        SynchronizationContext.SetSynchronizationContext(new MainThread());
        DependencyService.Register<ISystemResourcesProvider, Resources>();
        DependencyService.Register<IFileHelper, FileHelper>();
        Application.Current = new App();
        shown = null;
        return Show();
    }

    public static string Do(string command)
    {
        var words = command.Split(' ', 3);
        var all = All(Current()).ToList();
        T Named<T>() where T : Element => all.OfType<T>().First(e => e.StyleId == words[1]);
        switch (words[0])
        {
            case "tap": all.OfType<Button>().First(b => b.Text == command.Substring(4)).SendClicked(); break;
            case "type": var entry = Named<Entry>(); entry.Text = words.ElementAtOrDefault(2); entry.SendCompleted(); break;
            case "toggle": var toggle = Named<Switch>(); toggle.IsToggled = !toggle.IsToggled; break;
            case "pick": var picker = Named<Picker>(); picker.SelectedIndex = picker.Items.IndexOf(words[2]); break;
            case "back": Current().Navigation.PopAsync(); break;
            case "": break;
            default: return "commands: tap <button>, type <entry> <text>, toggle <switch>, pick <picker> <item>, back";
        }
        for (int idle = 0, waited = 0; idle < 2 && waited < 10000; waited += 20)
        {
            Appear();
            if (MainThread.Queue.TryTake(out var work, 20)) { work(); idle = 0; }
            else idle = MainThread.Handlers == 0 && Http.Active == 0 ? idle + 1 : 0;
        }
        return Show();
    }

    static string Show()
    {
        var page = Appear();
        var text = alerts + string.Join("\n", new[] { "== " + page.Title }.Concat(Lines(page)));
        alerts = "";
        return text;
    }

    static Page Appear()
    {
        var page = Current();
        if (page != shown)
        {
            shown?.SendDisappearing();
            shown = page;
            page.IsPlatformEnabled = true;
            page.SendAppearing();
        }
        return page;
    }

    static Page Current() => Application.Current.MainPage is NavigationPage nav ? nav.CurrentPage : Application.Current.MainPage;

    static IEnumerable<Element> All(Element e) => new[] { e }.Concat(((IElementController)e).LogicalChildren.SelectMany(All));

    static IEnumerable<string> Lines(Element e)
    {
        var lines = ((IElementController)e).LogicalChildren.SelectMany(Lines);
        if (e is StackLayout { Orientation: StackOrientation.Horizontal })
            return new[] { string.Join(" ", lines) };
        if (e is ListView list)
            return (list.ItemsSource ?? Array.Empty<object>()).Cast<object>().Select(item =>
            {
                var cell = (TextCell)list.ItemTemplate.CreateContent();
                cell.BindingContext = item;
                return cell.Text;
            });
        var line = e switch
        {
            Label label => label.Text,
            Entry entry => $"[{entry.StyleId}] {(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}",
            Button button => $"({button.Text})",
            Switch toggle => $"{toggle.StyleId}: {(toggle.IsToggled ? "on" : "off")}",
            Picker picker => $"{picker.StyleId}: {picker.SelectedItem} of {string.Join(", ", picker.Items)}",
            Image image => $"image: {(image.Source as UriImageSource)?.Uri}",
            _ => null,
        };
        return line == null ? lines : new[] { line }.Concat(lines);
    }

    // The platform's main thread: the app's continuations queue here and run while a command waits for the app.
    class MainThread : SynchronizationContext
    {
        public static readonly System.Collections.Concurrent.BlockingCollection<Action> Queue = new();
        public static int Handlers;
        public override void OperationStarted() => Interlocked.Increment(ref Handlers);
        public override void OperationCompleted() => Interlocked.Decrement(ref Handlers);
        public override void Post(SendOrPostCallback d, object state) => Queue.Add(() => d(state));
    }

    // Counts the app's HTTP requests in flight, so that a command waits for their answers.
    class Http : EventListener
    {
        public static int Active;
        public static Http Listener;

        protected override void OnEventSourceCreated(EventSource source)
        {
            if (source.Name == "System.Net.Http")
                EnableEvents(source, EventLevel.Informational);
        }

        protected override void OnEventWritten(EventWrittenEventArgs e)
        {
            if (e.EventName == "RequestStart") Interlocked.Increment(ref Active);
            if (e.EventName == "RequestStop") Interlocked.Decrement(ref Active);
        }
    }
}

public class FileHelper : IFileHelper
{
    public string GetLocalFilePath(string filename) =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), filename);
}

/// <summary>
/// A fixed screen of 1080 by 1920 pixels at scale 3, whatever machine runs it, where a real
/// platform reports the device's own screen.
/// </summary>
class Screen : DeviceInfo
{
    public override Size PixelScreenSize => new Size(1080, 1920);
    public override Size ScaledScreenSize => new Size(360, 640);
    public override double ScalingFactor => 3;
}

class Resources : ISystemResourcesProvider
{
    public IResourceDictionary GetSystemResources() => new ResourceDictionary();
}

class Platform : IPlatformServices
{
    public bool IsInvokeRequired => false;
    public string RuntimePlatform => "Console";
    public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;
    /// <summary>
    /// Runs the action at once on the calling thread, where a real platform posts it to its UI
    /// thread; IsInvokeRequired is likewise always false.
    /// </summary>
    public void BeginInvokeOnMainThread(Action action) => action();
    public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
    public string GetHash(string input) => Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(input)));
    public string GetMD5Hash(string input) => GetHash(input);
    /// <summary>
    /// Every named font size is 14 here, whereas real platforms give each named size its own value.
    /// </summary>
    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
    public Color GetNamedColor(string name) => Color.Default;
    public IIsolatedStorageFile GetUserStoreForApplication() => new Store();
    /// <summary>
    /// There is no ticker or timer here, so animations and Device.StartTimer throw, where a real
    /// platform runs them.
    /// </summary>
    public Ticker CreateTicker() => throw new NotSupportedException();
    /// <summary>
    /// Streams are not fetched here, so an image from a URI is never loaded; the host only prints
    /// the URI as text.
    /// </summary>
    public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
    /// <summary>
    /// Native views measure as an empty size request, so layout sizes are not those of a device.
    /// </summary>
    public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
    public void OpenUriAction(Uri uri) => throw new NotSupportedException();
    public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
    public void QuitApplication() => Environment.Exit(0);
}

class Store : IIsolatedStorageFile
{
    static string P(string path) => Path.Combine(new FileHelper().GetLocalFilePath("IsolatedStorage"), path);
    public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(P(path)));
    public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(P(path)));
    public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(P(path)));
    public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult<DateTimeOffset>(File.GetLastWriteTimeUtc(P(path)));
    public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
    public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(P(path), mode, access, share));
}
