using WPFLocalizeExtension.Engine;
using System.Windows;
using System.Globalization;
using ProjetMVVM.ViewModel;

namespace ProjetMVVM
{
    public partial class App : Application
    {
        private void BootStrapper(object sender, StartupEventArgs e)
        {
            // Empty name selects the invariant culture, which the culture cycle treats as the
            // default step before English.
            LocalizeDictionary.Instance.Culture = new CultureInfo("");

            // On instancie le ViewModel - il s'occupe de la vue

            new TestViewModel();
        }

    }

}
