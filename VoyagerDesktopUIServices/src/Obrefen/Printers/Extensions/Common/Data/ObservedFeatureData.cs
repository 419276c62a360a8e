/*
 * Holds one observed-feature entry: its id, parsed feature identifier and whether it is required.
 */
using System.Xml.Linq;
using CoreInterop;

using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Data
{
    public class ObservedFeatureData
    {
        public string Id { get; set; }
        public FeatureIdentifierClr Feature { get; set; }
        public bool IsRequired { get; set; }
    }
}
