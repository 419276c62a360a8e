namespace VoyagerDesktopUIServices.ViewModel
{
    public class ALFileUtility
    {
    }
}
