namespace ProjetMVVM.Model
{
    /// <summary>
    /// The model the view binds: each change of Titre reaches the bindings.
    /// </summary>
    public class TestModel : NotifyPropertyBase
    {
        private string titre;

        public string Titre
        {
            get { return titre; }
            set
            {
                titre = value;
                RaisePropertyChanged("Titre");
            }
        }
    }
}
