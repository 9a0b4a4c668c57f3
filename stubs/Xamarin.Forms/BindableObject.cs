// Stand-in for Xamarin.Forms bindable objects: a property store with change notification, and bindings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using Xamarin.Forms.Xaml;

namespace Xamarin.Forms
{
    public enum BindingMode { Default, TwoWay, OneWay, OneWayToSource, OneTime }

    public sealed class BindableProperty
    {
        internal BindableProperty(string name, Type type, object defaultValue = null)
        {
            PropertyName = name;
            ReturnType = type;
            DefaultValue = defaultValue;
        }

        public string PropertyName { get; }
        public Type ReturnType { get; }
        public object DefaultValue { get; }
    }

    public abstract class BindableObject : INotifyPropertyChanged
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly Dictionary<string, Binding> bindings = new Dictionary<string, Binding>();
        object context;
        bool ownContext;
        bool applying;

        public event PropertyChangedEventHandler PropertyChanged;

        public object BindingContext
        {
            get => context;
            set { ownContext = true; SetContext(value); }
        }

        internal void InheritContext(object value)
        {
            if (!ownContext)
                SetContext(value);
        }

        void SetContext(object value)
        {
            if (ReferenceEquals(context, value))
                return;
            context = value;
            foreach (var pair in new List<KeyValuePair<string, Binding>>(bindings))
                Apply(pair.Key, pair.Value);
            foreach (var child in LogicalChildren())
                child.InheritContext(value);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(BindingContext)));
        }

        // The elements below this one, which inherit its binding context.
        internal virtual IEnumerable<BindableObject> LogicalChildren() => Array.Empty<BindableObject>();

        public object GetValue(BindableProperty property) =>
            values.TryGetValue(property.PropertyName, out var value) ? value : property.DefaultValue;

        public void SetValue(BindableProperty property, object value) =>
            Store(property.PropertyName, GetValue(property), value);

        protected T Get<T>(T defaultValue = default, [CallerMemberName] string name = null) =>
            values.TryGetValue(name, out var value) ? (T)value : defaultValue;

        protected void Set<T>(T value, T defaultValue = default, [CallerMemberName] string name = null) =>
            Store(name, values.TryGetValue(name, out var old) ? old : defaultValue, value);

        void Store(string name, object old, object value)
        {
            if (Equals(old, value))
                return;
            values[name] = value;
            OnValueChanged(name, old, value);
            // Only TwoWay, or Default on a property that IsTwoWay names, writes back here;
            // Xamarin.Forms also writes back for OneWayToSource bindings.
            if (!applying && bindings.TryGetValue(name, out var binding)
                && (binding.Mode == BindingMode.TwoWay || binding.Mode == BindingMode.Default && IsTwoWay(name)))
                binding.Write(binding.Source ?? context, value);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        // Hook for the controls that raise an event when one of their properties changes.
        internal virtual void OnValueChanged(string name, object old, object value) { }

        // Properties whose bindings write back to the source unless told otherwise (Entry.Text, Switch.IsToggled...).
        internal virtual bool IsTwoWay(string name) => false;

        public void SetBinding(BindableProperty targetProperty, BindingBase binding) =>
            SetBinding(targetProperty.PropertyName, (Binding)binding);

        internal void SetBinding(string name, Binding binding)
        {
            bindings[name] = binding;
            Apply(name, binding);
        }

        void Apply(string name, Binding binding)
        {
            // The source is read only when the binding is set or the context changes, and its
            // PropertyChanged is never observed, so later source changes do not reach the target
            // as they do in Xamarin.Forms; OneWayToSource bindings are also read here, though
            // Xamarin.Forms never sets the target from them.
            var source = binding.Source ?? context;
            if (source == null || !Binding.TryRead(source, binding.Path, out var value))
                return;
            applying = true;
            try
            {
                SetNamed(name, binding.Convert(value, TypeOf(name)));
            }
            finally
            {
                applying = false;
            }
        }

        Type TypeOf(string name) => XamlLoader.FindProperty(GetType(), name)?.PropertyType ?? typeof(object);

        // Sets a property by name, through its CLR setter when there is one, converting the value to its type.
        internal void SetNamed(string name, object value)
        {
            var property = XamlLoader.FindProperty(GetType(), name);
            if (property == null)
                values[name] = value;
            else if (value != null || !property.PropertyType.IsValueType)
                property.SetValue(this, XamlValues.Convert(value, property.PropertyType));
        }
    }

    public abstract class BindingBase
    {
        public BindingMode Mode { get; set; }
        public string StringFormat { get; set; }
    }

    public sealed class Binding : BindingBase
    {
        public Binding() { }

        public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null,
            object converterParameter = null, string stringFormat = null, object source = null)
        {
            Path = path;
            Mode = mode;
            Converter = converter;
            ConverterParameter = converterParameter;
            StringFormat = stringFormat;
            Source = source;
        }

        public string Path { get; set; }
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public object Source { get; set; }

        internal object Convert(object value, Type targetType)
        {
            if (Converter != null)
                value = Converter.Convert(value, targetType, ConverterParameter, CultureInfo.CurrentCulture);
            if (StringFormat != null)
                value = string.Format(StringFormat, value);
            return value;
        }

        // Follows a path such as "BindingContext.limOneCommand" or "Txt.Items[1].Text" (segments trimmed, "." = the source).
        internal static bool TryRead(object source, string path, out object value)
        {
            value = source;
            foreach (var raw in (path ?? ".").Split('.'))
            {
                var segment = raw.Trim();
                if (segment.Length == 0)
                    continue;
                if (value == null)
                    return true;
                int index = -1, open = segment.IndexOf('[');
                if (open >= 0)
                {
                    index = int.Parse(segment.Substring(open + 1, segment.Length - open - 2), CultureInfo.InvariantCulture);
                    segment = segment.Substring(0, open);
                }
                var property = XamlLoader.FindProperty(value.GetType(), segment);
                if (property == null)
                    return false;
                value = property.GetValue(value);
                if (index >= 0 && value != null)
                    value = ((IList)value)[index];
            }
            return true;
        }

        // Two-way bindings: puts the target's new value back into the source's property.
        internal void Write(object source, object value)
        {
            // The value is written back without calling the converter's ConvertBack, which
            // Xamarin.Forms applies on two-way writes when a converter is set.
            var path = (Path ?? ".").Trim();
            int dot = path.LastIndexOf('.');
            if (source == null || path == "." || !TryRead(source, dot < 0 ? "." : path.Substring(0, dot), out var owner) || owner == null)
                return;
            var property = XamlLoader.FindProperty(owner.GetType(), path.Substring(dot + 1).Trim());
            if (property != null && property.CanWrite)
                property.SetValue(owner, XamlValues.Convert(value, property.PropertyType));
        }
    }

    public static class BindableObjectExtensions
    {
        public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path,
            BindingMode mode = BindingMode.Default, IValueConverter converter = null, string stringFormat = null) =>
            self.SetBinding(targetProperty, new Binding(path, mode, converter, null, stringFormat));
    }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) => Name = name;
        public string Name { get; }
    }
}
