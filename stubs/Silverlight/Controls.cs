// Plain stand-in of Silverlight's System.Windows.Controls: only the members that src/ and its XAML use.
using System.Collections.Generic;

namespace System.Windows.Controls
{
    public class Panel : FrameworkElement
    {
        public List<FrameworkElement> Children { get; } = new();

        internal override IEnumerable<FrameworkElement> Kids => Children;
    }

    public class Grid : Panel
    {
        public static readonly DependencyProperty RowProperty = DependencyProperty.Register("Row", typeof(int), typeof(Grid), new PropertyMetadata(0));
        public static readonly DependencyProperty RowSpanProperty = DependencyProperty.Register("RowSpan", typeof(int), typeof(Grid), new PropertyMetadata(1));
        public static readonly DependencyProperty ColumnSpanProperty = DependencyProperty.Register("ColumnSpan", typeof(int), typeof(Grid), new PropertyMetadata(1));

        public List<RowDefinition> RowDefinitions { get; } = new();
        public object Background { get; set; }
    }

    public class RowDefinition
    {
        /// <summary>
        /// Height is a plain object here, where Silverlight uses GridLength, so a XAML value is
        /// stored as its string.
        /// </summary>
        public object Height { get; set; }
    }

    public class StackPanel : Panel
    {
        public object Orientation { get; set; }
    }

    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }

        internal override IEnumerable<FrameworkElement> Kids
        {
            get { if (Content is FrameworkElement content) yield return content; }
        }
    }

    public class UserControl : ContentControl
    {
        protected void InitializeComponent() => Xaml.Load(this);
    }

    public class Button : ContentControl
    {
        public event EventHandler<RoutedEventArgs> Click;

        internal void OnClick() => Click?.Invoke(this, new RoutedEventArgs());

        internal override void Draw(List<string> screen) => screen.Add($"[{Content}]");
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
        public Thickness Padding { get; set; }
        public double FontSize { get; set; }

        internal override void Draw(List<string> screen) => screen.Add(Text);
    }
}
