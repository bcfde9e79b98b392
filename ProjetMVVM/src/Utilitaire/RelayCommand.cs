using System;
using System.Windows.Input;

namespace ProjetMVVM.Utilitaire
{

    /// <summary>
    /// Déclaratif des commandes utilisés
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Variable
     
        /// <summary>
        /// Action a executer
        /// </summary>
        private readonly Action<Object> ExecuteInstance;
        /// <summary>
        /// Predicate pour tester si l'execution est possible
        /// </summary>
        private readonly Predicate<Object> CanExecuteInstance;

        #endregion
        #region Constructor
        /// <summary>
        /// Constructeur simple
        /// </summary>
        /// <param name="execute"></param>
        public RelayCommand(Action<Object> execute)
            : this(execute, null){
        }
        /// <summary>
        /// Constructeur complet
        /// </summary>
        /// <param name="execute"></param>
        /// <param name="canExecute"></param>
        public RelayCommand(Action<Object> execute, Predicate<Object> canExecute) {

            // Failing here keeps Execute from hitting a null delegate later, away from the cause.
            if (execute == null)
                throw new ArgumentNullException("execute");
            this.ExecuteInstance = execute;
            this.CanExecuteInstance = canExecute;
        }
        #endregion
        #region Property Management

        /// <summary>
        /// Vérifie que la commande peut-être executée
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public bool CanExecute(Object parameter)
        {
            // No predicate means the command is always enabled.
            return this.CanExecuteInstance == null || this.CanExecuteInstance(parameter);
        }

        /// <summary>
        /// Appel la vérification
        /// </summary>
        public event EventHandler CanExecuteChanged {
            // Hooks WPF's global requery, so enabled state is rechecked on input and focus changes
            // without manual raising.
            add { CommandManager.RequerySuggested += value; }
            // Unsubscribing must mirror the add, or the handler stays attached to the static
            // manager.
            remove { CommandManager.RequerySuggested -= value; }
        }


        /// <summary>
        /// Execute la fonction
        /// </summary>
        /// <param name="parameter"></param>
        public void Execute(Object parameter)
        {
            // The parameter is passed unchanged, so the action must handle whatever the caller
            // binds, including null.
            this.ExecuteInstance(parameter);
        }
        #endregion
    }
}
