namespace MinecraftPlaces {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    /// <summary>
    /// Search box: shows LabelText while empty and raises Search when its text changes.
    /// </summary>
    public class SearchTextBox : WaterMarkTextBox {

        /// <summary>
        /// Search routed event, bubbling.
        /// </summary>
        public static readonly RoutedEvent SearchEvent = EventManager.RegisterRoutedEvent("Search", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SearchTextBox));

        /// <summary>
        /// Waits for a pause in typing when SearchMode is Delayed.
        /// </summary>
        private DispatcherTimer SearchTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchTextBox" /> class.
        /// </summary>
        public SearchTextBox() {
            SearchTimer.Tick += (sender, e) => {
                SearchTimer.Stop();
                RaiseEvent(new RoutedEventArgs(SearchEvent));
            };
        }

        /// <summary>
        /// Raised when the text changes: at once, or after a pause when SearchMode is Delayed.
        /// </summary>
        public event RoutedEventHandler Search {
            add {
                AddHandler(SearchEvent, value);
            }

            remove {
                RemoveHandler(SearchEvent, value);
            }
        }

        /// <summary>
        /// Gets or sets the text shown while the box is empty.
        /// </summary>
        public string LabelText {
            get {
                return WaterMark;
            }

            set {
                WaterMark = value;
            }
        }

        /// <summary>
        /// Gets or sets when Search is raised.
        /// </summary>
        public SearchMode SearchMode { get; set; }

        /// <summary>
        /// Text changed: raise Search, or restart the delay.
        /// </summary>
        /// <param name="e">Text changed event argument.</param>
        protected override void OnTextChanged(TextChangedEventArgs e) {
            base.OnTextChanged(e);
            SearchTimer.Stop();
            if (SearchMode.Equals(SearchMode.Instant)) {
                RaiseEvent(new RoutedEventArgs(SearchEvent));
            }
            else {
                SearchTimer.Start();
            }
        }
    }
}
