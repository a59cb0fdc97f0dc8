using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Host;
using IconMobileApp.Helpers;
using Xunit;

namespace IconMobileApp.Tests;

// Starts the inventory API stand-in from its built output on a free loopback port, and routes the app to it.
public sealed class InventoryApi : IDisposable
{
    readonly Process process;

    public InventoryApi()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var folder = AppContext.BaseDirectory.Replace(Path.Combine("tests", "IconMobileApp.Tests"), Path.Combine("stubs", "InventoryApi"));
        process = Process.Start("dotnet", [Path.Combine(folder, "InventoryApi.dll"), "--urls", $"http://127.0.0.1:{port}", "--Logging:LogLevel:Default=Warning"]);
        HttpClient.DefaultProxy = new WebProxy($"http://127.0.0.1:{port}");
        for (var tries = 0; ; tries++)
            try { new TcpClient("127.0.0.1", port).Dispose(); break; }
            catch (SocketException) when (tries < 100) { Thread.Sleep(100); }
    }

    public void Dispose() => process.Kill();
}

public class AppTests : IClassFixture<InventoryApi>
{
    const string Product = "http://shop.example/app/inventory_item_size/101/3";
    const string Other = "http://shop.example/app/inventory_item_size/205/7";

    /// <summary>
    /// On Unix, LocalApplicationData follows XDG_DATA_HOME, so the settings file and isolated
    /// storage of each test land in a new empty temporary folder.
    /// </summary>
    public AppTests(InventoryApi api) => Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);

    /// <summary>
    /// Restarts the app on every call, so each sign-in begins at the login page. It returns the
    /// page text shown after Login is tapped.
    /// </summary>
    static string SignIn(string password = "ann-secret")
    {
        Phone.Start();
        Phone.Do("type Email ann@shop.example");
        Phone.Do("type Password " + password);
        return Phone.Do("tap Login");
    }

    [Fact]
    public void StartsOnTheLoginPage() => Assert.Equal("== Login\n[Email] \n[Password] \n(Login)", Phone.Start());

    [Fact]
    public void SignInNeedsTheRightPassword()
    {
        // A wrong password keeps the login page and stores no token; an empty string is what a
        // fresh settings file gives.
        Assert.StartsWith("== Login", SignIn("wrong"));
        Assert.Equal("", Settings.SessionToken);
        Assert.StartsWith("== Dashboard\nANN WALKER\n", SignIn());
        Assert.NotEqual("", Settings.SessionToken);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void SettingsAreStoredAndShownAgain(int index)
    {
        var speeds = new[] { "Slow", "Medium", "Fast" };
        // The stored speed is 8 plus the picker position, and the starting value differs from the
        // one picked. For index 0, before is 2, so speed 10 shows Fast, and picking Slow should
        // store 8.
        var before = (index + 2) % 3;
        Settings.VoiceAssistantSpeed = 8 + before;
        SignIn();
        Assert.EndsWith($"VoiceAssistant: on\nVoice speed\nVoiceSpeedPicker: {speeds[before]} of Slow, Medium, Fast", Phone.Do("tap Settings"));
        // The switch starts on, as asserted above, so one toggle turns it off. The second SignIn
        // restarts the app, so the values shown afterwards are read back from stored settings.
        Phone.Do("toggle VoiceAssistant");
        Phone.Do("pick VoiceSpeedPicker " + speeds[index]);
        Assert.Equal((false, 8 + index), (Settings.VoiceAssistant, Settings.VoiceAssistantSpeed));
        SignIn();
        Assert.EndsWith($"VoiceAssistant: off\nVoice speed\nVoiceSpeedPicker: {speeds[index]} of Slow, Medium, Fast", Phone.Do("tap Settings"));
    }

    [Fact]
    public void ScanShowsTheProductSizeOnlyForAKnownProductAndSession()
    {
        SignIn();
        Assert.Equal("== SKU: TS-101-M\nimage: http://shop.example/Content/ProductImages/200/ts-101.jpg\nBrand: NORTHWIND\nCategory: TOPS\nColor: NAVY\nSize: M\n" +
            "Subcategory: T-SHIRTS\nGender: MEN\nAvailable: 12\nTotal: 20\nBlocked: 2\nIn transit: 4\nSold and shipped: 2", Phone.Do("type Scan " + Product));
        Assert.Equal(Product, App.Database.GetSessionScansAsync().Result.Last().Url);
        Phone.Do("back");
        // An unknown size of a known product gives a page with empty fields. A URL without a size
        // segment gives an error alert instead.
        Assert.StartsWith("== \nimage: \nBrand:\n", Phone.Do("type Scan http://shop.example/app/inventory_item_size/101/4"));
        Phone.Do("back");
        Assert.StartsWith("! Error: ", Phone.Do("type Scan http://shop.example/app/inventory_item_size/101"));
        Phone.Do("back");
        Settings.SessionToken = "expired";
        Assert.StartsWith("== \nimage: \nBrand:\n", Phone.Do("type Scan " + Product));
    }

    [Fact]
    public void HistoryListsEveryScan()
    {
        SignIn();
        Phone.Do("type Scan " + Product);
        Phone.Do("back");
        Phone.Do("type Scan " + Other);
        Phone.Do("back");
        // EndsWith leaves room for the page title and for earlier scans in the same database ahead
        // of these two, which must appear in scan order.
        Assert.EndsWith($"\n{Product}\n{Other}", Phone.Do("tap Scan History"));
    }

    [Fact]
    public void LogoutEndsTheSession()
    {
        Assert.StartsWith("== Dashboard", SignIn());
        Assert.StartsWith("== Login", Phone.Do("tap Logout"));
        Assert.Equal("", Settings.SessionToken);
        // Going back after logout still shows the login page, so no signed-in page is left to
        // return to.
        Assert.StartsWith("== Login", Phone.Do("back"));
    }
}
