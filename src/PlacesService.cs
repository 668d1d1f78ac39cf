/*
 * Stores Minecraft places in a SQLite file in the application folder, one row per place in a
 * Places table. CreateFile makes the file and table. GetPlaces reads every row into PlacesModel
 * objects through PlaceItem. EditPlace, AddPlace and DeletePlace each open their own connection,
 * run one parameterised statement, and show any error in a message box instead of passing it to
 * the caller. NotificationObject is the base that PlacesModel uses to tell bound views which
 * property changed.
 */
namespace MinecraftPlaces {
    using System;
    using System.Collections.ObjectModel;
    using System.Data.SQLite;
    using System.IO;
    using System.Windows;

    /// <summary>
    /// Method for SQLite calls.
    /// </summary>
    public class PlacesService {

        /// <summary>
        /// User storage of coordinates.
        /// </summary>
        public static string ConnectionFile = "minecraft_places.db3";

        /// <summary>
        /// Connection string to data file.
        /// </summary>
        public static string ConnectionString {
            // A new string is built on each read from the application folder and ConnectionFile,
            // so any change to either shows up in the next connection that is opened.
            get {
                return string.Format("Data Source={0};Version=3;", Path.Combine(Functions.ApplicationPath, ConnectionFile));
            }

        }

        /// <summary>
        /// Create the data file, if required.
        /// </summary>
        public static void CreateFile() {
            // Any failure here is shown to the user and then dropped, so callers carry on whether
            // or not the table exists.
            try {
                // A missing file is created empty before the table statement runs, because that
                // statement needs a database to connect to.
                if (!File.Exists(Functions.ApplicationPath + PlacesService.ConnectionFile)) {
                    System.Data.SQLite.SQLiteConnection.CreateFile(Functions.ApplicationPath + PlacesService.ConnectionFile);
                    using (SQLiteConnection Connection = new SQLiteConnection(PlacesService.ConnectionString)) {
                        using (SQLiteCommand Command = new SQLiteCommand(Connection)) {

                            // This schema fixes the column order Uid, Place, X, Y, Z, Notes, World
                            // that GetPlaces relies on when it reads columns by position.
                            // Coordinates are stored as text, not numbers.
                            Command.CommandText = "CREATE TABLE IF NOT EXISTS Places (Uid INTEGER PRIMARY KEY AUTOINCREMENT, Place nvarchar(255), X nvarchar(30), Y nvarchar(30), Z nvarchar(30), Notes nvarchar(255), World nvarchar(32))";
                            Connection.Open();
                            Command.ExecuteNonQuery();
                        }
                    }
                }
                else {
                    // An existing file still runs the same statement; IF NOT EXISTS makes it do
                    // nothing when the table is already there and adds it when the file has no
                    // table.
                    using (SQLiteConnection Connection = new SQLiteConnection(PlacesService.ConnectionString)) {
                        using (SQLiteCommand Command = new SQLiteCommand(Connection)) {

                            Command.CommandText = "CREATE TABLE IF NOT EXISTS Places (Uid INTEGER PRIMARY KEY AUTOINCREMENT, Place nvarchar(255), X nvarchar(30), Y nvarchar(30), Z nvarchar(30), Notes nvarchar(255), World nvarchar(32))";
                            Connection.Open();
                            Command.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (Exception ex) {
                // Only the exception text is shown, with no caption or icon, unlike the other
                // error boxes in this class.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Get places from data store.
        /// </summary>
        /// <returns>Observable collection of place objects.</returns>
        public static ObservableCollection<PlacesModel> GetPlaces() {
            //if the data file exists
            if (File.Exists(Functions.ApplicationPath + PlacesService.ConnectionFile)) {
                // A fresh collection is built on every call, so callers get a new snapshot rather
                // than a live view of the file.
                ObservableCollection<PlacesModel> Places = new ObservableCollection<PlacesModel>();

                using (SQLiteConnection Connection = new SQLiteConnection(PlacesService.ConnectionString)) {
                    using (SQLiteCommand Command = new SQLiteCommand(Connection)) {
                        // The columns come back in table order, which matches the argument order
                        // of PlaceItem: index 0 is Uid and index 6 is World.
                        Command.CommandText = "SELECT * FROM Places";
                        Connection.Open();
                        SQLiteDataReader Reader = Command.ExecuteReader();
                        while (Reader.Read()) {
                            // ToString turns each column into text, so Uid comes back as, for
                            // example, "5" and not the integer 5.
                            PlacesModel Place = PlacesService.PlaceItem(Reader[0].ToString(), Reader[1].ToString(), Reader[2].ToString(), Reader[3].ToString(), Reader[4].ToString(), Reader[5].ToString(), Reader[6].ToString());
                            if (Place != null) {
                                Places.Add(Place);
                            }
                        }
                        // The reader is not in a using block, so it is closed here, before the
                        // command and connection are disposed.
                        if (!Reader.IsClosed) {
                            Reader.Close();
                        }
                    }
                }
                return Places;
            }
            else {
                // Placeholder 0 is the file name, 1 is the folder and 2 is a newline, so the
                // message shows the name, a blank line, the folder, a blank line, then "Closing
                // application."
                MessageBox.Show(string.Format("The database \"{0}\" was not found in:{2}{2}{1}{2}{2}Closing application.", PlacesService.ConnectionFile, Functions.ApplicationPath, Environment.NewLine), "Error: Database not found.", MessageBoxButton.OK, MessageBoxImage.Hand);
                // Shutdown does not stop this method, so it still reaches the return below.
                Application.Current.Shutdown();
            }
            // Reached only when the file was missing; an empty collection keeps callers from
            // receiving null while the application closes.
            return new ObservableCollection<PlacesModel>();
        }

        /// <summary>
        /// Create a PlacesModel object.
        /// </summary>
        /// <param name="UniqueID">Primary key.</param>
        /// <param name="Place">Place named.</param>
        /// <param name="X">X Coordinate.</param> 
        /// <param name="Y">Y Coordinate.</param> 
        /// <param name="Z">Z Coordinate.</param> 
        /// <param name="Notes">Place notes.</param>
        /// <param name="World">Minecraft world.</param>
        /// <returns>PlacesModel object.</returns>
        public static PlacesModel PlaceItem(string UniqueID, string Place, string X, string Y, string Z, string Notes, string World) {
            // Each setter calls RaisePropertyChanged, but no handler can be attached to a new
            // object yet, so these assignments raise no events.
            return new PlacesModel {

                Uid = UniqueID,
                Place = Place,
                X = X,
                Y = Y,
                Z = Z,
                Notes = Notes,
                World = World
            };
        }

        /// <summary>
        /// Update selected record in data file.
        /// </summary>
        /// <param name="UniqueID">Primary key.</param>
        /// <param name="Place">Place named.</param>
        /// <param name="X">X Coordinate.</param> 
        /// <param name="Y">Y Coordinate.</param> 
        /// <param name="Z">Z Coordinate.</param>
        /// <param name="Notes">Place notes.</param>
        /// <param name="World">Minecraft world.</param>
        public static void EditPlace(string UniqueID, string Place, string X, string Y, string Z, string Notes, string World) {
            // Each call opens and disposes its own connection, so no connection is kept between
            // calls.
            using (SQLiteConnection Connection = new SQLiteConnection(PlacesService.ConnectionString)) {
                using (SQLiteCommand Command = new SQLiteCommand(Connection)) {

                    // Errors from the parameters, the open or the statement are all caught here
                    // and shown, so the caller cannot tell whether the row changed.
                    try {

                        // If no row has the given Uid, the statement changes nothing and no error
                        // is reported.
                        Command.CommandText = "UPDATE Places SET Place = @Place, X = @X, Y = @Y, Z = @Z, Notes = @Notes, World = @World WHERE Uid = @Uid";

                        //add parameters:
                        Command.Parameters.AddWithValue("@Uid", UniqueID);
                        // The parameters are matched by name, so the order in which they are added
                        // does not matter. The Uid is bound as text; SQLite gives it numeric
                        // affinity when comparing it with the INTEGER column, so "5" matches row
                        // 5.
                        Command.Parameters.AddWithValue("@Place", Place);
                        Command.Parameters.AddWithValue("@X", X);
                        Command.Parameters.AddWithValue("@Y", Y);
                        Command.Parameters.AddWithValue("@Z", Z);
                        Command.Parameters.AddWithValue("@Notes", Notes);
                        Command.Parameters.AddWithValue("@World", World);

                        //open connection:
                        Connection.Open();

                        //execute:
                        Command.ExecuteNonQuery();
                    }
                    catch (Exception Ex) {
                        // Shown in a message box and dropped; nothing is rethrown.
                        MessageBox.Show(Ex.Message, "Error!", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// Store a new record in data file.
        /// </summary>
        /// <param name="Place">Place named.</param>
        /// <param name="X">X Coordinate.</param> 
        /// <param name="Y">Y Coordinate.</param> 
        /// <param name="Z">Z Coordinate.</param>
        /// <param name="Notes">Place notes.</param>
        /// <param name="World">Minecraft world.</param>
        public static void AddPlace(string Place, string X, string Y, string Z, string Notes, string World) {
            // A new connection is opened and disposed for this single insert.
            using (SQLiteConnection Connection = new SQLiteConnection(PlacesService.ConnectionString)) {
                using (SQLiteCommand Command = new SQLiteCommand(Connection)) {

                    // The same catch-and-show handling as EditPlace; a failed insert leaves the
                    // caller with no sign of failure.
                    try {

                        // Uid is left out, so AUTOINCREMENT assigns it. The new key is not
                        // returned, so it is only seen by reading the rows again.
                        Command.CommandText = "INSERT INTO Places (Place, X, Y, Z, Notes, World) VALUES (@Place, @X, @Y, @Z, @Notes, @World)";

                        //add parameters:
                        Command.Parameters.AddWithValue("@Place", Place);
                        // Values are bound as they are given; the dialog checks only that they are
                        // not empty, so non-numeric coordinates are stored as text.
                        Command.Parameters.AddWithValue("@X", X);
                        Command.Parameters.AddWithValue("@Y", Y);
                        Command.Parameters.AddWithValue("@Z", Z);
                        Command.Parameters.AddWithValue("@Notes", Notes);
                        Command.Parameters.AddWithValue("@World", World);

                        //open connection:
                        Connection.Open();

                        //execute:
                        Command.ExecuteNonQuery();
                    }
                    catch (Exception Ex) {
                        // Shown in a message box and dropped, as in the other write methods.
                        MessageBox.Show(Ex.Message, "Error!", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// Delete a record from data file.
        /// </summary>
        /// <param name="UniqueID">Primary key.</param>
        public static void DeletePlace(string UniqueID) {
            // One connection per delete, disposed when the method ends.
            using (SQLiteConnection Connection = new SQLiteConnection(PlacesService.ConnectionString)) {
                using (SQLiteCommand Command = new SQLiteCommand(Connection)) {

                    // Errors are caught and shown in a message box rather than thrown.
                    try {

                        // A Uid that matches no row deletes nothing and raises no error.
                        Command.CommandText = "DELETE FROM Places WHERE Uid = @Uid";

                        //add parameters:
                        Command.Parameters.AddWithValue("@Uid", UniqueID);

                        //open connection:
                        Connection.Open();

                        //execute:
                        Command.ExecuteNonQuery();
                    }
                    catch (Exception Ex) {
                        // The exception is dropped after it is shown.
                        MessageBox.Show(Ex.Message, "Error!", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Notify subscribers of a property chage.
    /// </summary>
    public abstract class NotificationObject : System.ComponentModel.INotifyPropertyChanged {

        /// <summary>
        /// Property Changed event handler (required).
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notify subscribers.
        /// </summary>
        /// <param name="propertyname">Property changed.</param>
        protected void RaisePropertyChanged(string propertyname) {
            // With no subscribers the event is null and the call does nothing, so models can be
            // filled before they are bound to a view.
            if (PropertyChanged != null) {
                // The property name passed in must match the public property's name exactly, or
                // bound views will not refresh it.
                PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyname));
            }
        }
    }
}
