// Stand-in for Xamarin.Forms Application, Device, resources, styles and OnPlatform.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xamarin.Forms.Xaml;

namespace Xamarin.Forms
{
    public class Application : Element
    {
        Page mainPage;
        ResourceDictionary resources;

        public Application()
        {
            Navigation = new AppNavigation(this);
            Current = this;
        }

        public static Application Current { get; set; }

        internal AppNavigation Navigation { get; }

        public Page MainPage
        {
            get => mainPage;
            set
            {
                mainPage = value;
                Navigation.modals.Clear();
                Navigation.Refresh();
            }
        }

        public ResourceDictionary Resources
        {
            get => resources ?? (resources = new ResourceDictionary());
            set => resources = value;
        }

        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        // set once the platform has loaded the application: pages appear from then on
        internal bool started;
    }

    public class ResourceDictionary : Dictionary<string, object> { }

    public static class Device
    {
        // The phone's main thread; without one (no device running) the work runs at once.
        internal static SynchronizationContext MainThread;
        static readonly HashSet<Timer> timers = new HashSet<Timer>();

        public static void BeginInvokeOnMainThread(Action action)
        {
            // With no main thread set, the action runs synchronously inside this call;
            // Xamarin.Forms always queues it for the main thread.
            if (MainThread == null)
                action();
            else
                MainThread.Post(_ => action(), null);
        }

        /// <summary>
        /// Fixed sizes that ignore targetElementType; Xamarin.Forms asks the platform and varies
        /// them by element type.
        /// </summary>
        public static double GetNamedSize(NamedSize size, Type targetElementType)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }

        // Calls back on the main thread every interval while the callback returns true.
        public static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => BeginInvokeOnMainThread(() =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    lock (timers) { timers.Remove(timer); timer.Dispose(); }
            }));
            lock (timers) timers.Add(timer);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }
    }

    [ContentProperty("Setters")]
    public sealed class Style
    {
        public Style(Type targetType) => TargetType = targetType;

        public Type TargetType { get; }
        public IList<Setter> Setters { get; } = new List<Setter>();
    }

    public sealed class Setter
    {
        public BindableProperty Property { get; set; }
        public object Value { get; set; }
    }

    // A value per platform; the phone is Android.
    [ContentProperty("Platforms")]
    public sealed class OnPlatform<T> : IPlatformValue
    {
        public IList<On> Platforms { get; } = new List<On>();
        public T Default { get; set; }

        object IPlatformValue.Value => (T)this;

        public static implicit operator T(OnPlatform<T> onPlatform)
        {
            var on = onPlatform.Platforms.FirstOrDefault(p => p.Platform.Split(',').Any(n => n.Trim() == "Android"));
            return on == null ? onPlatform.Default : (T)XamlValues.Convert(on.Value, typeof(T));
        }
    }

    internal interface IPlatformValue
    {
        object Value { get; }
    }

    public sealed class On
    {
        public string Platform { get; set; }
        public object Value { get; set; }
    }
}
