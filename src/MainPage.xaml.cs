/*
 * The page acts as its own binding source and exposes a row collection plus a nullable "no
 * records" flag. Each property setter raises PropertyChanged. Two click handlers replace the
 * collection, with thirteen identical rows or with none, and then recompute the flag from the new
 * collection. DataItems must be assigned before HasNoRecords so the flag describes the collection
 * the bindings now see.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace NoRecordsGridView
{
    public partial class MainPage : UserControl, INotifyPropertyChanged
    {
        public MainPage()
        {
            InitializeComponent();

            // Bindings on the page resolve against this instance's DataItems and HasNoRecords.
            DataContext = this;
        }

        private ObservableCollection<DataItem> _dataItems;

        public ObservableCollection<DataItem> DataItems
        {
            get
            {
                return this._dataItems;
            }
            set
            {
                this._dataItems = value;
                this.OnPropertyChanged("DataItems");
            }
        }

        /// <summary>
        /// Stays null until a load method runs, so the flag is neither true nor false at first.
        /// </summary>
        private bool? _hasNoRecords;

        public bool? HasNoRecords
        {
            get
            {
                return this._hasNoRecords;
            }
            set
            {
                // The setter notifies even when the value is unchanged, with no equality check.
                this._hasNoRecords = value;
                this.OnPropertyChanged("HasNoRecords");
            }
        }

        public void LoadWithData()
        {
            // Assigning a whole new collection is what raises the DataItems notification; later
            // edits to its items would not recompute HasNoRecords.
            DataItems = new ObservableCollection<DataItem>()
            {
                new DataItem() {Name = "Name 1", Class = "Class 1", Description = "Desc 1"},
                new DataItem() {Name = "Name 1", Class = "Class 1", Description = "Desc 1"},
                new DataItem() {Name = "Name 1", Class = "Class 1", Description = "Desc 1"},
                new DataItem() {Name = "Name 1", Class = "Class 1", Description = "Desc 1"},
                new DataItem() {Name = "Name 1", Class = "Class 1", Description = "Desc 1"},
                new DataItem() {Name = "Name 1", Class = "Class 1", Description = "Desc 1"},
                new DataItem() {Name = "Name 1", Class = "Class 1", Description = "Desc 1"},
                new DataItem() {Name = "Name 1", Class = "Class 1", Description = "Desc 1"},
                new DataItem() {Name = "Name 1", Class = "Class 1", Description = "Desc 1"},
                new DataItem() {Name = "Name 1", Class = "Class 1", Description = "Desc 1"},
                new DataItem() {Name = "Name 1", Class = "Class 1", Description = "Desc 1"},
                new DataItem() {Name = "Name 1", Class = "Class 1", Description = "Desc 1"},
                new DataItem() {Name = "Name 1", Class = "Class 1", Description = "Desc 1"},
            };

            // Thirteen items make Any() true, so HasNoRecords becomes false.
            HasNoRecords = !DataItems.Any();
        }

        public void LoadWithoutData()
        {
            DataItems = new ObservableCollection<DataItem>();

            // The collection is empty, so Any() is false and HasNoRecords becomes true.
            HasNoRecords = !DataItems.Any();
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The event is null when nothing has subscribed, so raising it unchecked would throw.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        private void WithData_Click(object sender, RoutedEventArgs e)
        {
            // Each click builds a fresh collection rather than appending, so repeated clicks
            // always show thirteen rows.
            LoadWithData();
        }

        private void WithoutData_Click(object sender, RoutedEventArgs e)
        {
            LoadWithoutData();
        }
    }
}
