/*
 * Reads a text label's settings from an XML molecule element at construction into public
 * properties. InitializeFromXml takes the inner text-molecule-data element and reads its text
 * through DataUtility. It then reads the params attributes for style, margins, line mode, screen
 * reader, needs-to-exist and teaching tip options, then state-id and job-context-only from the
 * outer element, and the optional feature last. Missing optional attributes get defaults. A
 * missing style or params element, or a malformed number or boolean, throws and is caught as a
 * debug assertion, which leaves later fields unset.
 */
using System;
using System.Xml.Linq;
using CoreInterop;

using Obrefen.Printers.Extensions.Common;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.Data
{
    /// <summary>
    /// Settings for a plain text label, including style, margins, line mode, screen reader and
    /// teaching tip options.
    /// </summary>
    public class TextMoleculeData
    {

        //Poroperties
        public StringData Text { get; set; }
        public string Style { get; set; }
        public string DisabledStyle { get; set; }
        public string NumberOfLines { get; set; }

        public string StateId { get; set; }
        public string VerticalSpacing { get; set; }

        public int LeftMargin { get; set; }
        public int RightMargin { get; set; }
        public bool IsJobContextOnly { get; set; }

        public FeatureIdentifierClr Feature { get; set; }

        /// <summary>
        /// Nullable so that "not specified" stays distinct from every enum value.
        /// </summary>
        public Molecules.MoleculeBase.NeedsToExistEnum? NeedsToExistFlag { get; set; }
        public bool IsScreenReaderAccessible { get; set; }

        /// <summary>
        /// Has three states: null when is-one-touch-only is absent, otherwise the parsed true or
        /// false. Any text other than true or false, in any case, throws.
        /// </summary>
        public bool? IsOneTouchOnly { get; set; }

        //Teaching tip
        public string TeachingTipId { get; set; }
        public bool TeachingTipViaInfoButton { get; set; }

        /// <summary>
        /// verticalSpacing defaults to null and is stored before parsing, so it is kept even when
        /// reading the XML fails.
        /// </summary>
        public TextMoleculeData(XElement xMoleculeElement, string verticalSpacing = null)
        {
            this.VerticalSpacing = verticalSpacing;

            InitializeFromXml(xMoleculeElement);
        }

        private void InitializeFromXml(XElement xMoleculeElement)
        {
            try
            {

                var firstObject = xMoleculeElement.Element("text-molecule-data");

                // Text is read before params, so it survives a later params error.
                this.Text = DataUtility.ReadStringDataFromGrandparentElement(firstObject, "text", false);

                XElement paramsElement = firstObject.Element("params");
                this.Style = paramsElement.Attribute("style").Value;
                // disabled-style is optional and stays null when absent, while style is required
                // and throws if missing.
                this.DisabledStyle = paramsElement.Attribute("disabled-style")?.Value;

                var leftMargin = paramsElement.Attribute("leftMargin");
                // Int32.Parse means "8" gives 8, while "8px" throws and stops the remaining reads,
                // including Feature.
                this.LeftMargin = (leftMargin == null) ? 0 : Int32.Parse(leftMargin.Value);

                var rightMargin = paramsElement.Attribute("rightMargin");
                this.RightMargin = (rightMargin == null) ? 0 : Int32.Parse(rightMargin.Value);

                var isOneTouchOnly = paramsElement?.Attribute("is-one-touch-only");
                if (isOneTouchOnly != null)
                    this.IsOneTouchOnly = Boolean.Parse(isOneTouchOnly.Value);
                else
                    this.IsOneTouchOnly = null;

                var attNumberofLines = paramsElement.Attribute("numberOfLines");
                if (attNumberofLines != null)
                {
                    this.NumberOfLines = attNumberofLines.Value;
                }
                else if (attNumberofLines == null)
                {
                    // Line mode defaults to "single" when not given; any given text is kept as is.
                    this.NumberOfLines = "single";
                }

                var attScreenReadable = paramsElement.Attribute("screen-readable");
                if (attScreenReadable != null)
                {
                    // Only exact "true" enables this; when absent the flag keeps its default of
                    // false.
                    this.IsScreenReaderAccessible = (attScreenReadable.Value == "true");
                }

                // Unknown needs-to-exist values leave the flag null, the same as when the
                // attribute is absent.
                this.NeedsToExistFlag = null;
                var needsToExist = paramsElement.Attribute("needs-to-exist");
                if (needsToExist != null)
                {
                    // Matching is exact and case-sensitive, so "Yes" leaves the flag null.
                    switch (needsToExist.Value)
                    {
                        case "conditional":
                            this.NeedsToExistFlag = Molecules.MoleculeBase.NeedsToExistEnum.CONDITIONAL;
                            break;
                        case "yes":
                            this.NeedsToExistFlag = Molecules.MoleculeBase.NeedsToExistEnum.YES;
                            break;
                        case "not-if-restricted":
                            this.NeedsToExistFlag = Molecules.MoleculeBase.NeedsToExistEnum.NOT_IF_RESTRICTED;
                            break;
                        default:
                            break;
                    }
                }

                var attTeachingTip = paramsElement.Attribute("teaching-tip");
                // Null when absent, while an empty attribute gives an empty string rather than
                // null.
                this.TeachingTipId = (attTeachingTip != null) ? attTeachingTip.Value : null;

                this.TeachingTipViaInfoButton = false;
                var attTeachingTipViaInfo = paramsElement.Attribute("teaching-tip-via-info-button");
                if (attTeachingTipViaInfo != null)
                {
                    // Unlike screen-readable, this uses Boolean.Parse, so "True" is accepted but
                    // "yes" throws and aborts the rest of the reading.
                    this.TeachingTipViaInfoButton = Boolean.Parse(attTeachingTipViaInfo.Value);
                }

                // state-id and job-context-only come from the outer molecule element rather than
                // from text-molecule-data.
                var attStateId = xMoleculeElement.Attribute("state-id");
                if (attStateId != null)
                {
                    this.StateId = attStateId.Value;
                }

                var jobContextOnlyAttr = xMoleculeElement.Attribute("job-context-only");
                if (jobContextOnlyAttr != null)
                {
                    // Only the exact text "true" sets it, so "True" gives false without throwing.
                    this.IsJobContextOnly = jobContextOnlyAttr.Value == "true";
                }
                else
                {
                    this.IsJobContextOnly = false;
                }

                // Read last, so any earlier parse error leaves Feature unset.
                this.Feature = DataUtility.ReadOptionalFeatureFromParentElement("feature", firstObject);
            }
            catch
            {
                ObrefenDebug.Assert(false, "Error initializing TextMoleculeData");
            }
        }
    }
}
