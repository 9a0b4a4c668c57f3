// Stand-in for Xamarin.Forms.Xaml: the run-time XAML loader that InitializeComponent() calls (builds a page's element tree from its embedded .xaml).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Xaml
{
    public static class Extensions
    {
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            new XamlLoader(view, callingType.Assembly).LoadRoot(XamlLoader.Document(callingType));
            return view;
        }
    }

    public enum XamlCompilationOptions { Skip = 1, Compile = 2 }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) => XamlCompilationOptions = xamlCompilationOptions;
        public XamlCompilationOptions XamlCompilationOptions { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class XamlFilePathAttribute : Attribute
    {
        /// <summary>
        /// Without the [CallerFilePath] that Xamarin.Forms puts on this parameter, FilePath stays
        /// empty unless a path is passed in.
        /// </summary>
        public XamlFilePathAttribute(string filePath = "") => FilePath = filePath;
        public string FilePath { get; }
    }

    internal sealed class XamlLoader
    {
        const string Forms = "http://xamarin.com/schemas/2014/forms";
        const string X = "http://schemas.microsoft.com/winfx/2009/xaml";
        static readonly Dictionary<Assembly, Dictionary<string, string>> documents = new Dictionary<Assembly, Dictionary<string, string>>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        readonly object root;
        readonly Assembly app;
        readonly NameScope scope = new NameScope();
        readonly List<object> ancestors = new List<object>();
        readonly List<Action> bindings = new List<Action>();

        public XamlLoader(object root, Assembly app)
        {
            this.root = root;
            this.app = app;
        }

        // The .xaml embedded in the type's assembly whose x:Class is the type.
        public static XElement Document(Type type)
        {
            var assembly = type.Assembly;
            if (!documents.TryGetValue(assembly, out var byClass))
            {
                documents[assembly] = byClass = new Dictionary<string, string>();
                foreach (var name in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase)))
                    using (var reader = XmlReader.Create(assembly.GetManifestResourceStream(name)))
                    {
                        reader.MoveToContent();
                        var cls = reader.GetAttribute("Class", X);
                        if (cls != null)
                            byClass[cls] = name;
                    }
            }
            // The resource is matched by the x:Class attribute read from each embedded .xaml,
            // whereas Xamarin.Forms finds it through XamlResourceIdAttribute entries, so here a
            // .xaml without x:Class is never found.
            if (!byClass.TryGetValue(type.FullName, out var resource))
                throw new InvalidOperationException($"no embedded .xaml has x:Class=\"{type.FullName}\"");
            using (var stream = assembly.GetManifestResourceStream(resource))
                return XDocument.Load(stream).Root;
        }

        public void LoadRoot(XElement element)
        {
            NameScope.SetNameScope((BindableObject)root, scope);
            Fill(root, element);
            Finish();
        }

        // A DataTemplate's content, built once per list item, with its own names.
        object Build(XElement element)
        {
            var built = Create(element);
            NameScope.SetNameScope((BindableObject)built, scope);
            Finish();
            return built;
        }

        // Bindings are set once the tree is built, so that {x:Reference} finds names declared further down.
        void Finish()
        {
            foreach (var binding in bindings)
                binding();
            bindings.Clear();
        }

        object Create(XElement element)
        {
            if (element.Name == XName.Get("String", X))
                return element.Value;
            var type = TypeOf(element.Name, element.Attribute(XName.Get("TypeArguments", X))?.Value, element);
            if (type == typeof(DataTemplate))
            {
                var content = element.Elements().Single();
                return new DataTemplate(() => new XamlLoader(root, app).Build(content));
            }
            var created = type == typeof(Style)
                ? new Style(TypeOf(element.Attribute("TargetType").Value, element))
                : Activator.CreateInstance(type);
            Fill(created, element);
            return created;
        }

        void Fill(object target, XElement element)
        {
            if (target is Setter setter)
            {
                var property = FindProperty(((Style)ancestors.Last()).TargetType, element.Attribute("Property").Value);
                // The Setter gets a BindableProperty newly made from the CLR property's name and
                // type, not the target type's static ...Property field that Xamarin.Forms
                // resolves.
                setter.Property = new BindableProperty(property.Name, property.PropertyType);
                setter.Value = XamlValues.Convert(Value(element.Attribute("Value").Value), property.PropertyType);
                return;
            }
            ancestors.Add(target);
            var name = element.Attribute(XName.Get("Name", X))?.Value;
            if (name != null)
            {
                scope.RegisterName(name, target);
                if (target is Element named && named.StyleId == null)
                    named.StyleId = name;
            }
            var events = new List<XAttribute>();
            foreach (var attribute in element.Attributes().OrderBy(a => a.Name.LocalName == "Style" ? 0 : 1))
            {
                // x:Name, x:Class, x:Key..., design-time d: and mc: attributes, and Style's constructor argument
                if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace != XNamespace.None
                    || target is Style && attribute.Name.LocalName == "TargetType")
                    continue;
                if (target.GetType().GetEvent(attribute.Name.LocalName) != null)
                    events.Add(attribute);
                else
                    SetAttribute(target, attribute);
            }
            foreach (var child in element.Elements())
            {
                var local = child.Name.LocalName;
                int dot = local.IndexOf('.');
                if (dot > 0)
                    AddTo(target, Property(target, local.Substring(dot + 1)), child.Elements());
                else if (target is ResourceDictionary dictionary)
                    dictionary[child.Attribute(XName.Get("Key", X)).Value] = Create(child);
                else
                    AddTo(target, Property(target, target.GetType().GetCustomAttribute<ContentPropertyAttribute>(true)?.Name ?? "?"), new[] { child });
            }
            // Handlers last, so that setting values while loading calls none of them.
            foreach (var attribute in events)
                Wire(target, attribute);
            ancestors.RemoveAt(ancestors.Count - 1);
        }

        // Property elements and content: a single value of the property's type is set, anything else is added to the collection.
        void AddTo(object target, PropertyInfo property, IEnumerable<XElement> children)
        {
            foreach (var child in children)
            {
                var value = Create(child);
                var current = property.GetValue(target);
                if (property.CanWrite && property.PropertyType.IsInstanceOfType(value))
                    property.SetValue(target, value);
                else if (current is ResourceDictionary dictionary)
                    dictionary[child.Attribute(XName.Get("Key", X)).Value] = value;
                else
                    ((IList)current).Add(value);
            }
        }

        void SetAttribute(object target, XAttribute attribute)
        {
            var name = attribute.Name.LocalName;
            int dot = name.IndexOf('.');
            if (dot > 0)
            {
                // attached property: Grid.Row="1", AbsoluteLayout.LayoutFlags="All"
                var owner = TypeOf(XName.Get(name.Substring(0, dot), Forms), null, attribute.Parent);
                var attached = (BindableProperty)owner.GetField(name.Substring(dot + 1) + "Property").GetValue(null);
                ((BindableObject)target).SetValue(attached, XamlValues.Convert(Value(attribute.Value), attached.ReturnType));
                return;
            }
            var property = Property(target, name);
            // Only {Binding} is deferred as a binding here; other markup that Xamarin.Forms
            // applies to properties, such as {DynamicResource} or {TemplateBinding}, goes to
            // Evaluate and throws.
            if (IsMarkup(attribute.Value) && Markup.Parse(attribute.Value) is Markup markup && markup.Name == "Binding")
                bindings.Add(() => ((BindableObject)target).SetBinding(name, MakeBinding(markup)));
            else
                property.SetValue(target, XamlValues.Convert(Value(attribute.Value), property.PropertyType));
        }

        void Wire(object target, XAttribute attribute)
        {
            var handler = attribute.Value;
            var method = Hierarchy(root.GetType())
                .Select(t => t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == handler))
                .FirstOrDefault(m => m != null)
                ?? throw Fail($"{attribute.Name.LocalName}=\"{handler}\": the class has no method {handler}");
            var @event = target.GetType().GetEvent(attribute.Name.LocalName);
            @event.AddEventHandler(target, Delegate.CreateDelegate(@event.EventHandlerType, root, method));
        }

        static bool IsMarkup(string text) => text.StartsWith("{") && !text.StartsWith("{}");

        object Value(string text) => IsMarkup(text) ? Evaluate(Markup.Parse(text)) : text;

        object Evaluate(object argument)
        {
            if (!(argument is Markup markup))
                return argument;
            switch (markup.Name)
            {
                case "StaticResource": return Resource((string)markup.Arg("Key"));
                case "x:Reference": return FindName((string)markup.Arg("Name"));
                // OnPlatform always takes the Android value, falling back to Default, whatever
                // platform is running, whereas Xamarin.Forms picks by Device.RuntimePlatform.
                case "OnPlatform": return markup.Named("Android") ?? markup.Named("Default");
                // Extensions that Xamarin.Forms supports, such as {x:Static} and {x:Type}, fail
                // here.
                default: throw Fail($"{{{markup.Name}}} is not supported");
            }
        }

        Binding MakeBinding(Markup markup)
        {
            var binding = new Binding((string)markup.Arg("Path"))
            {
                Converter = (IValueConverter)Evaluate(markup.Named("Converter")),
                ConverterParameter = Evaluate(markup.Named("ConverterParameter")),
                StringFormat = (string)markup.Named("StringFormat"),
                Source = Evaluate(markup.Named("Source"))
            };
            if (markup.Named("Mode") is string mode)
                binding.Mode = (BindingMode)Enum.Parse(typeof(BindingMode), mode);
            return binding;
        }

        // {StaticResource}: the resources of the elements around, then the page's, then the application's.
        object Resource(string key)
        {
            var around = ancestors.AsEnumerable().Reverse().Append(root)
                .Select(a => a as ResourceDictionary ?? (a as VisualElement)?.resources ?? (a as Application)?.Resources)
                .Append(Application.Current?.Resources);
            foreach (var dictionary in around)
                if (dictionary != null && dictionary.TryGetValue(key, out var value))
                    return value;
            throw Fail($"StaticResource not found for key {key}");
        }

        object FindName(string name) =>
            scope.FindByName(name) ?? NameScope.GetNameScope((BindableObject)root).FindByName(name) ?? throw Fail($"x:Reference not found: {name}");

        PropertyInfo Property(object target, string name) =>
            FindProperty(target.GetType(), name) ?? throw Fail($"{target.GetType().Name} has no property {name}");

        // The most derived public property of that name (Grid.Children hides Layout<View>.Children).
        internal static PropertyInfo FindProperty(Type type, string name) =>
            Hierarchy(type).Select(t => t.GetProperty(name, BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance))
                .FirstOrDefault(p => p != null);

        static IEnumerable<Type> Hierarchy(Type type)
        {
            for (; type != null; type = type.BaseType)
                yield return type;
        }

        // A type written as "x:String", "Label" or "iconize:IconLabel" in an attribute.
        Type TypeOf(string written, XElement context)
        {
            int colon = written.IndexOf(':');
            var ns = colon < 0 ? context.GetDefaultNamespace() : context.GetNamespaceOfPrefix(written.Substring(0, colon));
            return TypeOf(ns + written.Substring(colon + 1), null, context);
        }

        Type TypeOf(XName name, string typeArgument, XElement context)
        {
            string ns = name.NamespaceName, local = name.LocalName + (typeArgument == null ? "" : "`1");
            if (!types.TryGetValue(ns + "|" + local, out var type))
            {
                if (ns == X)
                    type = Type.GetType("System." + local);
                else if (ns == Forms)
                    type = typeof(Element).Assembly.GetType("Xamarin.Forms." + local);
                else if (ns.StartsWith("clr-namespace:"))
                {
                    // Any ;assembly= part is ignored and the type is searched in the app assembly
                    // and then its referenced assemblies, whereas Xamarin.Forms loads the assembly
                    // that part names.
                    var clr = ns.Substring("clr-namespace:".Length).Split(';')[0];
                    type = new[] { app }.Concat(app.GetReferencedAssemblies().Select(Assembly.Load))
                        .Select(a => a.GetType(clr + "." + local)).FirstOrDefault(t => t != null);
                }
                types[ns + "|" + local] = type ?? throw Fail($"unknown type {name}");
            }
            return typeArgument == null ? type : type.MakeGenericType(TypeOf(typeArgument, context));
        }

        Exception Fail(string message) => new InvalidOperationException($"{root.GetType().FullName} (.xaml): {message}");

        // A markup extension: {Name positional, Key=value, Key={Nested ...}, Key='quoted, text'}.
        sealed class Markup
        {
            public string Name;
            readonly List<KeyValuePair<string, object>> args = new List<KeyValuePair<string, object>>();

            public object Named(string key) => args.FirstOrDefault(a => a.Key == key).Value;

            public object Arg(string key) => Named(key) ?? args.FirstOrDefault(a => a.Key == null).Value;

            public static Markup Parse(string text)
            {
                int i = 0;
                return Read(text, ref i);
            }

            static Markup Read(string s, ref int i)
            {
                i++;
                var markup = new Markup { Name = Token(s, ref i, " \t\r\n}") };
                while (true)
                {
                    while (" \t\r\n,".IndexOf(s[i]) >= 0)
                        i++;
                    if (s[i] == '}')
                    {
                        i++;
                        return markup;
                    }
                    object value = Value(s, ref i);
                    string key = null;
                    if (s[i] == '=')
                    {
                        i++;
                        while (char.IsWhiteSpace(s[i]))
                            i++;
                        key = (string)value;
                        value = Value(s, ref i);
                    }
                    markup.args.Add(new KeyValuePair<string, object>(key, value));
                }
            }

            static object Value(string s, ref int i)
            {
                if (s[i] == '{')
                    return Read(s, ref i);
                if (s[i] != '\'')
                    return Token(s, ref i, ",=}").Trim();
                int end = s.IndexOf('\'', i + 1);
                var quoted = s.Substring(i + 1, end - i - 1);
                i = end + 1;
                return quoted;
            }

            static string Token(string s, ref int i, string stops)
            {
                int start = i;
                while (stops.IndexOf(s[i]) < 0)
                    i++;
                return s.Substring(start, i - start);
            }
        }
    }
}
