namespace MinecraftPlaces {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// TextBox that shows a greyed WaterMark while it is empty.
    /// </summary>
    public class WaterMarkTextBox : TextBox {

        /// <summary>
        /// WaterMark dependency property.
        /// </summary>
        public static readonly DependencyProperty WaterMarkProperty = DependencyProperty.Register("WaterMark", typeof(string), typeof(WaterMarkTextBox),
            new PropertyMetadata(string.Empty, (Box, e) => ((WaterMarkTextBox)Box).ShowWaterMark()));

        /// <summary>
        /// Gets or sets the text shown while the box is empty.
        /// </summary>
        public string WaterMark {
            get {
                return (string)GetValue(WaterMarkProperty);
            }

            set {
                SetValue(WaterMarkProperty, value);
            }
        }

        /// <summary>
        /// Text changed: show or hide the water mark.
        /// </summary>
        /// <param name="e">Text changed event argument.</param>
        protected override void OnTextChanged(TextChangedEventArgs e) {
            base.OnTextChanged(e);
            ShowWaterMark();
        }

        /// <summary>
        /// Paint the water mark as the background of an empty box; a box with text gets its own
        /// background back.
        /// </summary>
        private void ShowWaterMark() {
            if (Text.Length.Equals(0) && !string.IsNullOrEmpty(WaterMark)) {
                TextBlock Mark = new TextBlock { Text = WaterMark, Foreground = Brushes.Gray, Margin = new Thickness(3, 0, 0, 0) };
                Background = new VisualBrush(Mark) { Stretch = Stretch.None, AlignmentX = AlignmentX.Left, AlignmentY = AlignmentY.Center };
            }
            else {
                ClearValue(BackgroundProperty);
            }
        }
    }
}
