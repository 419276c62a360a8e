namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    public class MultiPassHandler
    {
    }
}
