// Stand-in for Silverlight on the phone, with its XAML loading.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        internal static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public List<object> ApplicationLifetimeObjects { get; } = new List<object>();
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        // Applies the XAML embedded in the component's assembly to the component.
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            // Reads the XAML from the manifest resource named by the text after "component/",
            // where Silverlight reads a packaged resource, and applies only attribute values,
            // x:Name, event handlers and nested elements.
            string path = resourceLocator.OriginalString;
            Apply(component, ReadXaml(component.GetType().Assembly, path.Substring(path.IndexOf("component/") + 10)), component);
        }

        internal static XElement ReadXaml(Assembly assembly, string name)
        {
            return XElement.Load(assembly.GetManifestResourceStream(name));
        }

        private static void Apply(object target, XElement element, object component)
        {
            Type type = target.GetType();
            foreach (XAttribute attribute in element.Attributes())
            {
                EventInfo handler = type.GetEvent(attribute.Name.LocalName);
                if (attribute.Name == Xaml + "Name")
                    ((UIElement)component).Names[attribute.Value] = target;
                else if (handler != null)
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, attribute.Value));
                else if (!attribute.IsNamespaceDeclaration && attribute.Name != Xaml + "Class")
                {
                    PropertyInfo property = type.GetProperty(attribute.Name.LocalName);
                    // Values go through the property type's TypeConverter with the invariant
                    // culture; markup extensions such as {StaticResource} or {Binding}, which
                    // Silverlight resolves, are not handled.
                    property.SetValue(target, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(attribute.Value));
                }
            }
            foreach (XElement child in element.Elements())
            {
                string[] parts = child.Name.LocalName.Split('.');
                if (parts.Length == 2)
                {
                    foreach (XElement value in child.Elements())
                        Add(target, type.GetProperty(parts[1]), Create(value, component));
                }
                else
                {
                    Add(target, type.GetProperty("Children") ?? type.GetProperty("Buttons") ?? type.GetProperty("Content"), Create(child, component));
                }
            }
        }

        private static object Create(XElement element, object component)
        {
            string space = element.Name.NamespaceName;
            space = space.StartsWith("clr-namespace:") ? space.Substring(14).Split(';')[0] : "System.Windows.Controls";
            Assembly stubs = typeof(Application).Assembly;
            object value = Activator.CreateInstance(stubs.GetType(space + "." + element.Name.LocalName) ?? stubs.GetType("System.Windows.Media." + element.Name.LocalName));
            Apply(value, element, component);
            return value;
        }

        private static void Add(object target, PropertyInfo property, object value)
        {
            if (property.GetValue(target) is IList list)
                list.Add(value);
            else
                property.SetValue(target, value);
        }
    }

    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }

    public class UIElement
    {
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();
        private Visibility visibility;
        public Dispatcher Dispatcher { get; } = new Dispatcher();

        public Visibility Visibility
        {
            get { return visibility; }
            set
            {
                if (value != visibility)
                    Console.WriteLine(GetType().Name + " " + value);
                visibility = value;
            }
        }

        public event EventHandler<GestureEventArgs> Tap;

        public object FindName(string name)
        {
            // An unknown name throws KeyNotFoundException here, where Silverlight's FindName
            // returns null.
            return Names[name];
        }

        public void RaiseTap()
        {
            Tap?.Invoke(this, new GestureEventArgs());
        }
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public static class MessageBox
    {
        public static void Show(string messageBoxText)
        {
            // Writes the text on one line and returns nothing, where Silverlight shows a dialog
            // and returns a MessageBoxResult.
            Console.WriteLine("MessageBox: " + messageBoxText.Replace('\n', ' '));
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs { }
}

namespace System.Windows.Input
{
    public class GestureEventArgs : EventArgs { }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs { }
    public class NavigationFailedEventArgs : EventArgs { }
}

namespace System.Windows.Threading
{
    // The stand-in has one thread: the action runs at once.
    public class Dispatcher
    {
        public void BeginInvoke(Action a)
        {
            a();
        }
    }
}

namespace System.Windows.Controls
{
    public class Grid : UIElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
        public Brush Background { get; set; }
    }

    public class TextBlock : UIElement
    {
        public string Text { get; set; }
    }

    public class MediaElement : UIElement
    {
        private Uri source;
        public bool AutoPlay { get; set; } = true;
        public TimeSpan Position { get; set; }
        public MediaElementState CurrentState { get; private set; }

        public Uri Source
        {
            get { return source; }
            set
            {
                // With AutoPlay on, setting Source plays at once; Silverlight opens the media
                // first and reaches Playing later.
                source = value;
                if (AutoPlay)
                    Play();
            }
        }

        public void Play()
        {
            SetState(MediaElementState.Playing);
        }

        public void Pause()
        {
            SetState(MediaElementState.Paused);
        }

        private void SetState(MediaElementState state)
        {
            if (state != CurrentState)
                Console.WriteLine("Media " + state + ": " + Source);
            CurrentState = state;
        }
    }
}

namespace System.Windows.Media
{
    public class Brush
    {
        private double opacity = 1;

        public double Opacity
        {
            get { return opacity; }
            set
            {
                if (value != opacity)
                    Console.WriteLine(GetType().Name + " opacity " + value.ToString("0.##"));
                opacity = value;
            }
        }
    }

    public class ImageBrush : Brush
    {
        public Uri ImageSource { get; set; }
    }

    public enum MediaElementState
    {
        Stopped,
        Playing,
        Paused
    }
}

namespace System.Windows.Media.Animation
{
    internal class Placeholder { }
}

namespace System.Windows.Ink
{
    internal class Placeholder { }
}
