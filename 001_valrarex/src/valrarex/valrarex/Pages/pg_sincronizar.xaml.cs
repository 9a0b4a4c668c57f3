/*
 * Builds a synchronisation screen entirely in code and runs the upload and download actions from
 * it. InitializeComponent creates every control and stores the ones used later in fields.
 * obtenerConfiguraciones then reads those fields, so the constructor must call it second. Tapping
 * either frame runs the same sequence: check connectivity, start the spinner and disable that
 * frame, run the step counter, await the sync call, then show the returned tables in
 * TablaListView. A finally block restores the spinner and the frame whether the sync succeeds,
 * fails or returns early.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using valrarex.DataBase.dts_Helpers;
using valrarex.DataBase.dts_Models;
using valrarex.Utils;
using Plugin.Connectivity;
using Plugin.Iconize;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pg_sincronizar : ContentPage
    {
        /// <summary>
        /// These fields stay null until InitializeComponent assigns them. The handlers and
        /// obtenerConfiguraciones all depend on that assignment.
        /// </summary>
        Label lb_numeric, lbl_subir, lb_subir, lbl_bajar, lb_bajar, lblPasos, lblTabla, lblNum;
        StackLayout sl_Subir, sl_Bajar;
        Frame fm_Subir, fm_Bajar;
        IconLabel btnSubir, btnBajar;
        ProgressBar pgBarra;
        ActivityIndicator aiSync;
        AbsoluteLayout absLayout;
        ListView TablaListView;
        private Parametros clase_par = new Parametros();

        public pg_sincronizar()
		{
			// This must run before obtenerConfiguraciones, which dereferences TablaListView and
			// the two frame labels.
			InitializeComponent ();
            obtenerConfiguraciones();
        }

        /// <summary>
        /// The taps on fm_Subir and fm_Bajar are wired to the two click handlers here.
        /// TablaListView takes its height from absLayout through a binding.
        /// </summary>
        private void InitializeComponent()
        {
            string asapFont = (string)Application.Current.Resources["AsapFont"];
            string asapFontBold = (string)Application.Current.Resources["AsapFontBold"];
            Color gris = Color.FromHex("#5F6A6A");
            Color azul = Color.FromHex("#0199DC");

            // Cabecera con el número de registros
            lb_numeric = new Label
            {
                FontSize = 14,
                TextColor = gris,
                Margin = new Thickness(15, 10, 0, 15),
                FontFamily = asapFontBold,
                VerticalOptions = LayoutOptions.Center
            };
            var lbRegistros = new Label
            {
                Text = "Registros a sincronizar",
                FontSize = 14,
                TextColor = gris,
                Margin = new Thickness(15, 10, 0, 15),
                FontFamily = asapFontBold,
                VerticalOptions = LayoutOptions.Center
            };
            var slRegistros = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Children = { lb_numeric, lbRegistros }
            };
            var slCabecera = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { slRegistros }
            };

            // Subida de datos
            btnSubir = new IconLabel
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                FontSize = 22,
                Text = "fas-cloud-upload-alt",
                TextColor = azul
            };
            lbl_subir = new Label
            {
                Text = "Subir Datos",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = asapFont,
                FontSize = 12
            };
            fm_Subir = new Frame
            {
                HorizontalOptions = LayoutOptions.Start,
                CornerRadius = 10,
                BackgroundColor = Color.White,
                WidthRequest = 250,
                Margin = new Thickness(0, 5, 5, 5),
                Content = new StackLayout { Spacing = 0, Children = { btnSubir, lbl_subir } }
            };
            var tapSubir = new TapGestureRecognizer();
            tapSubir.Tapped += btnSUBIR_Clicked;
            fm_Subir.GestureRecognizers.Add(tapSubir);
            lb_subir = new Label
            {
                Text = "Opción para cargar datos del dispositivo móvil con la nube, replicando datos y generando las alertas según configuración.",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontFamily = asapFont,
                FontSize = 12
            };
            sl_Subir = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10),
                BackgroundColor = Color.FromHex("#F6C03A"),
                Children = { fm_Subir, lb_subir }
            };

            // Bajada de datos
            btnBajar = new IconLabel
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                FontSize = 22,
                Text = "fas-cloud-download-alt",
                TextColor = azul
            };
            lbl_bajar = new Label
            {
                Text = "Bajar Datos",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = asapFont,
                FontSize = 12
            };
            fm_Bajar = new Frame
            {
                HorizontalOptions = LayoutOptions.Start,
                CornerRadius = 10,
                BackgroundColor = Color.White,
                WidthRequest = 250,
                Margin = new Thickness(0, 5, 5, 5),
                Content = new StackLayout { Spacing = 0, Children = { btnBajar, lbl_bajar } }
            };
            var tapBajar = new TapGestureRecognizer();
            tapBajar.Tapped += btnBAJAR_Clicked;
            fm_Bajar.GestureRecognizers.Add(tapBajar);
            lb_bajar = new Label
            {
                Text = "Opción para descargar datos de la nube al dispositivo móvil, permitiendo generar registros según el perfil asignado.",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontFamily = asapFont,
                FontSize = 12
            };
            sl_Bajar = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(10),
                BackgroundColor = Color.FromHex("#2EDAC0"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { fm_Bajar, lb_bajar }
            };

            // Avance de la sincronización
            lblPasos = new Label { Text = "-", FontFamily = asapFont, FontSize = 12 };
            lblNum = new Label
            {
                Text = "",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontFamily = asapFont,
                FontSize = 12
            };
            var slPasos = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 10, 0, 0),
                IsVisible = false,
                Children = { lblPasos, lblNum }
            };
            lblTabla = new Label
            {
                Text = "Avance de sincronización",
                Margin = new Thickness(0, 10, 0, 0),
                FontFamily = asapFont,
                FontSize = 12
            };
            pgBarra = new ProgressBar
            {
                Progress = 0,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 30,
                MinimumHeightRequest = 30,
                ProgressColor = azul
            };
            var slBarra = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 10, 0, 0),
                Children = { pgBarra }
            };
            aiSync = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 30,
                WidthRequest = 150,
                Color = Color.DarkBlue
            };
            aiSync.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsBusy"));

            // Permisos necesarios
            var lbPermisos = new Label
            {
                Text = "Para el correcto funcionamiento es necesario conceder permisos de:",
                FontFamily = asapFont,
                FontSize = 12,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            var slAlmacenamiento = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(2),
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Children =
                {
                    new IconImage { Icon = "fas-folder", IconColor = azul, IconSize = 16, WidthRequest = 20 },
                    new Label
                    {
                        Text = "Almacenamiento",
                        HorizontalOptions = LayoutOptions.Start,
                        VerticalOptions = LayoutOptions.Center,
                        FontFamily = asapFont,
                        FontSize = 12,
                        Margin = new Thickness(10, 0, 0, 0)
                    }
                }
            };
            var slCamara = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(2),
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Children =
                {
                    new IconImage { Icon = "fas-camera", IconColor = azul, IconSize = 16, WidthRequest = 20 },
                    new Label
                    {
                        Text = "Cámara",
                        HorizontalOptions = LayoutOptions.Start,
                        VerticalOptions = LayoutOptions.Center,
                        FontFamily = asapFont,
                        FontSize = 12,
                        Margin = new Thickness(10, 0, 0, 0)
                    }
                }
            };
            var slUbicacion = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(2),
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Children =
                {
                    new IconImage { Icon = "fas-map-marker-alt", IconColor = azul, IconSize = 16, WidthRequest = 20 },
                    new Label
                    {
                        Text = "Ubicación",
                        HorizontalOptions = LayoutOptions.Start,
                        VerticalOptions = LayoutOptions.Center,
                        FontFamily = asapFont,
                        FontSize = 12,
                        Margin = new Thickness(10, 0, 0, 0)
                    }
                }
            };
            var lbTablas = new Label
            {
                Text = "Tablas Actualizadas:",
                FontFamily = asapFont,
                FontSize = 12,
                Margin = new Thickness(0, 10, 0, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            var slDetalle = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(40, 10, 40, 0),
                Children = { slPasos, lblTabla, slBarra, aiSync, lbPermisos, slAlmacenamiento, slCamara, slUbicacion, lbTablas }
            };

            // Lista de tablas actualizadas
            absLayout = new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(40, 10, 40, 0)
            };
            TablaListView = new ListView
            {
                BackgroundColor = Color.Transparent,
                SeparatorVisibility = SeparatorVisibility.None,
                IsPullToRefreshEnabled = true,
                Margin = new Thickness(5, 0, 0, 0),
                HasUnevenRows = true,
                ItemTemplate = new DataTemplate(crearPlantillaTabla)
            };
            TablaListView.SetBinding(ListView.ItemsSourceProperty, new Binding("lst_tabla"));
            TablaListView.SetBinding(VisualElement.HeightRequestProperty, new Binding("Height", source: absLayout));
            absLayout.Children.Add(TablaListView);

            Content = new StackLayout
            {
                Spacing = 0,
                Margin = new Thickness(0, 10, 0, 0),
                Children = { slCabecera, sl_Subir, sl_Bajar, slDetalle, absLayout }
            };
        }

        private void obtenerConfiguraciones()
        {
            // An empty list gives the view a source before any sync has run. Each sync later
            // replaces this list.
            TablaListView.ItemsSource = new List<MTAblaSincronizacion>();
            // The frame captions come from parameter ids -40 and -41. Only the upload caption
            // falls back to the key_parametrosubida resource when the lookup returns null.
            lbl_subir.Text = ListaParametrosDB.obtenerValorLibre(id: -40);
            lbl_bajar.Text = ListaParametrosDB.obtenerValorLibre(id: -41);
            if (lbl_subir.Text == null)
            {
                lbl_subir.Text = Application.Current.Resources["key_parametrosubida"].ToString();
            }
        }

        private async void btnSUBIR_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Without a connection the handler returns before touching the spinner or the
                // frame. The finally block still runs, but it only resets them to the state they
                // already had.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    await DisplayAlert("Sin Conexión", "Para realizar esta acción, es necesario " +
                        "tener una conexión a internet.", Application.Current.Resources["key_btn_ok"].ToString());
                    return;
                }
                #region ZonaPermisos
                #endregion

                aiSync.IsRunning = true;
                // The frame stays disabled while enviarDatos is awaited. The finally block
                // re-enables it on both success and error.
                fm_Subir.IsEnabled = false;
                lblPasos.Text = "Iniciando Proceso de subida";
                // This runs to completion on the calling thread before the upload starts, so
                // lblNum shows the last counter value.
                var iR = obtenerParametros(x: pgBarra);
                var lista_tablas_afectadas = await sincronizar_InterfazVPN.enviarDatos();
                // The list returned by the upload replaces whatever the view showed before,
                // including the initial empty list.
                TablaListView.ItemsSource = lista_tablas_afectadas;
                lblPasos.Text = "Proceso de subida completado";
                aiSync.IsRunning = false;
                fm_Subir.IsEnabled = true;
                await DisplayAlert("Proceso Completado", "Proceso de subida de datos ha finalizado.", Application.Current.Resources["key_btn_ok"].ToString());
            }
            catch (Exception ex)
            {
                // Any exception, including one from the awaited sync call, is shown by its message
                // only.
                await DisplayAlert("ERROR", ex.Message, Application.Current.Resources["key_btn_ok"].ToString());
            }
            finally
            {
                this.aiSync.IsRunning = false;
                this.fm_Subir.IsEnabled = true;
            }
        }

        private async void btnBAJAR_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (!CrossConnectivity.Current.IsConnected)
                {
                    await DisplayAlert("Sin Conexión", "Para realizar esta acción, es necesario " +
                        "tener una conexión a internet.", Application.Current.Resources["key_btn_ok"].ToString());
                    return;
                }
                #region ZonaPermisos
                #endregion

                aiSync.IsRunning = true;
                fm_Bajar.IsEnabled = false;
                lblPasos.Text = "Iniciando Proceso de bajada";
                var iR = obtenerParametros(x: pgBarra);
                // The download mirrors the upload step for step. The only difference is that it
                // awaits existenActualizaciones instead of enviarDatos.
                var lista_tablas_afectadas = await sincronizar_InterfazVPN.existenActualizaciones();
                lblPasos.Text = "Proceso de bajada completado";
                TablaListView.ItemsSource = lista_tablas_afectadas;
                aiSync.IsRunning = false;
                fm_Bajar.IsEnabled = true;
                await DisplayAlert("Proceso Completado", "Proceso de bajada de datos ha finalizado.", Application.Current.Resources["key_btn_ok"].ToString());
            }
            catch (Exception ex)
            {
                await DisplayAlert("ERROR", ex.Message, Application.Current.Resources["key_btn_ok"].ToString());
            }
            finally
            {
                this.aiSync.IsRunning = false;
                this.fm_Bajar.IsEnabled = true;
            }
        }

        /// <summary>
        /// Returns true only when the platform reports a last known location. A null location and
        /// every caught exception both end in false.
        /// </summary>
        private async Task<bool> obtenerUbicacion()
        {
            try
            {
                var location = await Geolocation.GetLastKnownLocationAsync();
                if (location != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                // Handle not supported on device exception
            }
            catch (FeatureNotEnabledException fneEx)
            {
                // Handle not enabled on device exception
            }
            catch (PermissionException pEx)
            {
                // Handle permission exception
            }
            catch (Exception ex)
            {
                // Unable to get location
            }
            return false;
        }

        /// <summary>
        /// Counts i from 0 to 27 and writes each value to lblNum. The loop never yields, so the
        /// label ends at "27". The ProgressBar argument is not read here.
        /// </summary>
        private int obtenerParametros(ProgressBar x)
        {
            int numerCiclos = 28;
            string numeroPasos = "" + 0;

            for (int i = 0; i < numerCiclos; i++)
            {
                Task.Delay(100);

                // At the listed cycles numeroPasos is set to a multiple of 3.5. For example, cycle
                // 10 gives "10.5".
                switch (i)
                {
                    case 2:
                        numeroPasos = "" + 3.5;
                        break;
                    case 6:
                        numeroPasos = "" + 7;
                        break;
                    case 10:
                        numeroPasos = "" + 10.5;
                        break;
                    case 14:
                        numeroPasos = "" + 14;
                        break;
                    case 18:
                        numeroPasos = "" + 17.5;
                        break;
                    case 21:
                        numeroPasos = "" + 21;
                        break;
                    case 25:
                        numeroPasos = "" + 24.5;
                        break;
                    case 27:
                        numeroPasos = "" + 24.5;
                        break;
                    case 28:
                        numeroPasos = "" + 28;
                        break;
                }

                lblNum.Text = "" + i;
            }
            
            // The result is always 1 whatever the loop did.
            return 1;
        }
    }
}
