/*
 * Registers MainViewModel with the SimpleIoc container and exposes one shared instance through
 * Main.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;

namespace DaltaNex.ViewModel
{
    public class ViewModelLocator
    {
        static MainViewModel _Main;
        public ViewModelLocator()
        {
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);
            SimpleIoc.Default.Register<MainViewModel>();
        }
        /// <summary>
        /// Resolved once into a static field and shared by all locators until Cleanup clears it.
        /// </summary>
        public MainViewModel Main => _Main ?? (_Main = ServiceLocator.Current.GetInstance<MainViewModel>());
        public static void Cleanup()
        {
            ServiceLocator.Current.GetInstance<MainViewModel>().Cleanup();
            _Main = null;
        }
    }
}
