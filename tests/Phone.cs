using System;
using System.IO;
using System.Linq;
using RenleTec;
using Xamarin.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Starts the app as the stand-in phone does, against the stand-in API server on loopback.
static class Phone
{
    static readonly string MessagesFile = Path.GetTempFileName();

    static Phone()
    {
        var url = ApiServer.Start(MessagesFile, "http://127.0.0.1:0").Urls.Single();
        Environment.SetEnvironmentVariable("SIGFOX_API_URL", url);
        Environment.SetEnvironmentVariable("TTN_API_URL", url);
    }

    public static void Serve(params string[] messages) =>
        File.WriteAllText(MessagesFile, "[" + string.Join(",", messages) + "]");

    public static string Message(string device, long time, string data) =>
        $"{{\"device\":{{\"id\":\"{device}\"}},\"time\":{time},\"data\":\"{data}\"}}";

    // What the phone showed in the last run.
    public static StringWriter Screen;

    // Taps the buttons named, one a line of input, and gives the page as they left it.
    public static Default Run(params string[] taps)
    {
        Console.SetIn(new StringReader(string.Join("\n", taps)));
        Console.SetOut(Screen = new StringWriter());
        Android.App.Activity.Main();
        return (Default)((NavigationPage)Application.Current.MainPage).CurrentPage;
    }
}
