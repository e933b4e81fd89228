using GalaSoft.MvvmLight.Threading;
using System.Windows;

namespace DaltaNex
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        static App()
        {
            // Must run before any view model marshals work onto the UI thread through
            // DispatcherHelper.
            DispatcherHelper.Initialize();
        }
    }
}
