namespace MinecraftPlaces {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Navigation;

    /// <summary>
    /// Interaction logic for About.xaml.
    /// </summary>
    public partial class About : Window {

        /// <summary>
        /// Initializes a new instance of the <see cref="About" /> class.
        /// </summary>
        public About() {
            InitializeComponent();
            // OK is both the default and the cancel button, so with focus here Enter or Escape
            // closes the window straight away.
            ButtonOK.Focus();
        }

        /// <summary>
        /// Hyperlink click event.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">Navigation event argument.</param>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e) {
            // Both hyperlinks share this handler; the address is read from whichever link raised
            // the event.
            Hyperlink Sender = sender as Hyperlink;
            LaunchWebsite(Sender.NavigateUri.ToString());
        }


        /// <summary>
        /// Launch a website.
        /// </summary>
        /// <param name="Website">Website to launch.</param>
        private void LaunchWebsite(string Website) {
            // Any failure while preparing or launching the address is shown in a message box and
            // not passed to the caller.
            try {
                Website = Functions.GetDirectoryFromMacro(Website); 
                this.StartProcess(Website, string.Empty);
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, "Error!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Launch an application.
        /// </summary>
        /// <param name="FilePath">File to launch.</param>
        /// <param name="Arguments">Command Line Arguments.</param> 
        private void StartProcess(string FilePath, string Arguments) {
            Process RunProcess = new System.Diagnostics.Process();
            RunProcess.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(FilePath);

            // The path is quoted only when arguments follow, so a path with spaces stays one
            // token; with no arguments it is passed unchanged.
            if (!Arguments.Length.Equals(0)) {
#pragma warning disable CC0022 // Should dispose object
                RunProcess.StartInfo.FileName = "\"" + FilePath + "\"";
#pragma warning restore CC0022 // Should dispose object
#pragma warning disable CC0022 // Should dispose object
                RunProcess.StartInfo.Arguments = Arguments;
#pragma warning restore CC0022 // Should dispose object
            }
            else {
#pragma warning disable CC0022 // Should dispose object
                RunProcess.StartInfo.FileName = FilePath;
#pragma warning restore CC0022 // Should dispose object
            }
#pragma warning disable CC0022 // Should dispose object
            RunProcess.StartInfo.CreateNoWindow = false;
#pragma warning restore CC0022 // Should dispose object
            // On .NET Framework StartInfo uses the shell by default, so a web address opens in the
            // default browser.
            RunProcess.Start();
            // Disposing only releases this Process object's handle; the launched program keeps
            // running.
            RunProcess.Dispose();
        }
    }
}
