// Stand-in for Xamarin.Forms.Platform.Android, the Forms renderer on Android, which can't run
// here: Forms.Init gives Forms a platform and a main thread; LoadApplication shows the page and
// its alerts as text and taps the buttons that standard input names, as a renderer does on a tap.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        internal static MainThread MainThread;

        /// <summary>
        /// The activity and bundle are ignored in this stub, unlike the Android Forms.Init, which
        /// keeps the activity as the app's context.
        /// </summary>
        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle)
        {
            MainThread = new MainThread();
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
        }
    }

    // The UI thread's message loop. Async void handlers count their work in and out here.
    class MainThread : SynchronizationContext
    {
        public readonly Thread Thread = Thread.CurrentThread;
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        int operations;

        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));
        public override void OperationStarted() => Interlocked.Increment(ref operations);
        public override void OperationCompleted() => Interlocked.Decrement(ref operations);

        // Runs the action, then what it posts, until all the work it started has finished.
        public void Run(Action action)
        {
            SetSynchronizationContext(this);
            action();
            while (operations > 0 || queue.Count > 0)
            {
                queue.Take()();
            }
        }
    }

    class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => Thread.CurrentThread != Forms.MainThread.Thread;
        public void BeginInvokeOnMainThread(Action action) => Forms.MainThread.Post(_ => action(), null);
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// The theme is always Unspecified in this stub, while Android reports the device's light
        /// or dark setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;
        /// <summary>
        /// Every named size is 14 in this stub, whereas Android returns a different size for each
        /// NamedSize.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14; // text is shown plain

        /// <summary>
        /// These members throw NotSupportedException in this stub, while Android implements each of
        /// them. For example, Device.StartTimer works there but fails here.
        /// </summary>
        public Ticker CreateTicker() => throw new NotSupportedException();
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public Color GetNamedColor(string name) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        protected void LoadApplication(Application application)
        {
            // A page shows its alerts once a renderer has enabled it: each alert as its title, message
            // and buttons, closed with its cancel button.
            foreach (var page in Visible(application.MainPage).OfType<Page>())
            {
                typeof(VisualElement).GetProperty("IsPlatformEnabled").SetValue(page, true);
            }
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) =>
            {
                Console.WriteLine($"== {alert.Title} ==\n{alert.Message}\n[{alert.Cancel}]\n");
                alert.SetResult(false);
            });
            Show(application.MainPage);
            for (string name; (name = Console.ReadLine()) != null;)
            {
                var button = Visible(application.MainPage).OfType<Button>()
                    .FirstOrDefault(b => b.StyleId == name || b.Text == name);
                if (button == null)
                {
                    Console.WriteLine($"No button named {name}");
                    continue;
                }
                Forms.MainThread.Run(((IButtonController)button).SendClicked);
                Show(application.MainPage);
            }
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
        }

        static IEnumerable<Element> Visible(Element element) =>
            element is VisualElement visual && !visual.IsVisible
                ? Enumerable.Empty<Element>()
                : new[] { element }.Concat(element.LogicalChildren.SelectMany(Visible));

        static void Show(Page page)
        {
            foreach (var element in Visible(page))
            {
                switch (element)
                {
                    case Page shown when !string.IsNullOrEmpty(shown.Title):
                        Console.WriteLine($"== {shown.Title} ==");
                        break;
                    case Label label:
                        Console.WriteLine(label.Text);
                        break;
                    case Button button:
                        Console.WriteLine($"[{button.Text}]" + (button.IsEnabled ? "" : " disabled")
                            + (button.BackgroundColor == Color.Default ? "" : " " + ColorName(button.BackgroundColor)));
                        break;
                }
            }
            Console.WriteLine();
        }

        static string ColorName(Color color) =>
            typeof(Color).GetFields(BindingFlags.Public | BindingFlags.Static)
                .LastOrDefault(f => f.FieldType == typeof(Color) && f.GetValue(null).Equals(color))?.Name ?? color.ToHex();
    }
}
