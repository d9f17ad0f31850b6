using System.Windows;

namespace SelviNia
{
    public partial class App : Application
    {
    }
}
