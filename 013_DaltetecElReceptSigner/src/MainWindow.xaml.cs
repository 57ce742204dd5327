/*
 * Window code-behind whose constructor only builds its XAML-defined content.
 */
using System.Windows;

namespace Daltetec.ElRecept.Signer
{
    public partial class MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
