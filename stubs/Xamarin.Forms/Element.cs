// Stand-in for the Xamarin.Forms element tree: Element, VisualElement, View, Layout and their child lists.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public class Element : BindableObject
    {
        Element parent;

        public Element Parent
        {
            get => parent;
            set
            {
                parent = value;
                if (value != null)
                    InheritContext(value.BindingContext);
            }
        }

        public string ClassId { get => Get<string>(); set => Set(value); }
        public string StyleId { get => Get<string>(); set => Set(value); }
    }

    // A list whose items get the owner as their parent (Children, ToolbarItems, GestureRecognizers, Spans...).
    internal class ElementList<T> : Collection<T>
    {
        readonly Element owner;

        public ElementList(Element owner) => this.owner = owner;

        /// <summary>
        /// Removing an item here leaves its Parent set, while Xamarin.Forms clears the parent of a
        /// child that is removed.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (item is Element element)
                element.Parent = owner;
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            if (item is Element element)
                element.Parent = owner;
        }
    }

    public class NavigableElement : Element
    {
        /// <summary>
        /// Every element here returns the one app-wide navigation, while in Xamarin.Forms each
        /// element's Navigation belongs to its own page.
        /// </summary>
        public INavigation Navigation => Application.Current?.Navigation;

        public Style Style { get => Get<Style>(); set => Set(value); }

        /// <summary>
        /// Setting a Style copies each setter's value by property name. Unlike Xamarin.Forms,
        /// replacing or clearing the style leaves the old values in place.
        /// </summary>
        internal override void OnValueChanged(string name, object old, object value)
        {
            if (name == nameof(Style) && value is Style style)
                foreach (var setter in style.Setters)
                    SetNamed(setter.Property.PropertyName, setter.Value);
        }
    }

    public class VisualElement : NavigableElement
    {
        public static readonly BindableProperty HeightRequestProperty = new BindableProperty(nameof(HeightRequest), typeof(double), -1d);
        public static readonly BindableProperty WidthRequestProperty = new BindableProperty(nameof(WidthRequest), typeof(double), -1d);
        public static readonly BindableProperty IsVisibleProperty = new BindableProperty(nameof(IsVisible), typeof(bool), true);

        internal ResourceDictionary resources;
        internal bool focused;

        public Color BackgroundColor { get => Get(Color.Default); set => Set(value, Color.Default); }
        public Brush Background { get => Get<Brush>(); set => Set(value); }
        public double HeightRequest { get => Get(-1d); set => Set(value, -1d); }
        public double WidthRequest { get => Get(-1d); set => Set(value, -1d); }
        public double MinimumHeightRequest { get => Get(-1d); set => Set(value, -1d); }
        public double MinimumWidthRequest { get => Get(-1d); set => Set(value, -1d); }
        public bool InputTransparent { get => Get<bool>(); set => Set(value); }
        public bool IsEnabled { get => Get(true); set => Set(value, true); }
        public bool IsVisible { get => Get(true); set => Set(value, true); }
        public double Opacity { get => Get(1d); set => Set(value, 1d); }

        public ResourceDictionary Resources
        {
            get => resources ?? (resources = new ResourceDictionary());
            set => resources = value;
        }

        // On the phone, focusing a picker or date picker opens its dialog.
        public bool Focus()
        {
            // Only the flag changes and true comes back. No Focused event is raised, as
            // Xamarin.Forms would raise.
            focused = true;
            return true;
        }
    }

    public class View : VisualElement
    {
        public View() => GestureRecognizers = new ElementList<IGestureRecognizer>(this);

        public IList<IGestureRecognizer> GestureRecognizers { get; }
        public LayoutOptions HorizontalOptions { get => Get(LayoutOptions.Fill); set => Set(value, LayoutOptions.Fill); }
        public LayoutOptions VerticalOptions { get => Get(LayoutOptions.Fill); set => Set(value, LayoutOptions.Fill); }
        public Thickness Margin { get => Get<Thickness>(); set => Set(value); }

        internal override IEnumerable<BindableObject> LogicalChildren() => GestureRecognizers.OfType<BindableObject>();
    }

    public abstract class Layout : View
    {
        public Thickness Padding { get => Get<Thickness>(); set => Set(value); }
    }

    [ContentProperty("Children")]
    public abstract class Layout<T> : Layout where T : View
    {
        protected Layout() => Children = NewChildren();

        public IList<T> Children { get; }

        internal virtual IList<T> NewChildren() => new ElementList<T>(this);

        internal override IEnumerable<BindableObject> LogicalChildren() => base.LogicalChildren().Concat(Children);
    }

    [ContentProperty("Content")]
    public class ContentView : Layout
    {
        public View Content
        {
            get => Get<View>();
            set { Set(value); if (value != null) value.Parent = this; }
        }

        internal override IEnumerable<BindableObject> LogicalChildren() =>
            Content == null ? base.LogicalChildren() : base.LogicalChildren().Append(Content);
    }

    public static class NameScopeExtensions
    {
        public static T FindByName<T>(this Element element, string name)
        {
            for (BindableObject e = element; e != null; e = (e as Element)?.Parent)
                if (NameScope.GetNameScope(e) is INameScope scope)
                    return (T)scope.FindByName(name);
            return default;
        }
    }
}

namespace Xamarin.Forms.Internals
{
    public interface INameScope
    {
        object FindByName(string name);
        void RegisterName(string name, object scopedElement);
    }

    public class NameScope : INameScope
    {
        static readonly BindableProperty NameScopeProperty = new BindableProperty("NameScope", typeof(INameScope));
        readonly Dictionary<string, object> names = new Dictionary<string, object>();

        public object FindByName(string name) => names.TryGetValue(name, out var element) ? element : null;

        /// <summary>
        /// A repeated name overwrites the earlier element here, while Xamarin.Forms throws
        /// ArgumentException for a duplicate.
        /// </summary>
        public void RegisterName(string name, object scopedElement) => names[name] = scopedElement;

        public static void SetNameScope(BindableObject bindable, INameScope value) => bindable.SetValue(NameScopeProperty, value);

        public static INameScope GetNameScope(BindableObject bindable) => (INameScope)bindable.GetValue(NameScopeProperty);
    }
}
