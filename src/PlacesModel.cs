namespace MinecraftPlaces {

    /// <summary>
    /// Observable collection (notify UI of changes automatically).
    /// </summary>
    public class PlacesModel : NotificationObject {

        #region Private properties:

        /// <summary>
        /// Unique ID property backer.
        /// </summary>
        private string _uid;

        /// <summary>
        /// Place property backer.
        /// </summary>
        private string _place;

        /// <summary>
        /// X property backer.
        /// </summary>
        private string _x;

        /// <summary>
        /// Y property backer.
        /// </summary>
        private string _y;

        /// <summary>
        /// Z property backer.
        /// </summary>
        private string _z;

        /// <summary>
        /// Notes property backer.
        /// </summary>
        private string _notes;

        /// <summary>
        /// World property backer.
        /// </summary>
        private string _world;

        #endregion Private properties:

        #region Public properties:

        /// <summary>
        /// Gets or sets the primary key from data store.
        /// </summary>
        public string Uid {
            get {
                return _uid;
            }

            set {
                // Holds the integer primary key as text, as read from the data store. Setters
                // raise PropertyChanged even when the value is unchanged.
                _uid = value;
                RaisePropertyChanged("Uid");
            }
        }

        /// <summary>
        /// Gets or sets the favorite Minecraft place.
        /// </summary>
        public string Place {
            get {
                return _place;
            }

            set {
                _place = value;
                RaisePropertyChanged("Place");
            }
        }

        /// <summary>
        /// Gets or sets the X,Y,Z coordinates. Get only.
        /// </summary>
        public string Coordinates {
            get {
                // Trim drops the spaces left by empty parts: X="", Y="64", Z="-5" gives "64 -5".
                return string.Format("{0} {1} {2}", this.X, this.Y, this.Z).Trim();
            }
        }

        /// <summary>
        /// Gets or sets the place and coordinates. Get only.
        /// </summary>
        public string PlaceAndCoordinates {
            get {
                // Place "Base", X "10", Y "64", Z "-5" gives "Base is located at X Y Z of 10 64
                // -5."
                return string.Format("{0} is located at X Y Z of {1} {2} {3}.", this.Place, this.X, this.Y, this.Z).Trim();
            }
        }


        /// <summary>
        /// Gets or sets the X coordinate.
        /// </summary>
        public string X {
            get {
                return _x;
            }

            set {
                _x = value;
                this.RaisePropertyChanged("X");
                // Coordinates has no setter of its own, so each coordinate setter also announces
                // it. This lets bindings on Coordinates refresh.
                RaisePropertyChanged("Coordinates");
            }
        }

        /// <summary>
        /// Gets or sets the Y coordinate.
        /// </summary>
        public string Y {
            get {
                return _y;
            }

            set {
                _y = value;
                this.RaisePropertyChanged("Y");
                RaisePropertyChanged("Coordinates");
            }
        }

        /// <summary>
        /// Gets or sets the Z coordinate.
        /// </summary>
        public string Z {
            get {
                return _z;
            }

            set {
                _z = value;
                this.RaisePropertyChanged("Z");
                RaisePropertyChanged("Coordinates");
            }
        }

        /// <summary>
        /// Gets or sets the place notes.
        /// </summary>
        public string Notes {
            get {
                return _notes;
            }

            set {
                _notes = value;
                RaisePropertyChanged("Notes");
            }
        }

        /// <summary>
        /// Gets or sets the Minecraft world.
        /// </summary>
        public string World {
            get {
                return _world;
            }

            set {
                _world = value;
                RaisePropertyChanged("World");
            }
        }

        #endregion Public properties:
    }
}
