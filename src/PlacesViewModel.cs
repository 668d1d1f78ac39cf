namespace MinecraftPlaces {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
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
            AddCommand = new DelegateCommand(() => AddPlace(null));
            EditCommand = new DelegateCommand(EditPlace);
            DuplicateCommand = new DelegateCommand(DuplicatePlace);
            DeleteCommand = new DelegateCommand(DeletePlaces);
        }

        /// <summary>
        /// Gets the command that adds a place.
        /// </summary>
        public DelegateCommand AddCommand { get; private set; }

        /// <summary>
        /// Gets the command that edits the first selected place.
        /// </summary>
        public DelegateCommand EditCommand { get; private set; }

        /// <summary>
        /// Gets the command that stores a copy of the first selected place.
        /// </summary>
        public DelegateCommand DuplicateCommand { get; private set; }

        /// <summary>
        /// Gets the command that deletes the selected places.
        /// </summary>
        public DelegateCommand DeleteCommand { get; private set; }

        /// <summary>
        /// Gets or sets the places selected in the grid.
        /// </summary>
        public IList SelectedPlaces { get; set; }

        /// <summary>
        /// Gets a value indicating whether no place is selected in the grid.
        /// </summary>
        private bool NothingSelected {
            get {
                return SelectedPlaces == null || SelectedPlaces.Count.Equals(0);
            }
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

        /// <summary>
        /// Search filter: the place holds SearchFilter.
        /// </summary>
        public bool PlaceFilter(object Item) {
            return Matches(((PlacesModel)Item).Place);
        }

        /// <summary>
        /// Search filter: the coordinates holds SearchFilter.
        /// </summary>
        public bool CoordinatesFilter(object Item) {
            return Matches(((PlacesModel)Item).Coordinates);
        }

        /// <summary>
        /// Search filter: the X coordinate holds SearchFilter.
        /// </summary>
        public bool XFilter(object Item) {
            return Matches(((PlacesModel)Item).X);
        }

        /// <summary>
        /// Search filter: the Y coordinate holds SearchFilter.
        /// </summary>
        public bool YFilter(object Item) {
            return Matches(((PlacesModel)Item).Y);
        }

        /// <summary>
        /// Search filter: the Z coordinate holds SearchFilter.
        /// </summary>
        public bool ZFilter(object Item) {
            return Matches(((PlacesModel)Item).Z);
        }

        /// <summary>
        /// Search filter: the notes holds SearchFilter.
        /// </summary>
        public bool NotesFilter(object Item) {
            return Matches(((PlacesModel)Item).Notes);
        }

        /// <summary>
        /// Search filter: the world holds SearchFilter.
        /// </summary>
        public bool WorldFilter(object Item) {
            return Matches(((PlacesModel)Item).World);
        }

        /// <summary>
        /// Store a new place from the dialog.
        /// </summary>
        /// <param name="From">Place whose fields fill the dialog; null for empty fields.</param>
        private void AddPlace(PlacesModel From) {
            AddEditDialog Dialog = PlaceDialog(From);
            if (Dialog.ShowDialog().Equals(true)) {
                PlacesService.AddPlace(Dialog.txtPlace.Text, Dialog.txtX.Text, Dialog.txtY.Text, Dialog.txtZ.Text, Dialog.txtNotes.Text, Dialog.cboWorld.Text);
                RefreshPlaces();
            }
        }

        /// <summary>
        /// Update the first selected place.
        /// </summary>
        private void EditPlace() {
            if (NothingSelected) {
                return;
            }
            PlacesModel Place = (PlacesModel)SelectedPlaces[0];
            AddEditDialog Dialog = PlaceDialog(Place);
            if (Dialog.ShowDialog().Equals(true)) {
                PlacesService.EditPlace(Place.Uid, Dialog.txtPlace.Text, Dialog.txtX.Text, Dialog.txtY.Text, Dialog.txtZ.Text, Dialog.txtNotes.Text, Dialog.cboWorld.Text);
                RefreshPlaces();
            }
        }

        /// <summary>
        /// Store a copy of the first selected place, as changed in the dialog, as a new place.
        /// </summary>
        private void DuplicatePlace() {
            if (NothingSelected) {
                return;
            }
            AddPlace((PlacesModel)SelectedPlaces[0]);
        }

        /// <summary>
        /// Delete the selected places once the user agrees.
        /// </summary>
        private void DeletePlaces() {
            if (NothingSelected) {
                return;
            }
            List<PlacesModel> Selected = SelectedPlaces.Cast<PlacesModel>().ToList();
            DeleteDialog Dialog = new DeleteDialog();
            Dialog.Owner = Application.Current.MainWindow;
            Dialog.ItemsToDelete.ItemsSource = Selected.Select(Place => Place.PlaceAndCoordinates).ToList();
            if (Dialog.ShowDialog().Equals(true)) {
                foreach (PlacesModel Place in Selected) {
                    PlacesService.DeletePlace(Place.Uid);
                }
                RefreshPlaces();
            }
        }

        /// <summary>
        /// Make the add/edit dialog, owned by the main window.
        /// </summary>
        /// <param name="Place">Place whose fields fill the dialog; null for empty fields.</param>
        /// <returns>The dialog.</returns>
        private AddEditDialog PlaceDialog(PlacesModel Place) {
            AddEditDialog Dialog = new AddEditDialog();
            Dialog.Owner = Application.Current.MainWindow;
            if (Place != null) {
                Dialog.txtPlace.Text = Place.Place;
                Dialog.txtX.Text = Place.X;
                Dialog.txtY.Text = Place.Y;
                Dialog.txtZ.Text = Place.Z;
                Dialog.txtNotes.Text = Place.Notes;
                Dialog.cboWorld.Text = Place.World;
            }
            return Dialog;
        }

        /// <summary>
        /// Refill Places from the data store; PlacesGroup keeps its grouping, sorting and filter.
        /// </summary>
        private void RefreshPlaces() {
            Places.Clear();
            foreach (PlacesModel Place in PlacesService.GetPlaces()) {
                Places.Add(Place);
            }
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
