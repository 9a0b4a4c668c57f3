// Stand-in for the Xamarin.Forms ListView: one row from the ItemTemplate per item, the item as the row's binding context.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public class ItemsView<TVisual> : View where TVisual : BindableObject
    {
        public static readonly BindableProperty ItemsSourceProperty = new BindableProperty(nameof(ItemsSource), typeof(IEnumerable));

        public IEnumerable ItemsSource { get => Get<IEnumerable>(); set => Set(value); }
        public DataTemplate ItemTemplate { get => Get<DataTemplate>(); set => Set(value); }
    }

    public class ListView : ItemsView<Cell>
    {
        // The rows on screen: (item, the cell built for it).
        internal readonly List<KeyValuePair<object, Cell>> rows = new List<KeyValuePair<object, Cell>>();

        public ListView() { }

        public ListView(ListViewCachingStrategy cachingStrategy) => CachingStrategy = cachingStrategy;

        /// <summary>
        /// This is only stored, and each row keeps its own cell whatever strategy is given.
        /// </summary>
        public ListViewCachingStrategy CachingStrategy { get; private set; }
        public object SelectedItem { get => Get<object>(); set => Set(value); }
        public ListViewSelectionMode SelectionMode { get => Get(ListViewSelectionMode.Single); set => Set(value, ListViewSelectionMode.Single); }
        public bool IsRefreshing { get => Get<bool>(); set => Set(value); }
        public bool HasUnevenRows { get => Get<bool>(); set => Set(value); }
        public bool IsPullToRefreshEnabled { get => Get<bool>(); set => Set(value); }
        public SeparatorVisibility SeparatorVisibility { get => Get<SeparatorVisibility>(); set => Set(value); }

        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;
        public event EventHandler Refreshing;

        internal override void OnValueChanged(string name, object old, object value)
        {
            base.OnValueChanged(name, old, value);
            if (name == nameof(ItemsSource) || name == nameof(ItemTemplate))
                BuildRows();
            else if (name == nameof(SelectedItem))
                ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs(value, rows.FindIndex(r => Equals(r.Key, value))));
        }

        // Pull to refresh.
        internal void SendRefreshing()
        {
            IsRefreshing = true;
            Refreshing?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Every item gets its cell at once, and rows are rebuilt only when ItemsSource or
        /// ItemTemplate is reassigned. Unlike Xamarin.Forms, changes inside an ObservableCollection
        /// are not followed.
        /// </summary>
        void BuildRows()
        {
            rows.Clear();
            if (ItemsSource == null || ItemTemplate == null)
                return;
            foreach (var item in ItemsSource)
            {
                var cell = (Cell)ItemTemplate.CreateContent();
                cell.BindingContext = item;
                cell.Parent = this;
                rows.Add(new KeyValuePair<object, Cell>(item, cell));
            }
        }

        internal override IEnumerable<BindableObject> LogicalChildren() => base.LogicalChildren().Concat(rows.Select(r => r.Value));
    }

    public class SelectedItemChangedEventArgs : EventArgs
    {
        public SelectedItemChangedEventArgs(object selectedItem, int selectedItemIndex)
        {
            SelectedItem = selectedItem;
            SelectedItemIndex = selectedItemIndex;
        }

        public object SelectedItem { get; }
        public int SelectedItemIndex { get; }
    }

    public class Cell : Element { }

    [ContentProperty("View")]
    public class ViewCell : Cell
    {
        public View View
        {
            get => Get<View>();
            set { Set(value); if (value != null) value.Parent = this; }
        }

        internal override IEnumerable<BindableObject> LogicalChildren() => View == null ? base.LogicalChildren() : new[] { View };
    }

    public class DataTemplate : IDataTemplate
    {
        public DataTemplate() { }

        public DataTemplate(Func<object> loadTemplate) => LoadTemplate = loadTemplate;

        Func<object> LoadTemplate { get; set; }

        Func<object> IDataTemplate.LoadTemplate { get => LoadTemplate; set => LoadTemplate = value; }

        /// <summary>
        /// With no loader given, this calls a null delegate and throws NullReferenceException,
        /// while Xamarin.Forms throws InvalidOperationException.
        /// </summary>
        public object CreateContent() => LoadTemplate();
    }
}

namespace Xamarin.Forms.Internals
{
    public interface IDataTemplate
    {
        Func<object> LoadTemplate { get; set; }
    }
}
