/*
 * Builds the visual cell for one task in a list: a single-column grid of 13 rows (0 to 12) holding
 * the unit header, code and risk, date and status, description, location, assignee, a progress
 * bar, origin, latest note and two action buttons. Every shown value comes from a binding path
 * resolved against the cell's BindingContext, including the font sizes, which follow the item's
 * int_contenido and int_etiqueta values. Font family names come through GetFont, which checks the
 * enclosing page's resources before the application's. Both buttons hand the bound item to
 * handlers on the page through CommandParameter.
 */
using Plugin.Iconize;
using Xamarin.Forms;

namespace valrarex.Pages.Procesos
{
    public partial class pg_pro_tarea_tab : TabbedPage
    {
        private sealed partial class vl
        {
            /// <summary>
            /// Creates a new, unshared cell tree on every call, so each list item gets its own
            /// controls and event subscriptions; nothing here reads the data itself, since all
            /// content arrives later through bindings once the cell's BindingContext is set.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Colors are built per call and reused below: headerColor shades the top and
                // bottom bands, darkText and grayText split primary from secondary text, and
                // accent tints the icons and button text.
                Color headerColor = Color.FromRgb(231, 231, 231);
                Color darkText = Color.FromRgb(46, 46, 46);
                Color grayText = Color.FromRgb(95, 106, 106);
                Color accent = Color.FromRgb(1, 153, 220);

                ViewCell cell = new ViewCell();

