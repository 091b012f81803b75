// Small working replacement of the third-party grid Telerik.Windows.Controls.RadGridView and its
// ChildrenOfType<T>() extension: only the members that src/ uses.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadGridView : FrameworkElement
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(RadGridView), new PropertyMetadata((object)null));

        private Grid template;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public bool ShowGroupPanel { get; set; } = true;
        public Visibility RowIndicatorVisibility { get; set; }

        public virtual void OnApplyTemplate() { }

        internal override IEnumerable<FrameworkElement> Kids => template == null ? Enumerable.Empty<FrameworkElement>() : new[] { template };

        // The template, a Grid, is applied when the grid is first shown. Columns come from the public
        // properties of the items' type; the row indicators are a "| " margin.
        internal override void Draw(List<string> screen)
        {
            if (template == null)
            {
                template = new Grid();
                OnApplyTemplate();
            }
            var columns = ItemsSource?.GetType().GetInterface("IEnumerable`1")?.GetGenericArguments()[0].GetProperties() ?? new PropertyInfo[0];
            var margin = RowIndicatorVisibility == Visibility.Visible ? "| " : "";
            if (ShowGroupPanel) screen.Add("(group panel)");
            screen.Add(margin + (columns.Length == 0 ? "(empty grid)" : string.Join(" | ", columns.Select(c => c.Name))));
            foreach (var item in ItemsSource ?? new object[0])
                screen.Add(margin + string.Join(" | ", columns.Select(c => c.GetValue(item))));
        }
    }

    public static class ChildrenOfTypeExtensions
    {
        public static IEnumerable<T> ChildrenOfType<T>(this FrameworkElement element) =>
            element.Kids.SelectMany(kid => kid.ChildrenOfType<FrameworkElement>().Prepend(kid)).OfType<T>();
    }
}
