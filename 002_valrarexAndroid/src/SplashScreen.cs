/*
 * Serves as the app's launcher entry: a splash-themed activity that immediately starts
 * MainActivity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Content.PM;
using Android.Util;

namespace valrarex.Droid
{
    /// <summary>
    /// NoHistory drops this activity from the back stack once MainActivity opens, so Back does not
    /// return to the splash.
    /// </summary>
    [Activity(Label = "Valrarex", MainLauncher = true, NoHistory = true, Theme = "@style/Theme.Splash", Icon = "@drawable/favicon", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class SplashActivity : global::Android.App.Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            StartActivity(typeof(MainActivity));
        }
    }
}
