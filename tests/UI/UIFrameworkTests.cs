/*
 * Joins a handler session's data model to UIServices, a state manager and a context tracker, then
 * builds containers from inline UI data XML with XmlUIBuilder and checks what the molecules do.
 * The constructor makes three features supported and sets their starting values; each test then
 * builds a window through BuildMainWindow or its own builder, changes values through the session
 * and reads the bindings and tiles the recording presentation provider keeps. State rules are
 * added to the state manager and evaluated with InitializeState before the window is built.
 * Dispose releases the state manager before the session that owns the data model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using CoreInterop;
using Obrefen.Printers.Extensions.Common;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.ViewModel;
using VoyagerDesktopUIServices.Model;
using VoyagerDesktopUIServices.ViewModel;
using Tests.Handlers;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.UI
{
    /// <summary>
    /// The UI framework of 010 as the programs' UI managers join it: the data model of
    /// DataModelManagerDesktopBase over the engine, UIServices with the state manager and context
    /// tracker, XmlUIBuilder reading the UI data XML into molecules. The views are WPF, so the
    /// presentation provider here only records what the molecules hand it (their bindings) and
    /// the enabled state they give their tiles.
    /// </summary>
    public class UIFrameworkTests : IDisposable
    {
        /// <summary>
        /// One main window holding a single summary molecule with state id ui-orientation-summary;
        /// both of its lines name features the constructor makes supported, so the builder keeps
        /// the molecule, and the last test swaps the feature names by plain string replacement.
        /// </summary>
        private const string UIData =
            "<ui-data><containers>" +
            "<container id='main-window' type='main-window'><column>" +
            "<molecule state-id='ui-orientation-summary'><feature-summary-molecule-data>" +
            "<presentation>standard-summary</presentation><height>1</height><default-font-style>normal</default-font-style>" +
            "<summary-line type='selected-option'><feature>FEAT_MS_ORIENTATION</feature></summary-line>" +
            "<summary-line type='integer'><feature>FEAT_COPIES</feature></summary-line>" +
            "</feature-summary-molecule-data></molecule>" +
            "</column></container>" +
            "</containers></ui-data>";

        // A rule as StateRules.xml holds it: the orientation summary is disabled while the job is
        // stapled.
        private const string StapleRule =
            "<rule state-id='ui-orientation-summary'>" +
            "<if><attribute attribute-name='FEAT_STAPLE'/>" +
            "<operation test-value='equal-to'><value syntax='keyword'>VAL_STAPLE_ON</value></operation></if>" +
            "<restriction action='disable'/></rule>";

        /// <summary>
        /// Identifiers the constructor registers, reused for SetOption and matched by leaf enum in
        /// the assertions.
        /// </summary>
        private static readonly FeatureIdentifierClr Orientation = new FeatureIdentifierClr(FeatureEnum.FEAT_MS_ORIENTATION);
        private static readonly FeatureIdentifierClr Copies = new FeatureIdentifierClr(FeatureEnum.FEAT_COPIES);
        private static readonly FeatureIdentifierClr Staple = new FeatureIdentifierClr(FeatureEnum.FEAT_STAPLE);

        /// <summary>
        /// Owns the data model that every other field is built over; Dispose releases it last.
        /// </summary>
        private readonly HandlerSession _session = new HandlerSession();
        /// <summary>
        /// TakesTiles is set because two tests read the tiles it records, through SummaryTiles and
        /// a molecule's GetTiles.
        /// </summary>
        private readonly RecordingPresentationProvider _presentation = new RecordingPresentationProvider { TakesTiles = true };
        private readonly UIServices _uiServices;
        private readonly VoyagerStateManager _stateManager;

        /// <summary>
        /// Each test gets a fresh session and services, so values set in one test don't carry into
        /// another.
        /// </summary>
        public UIFrameworkTests()
        {
            DataModelManagerClr manager = _session.DataModel.GetManagedDataModelManager();
            // Features must be supported before SetOption gives them values; copies is a plain
            // feature, the other two are option lists of two values each.
            manager.AddOptionFeatureAsSupported(Orientation, new List<ValueEnum> { ValueEnum.VAL_MS_ORIENTATION_PORTRAIT, ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE }, false);
            manager.AddFeatureAsSupported(Copies, false);
            manager.AddOptionFeatureAsSupported(Staple, new List<ValueEnum> { ValueEnum.VAL_STAPLE_OFF, ValueEnum.VAL_STAPLE_ON }, false);
            // Portrait is the value the first test expects to read; staple starts off so the
            // staple rule starts untriggered and the tile enabled.
            _session.SetOption(Orientation, ValueEnum.VAL_MS_ORIENTATION_PORTRAIT);
            _session.SetOption(Staple, ValueEnum.VAL_STAPLE_OFF);

            IFeatureManagerProvider featureManagerProvider = _session.DataModel.GetFeatureManagerProvider();
            // The last two arguments, which PrintTimePromptTests fills with the driver properties
            // and the queue, are null here.
            _uiServices = new UIServices(new MoleculeContainerManager(), _presentation, featureManagerProvider, _session.DataModel.GetTransactionServices(), null, null);
            // The state manager watches the same data model the tests change through the session,
            // so a SetOption re-evaluates its rules.
            _stateManager = new VoyagerStateManager(_session.DataModel, featureManagerProvider);
            _uiServices.SetStateManager(_stateManager);
            _uiServices.SetContextTracker(new ContextTracker());
        }

        public void Dispose()
        {
            // Released before the session, whose data model the state manager was built over.
            _stateManager.Dispose();
            _session.Dispose();
        }

        /// <summary>
        /// The builder is set on the services before BuildUI, and the built container is registered
        /// under its id (the first test finds it through GetMoleculeContainer); Activate is called
        /// before the tests read bindings and tiles.
        /// </summary>
        private MoleculeContainer BuildMainWindow()
        {
            XmlUIBuilder builder = new XmlUIBuilder(new MemoryStream(Encoding.UTF8.GetBytes(UIData)), _uiServices);
            _uiServices.SetUIBuilder(builder);
            MoleculeContainer container = builder.BuildUI("main-window");
            container.Activate();
            return container;
        }

        [Fact]
        public void TheSummaryMoleculeBindsTheModelFeaturesBothWays()
        {
            MoleculeContainer container = BuildMainWindow();

            Assert.Single(container.AllMolecules);
            Assert.Same(container, _uiServices.GetMoleculeContainer("main-window"));
            // One dictionary per summary molecule, keyed by feature identifier; entries are found
            // by leaf enum because the keys are separate identifier instances.
            Dictionary<FeatureIdentifierClr, DataBindingBase> bindings = _presentation.SummaryBindings.Single();
            OptionFeatureDataBinding orientation = (OptionFeatureDataBinding)bindings.Single(b => b.Key.GetLeafFeatureEnumClr() == FeatureEnum.FEAT_MS_ORIENTATION).Value;
            Assert.IsType<IntegerFeatureDataBinding>(bindings.Single(b => b.Key.GetLeafFeatureEnumClr() == FeatureEnum.FEAT_COPIES).Value);
            Assert.Equal(ValueEnum.VAL_MS_ORIENTATION_PORTRAIT, orientation.CurrentValue);

            // The user's choice reaches the model.
            orientation.SetCurrentValue(ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE);
            Assert.Equal(ValueEnum.VAL_MS_ORIENTATION_LANDSCAPE, _session.GetOption(FeatureEnum.FEAT_MS_ORIENTATION));

            // A change made in the model reaches the binding, which tells its view.
            List<string> changes = new List<string>();
            // Subscribed only after the user's change, so the list records just what the
            // model-side change raises.
            orientation.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);
            _session.SetOption(Orientation, ValueEnum.VAL_MS_ORIENTATION_PORTRAIT);
            Assert.Equal(ValueEnum.VAL_MS_ORIENTATION_PORTRAIT, orientation.CurrentValue);
            Assert.Contains("CurrentValue", changes);
        }

        /// <summary>
        /// The tile must be disabled but still shown: the rule's restriction action is disable, not
        /// hide.
        /// </summary>
        [Fact]
        public void AStateRuleDisablesTheMoleculeWhileItsTriggerValueIsSet()
        {
            // One XML rule can yield a list; each is added with the feature identifiers it
            // reports, so the state manager knows which model changes to re-evaluate it on.
            List<VoyagerCurrentValueStateRule> rules = VoyagerCurrentValueStateRule.Create(XElement.Parse(StapleRule), _session.DataModel.GetFeatureManagerProvider());
            foreach (VoyagerCurrentValueStateRule rule in rules)
            {
                _stateManager.AddStateRule(rule, rule.GetFeatureIdentifiers());
            }
            // Evaluated before the window is built, so the tile starts from the rule's current
            // state (enabled, staple being off).
            _stateManager.InitializeState();
            BuildMainWindow();
            RecordingPresentationProvider.Tile tile = _presentation.SummaryTiles.Single();
            Assert.True(tile.IsEnabled);

            _session.SetOption(Staple, ValueEnum.VAL_STAPLE_ON);
            Assert.Equal(StateEnum.DISABLED, _stateManager.GetStateForId("ui-orientation-summary"));
            Assert.False(tile.IsEnabled);
            Assert.False(tile.IsHidden);

            // Turning staple back off must enable the same tile again, so the state follows the
            // value in both directions.
            _session.SetOption(Staple, ValueEnum.VAL_STAPLE_OFF);
            Assert.True(tile.IsEnabled);
        }

        /// <summary>
        /// A rule over two contexts gives one state id per context, the rule's id with the context
        /// name appended; only the front cover, whose colours are all overridden, is disabled.
        /// </summary>
        [Fact]
        public void ARestrictedFeatureRuleInTheCoverContextsWatchesEachCoversFeature()
        {
            // The cover paper colour; a handler leaves the front cover only restricted colours.
            FeatureIdentifierClr frontColour = new FeatureIdentifierClr(new FeatureIdentifierClr(FeatureEnum.VOYAGER_FEATURE_FRONT_COVER), new FeatureIdentifierClr(FeatureEnum.FEAT_MEDIA_COLOR));
            FeatureIdentifierClr backColour = new FeatureIdentifierClr(new FeatureIdentifierClr(FeatureEnum.VOYAGER_FEATURE_BACK_COVER), new FeatureIdentifierClr(FeatureEnum.FEAT_MEDIA_COLOR));
            List<ValueEnum> colours = new List<ValueEnum> { ValueEnum.VAL_MEDIA_COLOR_WHITE, ValueEnum.VAL_MEDIA_COLOR_BLUE };
            _session.DataModel.GetManagedDataModelManager().AddOptionFeatureAsSupported(frontColour, colours, false);
            _session.DataModel.GetManagedDataModelManager().AddOptionFeatureAsSupported(backColour, colours, false);
            IFeatureManagerProvider features = _session.DataModel.GetFeatureManagerProvider();
            // Every front-cover colour gets an override state, while the back cover keeps its
            // colours untouched.
            features.GetOptionFeatureManager(frontColour).SetValueStateOverrides(colours.ConvertAll(colour => new global::ObbeNo.OptionWithStateCS(colour, true, "", "")));

            // The reader's rules as StateRules.xml would give them (read through WPF's Application, not here).
            VoyagerXmlStateRuleReader reader = new VoyagerXmlStateRuleReader("StateRules.xml");
            // Private fields are set by reflection in place of the reading the comment above
            // mentions; if a name doesn't match, GetField returns null and SetValue throws
            // NullReferenceException.
            typeof(VoyagerXmlStateRuleReader).GetField("_stateManager", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(reader, _stateManager);
            typeof(VoyagerXmlStateRuleReader).GetField("_featureManagerProvider", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(reader, features);
            typeof(VoyagerXmlStateRuleReader).GetField("_stateRuleDocument", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(reader, XDocument.Parse(
                "<state-rules><rule state-id='ui-cover-colour'><context>cover-front</context><context>cover-back</context>" +
                "<restricted-feature action='disable'>FEAT_MEDIA_COLOR</restricted-feature></rule></state-rules>"));
            // CreateStateRules is private and takes no arguments, so it is invoked with a null
            // argument array.
            typeof(VoyagerXmlStateRuleReader).GetMethod("CreateStateRules", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(reader, null);
            // State ids are only evaluated here, after the rules exist.
            _stateManager.InitializeState();

            Assert.Equal(StateEnum.DISABLED, _stateManager.GetStateForId("ui-cover-colour-cover-front"));
            Assert.Equal(StateEnum.UNRESTRICTED, _stateManager.GetStateForId("ui-cover-colour-cover-back"));
        }

        [Fact]
        public void ADisposedTabMoleculeNoLongerFollowsItsState()
        {
            // The main window holds one tab molecule (state id ui-tabs) pointing at a tab
            // container whose summary shows copies, a supported feature.
            const string TabsData = "<ui-data><containers>" +
                "<container id='main-window' type='main-window'><column><molecule state-id='ui-tabs'><tab-molecule-data><params height='1' style='text-on-top'/>" +
                "<tab container-id='a-tab'><label><display-string>IDS_X</display-string></label></tab></tab-molecule-data></molecule></column></container>" +
                "<container id='a-tab' type='tab'><column><molecule><feature-summary-molecule-data><presentation>standard-summary</presentation><height>1</height><default-font-style>normal</default-font-style>" +
                "<summary-line type='integer'><feature>FEAT_COPIES</feature></summary-line></feature-summary-molecule-data></molecule></column></container>" +
                "</containers></ui-data>";
            _uiServices.SetProductDataUtility(_session.DataModel.GetProductDataUtility());
            XmlUIBuilder builder = new XmlUIBuilder(new MemoryStream(Encoding.UTF8.GetBytes(TabsData)), _uiServices);
            _uiServices.SetUIBuilder(builder);
            MoleculeContainer container = builder.BuildUI("main-window");
            container.Activate();
            // The single molecule is the tab molecule and its single tile is the recording
            // provider's own Tile type, so the cast holds.
            RecordingPresentationProvider.Tile tile = (RecordingPresentationProvider.Tile)container.AllMolecules.Single().GetTiles().Single();
            Assert.True(tile.IsEnabled);

            // A closed window's tab molecule no longer listens to its state.
            container.Dispose();
            // Before Dispose this state change would disable the tile; the tile staying enabled
            // shows the molecule stopped listening.
            _stateManager.SetStateForId("ui-tabs", StateEnum.DISABLED);
            Assert.True(tile.IsEnabled);
        }

        [Fact]
        public void AMoleculeWhoseFeaturesTheModelLacksIsLeftOut()
        {
            // Duplex and pads are never made supported, so the summary molecule is dropped while
            // its container is still built, empty; this builder is not set on the services.
            XmlUIBuilder builder = new XmlUIBuilder(new MemoryStream(Encoding.UTF8.GetBytes(UIData.Replace("FEAT_MS_ORIENTATION", "FEAT_DUPLEX").Replace("FEAT_COPIES", "FEAT_PADS"))), _uiServices);

            Assert.Empty(builder.BuildUI("main-window").AllMolecules);
            // An id with no container in the data gives null rather than an exception.
            Assert.Null(builder.BuildUI("no-such-window"));
        }
    }
}