                // The bottom margin of 10 against 5 elsewhere leaves a larger gap between stacked
                // cards; the white background sets the card apart from whatever lies behind the
                // list.
                Grid grid = new Grid
                {
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    Padding = new Thickness(0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(5, 5, 5, 10),
                    BackgroundColor = Color.White
                };
                // One star column so every row spans the full card width; all children below are
                // placed in column 0.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                // Row order and heights define the layout: 0 header (30), 1 divider gap (1), 2 to
                // 3 fixed text rows (20), 4 description (Auto so long text can grow), 5 to 9 fixed
                // rows (20), 10 note (Auto), 11 spacer (4), 12 buttons (50). Changing a row index
                // below without matching this list moves content into the wrong height.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
                // Row 1 gets no child, so it shows only as a one-unit strip of the grid's white
                // background between header and body.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                // Auto height lets the description wrap onto several lines and push the rows below
                // it down, unlike the fixed 20-unit rows.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // Row 11 also stays empty; it only separates the note from the grey action band.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(4) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });

                // Row 0: unit header
                StackLayout header = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    BackgroundColor = headerColor
                };
                // Attached Grid properties can be set before the child is added to the grid; they
                // take effect when grid.Children.Add runs.
                Grid.SetColumn(header, 0);
                Grid.SetRow(header, 0);
                Label unitLabel = new Label
                {
                    TextColor = darkText,
                    Margin = new Thickness(10, 8, 0, 5),
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // Text bindings use property names of the bound item; a missing property leaves
                // the label empty rather than failing.
                unitLabel.SetBinding(Label.TextProperty, "nom_unidad");
                // Header text size follows the item's int_contenido, the same source used by the
                // description and button text, so those grow and shrink together.
                unitLabel.SetBinding(Label.FontSizeProperty, "int_contenido");
                unitLabel.FontFamily = GetFont("QuickFont");
                header.Children.Add(unitLabel);
                grid.Children.Add(header);

                // Row 2: task code and risk level
                StackLayout codeRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(codeRow, 0);
                Grid.SetRow(codeRow, 2);
                // The icon is added first so it sits to the left; its fixed width keeps the code
                // label starting at the same x position as the text in the other icon rows.
                codeRow.Children.Add(CreateIcon("fas-key", accent));
                Label codeLabel = new Label
                {
                    TextColor = grayText,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                codeLabel.SetBinding(Label.TextProperty, "cod_tarea");
                // Secondary labels take their size from int_etiqueta, separate from int_contenido,
                // so caption text and main content can be sized independently per item.
                codeLabel.SetBinding(Label.FontSizeProperty, "int_etiqueta");
                codeLabel.FontFamily = GetFont("AsapFont");
                codeLabel.Margin = new Thickness(0, 6, 0, 0);
                codeRow.Children.Add(codeLabel);
                Label riskLabel = new Label
                {
                    Margin = new Thickness(0, 6, 0, 0),
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                riskLabel.SetBinding(Label.TextProperty, "nom_tblnivelriesgo");
                // Only the risk label takes its color from the data, so each risk level can show
                // in its own color supplied by niv_color.
                riskLabel.SetBinding(Label.TextColorProperty, "niv_color");
                riskLabel.SetBinding(Label.FontSizeProperty, "int_etiqueta");
                riskLabel.FontFamily = GetFont("AsapFont");
                codeRow.Children.Add(riskLabel);
                grid.Children.Add(codeRow);

                // Row 3: date and status
                StackLayout dateRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.Transparent
                };
                Grid.SetColumn(dateRow, 0);
                Grid.SetRow(dateRow, 3);
                dateRow.Children.Add(CreateIcon("far-calendar-alt", accent));
                Label dateLabel = new Label
                {
                    TextColor = grayText,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                dateLabel.SetBinding(Label.TextProperty, "fecha");
                dateLabel.SetBinding(Label.FontSizeProperty, "int_etiqueta");
                dateLabel.FontFamily = GetFont("AsapFont");
                dateLabel.Margin = new Thickness(0, 6, 0, 0);
                dateRow.Children.Add(dateLabel);
                Label statusLabel = new Label
                {
                    TextColor = darkText,
                    Margin = new Thickness(0, 6, 0, 0),
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                statusLabel.SetBinding(Label.TextProperty, "nom_estado");
                statusLabel.SetBinding(Label.FontSizeProperty, "int_etiqueta");
                statusLabel.FontFamily = GetFont("AsapFont");
                dateRow.Children.Add(statusLabel);
                grid.Children.Add(dateRow);

                // Row 4: description
                Label descriptionLabel = new Label
                {
                    TextColor = darkText,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                // The description is the only body text in the bold face and in content size,
                // which makes it the main line of the card.
                descriptionLabel.SetBinding(Label.TextProperty, "des_tarea");
                descriptionLabel.SetBinding(Label.FontSizeProperty, "int_contenido");
                descriptionLabel.FontFamily = GetFont("QuickFontBold");
                Grid.SetColumn(descriptionLabel, 0);
                Grid.SetRow(descriptionLabel, 4);
                // The 10-unit side margins match the icons' 10-unit left margin, so the
                // description aligns with the icon column above and below it.
                descriptionLabel.Margin = new Thickness(10, 0, 10, 0);
                grid.Children.Add(descriptionLabel);

                // Row 5: location
                StackLayout locationRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(locationRow, 0);
                Grid.SetRow(locationRow, 5);
                locationRow.Children.Add(CreateIcon("fas-map-marker-alt", accent));
                Label locationLabel = new Label
                {
                    TextColor = grayText,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                locationLabel.SetBinding(Label.TextProperty, "nom_ubicacion");
                locationLabel.SetBinding(Label.FontSizeProperty, "int_etiqueta");
                locationLabel.FontFamily = GetFont("AsapFont");
                locationLabel.Margin = new Thickness(0, 6, 0, 0);
                locationRow.Children.Add(locationLabel);
                grid.Children.Add(locationRow);

                // Row 6: assignee
                StackLayout personRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(personRow, 0);
                Grid.SetRow(personRow, 6);
                personRow.Children.Add(CreateIcon("fas-user", accent));
                Label personLabel = new Label
                {
                    TextColor = grayText,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0, 6, 0, 0)
                };
                personLabel.SetBinding(Label.TextProperty, "nom_eje_personal");
                personLabel.SetBinding(Label.FontSizeProperty, "int_etiqueta");
                // The assignee label takes its size from the item but sets no FontFamily, so it
                // keeps the platform default face.
                personRow.Children.Add(personLabel);
                grid.Children.Add(personRow);

                // Row 7: progress caption
                Label progressCaption = new Label
                {
                    Text = "Avance",
                    FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                    Margin = new Thickness(0, 5, 0, 0),
                    TextColor = grayText
                };
                // The caption's size comes from the platform's Micro named size, not from a
                // binding, so it stays fixed whatever int_etiqueta holds.
                Grid.SetColumn(progressCaption, 0);
                Grid.SetRow(progressCaption, 7);
                progressCaption.FontFamily = GetFont("QuickFontBold");
                progressCaption.HorizontalOptions = LayoutOptions.CenterAndExpand;
                grid.Children.Add(progressCaption);

                // Row 8: progress bar
                StackLayout progressBar = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    BackgroundColor = Color.Black,
                    Spacing = 0,
                    Margin = new Thickness(10, 0, 10, 0),
                    HeightRequest = 16
                };
                // The bar is a horizontal stack of two boxes with no spacing, so the bar's drawn
                // length is the sum of the two bound widths.
                Grid.SetColumn(progressBar, 0);
                Grid.SetRow(progressBar, 8);
                BoxView doneBox = new BoxView
                {
                    HeightRequest = 16,
                    BackgroundColor = Color.FromRgb(65, 197, 113),
                    HorizontalOptions = LayoutOptions.Start
                };
                // The filled part's width comes straight from i_avance_ini in layout units; for
                // example 60 and a pending width of 40 draw a 60-unit green part followed by a
                // 40-unit light part, 100 units in all.
                doneBox.SetBinding(VisualElement.WidthRequestProperty, "i_avance_ini");
                progressBar.Children.Add(doneBox);
                BoxView pendingBox = new BoxView
                {
                    HeightRequest = 16,
                    BackgroundColor = Color.FromRgb(247, 247, 247),
                    HorizontalOptions = LayoutOptions.Start
                };
                // The pending part follows right after the filled part; because both boxes are
                // start-aligned, neither stretches to fill extra space.
                pendingBox.SetBinding(VisualElement.WidthRequestProperty, "i_avance_fin");
                progressBar.Children.Add(pendingBox);
                grid.Children.Add(progressBar);

                // The percent label shares row 8 with the bar and is added after it, so it is
                // drawn over the bar and centered across the row.
                Label percentLabel = new Label
                {
                    BackgroundColor = Color.Transparent,
                    TextColor = grayText
                };
                // The format string appends a percent sign to the raw value, so an i_avance of 75
                // shows as "75 %"; the value is not scaled or rounded here.
                percentLabel.SetBinding(Label.TextProperty, new Binding("i_avance", stringFormat: "{0} %"));
                percentLabel.SetBinding(Label.FontSizeProperty, "int_etiqueta");
                percentLabel.FontFamily = GetFont("AsapFontMedium");
                percentLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                Grid.SetColumn(percentLabel, 0);
                Grid.SetRow(percentLabel, 8);
                grid.Children.Add(percentLabel);

                // Row 9: origin
                StackLayout originRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(originRow, 0);
                Grid.SetRow(originRow, 9);
                originRow.Children.Add(CreateIcon("fas-random", accent));
                Label originLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0, 6, 0, 0),
                    TextColor = grayText
                };
                originLabel.SetBinding(Label.TextProperty, "des_origen");
                originLabel.SetBinding(Label.FontSizeProperty, "int_etiqueta");
                originRow.Children.Add(originLabel);
                grid.Children.Add(originRow);

                // Row 10: latest note
                StackLayout noteRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(noteRow, 0);
                Grid.SetRow(noteRow, 10);
                noteRow.Children.Add(CreateIcon("far-comments", accent));
                Label noteLabel = new Label
                {
                    TextColor = grayText,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    FontAttributes = FontAttributes.Italic,
                    Margin = new Thickness(0, 6, 0, 0)
                };
                noteLabel.SetBinding(Label.TextProperty, "des_avance");
                noteLabel.SetBinding(Label.FontSizeProperty, "int_etiqueta");
                noteRow.Children.Add(noteLabel);
                grid.Children.Add(noteRow);

                // Row 12: actions
                StackLayout actions = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(0),
                    BackgroundColor = headerColor
                };
                // Row 12 is 50 units high and the band's grey background repeats the header color,
                // framing the card top and bottom.
                Grid.SetColumn(actions, 0);
                Grid.SetRow(actions, 12);

                Button verifyButton = new Button
                {
                    Text = "VERIFICAR",
                    BackgroundColor = Color.Transparent,
                    TextColor = accent
                };
                verifyButton.FontFamily = GetFont("AsapFont");
                verifyButton.SetBinding(Button.FontSizeProperty, "int_contenido");
                verifyButton.VerticalOptions = LayoutOptions.Center;
                verifyButton.HorizontalOptions = LayoutOptions.Center;
                // Each new cell subscribes the page's handlers, so every card's buttons route to
                // the same two methods on the enclosing page, which receive the button as sender.
                verifyButton.Clicked += root.btnVerificar_Clicked;
                // Binding "." sets CommandParameter to the whole bound item, which is how the
                // handler can tell which task's button was pressed.
                verifyButton.SetBinding(Button.CommandParameterProperty, ".");
                verifyButton.Margin = new Thickness(10, 5, 0, 5);
                actions.Children.Add(verifyButton);

                Button commentButton = new Button
                {
                    Text = "COMENTAR",
                    BackgroundColor = Color.Transparent,
                    TextColor = accent
                };
                commentButton.FontFamily = GetFont("AsapFont");
                commentButton.SetBinding(Button.FontSizeProperty, "int_contenido");
                commentButton.VerticalOptions = LayoutOptions.Center;
                commentButton.HorizontalOptions = LayoutOptions.Center;
                // Wired like the verify button, with the same item passed through
                // CommandParameter, but routed to the comment handler.
                commentButton.Clicked += root.btnComentar_Clicked;
                commentButton.SetBinding(Button.CommandParameterProperty, ".");
                commentButton.Margin = new Thickness(10, 5, 0, 5);
                actions.Children.Add(commentButton);

                grid.Children.Add(actions);

                // The grid becomes the cell's only view; all the rows above render through it.
                cell.View = grid;
                return cell;
            }

