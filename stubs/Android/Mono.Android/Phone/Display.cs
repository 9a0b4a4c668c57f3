// Stand-in for the phone's screen and touch: the top page, popups, open pickers and alerts written as text,
// and the user's commands (tap, type, pick, date, toggle, row, answer, back) done on what is shown.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Plugin.Iconize;
using Rg.Plugins.Popup.Services;
using SignaturePad.Forms;
using Xamarin.Forms;

namespace Phone
{
    /// <summary>
    /// Builds a text picture of the screen once, when constructed. It covers the top page (entered
    /// through navigation, side-menu and tab pages), each open popup, and any focused picker or
    /// date picker shown as a dialog, each on its own layer of touchable spots. The open share
    /// request and the last pending alert are added as text only. Do parses one command and acts on
    /// the spots recorded at construction. It searches from the top layer down, stopping at the
    /// first layer that does not let touches through, so a Display keeps the screen as it was when
    /// built.
    /// </summary>
    internal sealed class Display
    {
        public const string Usage =
            "commands (one a line):\n" +
            "  tap <target>              button, toolbar item, tappable label/frame (*), list row text, tab, menu, list (pull to refresh)\n" +
            "  type <target> <text>      entry or editor (an entry then gets Completed)\n" +
            "  pick <target> <item>      picker item, by its text\n" +
            "  date <target> <yyyy-MM-dd>\n" +
            "  toggle <target>           switch or check box\n" +
            "  row [<list>] <n>          select row n (from 1) of the list\n" +
            "  answer <button>           answer the alert\n" +
            "  back                      the back button\n" +
            "  quit\n" +
            "  <target> is an x:Name, the text shown, or the kind (label, button, entry, switch...); entries also by\n" +
            "  placeholder, pickers by title; \"quote\" targets with spaces in type/pick/date/row; target#n = n-th match.\n";

        // Something on screen the user can touch.
        sealed class Spot
        {
            public object Element;
            public string Kind, Name, Text, Alias;
        }

        sealed class Layer
        {
            public readonly List<Spot> Spots = new List<Spot>();
            public bool Transparent;   // touches go through to the layer below (popups with InputTransparent)
        }

        readonly List<string> lines = new List<string>();
        readonly List<Layer> layers = new List<Layer>();
        readonly List<VisualElement> dialogs = new List<VisualElement>();

        public Display()
        {
            var app = Application.Current;
            if (app?.Navigation.Top == null)
            {
                lines.Add("== (no app) ==");
                return;
            }
            Show(app.Navigation.Top, null, NewLayer(false));
            foreach (var popup in PopupNavigation.Instance.PopupStack)
            {
                lines.Add($"== popup {popup.GetType().Name} ==");
                Walk(popup, NewLayer(popup.InputTransparent), null);
            }
            if (dialogs.Count > 0)
            {
                lines.Add("== dialog ==");
                var layer = NewLayer(false);
                foreach (var dialog in dialogs)
                    Leaf(dialog, layer, null);
            }
            var shared = Xamarin.Essentials.Share.Open;
            if (shared != null)
            {
                lines.Add($"== share: {shared.Title} ==");
                lines.Add(shared.Text);
            }
            var alert = Alert.Pending.LastOrDefault();
            if (alert != null)
            {
                lines.Add($"== alert: {alert.Title} ==");
                if (alert.Message != null)
                    lines.Add(alert.Message);
                lines.Add(string.Join(" ", alert.Buttons.Select(b => $"[{b}]")));
            }
        }

        public string Text => string.Join("\n", lines) + "\n\n";

        Layer NewLayer(bool transparent)
        {
            var layer = new Layer { Transparent = transparent };
            layers.Add(layer);
            return layer;
        }

