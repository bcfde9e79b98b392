/*
 * Lets derived objects notify bindings of property changes: subclasses pass the changed property's
 * name to RaisePropertyChanged.
 */
using System.ComponentModel;

namespace ProjetMVVM.Model
{
    public class NotifyPropertyBase : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        #endregion
        
        #region Property Management
        public void RaisePropertyChanged(string info)
        {
            // With no subscriber the event is null, so raising is skipped.
            if (PropertyChanged != null)
            { PropertyChanged(this, new PropertyChangedEventArgs(info)); }
        }
        #endregion
    }
}
