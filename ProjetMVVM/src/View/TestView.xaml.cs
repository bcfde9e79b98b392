/*
 * Code-behind for a window whose layout is defined in XAML and loaded by InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace ProjetMVVM.View
{
    public partial class TestView : Window
    {
        public TestView()
        {
            InitializeComponent();
        }
    }
}
