// Stand-in for Plugin.Iconize: controls that show a Font Awesome icon named by their text (the name is what the phone prints).
using Xamarin.Forms;

namespace Plugin.Iconize
{
    public class IconButton : Button { }

    public class IconLabel : Label { }

    public class IconImage : Image
    {
        public string Icon { get => Get<string>(); set => Set(value); }
        public Color IconColor { get => Get(Color.Default); set => Set(value, Color.Default); }
        public double IconSize { get => Get(-1d); set => Set(value, -1d); }
    }

    public class IconToolbarItem : ToolbarItem
    {
        public Color IconColor { get => Get(Color.Default); set => Set(value, Color.Default); }
        public bool IsVisible { get => Get(true); set => Set(value, true); }
    }
}
