// Stand-in for the Xamarin.Forms layouts: StackLayout, Grid, AbsoluteLayout, ScrollView, Frame (they keep children and settings).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Xamarin.Forms
{
    public class StackLayout : Layout<View>
    {
        public StackOrientation Orientation { get => Get<StackOrientation>(); set => Set(value); }
        public double Spacing { get => Get(6d); set => Set(value, 6d); }
    }

    /// <summary>
    /// No layout pass runs here: rows, columns, spacing and each child's Row and Column are only
    /// stored.
    /// </summary>
    public class Grid : Layout<View>
    {
        public static readonly BindableProperty RowProperty = new BindableProperty("Row", typeof(int), 0);
        public static readonly BindableProperty ColumnProperty = new BindableProperty("Column", typeof(int), 0);

        public new IGridList<View> Children => (IGridList<View>)base.Children;
        public RowDefinitionCollection RowDefinitions { get; set; } = new RowDefinitionCollection();
        public ColumnDefinitionCollection ColumnDefinitions { get; set; } = new ColumnDefinitionCollection();
        public double RowSpacing { get => Get(6d); set => Set(value, 6d); }
        public double ColumnSpacing { get => Get(6d); set => Set(value, 6d); }

        public static void SetRow(BindableObject bindable, int value) => bindable.SetValue(RowProperty, value);
        public static void SetColumn(BindableObject bindable, int value) => bindable.SetValue(ColumnProperty, value);

        internal override IList<View> NewChildren() => new GridList(this);

        public interface IGridList<T> : IList<T> where T : View
        {
            void Add(View view, int left, int top);
        }

        sealed class GridList : ElementList<View>, IGridList<View>
        {
            public GridList(Element owner) : base(owner) { }

            public void Add(View view, int left, int top)
            {
                SetColumn(view, left);
                SetRow(view, top);
                Add(view);
            }
        }
    }

    public class DefinitionCollection<T> : Collection<T> { }

    public sealed class RowDefinitionCollection : DefinitionCollection<RowDefinition> { }

    public sealed class ColumnDefinitionCollection : DefinitionCollection<ColumnDefinition> { }

    public sealed class RowDefinition : BindableObject
    {
        public GridLength Height { get => Get(GridLength.Star); set => Set(value, GridLength.Star); }
    }

    public sealed class ColumnDefinition : BindableObject
    {
        public GridLength Width { get => Get(GridLength.Star); set => Set(value, GridLength.Star); }
    }

    /// <summary>
    /// Bounds and flags are only stored on the child, and nothing is measured or placed.
    /// </summary>
    public class AbsoluteLayout : Layout<View>
    {
        public static readonly BindableProperty LayoutBoundsProperty = new BindableProperty("LayoutBounds", typeof(Rectangle), new Rectangle(0, 0, -1, -1));
        public static readonly BindableProperty LayoutFlagsProperty = new BindableProperty("LayoutFlags", typeof(AbsoluteLayoutFlags), AbsoluteLayoutFlags.None);

        public static void SetLayoutBounds(BindableObject bindable, Rectangle bounds) => bindable.SetValue(LayoutBoundsProperty, bounds);
        public static void SetLayoutFlags(BindableObject bindable, AbsoluteLayoutFlags flags) => bindable.SetValue(LayoutFlagsProperty, flags);
    }

    [ContentProperty("Content")]
    public class ScrollView : Layout
    {
        public View Content
        {
            get => Get<View>();
            set { Set(value); if (value != null) value.Parent = this; }
        }

        public ScrollOrientation Orientation { get => Get<ScrollOrientation>(); set => Set(value); }
        public ScrollBarVisibility HorizontalScrollBarVisibility { get => Get<ScrollBarVisibility>(); set => Set(value); }
        public ScrollBarVisibility VerticalScrollBarVisibility { get => Get<ScrollBarVisibility>(); set => Set(value); }

        internal override IEnumerable<BindableObject> LogicalChildren() =>
            Content == null ? base.LogicalChildren() : base.LogicalChildren().Append(Content);
    }

    /// <summary>
    /// Frame keeps Layout's zero Padding here, while Xamarin.Forms gives a Frame a default padding
    /// of 20.
    /// </summary>
    public class Frame : ContentView
    {
        public float CornerRadius { get => Get(-1f); set => Set(value, -1f); }
        public bool HasShadow { get => Get(true); set => Set(value, true); }
    }
}
