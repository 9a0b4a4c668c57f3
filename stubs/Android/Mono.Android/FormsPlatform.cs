// Stand-in for Xamarin.Forms.Platform.Android: Forms.Init and the activity that shows a Forms application.
using Android.Content;
using Android.OS;
using System.Threading;

namespace Xamarin.Forms
{
    public static class Forms
    {
        // The activity's thread becomes the main thread of Device.BeginInvokeOnMainThread.
        public static void Init(Context activity, Bundle bundle) => Device.MainThread = SynchronizationContext.Current;
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        /// <summary>
        /// Creates no Android views, unlike Xamarin.Forms.
        /// </summary>
        protected void LoadApplication(Application application)
        {
            Application.Current = application;
            application.started = true;
            application.Navigation.Refresh();
        }
    }
}
