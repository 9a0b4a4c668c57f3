/*
 * Builds a three-tab task page entirely in code, with refresh and home toolbar buttons. Each tab
 * stacks a row of three tappable counters, a selection label bar and a list inside an
 * AbsoluteLayout. The static helpers create each of these pieces, and InitializeComponent keeps
 * the labels, frames and lists in fields so other members of the class can update them. Each
 * list's item template comes from a per-tab object given this page as root and, after the template
 * is set, an array holding the template, the list, its layout, the tab content, the tab page and
 * this page.
 */
using System;
using ZALREVIA.Infraestructura.Parametros;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Plugin.Iconize;
using Rg.Plugins.Popup.Extensions;

namespace valrarex.Pages.Procesos
{
    public partial class pg_pro_tarea_tab : TabbedPage
    {
        /// <summary>
        /// Text colours for the three counter values, shared by all three tabs so matching counters
        /// look the same.
        /// </summary>
        private static readonly Color VencidasColor = Color.FromHex("#F5B041");
        private static readonly Color HoyColor = Color.FromHex("#3498DB");
        private static readonly Color ProximosColor = Color.FromHex("#45B39D");
        /// <summary>
        /// Background for the counter row, then for the bar holding the selection label.
        /// </summary>
        private static readonly Color CounterBarColor = Color.FromHex("#F3F2F2");
        private static readonly Color SelectionBarColor = Color.FromHex("#F6C03A");

        private IconToolbarItem btnAct;
        private IconToolbarItem btnMenu;

        /// <summary>
        /// Controls of the first tab. The Ver and Sol groups below mirror it field for field for
        /// the second and third tabs.
        /// </summary>
        private ContentPage cp_atender;
        private Frame fmAteValVenci;
        private Label lbAteValVenci;
        private Frame fmAteValHoy;
        private Label lbAteValHoy;
        private Frame fmAteValProxi;
        private Label lbAteValProxi;
        private Label lbSelAte;
        private AbsoluteLayout absLayout;
        private ListView lst_atender;

        private ContentPage cp_verificar;
        private Frame fmVerValVenci;
        private Label lbVerValVenci;
        private Frame fmVerValHoy;
        private Label lbVerValHoy;
        private Frame fmVerValProxi;
        private Label lbVerValProxi;
        private Label lbSelVer;
        private AbsoluteLayout absLayout1;
        private ListView lst_verificar;

        private ContentPage cp_solicitada;
        private Frame fmSolValVenci;
        private Label lbSolValVenci;
        private Frame fmSolValHoy;
        private Label lbSolValHoy;
        private Frame fmSolValProxi;
        private Label lbSolValProxi;
        private Label lbSelSol;
        private AbsoluteLayout absLayout2;
        private ListView lst_solicitada;

