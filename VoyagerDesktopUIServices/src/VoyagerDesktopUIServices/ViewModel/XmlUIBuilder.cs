/*
 * Turns the UI data XML into molecule containers and answers lookups into its shared definitions.
 * The constructor loads the document once, caches the three definition sections and builds the
 * factory table. BuildUI then finds a container element by id, reads its attributes into
 * MoleculeContainerData, creates molecules column by column through CreateMolecule and the factory
 * table, and registers the result with the UI services. Feature-set, summary and restriction
 * queries go to FeatureSetReader and RestrictionReader, which get the same document and cached
 * elements. Ids that match nothing give null, and attribute values that are missing or don't parse
 * fall back to defaults instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

using CoreInterop;

using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;

using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using VoyagerDesktopUIServices.ViewModel.Molecules;

namespace VoyagerDesktopUIServices.ViewModel
{
    /// <summary>
    /// Builds the UI from the UI data XML. The document's root holds the shared definitions
    /// (option-definitions, summary-definitions, restriction-definitions, feature-set-order-lists,
    /// restriction-order-lists) and the containers: each child of "containers" is a window,
    /// dialog (it has a dialog-template), tab or child container, found by its id. A container
    /// lists its molecules by column:
    ///   &lt;container id="..." type="main-window|dialog|tab|molecule|..." layout="double-column" help-id="..."&gt;
    ///     &lt;column width="*" vertical-spacing="4"&gt;
    ///       &lt;molecule state-id="..."&gt;&lt;option-molecule-data&gt;...&lt;/option-molecule-data&gt;&lt;/molecule&gt;
    /// The *-molecule-data child of a molecule element picks the molecule; molecules without
    /// data name it with type="state" or type="product-mimic".
    /// </summary>
    public class XmlUIBuilder : IVDUIBuilder
    {
        /// <summary>
        /// Kept for the builder's lifetime. Every container lookup walks it again; no index by id
        /// is built.
        /// </summary>
        private readonly XDocument _uiDataDocument;
        private readonly XElement _optionDefinitionsElement;
        private readonly XElement _summaryDefinitionsElement;
        private readonly XElement _restrictionDefinitionsElement;
        private readonly IUIServices _uiServices;
        /// <summary>
        /// Keyed by the local name of a molecule's data element, for example
        /// "option-molecule-data". Built once in the constructor and only read afterwards.
        /// </summary>
        private readonly Dictionary<string, Func<XElement, string, SpecialPageContext, IMolecule>> _moleculeFactories;

        public XmlUIBuilder(Stream uiDataXml, IUIServices uiServices)
        {
            _uiServices = uiServices;
            // External entities and DTDs are not fetched while loading.
            using (XmlReader xmlReader = new XmlTextReader(uiDataXml) { XmlResolver = null, DtdProcessing = DtdProcessing.Ignore })
            {
                _uiDataDocument = XDocument.Load(xmlReader);
            }
            // A missing definitions section becomes an empty element that belongs to no document.
            // Molecule data and the readers therefore never receive null here; their lookups just
            // find nothing.
            _optionDefinitionsElement = _uiDataDocument.Root.Element("option-definitions") ?? new XElement("option-definitions");
            _summaryDefinitionsElement = _uiDataDocument.Root.Element("summary-definitions") ?? new XElement("summary-definitions");
            _restrictionDefinitionsElement = _uiDataDocument.Root.Element("restriction-definitions") ?? new XElement("restriction-definitions");
            _moleculeFactories = CreateMoleculeFactories();
        }

        /// <summary>
        /// Builds the molecules of the container, drops those that need not exist, and registers
        /// the container with the UI services (a tab's under its id in the special-page context).
        /// Windows and dialogs get their presentation at once; tab and child containers when their
        /// host tile exists (first activation or the host's BuildUI). Returns null for an unknown id.
        /// </summary>
        public MoleculeContainer BuildUI(string sContainerId)
        {
            // FindContainerElement gives null both for an unknown id and for a document without a
            // "containers" element.
            XElement containerElement = FindContainerElement(sContainerId);
            if (containerElement == null)
            {
                ObrefenDebug.Assert(false, "No UI data for container " + sContainerId);
                // Apart from the debug assertion, the caller only sees null, so callers of BuildUI
                // must check for it.
                return null;
            }

            // The context covers the whole build, and disposing it through using also ends it on
            // the early paths inside.
            using (new ObrefenExecutionContext(ExecutionContextEnum.EC_UI_CREATION, "{0}", sContainerId))
            {
                // The data is read first because its Context is passed to every molecule, and tab
                // and child-container molecule data use it.
                MoleculeContainerData data = ReadContainerData(containerElement);

                List<XElement> columnElements = containerElement.Elements("column").ToList();
                if (columnElements.Count == 0)
                {
                    // With no column elements, the container itself acts as one column, so its
                    // direct molecule children are built. data.Columns stays empty in that case,
                    // while moleculesByColumn holds one list.
                    columnElements.Add(containerElement);
                }

                List<List<IMolecule>> moleculesByColumn = new List<List<IMolecule>>();
                foreach (XElement columnElement in columnElements)
                {
                    // The column's vertical-spacing is only the default. A molecule's own
                    // attribute wins through the ?? below, and with neither present null is passed
                    // on.
                    string columnSpacing = (string)columnElement.Attribute("vertical-spacing");
                    List<IMolecule> column = new List<IMolecule>();
                    foreach (XElement moleculeElement in columnElement.Elements("molecule"))
                    {
                        IMolecule molecule = CreateMolecule(moleculeElement, (string)moleculeElement.Attribute("vertical-spacing") ?? columnSpacing, data.Context);
                        if (molecule == null)
                        {
                            // Null comes from CreateMolecule when a molecule has no data element
                            // or an unknown kind. Such molecules are left out with no other
                            // effect.
                            continue;
                        }
                        // Left out as TabMolecule leaves out a tab, not disposed: a molecule whose
                        // feature the model lacks made no binding, which OnDispose expects.
                        if (molecule.NeedsToExist() == MoleculeBase.NeedsToExistEnum.NO)
                        {
                            continue;
                        }
                        column.Add(molecule);
                    }
                    // A column whose molecules were all dropped is still added as an empty list,
                    // so column positions keep matching the column elements.
                    moleculesByColumn.Add(column);
                }

                MoleculeContainer container = new MoleculeContainer(data, moleculesByColumn, _uiServices);
                string registeredId = sContainerId;
                if (data.ContainerType == ContainerType.TAB)
                {
                    // A tab is registered under its id plus the suffix for the current
                    // special-page context, so the same tab built in different contexts gets
                    // separate entries: "tab-a" becomes "tab-a" followed by that context's suffix.
                    // Other container types keep the plain id.
                    registeredId += _uiServices.GetPresentationProvider().GetSpecialPageSuffix(data.Context);
                }
                // The container is registered before any presentation is set up, so it can already
                // be found by id at that point.
                _uiServices.AddMoleculeContainer(registeredId, container);

                if (data.ContainerType == ContainerType.MAIN_WINDOW || data.ContainerType == ContainerType.DIALOG)
                {
                    // Tab, child (MOLECULE) and any other container types skip this here.
                    container.InitializeContainerPresentation();
                }
                return container;
            }
        }

        public MoleculeContainerData GetDataForContainer(string sContainerId)
        {
            XElement containerElement = FindContainerElement(sContainerId);
            // Builds new data on each call, and its Context is whatever special-page context is
            // current at that moment.
            return containerElement == null ? null : ReadContainerData(containerElement);
        }

        public DialogData GetDataForDialog(string sContainerId)
        {
            XElement containerElement = FindContainerElement(sContainerId);
            // DialogData is built from any container element with this id, whether or not it has a
            // dialog-template.
            return containerElement == null ? null : new DialogData(containerElement);
        }

        public List<FeatureSetEnum> GetOrderedFeatureSets(string featureSetOrderingId)
        {
            // The whole document is passed, so the reader finds the named list among
            // feature-set-order-lists itself.
            return FeatureSetReader.GetOrderedFeatureSets(featureSetOrderingId, _uiDataDocument);
        }

        public SummaryData GetSummaryDataForFeatureSet(string featureSetOrderingId, string featureSetId)
        {
            return FeatureSetReader.GetSummaryDataForFeatureSet(featureSetOrderingId, featureSetId, _uiDataDocument, _optionDefinitionsElement, _summaryDefinitionsElement);
        }

        public Dictionary<FeatureIdentifierClr, RestrictionData> GetRestrictionData(string restrictionOrderingId)
        {
            // The returned dictionary is keyed by feature; the order the name suggests comes from
            // RestrictionReader.
            return RestrictionReader.GetOrderedListOfRestrictions(restrictionOrderingId, _uiDataDocument, _optionDefinitionsElement, _restrictionDefinitionsElement);
        }

        private XElement FindContainerElement(string sContainerId)
        {
            XElement containersElement = _uiDataDocument.Root.Element("containers");
            if (containersElement == null || sContainerId == null)
            {
                return null;
            }
            // Only direct children of "containers" are searched, and their element name is not
            // checked. With duplicate ids the first in document order wins.
            return containersElement.Elements().FirstOrDefault(element => (string)element.Attribute("id") == sContainerId);
        }

        /// <summary>
        /// Attribute names map to the enums by upper-casing and turning '-' into '_'
        /// ("double-column" is DOUBLE_COLUMN). A dialog-template makes a DIALOG; without a type a
        /// container is a child (MOLECULE) container.
        /// </summary>
        private MoleculeContainerData ReadContainerData(XElement containerElement)
        {
            MoleculeContainerData data = new MoleculeContainerData();
            data.ContainerId = (string)containerElement.Attribute("id");
            data.HelpId = (string)containerElement.Attribute("help-id");
            // A dialog-template overrides any type attribute. Otherwise type="main-window" reads
            // as MAIN_WINDOW and type="tab" as TAB, and a missing or unknown type gives MOLECULE.
            data.ContainerType = containerElement.Attribute("dialog-template") != null
                ? ContainerType.DIALOG
                : ReadEnum((string)containerElement.Attribute("type"), ContainerType.MOLECULE);
            data.ContainerLayoutType = ReadEnum((string)containerElement.Attribute("layout"), ContainerLayoutType.SINGLE_COLUMN);

            ISpecialPagesServices specialPagesServices = _uiServices.GetSpecialPagesServices();
            // Without special-pages services the context is NONE. Tabs then register under the id
            // plus NONE's suffix.
            data.Context = specialPagesServices != null ? specialPagesServices.CurrentContext : SpecialPageContext.NONE;

            // The boolean attributes are false when missing or not parseable, and the integer ones
            // below are 0 then (see ReadBool and ReadInt).
            data.UseTransparentBorder = ReadBool(containerElement, "use-transparent-border");
            data.UseTransparentBackground = ReadBool(containerElement, "use-transparent-background");
            data.CollapseMarginsBetweenColumns = ReadBool(containerElement, "collapse-margins-between-columns");
            data.SuppressMargins = ReadBool(containerElement, "suppress-margins");
            data.LeftMargin = ReadInt(containerElement, "left-margin");
            data.RightMargin = ReadInt(containerElement, "right-margin");
            data.TopMargin = ReadInt(containerElement, "top-margin");
            data.BottomMargin = ReadInt(containerElement, "bottom-margin");
            data.Padding = ReadInt(containerElement, "padding");
            data.VerticalSpacing = ReadInt(containerElement, "vertical-spacing");
            data.Height = ReadInt(containerElement, "height");

            data.Columns = new List<ColumnData>();
            foreach (XElement columnElement in containerElement.Elements("column"))
            {
                ColumnData column = new ColumnData();
                column.Width = (string)columnElement.Attribute("width");
                column.HorizontalAlignment = (string)columnElement.Attribute("horizontal-alignment");
                // The spacing is handed over as the raw attribute string, which may be null;
                // ColumnData does the parsing.
                column.setVerticalSpacing((string)columnElement.Attribute("vertical-spacing"));
                data.Columns.Add(column);
            }
            return data;
        }

        /// <summary>
        /// The molecule for each kind of molecule data, by the data element's name. Each is made
        /// in a method of its own, so only the kinds a UI data file uses are loaded.
        /// </summary>
        private Dictionary<string, Func<XElement, string, SpecialPageContext, IMolecule>> CreateMoleculeFactories()
        {
            // Every lambda receives the molecule element, not its data element, and the data
            // classes look for their own child in it. Only the child-container and tab data use
            // the context.
            return new Dictionary<string, Func<XElement, string, SpecialPageContext, IMolecule>>
            {
                { "option-molecule-data", (element, spacing, ctx) => new OptionMolecule(new OptionMoleculeData(element, _optionDefinitionsElement, spacing), _uiServices) },
                { "feature-summary-molecule-data", (element, spacing, ctx) => new SummaryMolecule(new SummaryMoleculeData(element, _optionDefinitionsElement, spacing), _uiServices) },
                { "spin-molecule-data", (element, spacing, ctx) => new SpinMolecule(new SpinMoleculeData(element, spacing), _uiServices) },
                { "text-molecule-data", (element, spacing, ctx) => new TextMolecule(new TextMoleculeData(element, spacing), _uiServices) },
                { "text-edit-molecule-data", (element, spacing, ctx) => new TextEditMolecule(new TextEditMoleculeData(element, spacing), _uiServices) },
                { "dimension-molecule-data", (element, spacing, ctx) => new DimensionMolecule(new DimensionMoleculeData(element, spacing), _uiServices) },
                { "image-molecule-data", (element, spacing, ctx) => new ImageMolecule(new ImageMoleculeData(element, spacing), _uiServices) },
                { "button-molecule-data", (element, spacing, ctx) => new ButtonMolecule(new ButtonMoleculeData(element, spacing), _uiServices) },
                { "masked-test-entry-molecule-data", (element, spacing, ctx) => new MaskedTextEntryMolecule(new MaskedTextEntryMoleculeData(element, spacing), _uiServices) },
                { "observer-molecule-data", (element, spacing, ctx) => new ObserverMolecule(new ObserverMoleculeData(element, spacing), _uiServices) },
                { "time-molecule-data", (element, spacing, ctx) => new TimeMolecule(new TimeMoleculeData(element, spacing), _uiServices) },
                { "featureless-molecule-data", (element, spacing, ctx) => new FeaturelessMolecule(new FeaturelessMoleculeData(element, _optionDefinitionsElement, spacing), _uiServices) },
                { "passcode-molecule-data", (element, spacing, ctx) => new PasscodeMolecule(new PasscodeMoleculeData(element, spacing), _uiServices) },
                { "slider-molecule-data", (element, spacing, ctx) => new SliderMolecule(new SliderMoleculeData(element, spacing), _uiServices) },
                { "child-container-molecule-data", (element, spacing, ctx) => new ChildContainerMolecule(new ChildContainerMoleculeData(element, spacing, ctx), _uiServices) },
                { "fork-container-molecule-data", (element, spacing, ctx) => new ForkContainerMolecule(new ForkContainerMoleculeData(element, spacing), _uiServices) },
                { "summary-with-menu-molecule-data", (element, spacing, ctx) => new SummaryWithMenuMolecule(new SummaryWithMenuMoleculeData(element, _optionDefinitionsElement, _summaryDefinitionsElement, spacing), _uiServices) },
                { "tab-molecule-data", (element, spacing, ctx) => new TabMolecule(new TabMoleculeData(element, spacing, ctx), _uiServices) },
            };
        }

        private IMolecule CreateMolecule(XElement moleculeElement, string verticalSpacing, SpecialPageContext context)
        {
            // The type attribute is checked before any data child, so a "state" or "product-mimic"
            // molecule ignores its data element. Any other type value falls through to the data
            // lookup.
            switch ((string)moleculeElement.Attribute("type"))
            {
                case "state":
                    // With no state-id attribute, StateMolecule receives null.
                    return new StateMolecule((string)moleculeElement.Attribute("state-id"), _uiServices);
                case "product-mimic":
                    return new ProductMimicMolecule(_uiServices);
            }

            // The first child whose local name ends in "-molecule-data" decides the kind; any
            // namespace on it is ignored. Further data children are not read.
            XElement dataElement = moleculeElement.Elements().FirstOrDefault(element => element.Name.LocalName.EndsWith("-molecule-data"));
            if (dataElement == null)
            {
                ObrefenDebug.Assert(false, "Molecule without molecule data: " + moleculeElement);
                return null;
            }

            Func<XElement, string, SpecialPageContext, IMolecule> createMolecule;
            if (_moleculeFactories.TryGetValue(dataElement.Name.LocalName, out createMolecule))
            {
                // Passes moleculeElement, which holds the data element; the molecule data
                // constructors read from it.
                return createMolecule(moleculeElement, verticalSpacing, context);
            }
            ObrefenDebug.Assert(false, "Unknown molecule data: " + dataElement.Name.LocalName);
            return null;
        }

        private static T ReadEnum<T>(string value, T defaultValue) where T : struct
        {
            T result;
            // Hyphens become underscores and case is ignored, so "double-column" and
            // "Double_Column" both give DOUBLE_COLUMN. Enum.TryParse also accepts numeric strings,
            // including values that no name defines.
            if (value != null && Enum.TryParse(value.Replace('-', '_'), true, out result))
            {
                return result;
            }
            return defaultValue;
        }

        private static bool ReadBool(XElement element, string attributeName)
        {
            bool result;
            // Only a value that bool.TryParse reads as true gives true, for example "true" or
            // "True". "1", "yes" and a missing attribute give false.
            return bool.TryParse((string)element.Attribute(attributeName), out result) && result;
        }

        private static int ReadInt(XElement element, string attributeName)
        {
            int result;
            // A missing attribute, text or a value outside the int range all give 0. Negative
            // numbers are kept as they are.
            return int.TryParse((string)element.Attribute(attributeName), out result) ? result : 0;
        }
    }
}