        void Show(Page page, MasterDetailPage shell, Layer layer)
        {
            if (page is NavigationPage navigation)
            {
                Show(navigation.CurrentPage, shell, layer);
                return;
            }
            if (page is MasterDetailPage md)
            {
                Show(md.IsPresented ? md.Master : md.Detail, md, layer);
                return;
            }
            lines.Add($"== {page.GetType().Name}: {page.Title} ==");
            var bar = new List<Spot>();
            if (shell != null)
                bar.Add(new Spot { Element = shell, Kind = "menu", Text = "menu" });
            foreach (var item in page.ToolbarItems.Where(i => !(i is IconToolbarItem icon) || icon.IsVisible))
                bar.Add(new Spot { Element = item, Kind = "toolbar", Name = item.StyleId, Text = item.Text ?? item.Icon?.File ?? item.IconImageSource?.ToString() });
            if (bar.Count > 0)
                lines.Add("toolbar: " + string.Join(" ", bar.Select(s => "[" + (s.Name == null ? "" : s.Name + " ") + s.Text + "]")));
            layer.Spots.AddRange(bar);
            if (page is TabbedPage tabs)
            {
                var tabSpots = tabs.Children.Select(c => new Spot { Element = c, Kind = "tab", Text = c.Title }).ToList();
                lines.Add("tabs: " + string.Join(" | ", tabSpots.Select(s => (s.Element == tabs.CurrentPage ? ">" : "") + s.Text)));
                layer.Spots.AddRange(tabSpots);
                if (tabs.CurrentPage != null)
                    Walk(tabs.CurrentPage, layer, null);
            }
            else
                Walk(page, layer, null);
        }

        // Writes the visible views in document order; inside a list row, they go into the row's line.
        void Walk(Element element, Layer layer, List<string> row)
        {
            if (element is VisualElement visual && visual.focused && (visual is Picker || visual is DatePicker) && !dialogs.Contains(visual))
                dialogs.Add(visual);
            if (element is VisualElement hidden && !hidden.IsVisible)
                return;
            if (element is ListView list)
            {
                var spot = new Spot { Element = list, Kind = "list", Name = list.StyleId };
                layer.Spots.Add(spot);
                lines.Add(Line(spot, "", list));
                for (int i = 0; i < list.rows.Count; i++)
                {
                    var tokens = new List<string>();
                    Walk(list.rows[i].Value, layer, tokens);
                    lines.Add($"  row {i + 1}: " + string.Join(" | ", tokens));
                }
                return;
            }
            if (!Leaf(element, layer, row))
                foreach (var child in element.LogicalChildren().OfType<Element>())
                    Walk(child, layer, row);
        }

        bool Leaf(Element element, Layer layer, List<string> row)
        {
            string kind, text;
            switch (element)
            {
                case Label label:
                    kind = "label";
                    text = label.FormattedText?.ToString() ?? label.Text;
                    if (string.IsNullOrEmpty(text) && label.StyleId == null && !Tappable(label))
                        return true;
                    break;
                case Button button:
                    kind = "button";
                    text = button.Text ?? button.Image?.File;
                    break;
                case Entry entry:
                    kind = "entry";
                    text = entry.IsPassword ? new string('*', (entry.Text ?? "").Length) : Input(entry);
                    break;
                case Editor editor:
                    kind = "editor";
                    text = Input(editor);
                    break;
                case Picker picker:
                    kind = "picker";
                    text = $"{picker.SelectedItem ?? "-"} [{string.Join("|", picker.Shown)}]";
                    break;
                case DatePicker date:
                    kind = "date";
                    text = date.Date.ToString(date.Format, CultureInfo.InvariantCulture);
                    break;
                case Switch toggle:
                    kind = "switch";
                    text = toggle.IsToggled ? "on" : "off";
                    break;
                case CheckBox check:
                    kind = "check";
                    text = check.IsChecked ? "on" : "off";
                    break;
                case IconImage icon:
                    kind = "image";
                    text = icon.Icon;
                    break;
                case Image image:
                    kind = "image";
                    text = image.Source?.ToString();
                    break;
                case ActivityIndicator busy:
                    if (!busy.IsRunning)
                        return true;
                    kind = "busy";
                    text = "...";
                    break;
                case ProgressBar bar:
                    kind = "progress";
                    text = bar.Progress.ToString("0.##", CultureInfo.InvariantCulture);
                    break;
                case SignaturePadView pad:
                    kind = "signature";
                    text = pad.IsBlank ? "blank" : "signed";
                    break;
                default:
                    return false;
            }
            var spot = new Spot
            {
                Element = element, Kind = kind, Name = element.StyleId, Text = text,
                Alias = (element as InputView)?.Placeholder ?? (element as Picker)?.Title
            };
            layer.Spots.Add(spot);
            if (row == null)
                lines.Add(Line(spot, text, element));
            else if (!string.IsNullOrEmpty(text))
                row.Add(kind == "label" ? text + (Tappable(element) ? "*" : "") : kind == "button" ? $"[{text}]" : $"{kind}:{text}");
            return true;
        }

