/*
 * Builds the settings for one numeric spin control from the "spin-molecule-data" child of a
 * molecule element. Feature, toast message, four labels and an image come through DataUtility,
 * state-id and job-context-only come from the molecule element itself, and layout and decimal
 * options come from an optional params element. Parse errors end initialization at the failing
 * step and are reported through ObrefenDebug.Assert, leaving later properties at their defaults.
 */
using System;
using System.Xml.Linq;
using Obrefen.Printers.Extensions.Common.Utility;

using CoreInterop;
using System.Globalization;

namespace Obrefen.Printers.Extensions.Common.Data
{
    public class SpinMoleculeData
    {
        /// <summary>
        /// NORMAL is used unless the presentation attribute in params is exactly
        /// number-in-sequence.
        /// </summary>
        public enum PresentationType
        {
            NORMAL,
            NUMBER_IN_SEQUENCE
        }

        public FeatureIdentifierClr Feature { get; set; }
        public StringData Label { get; set; }
        public StringData SecondaryLabel { get; set; }
        public StringData RangeLabel { get; set; }
        public StringData Label3 { get; set; }
        public ImageData Image { get; set; }
        public string StateId { get; set; }
        public string VerticalSpacing { get; set; }
        public bool ShowRangeLabel { get; set; }
        public bool UseVerticalLayout { get; set; }
        public bool UseDecimals { get; set; }
        public int DecimalPlaces { get; set; }
        public double DecimalIncrement { get; set; }
        public bool IsJobContextOnly { get; set; } = false;
        public bool ShowSpecifiedCheckbox { get; set; } = false;
        public bool DoNotOverrideUnspecifiedString { get; set; } = false;
        public int Width { get; set; }
        public int LeftMargin { get; set; }
        public int RightMargin { get; set; }
        public PresentationType Presentation { get; set; }
        public StringData ToastMessage { get; set; }

        /// <summary>
        /// VerticalSpacing is stored unchanged; every other value comes from InitializeFromXml.
        /// </summary>
        public SpinMoleculeData(XElement xMoleculeElement, string verticalSpacing = null)
        {
            this.VerticalSpacing = verticalSpacing;
            
            InitializeFromXml(xMoleculeElement);
        }

        private void InitializeFromXml(XElement xMoleculeElement)
        {
            try
            {
                XElement xmolchild = xMoleculeElement.Element("spin-molecule-data");

                Feature = DataUtility.ReadFeatureFromParentElement(xmolchild);

                ToastMessage = DataUtility.ReadToastMessageFromParentElement(xmolchild);

                Label = DataUtility.ReadStringDataFromGrandparentElement(xmolchild, "label", true);
               
                SecondaryLabel = DataUtility.ReadStringDataFromGrandparentElement(xmolchild, "secondary-label", true);
                
                RangeLabel = DataUtility.ReadStringDataFromGrandparentElement(xmolchild, "range-label", true);
               
                Label3 = DataUtility.ReadStringDataFromGrandparentElement(xmolchild, "label3", true);
               
                Image = DataUtility.ReadImageFromParent(xmolchild);


                // state-id and job-context-only are read before params, so a malformed params
                // attribute cannot lose them.
                XAttribute xa = xMoleculeElement.Attribute("state-id");
                if (xa != null)
                {
                    StateId = xa.Value;
                }

                var xa1 = xMoleculeElement.Attribute("job-context-only");
                if (xa1 != null)
                {
                    // Only the exact lowercase text true sets IsJobContextOnly; "True" gives
                    // false.
                    IsJobContextOnly = xa1.Value == "true" ? true : false;
                }
                else
                {
                    IsJobContextOnly = false;
                }

                XElement xp = xmolchild.Element("params");
                if (xp != null)
                {
                    XAttribute xa_src = xp.Attribute("showRangeLabel");
                    // Each boolean flag is false unless its attribute exists and parses as true;
                    // malformed text throws and ends parsing.
                    this.ShowRangeLabel = (xa_src != null && bool.Parse(xa_src.Value));

                    XAttribute xa_uvl = xp.Attribute("useVerticalLayout");
                    this.UseVerticalLayout = (xa_uvl != null && bool.Parse(xa_uvl.Value));

                    XAttribute xa_ud = xp.Attribute("useDecimals");
                    this.UseDecimals = (xa_ud != null && bool.Parse(xa_ud.Value));

                    XAttribute xa_dp = xp.Attribute("decimalPlaces");
                    this.DecimalPlaces = (xa_dp == null ? 0 : Int32.Parse(xa_dp.Value));

                    XAttribute xa_di = xp.Attribute("decimalIncrement");
                    // The increment is parsed with the invariant culture, so "0.5" means one half
                    // on any machine, while DecimalPlaces uses Int32.Parse with the current
                    // culture. A missing increment gives 1.
                    this.DecimalIncrement = (xa_di == null ? 1 : Double.Parse(xa_di.Value, CultureInfo.InvariantCulture));

                    XAttribute xa_ssc = xp.Attribute("show-specified-checkbox");
                    this.ShowSpecifiedCheckbox = (xa_ssc != null && bool.Parse(xa_ssc.Value));

                    XAttribute xa_donous = xp.Attribute("do-not-override-unspecified-string");
                    this.DoNotOverrideUnspecifiedString = (xa_donous != null && bool.Parse(xa_donous.Value));

                    XAttribute xa_l_s = xp.Attribute("leftMargin");
                    // Margins are assigned only when their attribute exists; otherwise, and in the
                    // no-params branch, they remain 0.
                    if (xa_l_s != null)
                    {
                        this.LeftMargin = xa_l_s == null ? 0 : Int32.Parse(xa_l_s.Value);
                    }

                    XAttribute xa_r_s = xp.Attribute("rightMargin");
                    if (xa_r_s != null)
                    {
                        this.RightMargin = xa_r_s == null ? 0 : Int32.Parse(xa_r_s.Value);
                    }

                    XAttribute xa_w_s = xp.Attribute("width");
                    // With params present but no width attribute, Width is 0; only a missing
                    // params element gives the 80 set below.
                    this.Width = (xa_w_s == null ? 0 : Int32.Parse(xa_w_s.Value));

                    XAttribute xa_p_s = xp.Attribute("presentation");
                    if (xa_p_s != null)
                    {
                        string pres = xa_p_s.Value;
                        if (pres == "number-in-sequence")
                        {
                            Presentation = PresentationType.NUMBER_IN_SEQUENCE;
                        }
                        else
                        {
                            Presentation = PresentationType.NORMAL;
                        }
                    }
                    else
                    {
                        Presentation = PresentationType.NORMAL;
                    }
                    
                }
                else
                {
                    // DoNotOverrideUnspecifiedString and the margins are not assigned in this
                    // branch and stay false and 0.
                    this.ShowRangeLabel = false;
                    this.UseVerticalLayout = false;
                    this.UseDecimals = false;
                    this.DecimalPlaces = 0;
                    this.DecimalIncrement = 1;
                    this.ShowSpecifiedCheckbox = false;
                    this.Width = 80;
                    Presentation = PresentationType.NORMAL;
                }
                 
            }
            catch
            {
                // The exception is swallowed here. Properties assigned before the failure keep
                // their XML values, and the rest keep their defaults.
                ObrefenDebug.Assert(false, "Error initializing SpinMoleculeData");
            }
        }
    }
}
