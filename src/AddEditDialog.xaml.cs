namespace MinecraftPlaces {
    using System;
    using System.Windows;

    /// <summary>
    /// Interaction logic for AddEditDialog.xaml.
    /// </summary>
    public partial class AddEditDialog : Window {

        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditDialog" /> class.
        /// </summary>
        public AddEditDialog() {
            InitializeComponent();
        }

        /// <summary>
        /// Fill combobox with worlds.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">Routed event argument.</param>
        private void AddEdit_Loaded(object sender, RoutedEventArgs e) {
            // The world list is loaded each time the dialog opens; the combo box is editable, so a
            // world not in the list can still be typed.
            cboWorld.ItemsSource = Functions.GetWorlds();
        }

        /// <summary>
        /// OK button clicked.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">Routed event argument.</param>
        private void btnOK_Click(object sender, RoutedEventArgs e) {

            // Fields are checked in on-screen order; the first empty one gets a message and focus,
            // and the dialog stays open. Only emptiness is tested, so any text is accepted as a
            // coordinate.
            if (txtPlace.Text.Length.Equals(0)) {
                MessageBox.Show("Please enter a place.", "Error: Place empty.", MessageBoxButton.OK, MessageBoxImage.Hand);
                txtPlace.Focus();
                return;
            }

            if (txtX.Text.Length.Equals(0)) {
                MessageBox.Show("Please enter a x coordinate.", "Error: X empty.", MessageBoxButton.OK, MessageBoxImage.Hand);
                txtX.Focus();
                return;
            }

            if (txtY.Text.Length.Equals(0)) {
                MessageBox.Show("Please enter a y coordinate.", "Error: Y empty.", MessageBoxButton.OK, MessageBoxImage.Hand);
                txtY.Focus();
                return;
            }

            if (txtZ.Text.Length.Equals(0)) {
                MessageBox.Show("Please enter a z coordinate.", "Error: Z empty.", MessageBoxButton.OK, MessageBoxImage.Hand);
                txtZ.Focus();
                return;
            }

            // not using notes, yet, so not checking.

            if (cboWorld.Text.Length.Equals(0)) {
                MessageBox.Show("Please enter a world.", "Error: World empty.", MessageBoxButton.OK, MessageBoxImage.Hand);
                cboWorld.Focus();
                return;
            }

            // Setting DialogResult closes the dialog and makes ShowDialog return true; Cancel
            // returns false through IsCancel.
            DialogResult = true;
        }
    }
}