        static string Input(InputView input) => string.IsNullOrEmpty(input.Text) && input.Placeholder != null ? $"({input.Placeholder})" : input.Text;

        static string Line(Spot spot, string text, Element element) =>
            (spot.Kind + (Tappable(element) ? "*" : "") + (spot.Name == null ? "" : " " + spot.Name) + ": " + text + (Enabled(element) ? "" : " (disabled)")).TrimEnd();

        static bool Tappable(Element element)
        {
            for (var e = element; e != null && !(e is Page) && !(e is Cell); e = e.Parent)
                if (e is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                    return true;
            return false;
        }

        static bool Enabled(Element element)
        {
            for (var e = element; e != null; e = e.Parent)
                if (e is VisualElement visual && !visual.IsEnabled)
                    return false;
            return true;
        }

        // The n-th spot (target#n) matching the target, from the top layer down to the first one that takes touches.
        Spot Find(string target, Func<Spot, bool> wanted)
        {
            int n = 1, hash = target.LastIndexOf('#');
            if (hash > 0 && int.TryParse(target.Substring(hash + 1), out n))
                target = target.Substring(0, hash);
            else
                n = 1;
            var found = new List<Spot>();
            for (int i = layers.Count - 1; i >= 0; i--)
            {
                found.AddRange(layers[i].Spots.Where(s => wanted(s) && (Same(s.Name, target) || Same(s.Text, target) || Same(s.Alias, target) || Same(s.Kind, target))));
                if (!layers[i].Transparent)
                    break;
            }
            return found.ElementAtOrDefault(n - 1);
        }

        static bool Same(string shown, string target) => shown != null && string.Equals(shown.Trim(), target, StringComparison.OrdinalIgnoreCase);

        // Does one command; returns null, or what to tell the user.
        public string Do(string command)
        {
            command = command.Trim();
            int space = command.IndexOf(' ');
            string verb = space < 0 ? command : command.Substring(0, space), rest = space < 0 ? "" : command.Substring(space + 1).Trim();
            var alert = Alert.Pending.LastOrDefault();
            if (alert != null && verb != "answer" && verb != "back")
                return $"? answer the alert first: {string.Join(" ", alert.Buttons.Select(b => $"[{b}]"))}";
            string target = rest, value = "";
            if (verb == "type" || verb == "pick" || verb == "date" || verb == "row")
            {
                int end = rest.StartsWith("\"") ? rest.IndexOf('"', 1) : rest.IndexOf(' ');
                target = end < 0 ? rest : rest.Substring(0, end).Trim('"');
                value = end < 0 ? "" : rest.Substring(end + 1).Trim();
            }
            target = target.Trim('"');
            var wanted = verb == "type" ? s => s.Element is InputView
                : verb == "pick" ? s => s.Element is Picker
                : verb == "date" ? s => s.Element is DatePicker
                : verb == "toggle" ? s => s.Element is Switch || s.Element is CheckBox
                : (Func<Spot, bool>)null;
            var element = wanted == null ? null : (Element)Find(target, wanted)?.Element;
            if (wanted != null && element == null)
                return $"? nothing to {verb}: {target}";
            if (element != null && (!Enabled(element) || (element as InputView)?.IsReadOnly == true))
                return $"? {target} is disabled";
            switch (verb)
            {
                case "tap":
                    return Tap(Find(target, s => true), target);
                // Replaces the whole text in one step and always sends Completed to an entry,
                // where a phone's keyboard changes the text key by key and raises Completed only
                // on the return key.
                case "type":
                    ((InputView)element).Text = value;
                    (element as Entry)?.SendCompleted();
                    return null;
                case "pick":
                    var picker = (Picker)element;
                    int index = picker.Shown.ToList().FindIndex(i => Same(i, value));
                    if (index < 0)
                        return $"? {target} has no item {value}";
                    // Closes the picker's dialog and selects at once, so a pick works even if the
                    // picker was never tapped open, unlike a phone, where the user must open the
                    // picker first.
                    picker.focused = false;
                    picker.SelectedIndex = index;
                    return null;
                case "date":
                    if (!DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var day))
                        return "? the date is yyyy-MM-dd";
                    ((DatePicker)element).focused = false;
                    ((DatePicker)element).Date = day;
                    return null;
                case "toggle":
                    if (element is Switch toggle)
                        toggle.IsToggled = !toggle.IsToggled;
                    else
                        ((CheckBox)element).IsChecked = !((CheckBox)element).IsChecked;
                    return null;
                case "row":
                    if (value == "")
                    {
                        value = target;
                        target = null;
                    }
                    var list = (ListView)(target == null
                        ? layers.AsEnumerable().Reverse().SelectMany(l => l.Spots).FirstOrDefault(s => s.Kind == "list")
                        : Find(target, s => s.Kind == "list"))?.Element;
                    if (list == null || !int.TryParse(value, out int n) || n < 1 || n > list.rows.Count)
                        return list == null ? "? no list" : $"? the list has rows 1 to {list.rows.Count}";
                    return Select(list, n - 1, $"row {n}");
                case "answer":
                    var button = alert?.Buttons.FirstOrDefault(b => Same(b, target));
                    if (button == null)
                        return alert == null ? "? no alert" : $"? the alert has no button {target}";
                    alert.Answer(button);
                    return null;
                case "back":
                    Back();
                    return null;
                default:
                    return Usage;
            }
        }