            /// <summary>
            /// Builds one Iconize label from an icon key such as "fas-key"; the fixed 20-unit width
            /// and 10-unit left margin keep every icon row's text aligned at the same offset.
            /// </summary>
            private static IconLabel CreateIcon(string icon, Color color)
            {
                return new IconLabel
                {
                    Text = icon,
                    TextColor = color,
                    WidthRequest = 20,
                    HorizontalOptions = LayoutOptions.Start,
                    FontSize = 14,
                    Margin = new Thickness(10, 5, 0, 0)
                };
            }

            /// <summary>
            /// Resolves a resource key, such as the names passed in above, to a font family string,
            /// preferring a value defined on the enclosing page over the application-wide one.
            /// </summary>
            private string GetFont(string key)
            {
                object value;
                // The null check lets the lookup fall through to the application dictionary when
                // the page has no resources.
                if (root.Resources != null && root.Resources.TryGetValue(key, out value))
                {
                    // The cast assumes the resource is a string; any other type stored under the
                    // key throws InvalidCastException here.
                    return (string)value;
                }
                // The ResourceDictionary indexer throws KeyNotFoundException when the key is
                // absent, so a key defined in neither dictionary makes LoadDataTemplate fail
                // instead of returning a default font.
                return (string)Application.Current.Resources[key];
            }
        }
    }
}
