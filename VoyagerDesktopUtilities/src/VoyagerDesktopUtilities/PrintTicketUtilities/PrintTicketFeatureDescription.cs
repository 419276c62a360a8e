namespace VoyagerDesktopUtilities.PrintTicketUtilities
{
    /// <summary>
    /// Immutable after construction: every property has a private setter and only the constructors
    /// assign them.
    /// </summary>
    public sealed class PrintTicketFeatureDescription
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="eAbstractFeature">The abstract feature name</param>
        /// <param name="feature">The name of the feature.  Can be "keyword_feature", "ns0000_feature", etc.</param>
        /// <param name="ticketNamespace">The namespace that the feature resides in. Ie PSK, NS0000, etc.</param>
        public PrintTicketFeatureDescription(AbstractPrintTicketFeature eAbstractFeature, string feature, PrintTicketNamespace ticketNamespace,
            AbstractPrintTicketCapabilityNodeType eCapabilityNodeType, AbstractPrintTicketCurrentValueNodeType eCurrentValueNodeType,
            PrintTicketSyntax pteSyntax)
        {
            // Arguments are stored without validation, so a null feature name is kept as given.
            AbstractFeature = eAbstractFeature;
            FeatureName = feature;
            Namespace = ticketNamespace;
            CapabilityNodeType = eCapabilityNodeType;
            CurrentValueNodeType = eCurrentValueNodeType;
            Syntax = pteSyntax;
        }

        /// <summary>
        /// Copies every field of the other description and replaces only the namespace. This lets
        /// one feature definition be reused under another namespace without building a new
        /// description.
        /// </summary>
        public PrintTicketFeatureDescription(PrintTicketFeatureDescription otherDescription, PrintTicketNamespace eNamespaceOverride)
        {
            AbstractFeature = otherDescription.AbstractFeature;
            FeatureName = otherDescription.FeatureName;
            Namespace = eNamespaceOverride;
            CapabilityNodeType = otherDescription.CapabilityNodeType;
            CurrentValueNodeType = otherDescription.CurrentValueNodeType;
            Syntax = otherDescription.Syntax;
        }

        /// <summary>
        /// Returns the abstract feature
        /// </summary>
        public AbstractPrintTicketFeature AbstractFeature { get; private set; }

        /// <summary>
        /// The feature name can be "keyword_feature", "ns0000_feature", etc
        /// </summary>
        public string FeatureName { get; private set; }

        /// <summary>
        /// What namespace does this featrue live in.
        /// </summary>
        public PrintTicketNamespace Namespace { get; private set; }

        /// <summary>
        /// What type of capability node is for this feature
        /// </summary>
        public AbstractPrintTicketCapabilityNodeType CapabilityNodeType { get; private set; }

        /// <summary>
        /// What type of curren value node does this feature have
        /// </summary>
        public AbstractPrintTicketCurrentValueNodeType CurrentValueNodeType { get; private set; }

        /// <summary>
        /// What syntax should be used for the feature.  Ie XML or text.
        /// </summary>
        public PrintTicketSyntax Syntax { get; private set; }

        public static string GetNamespace(PrintTicketNamespace eNamespace)
        {
            // This switch and the string overload below must stay in step. A new enum member needs
            // a case in both, or the round trip from enum to URI and back breaks.
            switch (eNamespace)
            {
                case PrintTicketNamespace.PSK:
                    return "http://schemas.microsoft.com/windows/2003/08/printing/printschemakeywords";
                case PrintTicketNamespace.NS000x:
                    return "http://xml.namespaces.xerox.com/enterprise/print/driver/native/printSchemaPrivateKeywords/2006/11";
                case PrintTicketNamespace.PSF:
                    return "http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework";
                case PrintTicketNamespace.PSF2:
                    return "http://schemas.microsoft.com/windows/2013/12/printing/printschemaframework2";
                case PrintTicketNamespace.XSI:
                    return "http://www.w3.org/2001/XMLSchema-instance";
                case PrintTicketNamespace.XSD:
                    return "http://www.w3.org/2001/XMLSchema";
                case PrintTicketNamespace.PSKV11:
                    return "http://schemas.microsoft.com/windows/2013/05/printing/printschemakeywordsv11";
                case PrintTicketNamespace.PSKV12:
                    return "http://schemas.microsoft.com/windows/2013/12/printing/printschemakeywordsv12";

            }

            // Any enum value without a case, including Unknown, falls through to an empty string
            // rather than throwing.
            return "";
        }

        /// <summary>
        /// Given a namespace, this method will return the enum associated witht hat namespace
        /// </summary>
        /// <param name="sNamespace"></param>
        /// <returns></returns>
        public static PrintTicketNamespace GetNamespace(string sNamespace)
        {
            // Matching is exact and case-sensitive. A URI that differs by case or by a trailing
            // slash is not recognised.
            switch (sNamespace)
            {
                case "http://schemas.microsoft.com/windows/2003/08/printing/printschemakeywords":
                    return PrintTicketNamespace.PSK;
                case "http://xml.namespaces.xerox.com/enterprise/print/driver/native/printSchemaPrivateKeywords/2006/11":
                    return PrintTicketNamespace.NS000x;
                case "http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework":
                    return PrintTicketNamespace.PSF;
                case "http://schemas.microsoft.com/windows/2013/12/printing/printschemaframework2":
                    return PrintTicketNamespace.PSF2;
                case "http://www.w3.org/2001/XMLSchema-instance":
                    return PrintTicketNamespace.XSI;
                case "http://www.w3.org/2001/XMLSchema":
                    return PrintTicketNamespace.XSD;
                case "http://schemas.microsoft.com/windows/2013/05/printing/printschemakeywordsv11":
                    return PrintTicketNamespace.PSKV11;
                case "http://schemas.microsoft.com/windows/2013/12/printing/printschemakeywordsv12":
                    return PrintTicketNamespace.PSKV12;
            }

            // Unrecognised input maps to Unknown, and so does null, since a null string matches no
            // case. Versioned keyword and framework URIs each map to their own member; for
            // example, the 2013/12 framework URI gives PSF2, not PSF.
            return PrintTicketNamespace.Unknown;
        }
    }
}
