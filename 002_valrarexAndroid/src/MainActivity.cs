/*
 * Starts the Android app: it initializes Forms, registers the SQLite connection service, records
 * the screen size in display units, then loads the shared App.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Xamarin.Forms;

using valrarex.Android.SQLite.LiteConnection;

namespace valrarex.Droid
{
    [Activity(Label = "Valrarex", Theme = "@style/MainTheme", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            DependencyService.Register<Connection>();

            var metricas = Resources.DisplayMetrics;
            // Pixels divided by density: 1080 px at density 3 gives 360, the width the VEO list
            // uses for its progress bars.
            App.ScreenSize = new Size(metricas.WidthPixels / metricas.Density, metricas.HeightPixels / metricas.Density);

            LoadApplication(new App());
        }
    }
}
