namespace MinecraftPlaces {
    using System;

    /// <summary>
    /// Checks on stored values.
    /// </summary>
    public static class DataValidation {

        /// <summary>
        /// Read a stored boolean, saved with bool.ToString().
        /// </summary>
        /// <param name="Value">Stored value.</param>
        /// <returns>True for "True" in any letter case, false for anything else.</returns>
        public static bool IsTrue(string Value) {
            return string.Equals(Value, bool.TrueString, StringComparison.OrdinalIgnoreCase);
        }
    }
}
