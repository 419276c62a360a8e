using System;
using System.Collections.Generic;
using System.Linq;

using CoreInterop;
using static ObbeNo.DataModelIdsClr;

using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    /// <summary>
    /// Multi-pass printing of the special colorants (white, clear, each alone or with CMYK). The
    /// screens show, per colorant group, one on/off choice for each of the six passes and the
    /// automatic or manual choice of the white and clear multi-pass; the job keeps the first and
    /// last pass of each group (its pass range) and one print multi-pass mode. This handler keeps
    /// the pass ranges in step with the pass choices, and the print multi-pass mode manual while
    /// a white or clear multi-pass is manual.
    /// </summary>
    public class MultiPassHandler : IUIHandler, IDisposable
    {
        /// <summary>
        /// Per colorant group: its six pass features, then the low and high end of its range.
        /// </summary>
        private static readonly FeatureEnum[][] _passGroups = new FeatureEnum[][]
        {
            new FeatureEnum[] { FeatureEnum.FEAT_UI_MULTIPASS_WHITE_CMYK_1, FeatureEnum.FEAT_UI_MULTIPASS_WHITE_CMYK_2, FeatureEnum.FEAT_UI_MULTIPASS_WHITE_CMYK_3,
                                FeatureEnum.FEAT_UI_MULTIPASS_WHITE_CMYK_4, FeatureEnum.FEAT_UI_MULTIPASS_WHITE_CMYK_5, FeatureEnum.FEAT_UI_MULTIPASS_WHITE_CMYK_6,
                                FeatureEnum.FEAT_UI_WHITE_CMYK_PASS_RANGE_LOW, FeatureEnum.FEAT_UI_WHITE_CMYK_PASS_RANGE_HIGH },
            new FeatureEnum[] { FeatureEnum.FEAT_UI_MULTIPASS_CLEAR_1, FeatureEnum.FEAT_UI_MULTIPASS_CLEAR_2, FeatureEnum.FEAT_UI_MULTIPASS_CLEAR_3,
                                FeatureEnum.FEAT_UI_MULTIPASS_CLEAR_4, FeatureEnum.FEAT_UI_MULTIPASS_CLEAR_5, FeatureEnum.FEAT_UI_MULTIPASS_CLEAR_6,
                                FeatureEnum.FEAT_UI_CLEAR_PASS_RANGE_LOW, FeatureEnum.FEAT_UI_CLEAR_PASS_RANGE_HIGH },
            new FeatureEnum[] { FeatureEnum.FEAT_UI_MULTIPASS_WHITE_1, FeatureEnum.FEAT_UI_MULTIPASS_WHITE_2, FeatureEnum.FEAT_UI_MULTIPASS_WHITE_3,
                                FeatureEnum.FEAT_UI_MULTIPASS_WHITE_4, FeatureEnum.FEAT_UI_MULTIPASS_WHITE_5, FeatureEnum.FEAT_UI_MULTIPASS_WHITE_6,
                                FeatureEnum.FEAT_UI_WHITE_PASS_RANGE_LOW, FeatureEnum.FEAT_UI_WHITE_PASS_RANGE_HIGH },
            new FeatureEnum[] { FeatureEnum.FEAT_UI_MULTIPASS_CLEAR_CMYK_1, FeatureEnum.FEAT_UI_MULTIPASS_CLEAR_CMYK_2, FeatureEnum.FEAT_UI_MULTIPASS_CLEAR_CMYK_3,
                                FeatureEnum.FEAT_UI_MULTIPASS_CLEAR_CMYK_4, FeatureEnum.FEAT_UI_MULTIPASS_CLEAR_CMYK_5, FeatureEnum.FEAT_UI_MULTIPASS_CLEAR_CMYK_6,
                                FeatureEnum.FEAT_UI_CLEAR_CMYK_PASS_RANGE_LOW, FeatureEnum.FEAT_UI_CLEAR_CMYK_PASS_RANGE_HIGH }
        };

        private const int PASSES_PER_GROUP = 6;

        private readonly IUIServices _uiServices;
        private readonly IDataModelManager _dataModelManager;
        private readonly List<Tuple<List<IOptionFeatureManager>, IIntegerFeatureManager, IIntegerFeatureManager>> _groups =
            new List<Tuple<List<IOptionFeatureManager>, IIntegerFeatureManager, IIntegerFeatureManager>>();
        private readonly List<IOptionFeatureManager> _printMultiPassChoices = new List<IOptionFeatureManager>();
        private readonly List<Tuple<IOptionFeatureManager, EventHandler>> _passHandlers = new List<Tuple<IOptionFeatureManager, EventHandler>>();
        private IOptionFeatureManager _printMultiPass;

        public MultiPassHandler(IUIServices uiServices, IDataModelManager dataModelManager)
        {
            _uiServices = uiServices;
            _dataModelManager = dataModelManager;
        }

        /// <summary>
        /// Finds the supported pass groups and choices and listens to them. Returns false when
        /// the printer has no multi-pass printing.
        /// </summary>
        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            _printMultiPass = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_PRINT_MULTIPASS));
            if (_printMultiPass == null || !_printMultiPass.IsSupported())
            {
                _printMultiPass = null;
                return false;
            }

            foreach (FeatureEnum eChoice in new FeatureEnum[] { FeatureEnum.FEAT_UI_WHITE_PRINT_MULTIPASS, FeatureEnum.FEAT_UI_CLEAR_PRINT_MULTIPASS })
            {
                IOptionFeatureManager choice = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(eChoice));
                if (choice != null && choice.IsSupported())
                {
                    choice.CurrentValueChanged += PrintMultiPassChoice_CurrentValueChanged;
                    _printMultiPassChoices.Add(choice);
                }
            }

            foreach (FeatureEnum[] group in _passGroups)
            {
                List<IOptionFeatureManager> passes = group.Take(PASSES_PER_GROUP)
                    .Select(eFeature => featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(eFeature)))
                    .ToList();
                IIntegerFeatureManager low = featureManagerProvider.GetIntegerFeatureManager(new FeatureIdentifierClr(group[PASSES_PER_GROUP]));
                IIntegerFeatureManager high = featureManagerProvider.GetIntegerFeatureManager(new FeatureIdentifierClr(group[PASSES_PER_GROUP + 1]));
                if (passes.Any(pass => pass == null || !pass.IsSupported()) || low == null || !low.IsSupported() || high == null || !high.IsSupported())
                {
                    continue;
                }
                Tuple<List<IOptionFeatureManager>, IIntegerFeatureManager, IIntegerFeatureManager> passGroup = Tuple.Create(passes, low, high);
                foreach (IOptionFeatureManager pass in passes)
                {
                    EventHandler handler = (sender, e) => UpdatePassRange(passGroup);
                    pass.CurrentValueChanged += handler;
                    _passHandlers.Add(Tuple.Create(pass, handler));
                }
                _groups.Add(passGroup);
            }

            UpdatePrintMultiPass();
            return true;
        }

        private void PrintMultiPassChoice_CurrentValueChanged(object sender, EventArgs e)
        {
            UpdatePrintMultiPass();
        }

        /// <summary>
        /// Manual while a white or clear multi-pass is manual, else automatic.
        /// </summary>
        private void UpdatePrintMultiPass()
        {
            bool manual = _printMultiPassChoices.Any(choice => choice.GetCurrentValue() == ValueEnum.VAL_UI_PRINT_MULTIPASS_MANUAL);
            ValueEnum value = manual ? ValueEnum.VAL_PRINT_MULTIPASS_MANUAL : ValueEnum.VAL_PRINT_MULTIPASS_AUTO;
            if (_printMultiPass.GetCurrentValue() != value)
            {
                _printMultiPass.SetCurrentValue(value);
            }
        }

        /// <summary>
        /// The range runs from the first to the last pass that is on (1 to 6); with no pass on
        /// both ends are 0.
        /// </summary>
        private static void UpdatePassRange(Tuple<List<IOptionFeatureManager>, IIntegerFeatureManager, IIntegerFeatureManager> group)
        {
            List<int> passesOn = group.Item1
                .Select((pass, index) => pass.GetCurrentValue() == ValueEnum.VAL_UI_MULTIPASS_ON ? index + 1 : 0)
                .Where(pass => pass > 0)
                .ToList();
            int low = passesOn.Count > 0 ? passesOn.First() : 0;
            int high = passesOn.Count > 0 ? passesOn.Last() : 0;
            if (group.Item2.GetCurrentValue() != low)
            {
                group.Item2.SetCurrentValue(low);
            }
            if (group.Item3.GetCurrentValue() != high)
            {
                group.Item3.SetCurrentValue(high);
            }
        }

        public void Dispose()
        {
            foreach (IOptionFeatureManager choice in _printMultiPassChoices)
            {
                choice.CurrentValueChanged -= PrintMultiPassChoice_CurrentValueChanged;
            }
            _printMultiPassChoices.Clear();
            foreach (Tuple<IOptionFeatureManager, EventHandler> passHandler in _passHandlers)
            {
                passHandler.Item1.CurrentValueChanged -= passHandler.Item2;
            }
            _passHandlers.Clear();
            _groups.Clear();
        }
    }
}
