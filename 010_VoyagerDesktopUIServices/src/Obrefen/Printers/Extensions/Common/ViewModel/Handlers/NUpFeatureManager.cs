namespace Obrefen.Printers.Extensions.Common.ViewModel.Handlers
{
    public class NUpFeatureManager
    {
    }
}