        /// <summary>
        /// The order of Children.Add calls sets the tab order: atender, then verificar, then
        /// solicitada. Only the first tab's AbsoluteLayout also sets HorizontalOptions.
        /// </summary>
        private void InitializeComponent()
        {
            btnAct = new IconToolbarItem { Priority = 0, Icon = "fas-sync", IconColor = Color.White };
            btnAct.Clicked += btnActualizar_Clicked;
            ToolbarItems.Add(btnAct);

            btnMenu = new IconToolbarItem { Priority = 2, Icon = "fas-home", IconColor = Color.White };
            btnMenu.Clicked += btnMenu_Clicked;
            ToolbarItems.Add(btnMenu);

            // Tab: tasks to attend
            cp_atender = new ContentPage();
            var atenderContent = new StackLayout { Spacing = 0, BackgroundColor = Color.White };
            fmAteValVenci = CounterFrame(out lbAteValVenci, "Vencidas", VencidasColor, fmAteValVenci_Clicked);
            fmAteValVenci.Margin = new Thickness(5, 0, 5, 0);
            fmAteValHoy = CounterFrame(out lbAteValHoy, "Hoy", HoyColor, fmAteValHoy_Clicked);
            fmAteValProxi = CounterFrame(out lbAteValProxi, "Próximos Días", ProximosColor, fmAteValProxi_Clicked);
            atenderContent.Children.Add(CounterBar(fmAteValVenci, fmAteValHoy, fmAteValProxi));
            lbSelAte = SelectionLabel();
            atenderContent.Children.Add(SelectionBar(lbSelAte));
            absLayout = new AbsoluteLayout { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
            lst_atender = TaskList(absLayout);
            var atenderTemplate = new vk { root = this };
            lst_atender.ItemTemplate = new DataTemplate(atenderTemplate.LoadDataTemplate);
            atenderTemplate.parentValues = new object[] { lst_atender.ItemTemplate, lst_atender, absLayout, atenderContent, cp_atender, this };
            absLayout.Children.Add(lst_atender);
            atenderContent.Children.Add(absLayout);
            cp_atender.Content = atenderContent;
            Children.Add(cp_atender);

            // Tab: tasks to verify
            cp_verificar = new ContentPage();
            var verificarContent = new StackLayout { Spacing = 0, BackgroundColor = Color.White };
            fmVerValVenci = CounterFrame(out lbVerValVenci, "Vencidas", VencidasColor, fmVerValVenci_Clicked);
            fmVerValVenci.Margin = new Thickness(5, 0, 5, 0);
            fmVerValHoy = CounterFrame(out lbVerValHoy, "Hoy", HoyColor, fmVerValHoy_Clicked);
            fmVerValProxi = CounterFrame(out lbVerValProxi, "Próximos Días", ProximosColor, fmVerValProxi_Clicked);
            verificarContent.Children.Add(CounterBar(fmVerValVenci, fmVerValHoy, fmVerValProxi));
            lbSelVer = SelectionLabel();
            verificarContent.Children.Add(SelectionBar(lbSelVer));
            absLayout1 = new AbsoluteLayout { VerticalOptions = LayoutOptions.FillAndExpand };
            lst_verificar = TaskList(absLayout1);
            var verificarTemplate = new vl { root = this };
            lst_verificar.ItemTemplate = new DataTemplate(verificarTemplate.LoadDataTemplate);
            verificarTemplate.parentValues = new object[] { lst_verificar.ItemTemplate, lst_verificar, absLayout1, verificarContent, cp_verificar, this };
            absLayout1.Children.Add(lst_verificar);
            verificarContent.Children.Add(absLayout1);
            cp_verificar.Content = verificarContent;
            Children.Add(cp_verificar);

            // Tab: requested tasks
            cp_solicitada = new ContentPage();
            var solicitadaContent = new StackLayout { Spacing = 0, BackgroundColor = Color.White };
            fmSolValVenci = CounterFrame(out lbSolValVenci, "Vencidas", VencidasColor, fmSolValVenci_Clicked);
            fmSolValVenci.Margin = new Thickness(5, 0, 5, 0);
            fmSolValHoy = CounterFrame(out lbSolValHoy, "Hoy", HoyColor, fmSolValHoy_Clicked);
            fmSolValProxi = CounterFrame(out lbSolValProxi, "Próximos Días", ProximosColor, fmSolValProxi_Clicked);
            solicitadaContent.Children.Add(CounterBar(fmSolValVenci, fmSolValHoy, fmSolValProxi));
            lbSelSol = SelectionLabel();
            solicitadaContent.Children.Add(SelectionBar(lbSelSol));
            absLayout2 = new AbsoluteLayout { VerticalOptions = LayoutOptions.FillAndExpand };
            lst_solicitada = TaskList(absLayout2);
            var solicitadaTemplate = new vm { root = this };
            lst_solicitada.ItemTemplate = new DataTemplate(solicitadaTemplate.LoadDataTemplate);
            solicitadaTemplate.parentValues = new object[] { lst_solicitada.ItemTemplate, lst_solicitada, absLayout2, solicitadaContent, cp_solicitada, this };
            absLayout2.Children.Add(lst_solicitada);
            solicitadaContent.Children.Add(absLayout2);
            cp_solicitada.Content = solicitadaContent;
            Children.Add(cp_solicitada);
        }

        /// <summary>
        /// The cast needs the resource under key to be a string; any other type throws
        /// InvalidCastException.
        /// </summary>
        private static string StaticFont(string key)
        {
            return (string)Application.Current.Resources[key];
        }

        /// <summary>
        /// The value label is passed out because the frame only exposes its content, and the caller
        /// needs a direct field to change the count later.
        /// </summary>
        private static Frame CounterFrame(out Label valueLabel, string caption, Color valueColor, EventHandler tapped)
        {
            var frame = new Frame { HorizontalOptions = LayoutOptions.Start, BackgroundColor = Color.White };
            var tap = new TapGestureRecognizer();
            tap.Tapped += tapped;
            frame.GestureRecognizers.Add(tap);

            // Starts at "0" until the count is written into it.
            valueLabel = new Label
            {
                Text = "0",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = StaticFont("QuickFontBold"),
                TextColor = valueColor,
                FontSize = 18,
                BackgroundColor = Color.Default
            };
            var captionLabel = new Label
            {
                Text = caption,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = StaticFont("AsapFont"),
                FontSize = 14,
                BackgroundColor = Color.Default
            };

            // Value above caption, with no gap between them.
            var content = new StackLayout { Spacing = 0 };
            content.Children.Add(valueLabel);
            content.Children.Add(captionLabel);
            frame.Content = content;
            return frame;
        }

        /// <summary>
        /// Adds frames left to right in argument order, so Vencidas, Hoy, Próximos Días as called.
        /// </summary>
        private static StackLayout CounterBar(params View[] frames)
        {
            var bar = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(5),
                BackgroundColor = CounterBarColor,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            foreach (var frame in frames)
            {
                bar.Children.Add(frame);
            }
            return bar;
        }

        private static Label SelectionLabel()
        {
            return new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.White,
                FontFamily = StaticFont("AsapFont"),
                Margin = new Thickness(15, 5, 0, 5)
            };
        }

        /// <summary>
        /// The label is its only child, so the bar's height follows the label and its margin.
        /// </summary>
        private static StackLayout SelectionBar(Label label)
        {
            var bar = new StackLayout
            {
                BackgroundColor = SelectionBarColor,
                Padding = new Thickness(0),
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            bar.Children.Add(label);
            return bar;
        }

        private static ListView TaskList(AbsoluteLayout container)
        {
            // RecycleElement reuses cell views while scrolling, and HasUnevenRows lets template
            // rows differ in height.
            var list = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                HasUnevenRows = true,
                BackgroundColor = Color.Transparent,
                SeparatorVisibility = SeparatorVisibility.None
            };
            // Binds the list's HeightRequest to the container's Height. Because each caller then
            // adds the list to this same container, the list follows the container's laid-out
            // height as it changes.
            list.SetBinding(VisualElement.HeightRequestProperty, new Binding("Height", source: container));
            return list;
        }
    }
}
