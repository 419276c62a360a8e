namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// A piece of presentation that a molecule hands to its container. Molecules show, hide,
    /// validate and (de)activate their tiles through this interface.
    /// </summary>
    public interface ITile
    {
        bool IsHidden { get; set; }

        bool IsValid();

        void Activate();

        void Deactivate();
    }
}
