/*
 * Builds a tab-molecule description from an XML element. It reads display settings from the
 * "params" element under the "tab-molecule-data" child and turns every descendant "tab" element
 * into a TabData entry. The constructor sets vertical spacing and a STACK container default, then
 * InitializeFromXml fills in the rest. Any exception while parsing is caught and reported through
 * a debug assertion, so the object keeps whatever was set before the failure. Tab images are
 * swapped for high-contrast variants when the system is in high-contrast mode.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using System.Windows;

namespace VoyagerDesktopUIServices.ViewModel.Data
{
  public class TabMoleculeData
  {
    /// <summary>
    /// Created once and exposed by reference through TabData, so callers can change its contents.
    /// Parsing only appends to it.
    /// </summary>
    private List<TabData> _tabData = new List<TabData>();

    public List<TabData> TabData
    {
      get { return _tabData; }
    }

    public string StateId { get; set; }

    public TabStyleType StyleType { get; set; }

    public int Height { get; set; }

    public string VerticalSpacing { get; set; }

    public TabBackgroundStyle BackgroundStyle { get; set; }

    public Obrefen.Printers.Extensions.Common.Molecules.MoleculeBase.NeedsToExistEnum? NeedsToExistFlag { get; set; }

    public TabContainerType ContainerType { get; set; }

    #region Status Strategy
    public TabStatusStrategy StatusStrategy { get; set; }
    #endregion

    #region Summary Tab Mode
    public bool TrackCurrentTabId { get; set; }

    public string SummaryTabId { get; set; }
    #endregion

    public TabMoleculeData(XElement xMoleculeElement, string verticalSpacing, SpecialPageContext context)
    {
      VerticalSpacing = verticalSpacing;
      // Set before parsing because InitializeFromXml only changes it to DOCK when container-type
      // is exactly "dock", so STACK stays the default otherwise.
      ContainerType = TabContainerType.STACK;
      InitializeFromXml(xMoleculeElement, context);
    }

    private void InitializeFromXml(XElement xMoleculeElement, SpecialPageContext context)
    {
      try
      {
        // state-id is read from the outer element, not from this child. If the child or its
        // "params" element is missing, a NullReferenceException is caught below, and StateId may
        // already have been assigned.
        XElement xElement = xMoleculeElement.Element("tab-molecule-data");
        XAttribute xAttribute = xMoleculeElement.Attribute("state-id");
        if (xAttribute != null)
        {
          StateId = xAttribute.Value;
        }
        XElement paramsElement = xElement.Element("params");
        XAttribute entry = paramsElement.Attribute("height");
        // height and style are required. A missing attribute or a non-integer height throws, so
        // parsing stops here, no tabs are read and the later properties keep their unset values.
        Height = System.Int32.Parse(entry.Value);
        var styleAttribute = paramsElement.Attribute("style");
        var style = styleAttribute.Value;
        switch (style)
        {
          case "text-on-top":
            StyleType = TabStyleType.TEXT_ON_TOP;
            break;
          case "image-on-top":
            StyleType = TabStyleType.IMAGE_ON_TOP;
            break;
          case "image-on-bottom":
            StyleType = TabStyleType.IMAGE_ON_BOTTOM;
            break;
          default:
            // An unknown style only asserts and parsing continues, leaving StyleType at its
            // default enum value; every tab then copies that value.
            ObrefenDebug.Assert(false, "Unknown tab style: " + style);
            break;
        }

        BackgroundStyle = TabBackgroundStyle.NORMAL;
        XAttribute backgroundStyleAttribute = paramsElement.Attribute("background-style");
        if (backgroundStyleAttribute != null)
        {
          var bgStyle = backgroundStyleAttribute.Value;
          if (bgStyle == "gradient")
          {
            BackgroundStyle = TabBackgroundStyle.GRADIENT;
          }
        }

        // Values other than "conditional" or "yes", such as "no", leave the flag null.
        NeedsToExistFlag = null;
        XAttribute needsToExist = paramsElement.Attribute("needs-to-exist");
        if (needsToExist != null)
        {
          switch (needsToExist.Value)
          {
            case "conditional":
              NeedsToExistFlag = Obrefen.Printers.Extensions.Common.Molecules.MoleculeBase.NeedsToExistEnum.CONDITIONAL;
              break;
            case "yes":
              NeedsToExistFlag = Obrefen.Printers.Extensions.Common.Molecules.MoleculeBase.NeedsToExistEnum.YES;
              break;
          }
        }

        XAttribute containerTypeAttribute = paramsElement.Attribute("container-type");
        if (containerTypeAttribute != null)
        {
          var containerType = containerTypeAttribute.Value;
          if (containerType == "dock")
          {
            ContainerType = TabContainerType.DOCK;
          }
        }

        // The comparison is exact and case-sensitive, so "Disable" keeps HIDE_IF_NOT_PRESENT.
        StatusStrategy = TabStatusStrategy.HIDE_IF_NOT_PRESENT;
        XAttribute statusStrategyAttribute = paramsElement.Attribute("status-strategy");
        if (statusStrategyAttribute != null)
        {
          var statusStrategy = statusStrategyAttribute.Value;
          if (statusStrategy == "disable")
          {
            StatusStrategy = TabStatusStrategy.DISABLE_IF_NOT_PRESENT;
          }
        }

        XAttribute summaryTabIdAttribute = paramsElement.Attribute("summary-tab-id");
        if(summaryTabIdAttribute != null)
        {
          SummaryTabId = summaryTabIdAttribute.Value;
        }

        TrackCurrentTabId = false;
        XAttribute trackCurrentTabAttribute = paramsElement.Attribute("track-current-tab");
        if (trackCurrentTabAttribute != null)
        {
          // bool.Parse accepts "true" or "false" in any case. Other text throws, which aborts
          // parsing before any tabs are read.
          TrackCurrentTabId = bool.Parse(trackCurrentTabAttribute.Value);
        }

        // get a list of all tabs in the tab molecule
        IEnumerable<XElement> tabElements = xElement.Descendants("tab");

        // convert each tab XElement into TabData; add each TabData onto master TabData list
        foreach (XElement element in tabElements)
        {
          // Descendants finds "tab" elements at any depth, in document order. A tab without
          // container-id throws. The earlier tabs stay in the list, and this tab and the later
          // ones are dropped.
          TabData tabData = new TabData();
          // read in the container-id to use as its tab key
          tabData.ContainerId = element.Attribute("container-id").Value;
          tabData.Context = context;
          tabData.Label = DataUtility.ReadLabelFromParentElement(element);
          tabData.Image = DataUtility.ReadImageFromParent(element);
          if (tabData.Image != null)
          {
            // A null result means there is no high-contrast mapping, so the original source is
            // kept.
            string hcImage = GetHighContrastImage(tabData.Image.Source);
            if (hcImage != null)
            {
              tabData.Image.Source = hcImage;
            }
          }
          tabData.Action = DataUtility.ReadActionFromParent(element);
          tabData.StyleType = StyleType;
          this.TabData.Add(tabData);
        }
      }
      catch
      {
        ObrefenDebug.Assert(false, "Error initializing TabMoleculeData");
      }
    }
    /// <summary>
    /// Returns a replacement image name or null. It returns null whenever high contrast is off or
    /// the name is not one of the five listed.
    /// </summary>
    private string GetHighContrastImage(string imageName)
    {
      if (SystemParameters.HighContrast)
      {
        System.Windows.Media.Color windowColor = SystemColors.WindowColor;
        // Any window color other than pure white picks the _FFFFFF variants. For example, a window
        // color of (0,0,0) fails the R check and maps DeviceStatus_737373 to DeviceStatus_FFFFFF.
        // Pure white (255,255,255) picks the _000000 variants instead. The Permissions image maps
        // to the same name in both branches.
        if (windowColor.R != 255 || windowColor.G != 255 || windowColor.B != 255)
        {
          switch (imageName)
          {
            case "UI_Context_24_DeviceStatus_737373.png": return "UI_Context_24_DeviceStatus_FFFFFF.png";
            case "UI_Context_24_EarthSmart_737373.png": return "UI_Context_24_EarthSmart_FFFFFF.png";
            case "UI_Context_24_JobQueue_737373.png": return "UI_Context_24_JobQueue_FFFFFF.png";
            case "UI_Context_24_Notification_737373.png": return "UI_Context_24_Notification_FFFFFF.png";
            case "1PrntOpt_DeviceInfo_Permissions.png": return "1PrntOpt_DeviceInfo_Permissions_HighContrast.png";
          }
        }
        else
        {
          switch (imageName)
          {
            case "UI_Context_24_DeviceStatus_737373.png": return "UI_Context_24_DeviceStatus_000000.png";
            case "UI_Context_24_EarthSmart_737373.png": return "UI_Context_24_EarthSmart_000000.png";
            case "UI_Context_24_JobQueue_737373.png": return "UI_Context_24_JobQueue_000000.png";
            case "UI_Context_24_Notification_737373.png": return "UI_Context_24_Notification_000000.png";
            case "1PrntOpt_DeviceInfo_Permissions.png": return "1PrntOpt_DeviceInfo_Permissions_HighContrast.png";
          }
        }
      }
      return null;
    }
  }
}
