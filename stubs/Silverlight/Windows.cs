// Plain stand-in of the Silverlight runtime (System.Windows, its .Threading and .Browser): only the
// members that src/ and the host program call.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Threading;

namespace System.Windows
{
    public enum Visibility { Visible, Collapsed }

    public enum VerticalAlignment { Top }

    public record struct Thickness(double Left, double Top, double Right, double Bottom)
    {
        public Thickness(double uniformLength) : this(uniformLength, uniformLength, uniformLength, uniformLength) { }
    }

    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);

    public class DependencyPropertyChangedEventArgs
    {
        public object NewValue { get; internal set; }
    }

    public class PropertyMetadata
    {
        internal object DefaultValue;
        internal PropertyChangedCallback Changed;

        public PropertyMetadata(object defaultValue) { DefaultValue = defaultValue; }

        public PropertyMetadata(PropertyChangedCallback propertyChangedCallback) { Changed = propertyChangedCallback; }
    }

    public class DependencyProperty
    {
        internal Type PropertyType;
        internal PropertyMetadata Metadata;

        /// <summary>
        /// The name and owner type are ignored, unlike Silverlight, which records the property
        /// under its name for its owner; XAML here finds properties through their static fields
        /// instead.
        /// </summary>
        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata) =>
            new DependencyProperty { PropertyType = propertyType, Metadata = typeMetadata };
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new();

        public object GetValue(DependencyProperty dp) => values.TryGetValue(dp, out var value) ? value : dp.Metadata.DefaultValue;

        public void SetValue(DependencyProperty dp, object value)
        {
            var old = GetValue(dp);
            values[dp] = value;
            // The callback's arguments carry only NewValue, while Silverlight's also give OldValue
            // and the Property.
            if (!Equals(old, value))
                dp.Metadata.Changed?.Invoke(this, new DependencyPropertyChangedEventArgs { NewValue = value });
        }
    }

    public class FrameworkElement : DependencyObject
    {
        internal readonly List<(DependencyProperty Target, string Path)> Bindings = new();
        private object own, inherited, source;

        public string Name { get; set; }
        public Visibility Visibility { get; set; }
        public Thickness Margin { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }

        public object DataContext
        {
            get => own ?? inherited;
            set { own = value; Flow(inherited); }
        }

        internal virtual IEnumerable<FrameworkElement> Kids => Enumerable.Empty<FrameworkElement>();

        internal virtual void Draw(List<string> screen) { }

        internal void Render(List<string> screen)
        {
            if (Visibility == Visibility.Collapsed) return;
            Draw(screen);
            foreach (var kid in Kids) kid.Render(screen);
        }

        // Hands the inherited DataContext down the tree and points each {Binding} at it.
        internal void Flow(object context)
        {
            inherited = context;
            if (source is INotifyPropertyChanged old) old.PropertyChanged -= SourceChanged;
            source = DataContext;
            if (source is INotifyPropertyChanged now) now.PropertyChanged += SourceChanged;
            SourceChanged(source, new PropertyChangedEventArgs(null));
            foreach (var kid in Kids) kid.Flow(DataContext);
        }

        private void SourceChanged(object sender, PropertyChangedEventArgs e)
        {
            foreach (var (target, path) in Bindings)
                if (e.PropertyName == null || e.PropertyName == path)
                    SetValue(target, source?.GetType().GetProperty(path).GetValue(source));
        }
    }

    public class RoutedEventArgs : EventArgs { }

    public class StartupEventArgs : EventArgs { }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; internal set; }
        public bool Handled { get; set; }
    }

    public class Application
    {
        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public FrameworkElement RootVisual { get; set; }

        protected void InitializeComponent() => Xaml.Load(this);

        internal void Start() => Startup?.Invoke(this, new StartupEventArgs());

        internal void End() => Exit?.Invoke(this, EventArgs.Empty);

        internal bool Handled(Exception exception)
        {
            var e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
            UnhandledException?.Invoke(this, e);
            return e.Handled;
        }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        internal readonly Queue<Action> Queue = new();

        /// <summary>
        /// The action only waits in the queue until the host program dequeues it after the current
        /// job.
        /// </summary>
        public void BeginInvoke(Action a) => Queue.Enqueue(a);
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlWindow
    {
        // The script goes to standard error, where the browser's error console would show it.
        public object Eval(string code)
        {
            // The script is printed instead of run in a browser page.
            Console.Error.WriteLine(code);
            return null;
        }
    }
}
