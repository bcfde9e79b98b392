using ProjetMVVM.Utilitaire;
using ProjetMVVM.View;
using System;
using System.Globalization;
using System.Windows.Controls;
using WPFLocalizeExtension.Engine;
using WPFLocalizeExtension.Extensions;

namespace ProjetMVVM.ViewModel
{
    public class TestViewModel
    {
        #region Variables & Propriété

        /// <summary>
        /// La vue liée au viewmodel
        /// </summary>
        private readonly TestView View;

        public Model.TestModel Model { get; set; }

        #endregion

        #region Commandes
        /// <summary>
        /// Instance de la commande de test
        /// </summary>
        private RelayCommand TestCommandInstance;

        /// <summary>
        /// Commande de test
        /// </summary>
        public RelayCommand TestCommand
        {
            get
            {
                if (TestCommandInstance != null)
                    return TestCommandInstance;
                // Created on first read and reused, so every binding sees the same instance.
                TestCommandInstance = new RelayCommand(a => TestMethod(a));
                return TestCommandInstance;
            }
        }
        #endregion

        #region Méthodes
        public TestViewModel() 
        {
            // Must be set before the view binds, since the window binds to Model.Titre.
            Model = new Model.TestModel();

            // On iniatilie la vue
            var testView = new TestView();

            // On met à jour l'héritage de la vue pour le lier au model
            testView.DataContext = this;

            // On assigne la vue à la variable "View"
            View = testView;

            // On peut affecter diretement nos propriétés de la vue, on pourrait/devrait
            // envoyer un model a la vue
            Model.Titre = "Test";

            // On affiche la vue
            View.ShowDialog();
        }
        /// <summary>
        /// Méthode de recherche dans la resource en fonction de la clé
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetLocalizeResource(string key)
		{
			try
			{
				// On charge la traduction
				var locExtension = new LocExtension(key);
				// The resolved value follows the culture current at this call and does not update
				// on a later culture change.
				locExtension.ResolveLocalizedValue(out string localValue);
				return localValue;
			}
			catch (Exception)
			{
				// Any failure while resolving yields this fixed text rather than an exception in
				// the command.
				return "Erreur de traduction";
			}
		}
        /// <summary>
        /// The parameter comes from CommandParameter: "S" refreshes, any other single character
        /// cycles culture; text longer than one character or null makes Convert.ToChar throw.
        /// </summary>
        private void TestMethod(object o)
        {
            // Si parametre est "S" (On test chaque type de MAJ)
            if (Convert.ToChar(o).Equals('S'))
            {
                // Nouvelle valeur test pour model
                Model.Titre = "Test - " + DateTime.Now.Ticks;

                // Assigné a la main
                View.tbLocVM.Text = GetLocalizeResource("ma_ville_est_belle");

                // Assigner avec binding
                new LocExtension("ma_ville_est_belle").SetBinding(View.tbLocVM_Binding, TextBlock.TextProperty);
            }
            else // Sinon on test les cultures
            {
                CultureInfo ci_default = new CultureInfo("");
                CultureInfo ci_es = new CultureInfo("es");
                CultureInfo ci_en = new CultureInfo("en");

                // Cultures are compared by display name, so any culture other than default or
                // English falls back to default.
                if (LocalizeDictionary.Instance.Culture.DisplayName == ci_default.DisplayName)
                {
                    // Cycle order is default, English, Spanish, then back to default.
                    LocalizeDictionary.Instance.Culture = ci_en;
                }
                else if (LocalizeDictionary.Instance.Culture.DisplayName == ci_en.DisplayName)
                {
                    LocalizeDictionary.Instance.Culture = ci_es;
                }
                else
                {
                    LocalizeDictionary.Instance.Culture = ci_default;
                }
            }
        }
        #endregion


    }
}
