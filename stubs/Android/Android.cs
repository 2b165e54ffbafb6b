// Stand-in for Android (Mono.Android), which can't run here: only the members that MainActivity
// and Resource.Designer.cs call, and a launcher that starts the app as Android does.
using System;
using System.Linq;
using System.Reflection;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
    }

    public class Activity
    {
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        // The launcher: creates the activity marked MainLauncher and calls its OnCreate.
        public static void Main()
        {
            var type = typeof(Activity).Assembly.GetTypes()
                .Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            ((Activity)Activator.CreateInstance(type)).OnCreate(null);
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        // Android renumbers the ids of library resources here; the stand-in has no libraries.
        public static void UpdateIdValues()
        {
        }
    }
}
