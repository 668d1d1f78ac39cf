namespace MinecraftPlaces {
    using System;
    using System.Windows.Input;

    /// <summary>
    /// DelegateCommand class.
    /// </summary>
    public class DelegateCommand : ICommand {
        /// <summary>
        /// Action to perform.
        /// </summary>
        private Action action;

        /// <summary>
        /// Initializes a new instance of the <see cref="DelegateCommand" /> class.
        /// </summary>
        /// <param name="action">Action to perform.</param>
        public DelegateCommand(Action action) {
            // Execute calls the action directly, so it must be non-null.
            this.action = action;
        }

        /// <summary>
        /// Returns a value indicating whether the command can execute.
        /// </summary>
        /// <param name="parameter">parameter object (not used).</param>
        /// <returns>A value indicating whether the command can execute.</returns>
        public bool CanExecute(object parameter) {
            // Always true, so controls bound to this command are never disabled by it.
            return true;
        }

        /// <summary>
        /// Handles the CanExecuteChanged event.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="parameter">parameter object (not used).</param>
        public void Execute(object parameter) {
            // The command parameter is ignored, so a CommandParameter on the binding has no
            // effect.
            action();
        }

    }
}
