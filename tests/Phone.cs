using System;
using System.IO;
using RenleTec;
using Xamarin.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Starts the app as the stand-in phone does and taps the buttons named, one a line.
static class Phone
{
    public static Default Run(params string[] taps)
    {
        Console.SetIn(new StringReader(string.Join("\n", taps)));
        Android.App.Activity.Main();
        return (Default)((NavigationPage)Application.Current.MainPage).CurrentPage;
    }
}
