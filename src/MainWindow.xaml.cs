/*
 * Restores the window's saved layout, search category, world grouping and bar visibility from a
 * string-keyed preferences dictionary when the window loads, and writes them back to a file when
 * it closes. The constructor reads that dictionary after the view model is made the DataContext,
 * so the Loaded handler finds it already filled. Menu and key handlers change the view model's
 * PlacesGroup view directly by grouping, sorting and filtering it, and show or hide bars. A search
 * reads the search box text and the checked search menu item to choose which view-model predicate
 * filters the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Data;
using System.Reflection;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace MinecraftPlaces
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Also the DataContext; its PlacesGroup view is the one that the grouping, sorting and
        /// filter code below changes in place.
        /// </summary>
        private PlacesViewModel ViewModel;
        /// <summary>
        /// Every value is a string: flags come from bool?.ToString() ("True", "False", or "" for
        /// null) and sizes from double.ToString(), and they are read back with
        /// DataValidation.IsTrue and double.Parse.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> Preferences;

        public MainWindow()
        {
            InitializeComponent();
            Functions.RetrieveDirectoryInfo();
            PlacesService.CreateFile();
            ViewModel = new PlacesViewModel();
            this.DataContext = ViewModel;

            // Filled here, before Loaded fires, because LoadPreferences indexes this dictionary
            // without a null check.
            Preferences = PreferencesService.GetPreferences();
        }

        private void MinecraftPlaces_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Preferences are gathered and saved only on closing, so changes made in a session
            // survive only a normal close.
            UpdatePreferences();
        }

        private void MinecraftPlaces_Loaded(object sender, RoutedEventArgs e)
        {
            LoadPreferences();
        }

        private void MinecraftPlaces_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Equals demands Control alone, so Ctrl+Shift+F or Ctrl+Alt+F does not match.
            if (Keyboard.Modifiers.Equals(ModifierKeys.Control))
            {
                if (e.Key.Equals(Key.F))
                {
                    // Three-step cycle: hidden becomes shown and focused, shown but unfocused gets
                    // focus, and shown and focused is cleared and collapsed.
                    if (!SearchText.Visibility.Equals(System.Windows.Visibility.Visible))  // Hidden? so we will show it.
                    {
                        SearchText.Visibility = Visibility.Visible;
                        // Puts the caret after the last character without selecting anything, so
                        // the existing search text is kept and typing appends to it.
                        SearchText.Select(SearchText.Text.Length, 0);
                        SearchText.Focus();
                    }
                    else  // Visible? (Make sure we check that it's "not" focused)
                    {
                        if (SearchText.IsFocused.Equals(false))
                        {
                            SearchText.Select(SearchText.Text.Length, 0);
                            SearchText.Focus();
                        }
                        else
                        {              
                            SearchText.Text = String.Empty;
                            SearchText.Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                }
            }

            // F1 is tested apart from the modifier check, so it works with or without Ctrl;
            // raising Click runs the same handler as the Help menu.
            if (e.Key.Equals(Key.F1))
                HelpAbout.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
        }

        private void LoadPreferences()
        {
            try
            {
                // On a first start or an empty dictionary the version is written as "1", so the
                // block below still runs and applies every default.
                if (!this.Preferences.ContainsKey("Preferences.Version"))
                    this.Preference("Preferences.Version", "1");

                // A non-numeric version makes Convert.ToInt16 throw, and the catch reports it with
                // nothing applied; a version of 0 or less skips every setting.
                if (Convert.ToInt16(this.Preferences["Preferences.Version"]) >= 1)
                {
                    #region WindowPositioning.

                    // "-1" stands for no saved value here, so the window keeps the size and
                    // position it already has.
                    if (this.Preferences.ContainsKey("Application.ClosedState.Left") && !this.Preferences["Application.ClosedState.Left"].Equals("-1"))
                        this.Left = double.Parse(this.Preferences["Application.ClosedState.Left"]);

                    if (this.Preferences.ContainsKey("Application.ClosedState.Top") && !this.Preferences["Application.ClosedState.Top"].Equals("-1"))
                        this.Top = double.Parse(this.Preferences["Application.ClosedState.Top"]);

                    if (this.Preferences.ContainsKey("Application.ClosedState.Width") && !this.Preferences["Application.ClosedState.Width"].Equals("-1"))
                        this.Width = double.Parse(this.Preferences["Application.ClosedState.Width"]);

                    if (this.Preferences.ContainsKey("Application.ClosedState.Height") && !this.Preferences["Application.ClosedState.Height"].Equals("-1"))
                        this.Height = double.Parse(this.Preferences["Application.ClosedState.Height"]);

                    // Bounds are set before the state, so a window that reopens maximized has the
                    // saved rectangle to restore to.
                    if (this.Preferences.ContainsKey("Application.ClosedState.wasMaximized"))
                    {
                        if (DataValidation.IsTrue(this.Preferences["Application.ClosedState.wasMaximized"]))
                            WindowState = System.Windows.WindowState.Maximized;
                        else
                            WindowState = System.Windows.WindowState.Normal;
                    }

                    // Only the menu check is set here; a missing or false value leaves it as it
                    // is.
                    if (this.Preferences.ContainsKey("Application.ClosedState.TopMost") && DataValidation.IsTrue(this.Preferences["Application.ClosedState.TopMost"]))
                        this.PrefsTopMost.IsChecked = true;
                    #endregion

                    #region SearchFiltering.

                    // Without a saved category, the places-only filter is chosen by raising its
                    // Click.
                    if (this.Preferences.ContainsKey("Application.Search.Category"))
                    {
                        // Every item in SearchesMenu must be a MenuItem, or the cast throws and
                        // the catch below ends the loading.
                        foreach (MenuItem m in SearchesMenu.Items)
                        {
                            // Underscores are removed on both the saving and loading sides, so a
                            // header "_Notes" is stored and matched as "Notes"; if no header
                            // matches, no category is checked.
                            if (m.Header.ToString().Replace("_", string.Empty) == this.Preferences["Application.Search.Category"])
                            {
                                // Raising Click runs SearchingFilters_Click, which unchecks the
                                // other items and sets the search box label.
                                m.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                                break;
                            }
                        }
                    }
                    else
                        this.SearchingPlacesOnly.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));

                    if (this.Preferences.ContainsKey("Application.Search.VisibleOnStartUp"))
                    {
                        // Despite the key name, the value is the hide-search check state: "True"
                        // collapses the box, and a missing key also collapses it.
                        if (DataValidation.IsTrue(this.Preferences["Application.Search.VisibleOnStartUp"]))
                        {
                            this.SearchText.Visibility = System.Windows.Visibility.Collapsed;
                            this.PrefsHideSearchOnStartup.IsChecked = true;
                        }
                        else
                        {
                            this.SearchText.Visibility = Visibility.Visible;
                            this.PrefsHideSearchOnStartup.IsChecked = false;
                        }
                    }
                    else
                    {
                        this.SearchText.Visibility = System.Windows.Visibility.Collapsed;
                        this.PrefsHideSearchOnStartup.IsChecked = true;
                    }
                    #endregion

                    #region Interface.

                    // "True" or a missing key groups the places by World; only an explicit false
                    // turns grouping off.
                    if (this.Preferences.ContainsKey("Application.Interface.ShowWorlds"))
                    {
                        if (DataValidation.IsTrue(this.Preferences["Application.Interface.ShowWorlds"]))
                        {
                            this.PrefsShowWorlds.IsChecked = true;

                            // Place the Worlds list also in the filter.
                            this.ViewModel.PlacesGroup.GroupDescriptions.Add(new PropertyGroupDescription("World"));
                            // Sorts are cleared first so that calling this again does not stack
                            // duplicates; with Place then World, places named "Base" in worlds B
                            // and A come out sorted by name within each world group.
                            this.ViewModel.PlacesGroup.SortDescriptions.Clear();
                            this.ViewModel.PlacesGroup.SortDescriptions.Add(new SortDescription() { PropertyName = "Place", Direction = ListSortDirection.Ascending });
                            this.ViewModel.PlacesGroup.SortDescriptions.Add(new SortDescription() { PropertyName = "World", Direction = ListSortDirection.Ascending });
                            // Refresh makes the view rebuild its groups and order at once.
                            this.ViewModel.PlacesGroup.Refresh();
                        }
                        else
                        {
                            this.PrefsShowWorlds.IsChecked = false;
    
                            // Turning worlds off removes every group description, leaving a flat
                            // list sorted by Place.
                            this.ViewModel.PlacesGroup.GroupDescriptions.Clear();
                            this.ViewModel.PlacesGroup.SortDescriptions.Clear();
                            this.ViewModel.PlacesGroup.SortDescriptions.Add(new SortDescription() { PropertyName = "Place", Direction = ListSortDirection.Ascending });
                            this.ViewModel.PlacesGroup.Refresh();
                        }
                    }
                    else
                    {
                        // A missing key gives the same World grouping as "True", but only the
                        // Place sort is added.
                        this.PrefsShowWorlds.IsChecked = true;

                        // Place the Worlds list also in the filter.
                        this.ViewModel.PlacesGroup.GroupDescriptions.Add(new PropertyGroupDescription("World"));
                        this.ViewModel.PlacesGroup.SortDescriptions.Clear();
                        this.ViewModel.PlacesGroup.SortDescriptions.Add(new SortDescription() { PropertyName = "Place", Direction = ListSortDirection.Ascending });
                        this.ViewModel.PlacesGroup.Refresh();
                    }

                    // Status bar and toolbar both default to visible when their keys are missing.
                    if (this.Preferences.ContainsKey("Application.Interface.ShowStatusBar"))
                    {
                        if (DataValidation.IsTrue(this.Preferences["Application.Interface.ShowStatusBar"]))
                        {
                            this.PrefsShowStatusBar.IsChecked = true;
                            this.MainStatusBar.Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            this.PrefsShowStatusBar.IsChecked = false;
                            this.MainStatusBar.Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        this.PrefsShowStatusBar.IsChecked = true;
                        this.MainStatusBar.Visibility = System.Windows.Visibility.Visible;
                    }

                    if (this.Preferences.ContainsKey("Application.Interface.ShowToolBar"))
                    {
                        if (DataValidation.IsTrue(this.Preferences["Application.Interface.ShowToolBar"]))
                        {
                            this.PrefsShowToolBar.IsChecked = true;
                            this.MainToolBar.Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            this.PrefsShowToolBar.IsChecked = false;
                            this.MainToolBar.Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        this.PrefsShowToolBar.IsChecked = true;
                        this.MainToolBar.Visibility = System.Windows.Visibility.Visible;
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Any exception stops loading at that point; settings already applied before it
                // stay in effect.
                MessageBox.Show("Error while loading preferences."+Environment.NewLine+Environment.NewLine+ex.Message,
                    "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void UpdatePreferences()
        {
            try
            {
                #region Window Positioning.

                // The version is always written as "1", matching the check in LoadPreferences.
                this.Preference("Preferences.Version", "1");

                if (WindowState.Equals(System.Windows.WindowState.Maximized))
                {
                    // While maximized, RestoreBounds gives the normal-state rectangle, so
                    // reopening restores the size the window had before it was maximized.
                    this.Preference("Application.ClosedState.Left", RestoreBounds.Left.ToString());
                    this.Preference("Application.ClosedState.Top", RestoreBounds.Top.ToString());
                    this.Preference("Application.ClosedState.Width", RestoreBounds.Width.ToString());
                    this.Preference("Application.ClosedState.Height", RestoreBounds.Height.ToString());
                    this.Preference("Application.ClosedState.wasMaximized", "True");
                }
                else if (WindowState.Equals(System.Windows.WindowState.Minimized))
                {
                    // A minimized window is also saved by its RestoreBounds and as not maximized,
                    // so it reopens normal rather than minimized.
                    this.Preference("Application.ClosedState.Left", RestoreBounds.Left.ToString());
                    this.Preference("Application.ClosedState.Top", RestoreBounds.Top.ToString());
                    this.Preference("Application.ClosedState.Width", RestoreBounds.Width.ToString());
                    this.Preference("Application.ClosedState.Height", RestoreBounds.Height.ToString());
                    this.Preference("Application.ClosedState.wasMaximized", "False");
                }
                else
                {
                    // In the normal state the live Left, Top, Width and Height are the values to
                    // restore.
                    this.Preference("Application.ClosedState.Left", Left.ToString());
                    this.Preference("Application.ClosedState.Top", Top.ToString());
                    this.Preference("Application.ClosedState.Width", Width.ToString());
                    this.Preference("Application.ClosedState.Height", Height.ToString());
                    this.Preference("Application.ClosedState.wasMaximized", "False");
                }

                // A null IsChecked is saved as "", which DataValidation.IsTrue then judges on the
                // next load.
                this.Preference("Application.ClosedState.TopMost", this.PrefsTopMost.IsChecked.ToString());
                #endregion

                #region Search Filtering.

                // Only the first checked item is saved; if none is checked, the previous category
                // stays in the dictionary.
                foreach (MenuItem item in SearchesMenu.Items)
                {
                    if (item.IsChecked.Equals(true))
                    {
                        this.Preference("Application.Search.Category", item.Header.ToString().Replace("_", string.Empty));
                        break;
                    }
                }

                // Stored under VisibleOnStartUp but holds the hide-search check, which
                // LoadPreferences reads with the same meaning.
                this.Preference("Application.Search.VisibleOnStartUp", this.PrefsHideSearchOnStartup.IsChecked.ToString());
                #endregion

                #region Interface.

                this.Preference("Application.Interface.ShowWorlds", this.PrefsShowWorlds.IsChecked.ToString());
                this.Preference("Application.Interface.ShowStatusBar", this.PrefsShowStatusBar.IsChecked.ToString());
                this.Preference("Application.Interface.ShowToolBar", this.PrefsShowToolBar.IsChecked.ToString());
                #endregion

                // The whole dictionary is saved, including keys that this method did not touch, to
                // the preferences file under the application path.
                PreferencesService.SavePreferences(Functions.ApplicationPath + PreferencesService.ConnectionPreferencesFile, this.Preferences);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while saving preferences." + Environment.NewLine + Environment.NewLine + ex.Message,
                    "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Adds the key if it is new and overwrites it otherwise; a null name throws inside the try
        /// and is shown in a message box instead of reaching the caller.
        /// </summary>
        public void Preference(string PreferenceName, string PreferenceValue)
        {
            try
            {
                if (this.Preferences.ContainsKey(PreferenceName))
                    this.Preferences[PreferenceName] = PreferenceValue;
                else
                    this.Preferences.Add(PreferenceName, PreferenceValue);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while creating a preference." + Environment.NewLine + Environment.NewLine + ex.Message,
                    "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void FileExit_Click(object sender, RoutedEventArgs e)
        {
            // Close raises Closing, so leaving through the menu also saves preferences.
            this.Close();
        }

        private void ContextEditSearch_Click(object sender, RoutedEventArgs e)
        {
            // Two-step toggle, unlike Ctrl+F: showing selects all existing text so that typing
            // replaces it, and hiding clears the text.
            if (!SearchText.Visibility.Equals(System.Windows.Visibility.Visible))  // Hidden? so we will show it.
            {
                SearchText.Visibility = Visibility.Visible;
                SearchText.SelectAll();
                SearchText.Focus();
            }
            else if (SearchText.Visibility.Equals(System.Windows.Visibility.Visible))
            {
                SearchText.Text = String.Empty;
                SearchText.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void PrefsShowWorlds_Click(object sender, RoutedEventArgs e)
        {
            // Same World grouping and Place-then-World sort as LoadPreferences applies, so the
            // menu and a restart give the same list.
            if (this.PrefsShowWorlds.IsChecked.Equals(true))
            {
                // Place the Worlds list also in the filter.
                this.ViewModel.PlacesGroup.GroupDescriptions.Add(new PropertyGroupDescription("World"));
                this.ViewModel.PlacesGroup.SortDescriptions.Clear();
                this.ViewModel.PlacesGroup.SortDescriptions.Add(new SortDescription() { PropertyName = "Place", Direction = ListSortDirection.Ascending });
                this.ViewModel.PlacesGroup.SortDescriptions.Add(new SortDescription() { PropertyName = "World", Direction = ListSortDirection.Ascending });
                this.ViewModel.PlacesGroup.Refresh();
            }
            else if (this.PrefsShowWorlds.IsChecked.Equals(false))
            {
                this.ViewModel.PlacesGroup.GroupDescriptions.Clear();
    
                this.ViewModel.PlacesGroup.SortDescriptions.Clear();
                this.ViewModel.PlacesGroup.SortDescriptions.Add(new SortDescription() { PropertyName = "Place", Direction = ListSortDirection.Ascending });
                this.ViewModel.PlacesGroup.Refresh();
            }
        }

        private void PrefsShowStatusBar_Click(object sender, RoutedEventArgs e)
        {
            // A null IsChecked matches neither branch and leaves the bar as it is.
            if (this.PrefsShowStatusBar.IsChecked.Equals(false))
                this.MainStatusBar.Visibility = System.Windows.Visibility.Collapsed;
            else if (this.PrefsShowStatusBar.IsChecked.Equals(true))
                this.MainStatusBar.Visibility = System.Windows.Visibility.Visible;
        }

        private void PrefsShowToolBar_Click(object sender, RoutedEventArgs e)
        {
            if (this.PrefsShowToolBar.IsChecked.Equals(false))
                this.MainToolBar.Visibility = System.Windows.Visibility.Collapsed;
            else if (this.PrefsShowToolBar.IsChecked.Equals(true))
                this.MainToolBar.Visibility = System.Windows.Visibility.Visible;
        }

        private void HelpAbout_Click(object sender, RoutedEventArgs e)
        {
            About AboutWindow = new About();
            // With the main window as Owner, the About box stays above it and is closed along with
            // it.
            AboutWindow.Owner = System.Windows.Application.Current.MainWindow;

            System.Version VersionData = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            AboutWindow.VersionInfo.Text = string.Format("{0}.{1}.{2} build {3}", VersionData.Major, VersionData.Minor, VersionData.Build, VersionData.Revision);

            // ShowDialog blocks until the About box is closed.
            AboutWindow.ShowDialog();
        }

        private void SearchingFilters_Click(object sender, RoutedEventArgs e)
        {
            // Unchecking every item before checking the sender makes the search menu behave like a
            // radio group, whether it is clicked or raised from LoadPreferences.
            foreach (MenuItem item in this.SearchesMenu.Items)
            {
                item.IsChecked = false;
            }

            // The handler may be attached only to MenuItems; any other sender yields null here and
            // the next line throws.
            MenuItem SearchFilter = sender as MenuItem;
            SearchFilter.IsChecked = true;
            // A header "_Coordinates" gives the label "Search by Coordinates".
            this.SearchText.LabelText = string.Format("Search by {0}", SearchFilter.Header.ToString().Replace("_", string.Empty));
        }

        private void SearchText_Search(object sender, RoutedEventArgs e)
        {
            try
            {
                // The text is stored before the filter is chosen because the view-model predicates
                // compare against SearchFilter.
                ViewModel.SearchFilter = this.SearchText.Text;

                // Empty text sets the filter to null, so every place shows again.
                if (!ViewModel.SearchFilter.Equals(string.Empty))
                {
                    // The first checked item in this order wins; if none is checked, the filter
                    // already on the view stays.
                    if (SearchingPlacesOnly.IsChecked.Equals(true))
                        ViewModel.PlacesGroup.Filter = ViewModel.PlaceFilter;

                    else if (SearchingCoordinatesOnly.IsChecked.Equals(true))
                        ViewModel.PlacesGroup.Filter = ViewModel.CoordinatesFilter;

                    else if (SearchingXOnly.IsChecked.Equals(true))
                        ViewModel.PlacesGroup.Filter = ViewModel.XFilter;

                    else if (SearchingYOnly.IsChecked.Equals(true))
                        ViewModel.PlacesGroup.Filter = ViewModel.YFilter;

                    else if (SearchingZOnly.IsChecked.Equals(true))
                        ViewModel.PlacesGroup.Filter = ViewModel.ZFilter;

                    else if (SearchingNotesOnly.IsChecked.Equals(true))
                        ViewModel.PlacesGroup.Filter = ViewModel.NotesFilter;

                    else if (SearchingWorldOnly.IsChecked.Equals(true))
                        ViewModel.PlacesGroup.Filter = ViewModel.WorldFilter;
                }
                else if (ViewModel.SearchFilter.Equals(string.Empty))
                    ViewModel.PlacesGroup.Filter = null;
            }
            catch (Exception ex)
            {
                // Errors from choosing or applying a filter are shown with the bare message only.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
