namespace SelviNia
{
    public class App_Admin
    {
        // Nothing in the program reads what this would load, so there is nothing to load.
        public void GetAppAdmin()
        {
        }
    }
}
