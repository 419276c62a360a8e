namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    public class FaxHandler
    {
    }
}
