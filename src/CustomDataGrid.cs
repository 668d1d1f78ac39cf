namespace MinecraftPlaces {
    using System.Collections;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// DataGrid whose selected rows can be bound through SelectedItemsList.
    /// </summary>
    public class CustomDataGrid : DataGrid {

        /// <summary>
        /// SelectedItemsList dependency property, two way by default.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsListProperty = DependencyProperty.Register("SelectedItemsList", typeof(IList), typeof(CustomDataGrid),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Gets or sets the selected rows.
        /// </summary>
        public IList SelectedItemsList {
            get {
                return (IList)GetValue(SelectedItemsListProperty);
            }

            set {
                SetValue(SelectedItemsListProperty, value);
            }
        }

        /// <summary>
        /// Selection changed: hand SelectedItems on.
        /// </summary>
        /// <param name="e">Selection changed event argument.</param>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e) {
            base.OnSelectionChanged(e);
            SelectedItemsList = SelectedItems;
        }
    }
}
