/*
 * Keeps user preferences as name and value text pairs in a second SQLite file, separate from the
 * places data. GetPreferences reads every row into a dictionary, or returns an empty one if the
 * file does not exist. SavePreferences creates the file and table when needed. It then writes each
 * pair in key order inside one transaction, updating rows whose name already exists and inserting
 * the rest.
 */
namespace MinecraftPlaces {
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.IO;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// Method for SQLite calls.
    /// </summary>
    internal class PreferencesService {

        /// <summary>
        /// User storage of preferences.
        /// </summary>
        public static string ConnectionPreferencesFile = "prefs.db3";

        /// <summary>
        /// Connection string to data file.
        /// </summary>
        public static string ConnectionString {
            // Built the same way as the places connection string, but points at the preferences
            // file.
            get {
                return string.Format("Data Source={0};Version=3;", Path.Combine(Functions.ApplicationPath, PreferencesService.ConnectionPreferencesFile));
            }

        }

        /// <summary>
        /// With no file the result is an empty dictionary, not null. Dictionary.Add throws if two
        /// rows share a Preference name; SavePreferences keeps names unique by updating instead of
        /// inserting.
        /// </summary>
        public static Dictionary<string, string> GetPreferences() {
            Dictionary<string, string> Preferences = new Dictionary<string, string>();
            if (File.Exists(Functions.ApplicationPath + PreferencesService.ConnectionPreferencesFile)) {
                using (SQLiteConnection Connection = new SQLiteConnection(PreferencesService.ConnectionString)) {
                    using (SQLiteCommand Command = new SQLiteCommand(Connection)) {
                        Command.CommandText = "SELECT * FROM Preferences";
                        Connection.Open();
                        SQLiteDataReader Reader = Command.ExecuteReader();
                        while (Reader.Read()) {
                            Preferences.Add(Reader["Preference"].ToString(), Reader["Value"].ToString());
                        }
                        if (!Reader.IsClosed) {
                            Reader.Close();
                        }
                    }
                }
            }
            return Preferences;
        }

        /// <summary>
        /// Sorting by key sets the insert order, so new keys "Width" and "Height" get Uids in the
        /// order Height, then Width.
        /// </summary>
        public static void SavePreferences(string FileName, Dictionary<string, string> Preferences) {

            var SortedPreferences = (from pair in Preferences
                                     orderby pair.Key
                                     select pair).ToList();
            // The file is created empty when missing; the table is added later inside the
            // transaction.
            if (!File.Exists(Functions.ApplicationPath + PreferencesService.ConnectionPreferencesFile)) {
                SQLiteConnection.CreateFile(Functions.ApplicationPath + PreferencesService.ConnectionPreferencesFile);
            }
            using (SQLiteConnection Connection = new SQLiteConnection(PreferencesService.ConnectionString)) {
                // The connection must be open before BeginTransaction can be called.
                Connection.Open();
                using (SQLiteCommand Command = new SQLiteCommand(Connection)) {
                    using (SQLiteTransaction Transaction = Connection.BeginTransaction()) {
                        // Running this on every save means the first save on a new file also
                        // creates the table.
                        Command.CommandText = "CREATE TABLE IF NOT EXISTS Preferences (Uid INTEGER PRIMARY KEY AUTOINCREMENT, Preference nvarchar(128), Value nvarchar(128))";
                        Command.ExecuteNonQuery();
                        foreach (KeyValuePair<string, string> Setting in SortedPreferences) {
                            // A failure on one pair is shown and the loop moves on, so the other
                            // pairs are still written and committed.
                            try {
                                Command.CommandText = "SELECT count(*) FROM Preferences WHERE Preference = @Preference";
                                Command.Parameters.AddWithValue("@Preference", Setting.Key);
                                // A count of zero means the name is new and is inserted; any other
                                // count updates the value in place.
                                if (Convert.ToInt32(Command.ExecuteScalar()).Equals(0)) {
                                    Command.CommandText = "INSERT INTO Preferences (Preference, Value) VALUES (@Preference, @Value)";
                                    Command.Parameters.AddWithValue("@Preference", Setting.Key);
                                    Command.Parameters.AddWithValue("@Value", Setting.Value);
                                    Command.ExecuteNonQuery();
                                }
                                else {
                                    Command.CommandText = "UPDATE Preferences SET Value = @Value WHERE Preference = @Preference";
                                    Command.Parameters.AddWithValue("@Preference", Setting.Key);
                                    Command.Parameters.AddWithValue("@Value", Setting.Value);
                                    Command.ExecuteNonQuery();
                                }
                            }
                            catch (Exception ex) {
                                MessageBox.Show(ex.Message, "Error!", MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                        }
                        // None of the writes are committed until this point, so if the method
                        // fails before this line none of them are saved.
                        Transaction.Commit();
                    }
                }
            }
        }
    }
}
