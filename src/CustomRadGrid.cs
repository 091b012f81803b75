/*
 * Overlays a text message on a RadGridView while its HasNoRecords property is true. One TextBlock
 * is created on demand and kept in a field. OnApplyTemplate adds it to the first Grid found among
 * the control's children, and the HasNoRecords change callback then shows or collapses it. The
 * callback can run before the template is applied; the block is then created early but reaches the
 * visual tree only when OnApplyTemplate runs.
 */
using System.Linq;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using System.Windows;

namespace NoRecordsGridView
{
    public class CustomRadGrid : RadGridView
    {
        private TextBlock noRecordText;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            EnsureNoRecordsTextBlock();

            // The message goes into the first Grid found and spans two rows from row 2 and two
            // columns from column 0, so it covers that area of the template.
            Grid mainGrid = this.ChildrenOfType<Grid>().FirstOrDefault();
            noRecordText.SetValue(Grid.RowProperty, 2);
            noRecordText.SetValue(Grid.RowSpanProperty, 2);
            noRecordText.SetValue(Grid.ColumnSpanProperty, 2);
            // Starts collapsed unless HasNoRecords is already true; ShowNoRecordsMessage reveals it
            // later.
            noRecordText.Visibility = HasNoRecords == true ? Visibility.Visible : Visibility.Collapsed;
            mainGrid.Children.Add(noRecordText);

            this.ShowGroupPanel = false;
            this.RowIndicatorVisibility = Visibility.Collapsed;
        }
        public static readonly DependencyProperty NoRecordsTextProperty =
            DependencyProperty.Register(
                "NoRecordsText",
                typeof(string),
                typeof(CustomRadGrid),
                new PropertyMetadata("No records found"));

        /// <summary>
        /// No default value is given, so the property starts as null and the message stays
        /// collapsed until it is set to true.
        /// </summary>
        public static readonly DependencyProperty HasNoRecordsProperty =
    DependencyProperty.Register(
        "HasNoRecords",
        typeof(bool?),
        typeof(CustomRadGrid),
        new PropertyMetadata(new PropertyChangedCallback(OnHasNoRecordsChanged)));
        public string NoRecordsText
        {
            get => (string)GetValue(NoRecordsTextProperty);
            set => SetValue(NoRecordsTextProperty, value);
        }

        public bool? HasNoRecords
        {
            get => (bool?)GetValue(HasNoRecordsProperty);
            set => SetValue(HasNoRecordsProperty, value);
        }
        private static void OnHasNoRecordsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as CustomRadGrid;
            // A change to true shows the message; false or null collapses it.
            if (e.NewValue is bool value && value)
                control.ShowNoRecordsMessage();
            else if (control.noRecordText != null)
                control.noRecordText.Visibility = Visibility.Collapsed;
        }

        private void EnsureNoRecordsTextBlock()
        {
            if (noRecordText == null)
            {
                // Text is copied from NoRecordsText once, when the block is created; nothing here
                // updates it if that property changes later.
                noRecordText = new TextBlock
                {
                    Margin = new Thickness(10, 30, 10, 10),
                    Padding = new Thickness(10),
                    Text = NoRecordsText,
                    FontSize = 12,
                    VerticalAlignment = VerticalAlignment.Top,
                    Visibility = Visibility.Visible
                };
            }
        }
        /// <summary>
        /// Returns on null or false; otherwise creates the block if needed and shows it, even
        /// before OnApplyTemplate has put it into a Grid.
        /// </summary>
        private void ShowNoRecordsMessage()
        {
             if (!HasNoRecords.HasValue) return;
            if (!HasNoRecords.Value) return;

            EnsureNoRecordsTextBlock();

            noRecordText.Visibility = Visibility.Visible;
        }
    }
}
