// Stand-in for the phone itself: starts the Android head's launcher activity, takes one command at a time
// and gives back the screen once the app is idle. The console in stubs/Android/Device and the tests use it alike.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Phone
{
    public sealed class Handset : IDisposable
    {
        MainLoop loop;

        // Starts the activity marked [Activity(MainLauncher = true)] in the assembly valrarex.Android.
        public string Start() => Start(Assembly.Load("valrarex.Android"));

        public string Start(Assembly head)
        {
            var launcher = head.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            // the phone's Personal folder, where apps keep their files ($HOME/Documents for .NET on Linux)
            Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
            ((PopupNavigation.Popups)PopupNavigation.Instance).pages.Clear();
            Alert.Pending.Clear();
            Xamarin.Essentials.Share.Open = null;
            loop = new MainLoop();
            loop.Run(() => { Activity.Launch(launcher); return 0; });
            return Screen;
        }

        // Does one command line (see Usage) and returns the screen after it, or what went wrong.
        public string Send(string command)
        {
            // a popup that hides itself after a delay is gone before the user acts again
            loop.WaitIdle(true);
            Xamarin.Essentials.Share.Open = null;
            var answer = loop.Run(() => new Display().Do(command));
            return answer == null ? Screen : answer.TrimEnd('\n') + "\n";
        }

        public string Screen => loop.Run(() => new Display().Text);

        public static string Usage => Display.Usage;

        public void Dispose() => loop?.Dispose();
    }
}
