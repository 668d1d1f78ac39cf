namespace MinecraftPlaces {
    using System.Windows;

    /// <summary>
    /// Interaction logic for DeleteDialog.xaml
    /// </summary>
    public partial class DeleteDialog : Window {
        public DeleteDialog() {
            InitializeComponent();
        }

        private void DelDialog_Loaded(object sender, RoutedEventArgs e) {
            // No gets the focus first and Yes is not the default button, so pressing Enter does
            // not confirm a delete.
            ButtonNo.Focus(); // for No-funny-business
        }

        /// <summary>
        /// Yes button clicked.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">Routed event argument.</param>
        private void ButtonYes_Click(object sender, RoutedEventArgs e) {
            DialogResult = true;
            // Main window is re-activated so focus returns there after the dialog closes.
            Application.Current.MainWindow.Activate(); // so parent window is active
        }
    }
}
