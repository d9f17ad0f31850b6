namespace SelviNia
{
    public class iWiiToolBarIO
    {
        // Nothing in the program reads a toolbar setting, so there is nothing to load.
        public void GetToolBarConfig()
        {
        }
    }
}
