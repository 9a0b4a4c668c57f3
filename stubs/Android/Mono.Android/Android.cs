// Stand-in for Xamarin.Android (Mono.Android): activities, their attribute, bundles and the resource designer hooks.
using System;
using System.Threading;
using Android.Content.PM;
using Android.OS;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : Content.Context
    {
        protected virtual void OnCreate(Bundle savedInstanceState) { }

        // As Android does: the activity is created on the main thread once the current work is done.
        internal static void Launch(Type type) =>
            SynchronizationContext.Current.Post(_ => ((Activity)Activator.CreateInstance(type)).OnCreate(null), null);
    }
}

namespace Android.Content
{
    public class Context
    {
        public void StartActivity(Type type) => App.Activity.Launch(type);

        public Res.Resources Resources { get; } = new Res.Resources();
    }
}

namespace Android.Content.Res
{
    public sealed class Resources
    {
        // The phone's screen: 360 x 640 dp at density 3.
        public Util.DisplayMetrics DisplayMetrics { get; } = new Util.DisplayMetrics { WidthPixels = 1080, HeightPixels = 1920, Density = 3 };
    }
}

namespace Android.Util
{
    public sealed class DisplayMetrics
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }
}

namespace Android.OS
{
    public sealed class Bundle { }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) => FullName = fullName;
        public string FullName { get; }
        public bool IsApplication { get; set; }
    }

    public static class ResourceIdManager
    {
        // The designer's ids are constants here: nothing to update.
        public static void UpdateIdValues() { }
    }
}
