namespace MinecraftPlaces {
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows.Data;

    /// <summary>
    /// Places shown by the main window, and the search filters over them.
    /// </summary>
    public class PlacesViewModel : NotificationObject {

        /// <summary>
        /// SearchFilter property backer.
        /// </summary>
        private string _searchFilter = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlacesViewModel" /> class.
        /// </summary>
        public PlacesViewModel() {
            Places = PlacesService.GetPlaces();
            PlacesGroup = CollectionViewSource.GetDefaultView(Places);
        }

        /// <summary>
        /// Gets the places from the data store.
        /// </summary>
        public ObservableCollection<PlacesModel> Places { get; private set; }

        /// <summary>
        /// Gets the view over Places that the grid shows, grouped, sorted and filtered.
        /// </summary>
        public ICollectionView PlacesGroup { get; private set; }

        /// <summary>
        /// Gets or sets the search text.
        /// </summary>
        public string SearchFilter {
            get {
                return _searchFilter;
            }

            set {
                _searchFilter = value ?? string.Empty;
                RaisePropertyChanged("SearchFilter");
            }
        }

        public bool PlaceFilter(object Item) {
            return Matches(((PlacesModel)Item).Place);
        }

        public bool CoordinatesFilter(object Item) {
            return Matches(((PlacesModel)Item).Coordinates);
        }

        public bool XFilter(object Item) {
            return Matches(((PlacesModel)Item).X);
        }

        public bool YFilter(object Item) {
            return Matches(((PlacesModel)Item).Y);
        }

        public bool ZFilter(object Item) {
            return Matches(((PlacesModel)Item).Z);
        }

        public bool NotesFilter(object Item) {
            return Matches(((PlacesModel)Item).Notes);
        }

        public bool WorldFilter(object Item) {
            return Matches(((PlacesModel)Item).World);
        }

        /// <summary>
        /// Whether a field holds the search text, ignoring letter case.
        /// </summary>
        /// <param name="Value">Field of a place.</param>
        /// <returns>True when the field contains SearchFilter.</returns>
        private bool Matches(string Value) {
            return Value != null && Value.IndexOf(SearchFilter, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
