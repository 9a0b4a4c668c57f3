// Stand-in for the Xamarin.Forms value types (Color, Thickness, LayoutOptions, GridLength...) and enums: plain values, nothing is drawn.
using System;
using System.Globalization;

namespace Xamarin.Forms
{
    public readonly struct Color
    {
        readonly bool set;

        Color(double r, double g, double b, double a)
        {
            R = r; G = g; B = b; A = a;
            set = true;
        }

        public double R { get; }
        public double G { get; }
        public double B { get; }
        public double A { get; }

        /// <summary>
        /// Default here is all zeros with no colour set, while the Default of Xamarin.Forms reads
        /// -1 for each component.
        /// </summary>
        public static Color Default => default;
        public static readonly Color Black = FromRgb(0, 0, 0);
        public static readonly Color White = FromRgb(255, 255, 255);
        public static readonly Color Transparent = new Color(1, 1, 1, 0);
        public static readonly Color Gray = FromRgb(128, 128, 128);
        public static readonly Color Red = FromRgb(255, 0, 0);
        public static readonly Color Green = FromRgb(0, 128, 0);
        public static readonly Color OrangeRed = FromRgb(255, 69, 0);
        public static readonly Color DarkBlue = FromRgb(0, 0, 139);
        public static readonly Color LightGray = FromRgb(211, 211, 211);
        public static readonly Color Orange = FromRgb(255, 165, 0);
        public static readonly Color WhiteSmoke = FromRgb(245, 245, 245);

        public static Color FromRgb(int r, int g, int b) => new Color(r / 255.0, g / 255.0, b / 255.0, 1);

        // "#RGB", "#RRGGBB" or "#AARRGGBB".
        public static Color FromHex(string hex)
        {
            // A four-digit #ARGB string is read as one number here: F00F gives red 0, green
            // 240/255, blue 15/255 and alpha 1, while Xamarin.Forms reads alpha F, red 0, green 0
            // and blue F. Null or non-hex text throws.
            hex = hex.TrimStart('#');
            if (hex.Length == 3)
                hex = string.Concat(hex[0], hex[0], hex[1], hex[1], hex[2], hex[2]);
            uint v = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            double a = hex.Length == 8 ? (v >> 24) / 255.0 : 1;
            return new Color(((v >> 16) & 0xFF) / 255.0, ((v >> 8) & 0xFF) / 255.0, (v & 0xFF) / 255.0, a);
        }

        /// <summary>
        /// This gives #AARRGGBB or Default, so Red gives #FFFF0000. Color in Xamarin.Forms prints a
        /// bracketed list of A, R, G, B, hue, saturation and luminosity instead.
        /// </summary>
        public override string ToString() => set
            ? string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}{3:X2}", (int)(A * 255), (int)(R * 255), (int)(G * 255), (int)(B * 255))
            : "Default";
    }

    public abstract class Brush { }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color) => Color = color;
        public Color Color { get; }
    }

    public struct Thickness
    {
        public Thickness(double uniformSize) : this(uniformSize, uniformSize, uniformSize, uniformSize) { }
        public Thickness(double horizontalSize, double verticalSize) : this(horizontalSize, verticalSize, horizontalSize, verticalSize) { }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left; Top = top; Right = right; Bottom = bottom;
        }

        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }

    public struct LayoutOptions
    {
        readonly string name;

        LayoutOptions(string name) => this.name = name;

        public static readonly LayoutOptions Start = new LayoutOptions(nameof(Start));
        public static readonly LayoutOptions Center = new LayoutOptions(nameof(Center));
        public static readonly LayoutOptions End = new LayoutOptions(nameof(End));
        public static readonly LayoutOptions Fill = new LayoutOptions(nameof(Fill));
        public static readonly LayoutOptions StartAndExpand = new LayoutOptions(nameof(StartAndExpand));
        public static readonly LayoutOptions CenterAndExpand = new LayoutOptions(nameof(CenterAndExpand));
        public static readonly LayoutOptions EndAndExpand = new LayoutOptions(nameof(EndAndExpand));
        public static readonly LayoutOptions FillAndExpand = new LayoutOptions(nameof(FillAndExpand));

        public override string ToString() => name;
    }

    public enum GridUnitType { Absolute, Star, Auto }

    public struct GridLength
    {
        public GridLength(double value) : this(value, GridUnitType.Absolute) { }

        /// <summary>
        /// There is no check here, while Xamarin.Forms throws ArgumentException for a negative or
        /// NaN value.
        /// </summary>
        public GridLength(double value, GridUnitType type)
        {
            Value = value;
            GridUnitType = type;
        }

        public double Value { get; }
        public GridUnitType GridUnitType { get; }

        public static GridLength Auto => new GridLength(1, GridUnitType.Auto);
        public static GridLength Star => new GridLength(1, GridUnitType.Star);
    }

    public struct Rectangle
    {
        public Rectangle(double x, double y, double width, double height)
        {
            X = x; Y = y; Width = width; Height = height;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public struct Size
    {
        public Size(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; set; }
        public double Height { get; set; }
    }

    public class Keyboard
    {
        readonly string name;

        Keyboard(string name) => this.name = name;

        public static Keyboard Default { get; } = new Keyboard(nameof(Default));
        public static Keyboard Numeric { get; } = new Keyboard(nameof(Numeric));
        public static Keyboard Text { get; } = new Keyboard(nameof(Text));

        public override string ToString() => name;
    }

    [Flags]
    public enum FontAttributes { None = 0, Bold = 1, Italic = 2 }

    [Flags]
    public enum TextDecorations { None = 0, Underline = 1, Strikethrough = 2 }

    public enum NamedSize { Default, Micro, Small, Medium, Large }

    public enum TextAlignment { Start, Center, End }

    public enum LineBreakMode { NoWrap, WordWrap, CharacterWrap, HeadTruncation, TailTruncation, MiddleTruncation }

    public enum StackOrientation { Vertical, Horizontal }

    public enum ScrollOrientation { Vertical, Horizontal, Both }

    public enum ScrollBarVisibility { Default, Always, Never }

    public enum SeparatorVisibility { Default, None }

    public enum ListViewCachingStrategy { RetainElement, RecycleElement, RecycleElementAndDataTemplate }

    public enum ListViewSelectionMode { None, Single }

    [Flags]
    public enum AbsoluteLayoutFlags
    {
        None = 0,
        XProportional = 1,
        YProportional = 2,
        WidthProportional = 4,
        HeightProportional = 8,
        PositionProportional = 3,
        SizeProportional = 12,
        All = 15
    }
}
