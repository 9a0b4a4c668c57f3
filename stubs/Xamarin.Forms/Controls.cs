// Stand-in for the Xamarin.Forms controls: labels, buttons, entries, pickers, switches, images, gestures, toolbar items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public class Label : View
    {
        public static readonly BindableProperty TextProperty = new BindableProperty(nameof(Text), typeof(string));
        public static readonly BindableProperty TextColorProperty = new BindableProperty(nameof(TextColor), typeof(Color), Color.Default);
        public static readonly BindableProperty FontSizeProperty = new BindableProperty(nameof(FontSize), typeof(double), 14d);

        public string Text { get => Get<string>(); set => Set(value); }
        public Color TextColor { get => Get(Color.Default); set => Set(value, Color.Default); }
        public double FontSize { get => Get(14d); set => Set(value, 14d); }
        public string FontFamily { get => Get<string>(); set => Set(value); }
        public FontAttributes FontAttributes { get => Get<FontAttributes>(); set => Set(value); }
        public TextAlignment HorizontalTextAlignment { get => Get<TextAlignment>(); set => Set(value); }
        public TextAlignment VerticalTextAlignment { get => Get<TextAlignment>(); set => Set(value); }
        public LineBreakMode LineBreakMode { get => Get(LineBreakMode.WordWrap); set => Set(value, LineBreakMode.WordWrap); }
        public TextDecorations TextDecorations { get => Get<TextDecorations>(); set => Set(value); }
        public Thickness Padding { get => Get<Thickness>(); set => Set(value); }

        public FormattedString FormattedText
        {
            get => Get<FormattedString>();
            set { Set(value); if (value != null) value.Parent = this; }
        }

        internal override IEnumerable<BindableObject> LogicalChildren() =>
            FormattedText == null ? base.LogicalChildren() : base.LogicalChildren().Append(FormattedText);
    }

    [ContentProperty("Spans")]
    public class FormattedString : Element
    {
        public FormattedString() => Spans = new ElementList<Span>(this);

        public IList<Span> Spans { get; }

        internal override IEnumerable<BindableObject> LogicalChildren() => Spans;

        public override string ToString() => string.Concat(Spans.Select(s => s.Text));
    }

    public class Span : Element
    {
        public string Text { get => Get<string>(); set => Set(value); }
        public FontAttributes FontAttributes { get => Get<FontAttributes>(); set => Set(value); }
        public Color TextColor { get => Get(Color.Default); set => Set(value, Color.Default); }
    }

    public class Button : View
    {
        public static readonly BindableProperty CommandParameterProperty = new BindableProperty(nameof(CommandParameter), typeof(object));
        public static readonly BindableProperty FontSizeProperty = new BindableProperty(nameof(FontSize), typeof(double), 14d);

        public string Text { get => Get<string>(); set => Set(value); }
        public Color TextColor { get => Get(Color.Default); set => Set(value, Color.Default); }
        public double FontSize { get => Get(14d); set => Set(value, 14d); }
        public string FontFamily { get => Get<string>(); set => Set(value); }
        public FontAttributes FontAttributes { get => Get<FontAttributes>(); set => Set(value); }
        public FileImageSource Image { get => Get<FileImageSource>(); set => Set(value); }
        public ICommand Command { get => Get<ICommand>(); set => Set(value); }
        public object CommandParameter { get => Get<object>(); set => Set(value); }

        public event EventHandler Clicked;

        internal void SendClicked()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
            if (Command != null && Command.CanExecute(CommandParameter))
                Command.Execute(CommandParameter);
        }
    }

    /// <summary>
    /// Empty here; the Xamarin.Forms ImageButton has members such as Source, Command and Clicked.
    /// </summary>
    public class ImageButton : View { }

    public class InputView : View
    {
        public string Text { get => Get<string>(); set => Set(value); }
        public Color TextColor { get => Get(Color.Default); set => Set(value, Color.Default); }
        public string Placeholder { get => Get<string>(); set => Set(value); }
        public Color PlaceholderColor { get => Get(Color.Default); set => Set(value, Color.Default); }
        public Keyboard Keyboard { get => Get(Keyboard.Default); set => Set(value, Keyboard.Default); }
        public int MaxLength { get => Get(int.MaxValue); set => Set(value, int.MaxValue); }
        public bool IsReadOnly { get => Get<bool>(); set => Set(value); }
        public double CharacterSpacing { get => Get<double>(); set => Set(value); }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        internal override void OnValueChanged(string name, object old, object value)
        {
            base.OnValueChanged(name, old, value);
            if (name == nameof(Text))
                TextChanged?.Invoke(this, new TextChangedEventArgs((string)old, (string)value));
        }

        internal override bool IsTwoWay(string name) => name == nameof(Text);
    }

    public class Entry : InputView
    {
        public string FontFamily { get => Get<string>(); set => Set(value); }
        public double FontSize { get => Get(14d); set => Set(value, 14d); }
        public TextAlignment HorizontalTextAlignment { get => Get<TextAlignment>(); set => Set(value); }
        public bool IsPassword { get => Get<bool>(); set => Set(value); }

        public event EventHandler Completed;

        internal void SendCompleted() => Completed?.Invoke(this, EventArgs.Empty);
    }

    public class Editor : InputView
    {
        public string FontFamily { get => Get<string>(); set => Set(value); }
        public double FontSize { get => Get(14d); set => Set(value, 14d); }
        public FontAttributes FontAttributes { get => Get<FontAttributes>(); set => Set(value); }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string oldTextValue, string newTextValue)
        {
            OldTextValue = oldTextValue;
            NewTextValue = newTextValue;
        }

        public string OldTextValue { get; }
        public string NewTextValue { get; }
    }

    public class Picker : View
    {
        public string Title { get => Get<string>(); set => Set(value); }
        public IList<string> Items { get; } = new List<string>();
        public IList ItemsSource { get => Get<IList>(); set => Set(value); }
        /// <summary>
        /// Stored as given, with no clamping and no write-back through a Default-mode binding;
        /// Xamarin.Forms coerces SelectedIndex into -1 up to the last item and binds it two-way by
        /// default.
        /// </summary>
        public int SelectedIndex { get => Get(-1); set => Set(value, -1); }
        public TextAlignment HorizontalTextAlignment { get => Get<TextAlignment>(); set => Set(value); }

        /// <summary>
        /// Read-only here and computed from SelectedIndex, so an out-of-range index throws; in
        /// Xamarin.Forms SelectedItem is a settable bindable property.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                if (SelectedIndex < 0)
                    return null;
                return ItemsSource != null ? ItemsSource[SelectedIndex] : Items[SelectedIndex];
            }
        }

        // What the picker's dialog lists.
        internal IList<string> Shown => ItemsSource?.Cast<object>().Select(o => o?.ToString()).ToList() ?? Items;

        public event EventHandler SelectedIndexChanged;

        internal override void OnValueChanged(string name, object old, object value)
        {
            base.OnValueChanged(name, old, value);
            if (name == nameof(SelectedIndex))
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class DatePicker : View
    {
        /// <summary>
        /// Not two-way by default here, since IsTwoWay is not overridden; in Xamarin.Forms a
        /// Default-mode binding on Date writes back to the source.
        /// </summary>
        public DateTime Date { get => Get(DateTime.Today); set => Set(value.Date, DateTime.Today); }
        public string Format { get => Get("d"); set => Set(value, "d"); }
        public Color TextColor { get => Get(Color.Default); set => Set(value, Color.Default); }

        public event EventHandler<DateChangedEventArgs> DateSelected;

        internal override void OnValueChanged(string name, object old, object value)
        {
            base.OnValueChanged(name, old, value);
            if (name == nameof(Date))
                DateSelected?.Invoke(this, new DateChangedEventArgs((DateTime)old, (DateTime)value));
        }
    }

    public class DateChangedEventArgs : EventArgs
    {
        public DateChangedEventArgs(DateTime oldDate, DateTime newDate)
        {
            OldDate = oldDate;
            NewDate = newDate;
        }

        public DateTime OldDate { get; }
        public DateTime NewDate { get; }
    }

    public class Switch : View
    {
        public bool IsToggled { get => Get<bool>(); set => Set(value); }

        internal override bool IsTwoWay(string name) => name == nameof(IsToggled);
    }

    public class CheckBox : View
    {
        public bool IsChecked { get => Get<bool>(); set => Set(value); }

        public event EventHandler<CheckedChangedEventArgs> CheckedChanged;

        internal override void OnValueChanged(string name, object old, object value)
        {
            base.OnValueChanged(name, old, value);
            if (name == nameof(IsChecked))
                CheckedChanged?.Invoke(this, new CheckedChangedEventArgs((bool)value));
        }

        internal override bool IsTwoWay(string name) => name == nameof(IsChecked);
    }

    public class CheckedChangedEventArgs : EventArgs
    {
        public CheckedChangedEventArgs(bool value) => Value = value;
        public bool Value { get; }
    }

    public class Image : View
    {
        public ImageSource Source { get => Get<ImageSource>(); set => Set(value); }
    }

    public abstract class ImageSource
    {
        public static ImageSource FromStream(Func<Stream> stream) => new StreamImageSource(stream);

        /// <summary>
        /// Every string becomes a file source here; Xamarin.Forms turns an absolute URI that is not
        /// a file URI into a URI image source.
        /// </summary>
        public static implicit operator ImageSource(string file) => (FileImageSource)file;
    }

    public sealed class FileImageSource : ImageSource
    {
        public string File { get; set; }

        public static implicit operator FileImageSource(string file) => file == null ? null : new FileImageSource { File = file };

        public override string ToString() => File;
    }

    sealed class StreamImageSource : ImageSource
    {
        public StreamImageSource(Func<Stream> stream) => Stream = stream;
        public Func<Stream> Stream { get; }
        public override string ToString() => "(photo)";
    }

    /// <summary>
    /// Empty here; the Xamarin.Forms BoxView has members such as Color and CornerRadius.
    /// </summary>
    public class BoxView : View { }

    public class ActivityIndicator : View
    {
        public static readonly BindableProperty IsRunningProperty = new BindableProperty(nameof(IsRunning), typeof(bool), false);

        public bool IsRunning { get => Get<bool>(); set => Set(value); }
        public Color Color { get => Get(Color.Default); set => Set(value, Color.Default); }
    }

    public class ProgressBar : View
    {
        /// <summary>
        /// Stored as given; Xamarin.Forms clamps Progress into the range 0 to 1.
        /// </summary>
        public double Progress { get => Get<double>(); set => Set(value); }
        public Color ProgressColor { get => Get(Color.Default); set => Set(value, Color.Default); }
    }

    public interface IGestureRecognizer { }

    public class GestureRecognizer : Element, IGestureRecognizer { }

    public sealed class TapGestureRecognizer : GestureRecognizer
    {
        public ICommand Command { get => Get<ICommand>(); set => Set(value); }
        public object CommandParameter { get => Get<object>(); set => Set(value); }

        public event EventHandler Tapped;

        // The handler's sender is the view that was tapped, as on the phone.
        internal void SendTapped(View view)
        {
            Tapped?.Invoke(view, EventArgs.Empty);
            if (Command != null && Command.CanExecute(CommandParameter))
                Command.Execute(CommandParameter);
        }
    }

    public sealed class Command : ICommand
    {
        readonly Action<object> execute;

        /// <summary>
        /// A null action is accepted here and fails only when executed; Xamarin.Forms throws
        /// ArgumentNullException in the constructor.
        /// </summary>
        public Command(Action execute) => this.execute = _ => execute();
        public Command(Action<object> execute) => this.execute = execute;

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;
        public void Execute(object parameter) => execute(parameter);
    }

    public class MenuItem : Element
    {
        public static readonly BindableProperty IconProperty = new BindableProperty(nameof(Icon), typeof(FileImageSource));

        public string Text { get => Get<string>(); set => Set(value); }
        public FileImageSource Icon { get => Get<FileImageSource>(); set => Set(value); }
        public ImageSource IconImageSource { get => Get<ImageSource>(); set => Set(value); }

        public event EventHandler Clicked;

        internal void Activate() => Clicked?.Invoke(this, EventArgs.Empty);
    }

    public class ToolbarItem : MenuItem
    {
        public int Priority { get => Get<int>(); set => Set(value); }
    }
}