        string Tap(Spot spot, string target)
        {
            switch (spot?.Kind)
            {
                case null:
                    return $"? nothing to tap: {target}";
                case "toolbar":
                    ((MenuItem)spot.Element).Activate();
                    return null;
                case "menu":
                    ((MasterDetailPage)spot.Element).IsPresented = true;
                    return null;
                case "tab":
                    ((TabbedPage)((Page)spot.Element).Parent).CurrentPage = (Page)spot.Element;
                    return null;
                case "list":
                    var refreshed = (ListView)spot.Element;
                    if (!refreshed.IsPullToRefreshEnabled)
                        return $"? {target} does not refresh";
                    refreshed.SendRefreshing();
                    return null;
            }
            var element = (Element)spot.Element;
            if (!Enabled(element))
                return $"? {target} is disabled";
            for (var e = element; e != null && !(e is Page); e = e.Parent)
                switch (e)
                {
                    case Button button:
                        button.SendClicked();
                        return null;
                    case Picker _:
                    case DatePicker _:
                        ((VisualElement)e).Focus();
                        return null;
                    case SignaturePadView pad:
                        pad.Draw();
                        return null;
                    // Fires every tap recognizer of the first tappable view up the chain, once
                    // each, whatever its NumberOfTapsRequired. In Xamarin.Forms on a phone, a
                    // recognizer needing two taps fires only on a double tap.
                    case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                        foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                            tap.SendTapped(view);
                        return null;
                    case Cell cell when cell.Parent is ListView list:
                        return Select(list, list.rows.FindIndex(r => r.Value == cell), target);
                }
            return $"? nothing happens on tapping {target}";
        }

        static string Select(ListView list, int index, string target)
        {
            if (list.SelectionMode == ListViewSelectionMode.None)
                return $"? nothing happens on tapping {target}";
            list.SelectedItem = list.rows[index].Key;
            return null;
        }

        // The back button: closes the alert, the open picker, the top popup or the side menu, else goes back a page.
        void Back()
        {
            var alert = Alert.Pending.LastOrDefault();
            var popups = PopupNavigation.Instance.PopupStack;
            var navigation = Application.Current.Navigation;
            if (alert != null)
                alert.Answer(alert.Cancel);
            else if (dialogs.Count > 0)
                dialogs.ForEach(d => d.focused = false);
            else if (popups.Count > 0)
            {
                var popup = popups[popups.Count - 1];
                if (!popup.SendBackButtonPressed())
                    PopupNavigation.Instance.RemovePageAsync(popup);
            }
            else if (navigation.Top is MasterDetailPage shell && shell.IsPresented)
                shell.IsPresented = false;
            else if (!AppNavigation.Shown(navigation.Top).SendBackButtonPressed())
            {
                var stack = AppNavigation.NavigationPageIn(navigation.Top);
                if (stack != null && stack.stack.Count > 1)
                    navigation.PopAsync();
                else if (navigation.modals.Count > 0)
                    navigation.PopModalAsync();
            }
        }
    }
}
