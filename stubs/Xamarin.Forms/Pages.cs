// Stand-in for the Xamarin.Forms pages and navigation: navigation and modal stacks, alerts that wait for an answer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class Page : VisualElement
    {
        public Page() => ToolbarItems = new ElementList<ToolbarItem>(this);

        public string Title { get => Get<string>(); set => Set(value); }
        public string BackgroundImage { get => Get<string>(); set => Set(value); }
        public bool IsBusy { get => Get<bool>(); set => Set(value); }
        public IList<ToolbarItem> ToolbarItems { get; }

        public Task DisplayAlert(string title, string message, string cancel) => DisplayAlert(title, message, null, cancel);

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            var answer = new TaskCompletionSource<bool>();
            Alert.Show(title, message, cancel, accept == null ? new[] { cancel } : new[] { accept, cancel }, b => answer.SetResult(b != null && b == accept));
            return answer.Task;
        }

        public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
        {
            var answer = new TaskCompletionSource<string>();
            var all = new[] { destruction }.Concat(buttons).Append(cancel).Where(b => b != null).ToArray();
            Alert.Show(title, null, cancel, all, answer.SetResult);
            return answer.Task;
        }

        protected virtual void OnAppearing() { }
        protected virtual void OnDisappearing() { }
        protected virtual bool OnBackButtonPressed() => false;

        /// <summary>
        /// This only asks the page's own override. Unlike Xamarin.Forms, a NavigationPage here
        /// neither passes Back on to its current page nor pops it.
        /// </summary>
        public bool SendBackButtonPressed() => OnBackButtonPressed();
        internal void SendAppearing() => OnAppearing();
        internal void SendDisappearing() => OnDisappearing();

        internal override IEnumerable<BindableObject> LogicalChildren() => ToolbarItems;
    }

    // A dialog on screen until the user answers it with one of its buttons (or Back, which answers Cancel).
    internal sealed class Alert
    {
        internal static readonly List<Alert> Pending = new List<Alert>();

        public string Title, Message, Cancel;
        public string[] Buttons;
        Action<string> answer;

        internal static void Show(string title, string message, string cancel, string[] buttons, Action<string> answer) =>
            Pending.Add(new Alert { Title = title, Message = message, Cancel = cancel, Buttons = buttons, answer = answer });

        internal void Answer(string button)
        {
            Pending.Remove(this);
            answer(button);
        }
    }

    [ContentProperty("Content")]
    public class ContentPage : Page
    {
        public View Content
        {
            get => Get<View>();
            set { Set(value); if (value != null) value.Parent = this; }
        }

        internal override IEnumerable<BindableObject> LogicalChildren() =>
            Content == null ? base.LogicalChildren() : base.LogicalChildren().Append(Content);
    }

    [ContentProperty("Children")]
    public abstract class MultiPage<T> : Page where T : Page
    {
        T current;

        protected MultiPage() => Children = new ElementList<T>(this);

        public IList<T> Children { get; }

        public T CurrentPage
        {
            get => current ?? Children.FirstOrDefault();
            set { current = value; Application.Current?.Navigation.Refresh(); }
        }

        internal override IEnumerable<BindableObject> LogicalChildren() => base.LogicalChildren().Concat(Children);
    }

    public class TabbedPage : MultiPage<Page>
    {
        public Color BarBackgroundColor { get => Get(Color.Default); set => Set(value, Color.Default); }
        public Color SelectedTabColor { get => Get(Color.Default); set => Set(value, Color.Default); }
        public Color UnselectedTabColor { get => Get(Color.Default); set => Set(value, Color.Default); }
    }

    public class NavigationPage : Page
    {
        static readonly BindableProperty HasBackButtonProperty = new BindableProperty("HasBackButton", typeof(bool), true);
        internal readonly List<Page> stack = new List<Page>();

        /// <summary>
        /// The root and pushed pages stay only in this list. Unlike Xamarin.Forms, their Parent is
        /// not set to this page, so binding context and FindByName do not reach through it.
        /// </summary>
        public NavigationPage(Page root) => stack.Add(root);

        public Page CurrentPage => stack[stack.Count - 1];

        public static void SetHasBackButton(Page page, bool value) => page.SetValue(HasBackButtonProperty, value);
    }

    // The app's shell: a side menu (Master) and the page shown (Detail).
    public class MasterDetailPage : Page
    {
        /// <summary>
        /// Any page is accepted as Master here, while Xamarin.Forms throws
        /// InvalidOperationException when the page's Title is null.
        /// </summary>
        public Page Master { get => Get<Page>(); set => Set(value); }

        public Page Detail
        {
            get => Get<Page>();
            set { Set(value); Application.Current?.Navigation.Refresh(); }
        }

        public bool IsPresented { get => Get<bool>(); set => Set(value); }
    }

    public interface INavigation
    {
        Task PushAsync(Page page);
        Task<Page> PopAsync();
        Task PushModalAsync(Page page);
        Task PushModalAsync(Page page, bool animated);
        Task<Page> PopModalAsync();
    }

    // One navigation for the whole app: the main page, the modal pages over it, and the page stack of
    // the NavigationPage inside the top one. Pages get OnAppearing/OnDisappearing when the shown page changes.
    internal sealed class AppNavigation : INavigation
    {
        readonly Application app;
        internal readonly List<Page> modals = new List<Page>();
        Page shown;

        public AppNavigation(Application app) => this.app = app;

        internal Page Top => modals.Count > 0 ? modals[modals.Count - 1] : app.MainPage;

        public Task PushAsync(Page page)
        {
            var navigation = NavigationPageIn(Top)
                ?? throw new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");
            navigation.stack.Add(page);
            Refresh();
            return Task.CompletedTask;
        }

        public Task<Page> PopAsync()
        {
            var navigation = NavigationPageIn(Top);
            Page popped = null;
            if (navigation != null && navigation.stack.Count > 1)
            {
                popped = navigation.CurrentPage;
                navigation.stack.Remove(popped);
                Refresh();
            }
            return Task.FromResult(popped);
        }

        public Task PushModalAsync(Page page) => PushModalAsync(page, true);

        /// <summary>
        /// animated is ignored: the page is on top at once and the task is already complete.
        /// </summary>
        public Task PushModalAsync(Page page, bool animated)
        {
            modals.Add(page);
            Refresh();
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync()
        {
            if (modals.Count == 0)
                throw new InvalidOperationException("PopModalAsync failed because modal stack is currently empty.");
            var popped = modals[modals.Count - 1];
            modals.Remove(popped);
            Refresh();
            return Task.FromResult(popped);
        }

        internal static NavigationPage NavigationPageIn(Page page)
        {
            switch (page)
            {
                case NavigationPage navigation: return navigation;
                case MasterDetailPage shell: return NavigationPageIn(shell.Detail);
                case TabbedPage tabs: return NavigationPageIn(tabs.CurrentPage);
                default: return null;
            }
        }

        // The content page the user sees inside a shell, tab or navigation page.
        internal static Page Shown(Page page)
        {
            switch (page)
            {
                case NavigationPage navigation: return Shown(navigation.CurrentPage);
                case MasterDetailPage shell: return Shown(shell.Detail);
                case TabbedPage tabs: return Shown(tabs.CurrentPage);
                default: return page;
            }
        }

        /// <summary>
        /// Only the innermost shown page gets Appearing and Disappearing here, while Xamarin.Forms
        /// also sends them to the enclosing navigation, tabbed and master-detail pages.
        /// </summary>
        internal void Refresh()
        {
            if (!app.started)
                return;
            var now = Top == null ? null : Shown(Top);
            if (now == shown)
                return;
            var before = shown;
            shown = now;
            before?.SendDisappearing();
            now?.SendAppearing();
        }
    }
}
