using System.Windows;

namespace JalriFen
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // The window's XAML is compiled as src/g8applicationserver.xaml, so it is created here rather than by StartupUri.
            new G8ApplicationServerR1V2().Show();
        }
    }
}
