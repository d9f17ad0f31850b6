namespace SelviNia
{
    // Only constructed at start; nothing in the program reads from it.
    public class DrawString
    {
    }
}
