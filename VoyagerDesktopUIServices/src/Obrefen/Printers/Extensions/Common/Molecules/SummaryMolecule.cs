/*
 * Builds one summary tile whose lines are backed by a map of feature data bindings. The
 * constructor walks the summary lines, rewrites the molecule's state id with the non-job context
 * index, and creates a binding for each supported feature not yet in the map, recursing into group
 * lines. A required line whose feature is unsupported marks the whole molecule. NeedsToExist
 * decides from that map and flag. BuildUI hands the map to the presentation provider and
 * subscribes to the molecule's state id and each top-level line's state id. OnStateChanged either
 * sets the tile's flags or asks it to re-evaluate.
 */
using System.Collections.Generic;

using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Interfaces;
using static ObbeNo.DataModelIdsClr;
using IFeatureRefClr = CoreInterop.FeatureRefClr;
using CoreInterop;

namespace Obrefen.Printers.Extensions.Common.Molecules
{
    internal class SummaryMolecule : MoleculeBase
    {
        private SummaryMoleculeData _data;
        private ISummaryTile _tile;
        /// <summary>
        /// Set when a line marked IsRequired has a feature whose feature ref reports it
        /// unsupported; once true it stays true, and NeedsToExist then answers NO.
        /// </summary>
        private bool _isRequiredFeatureUnsupported;
        /// <summary>
        /// Keyed by the line's bare feature, not the context-qualified identifier, so a line whose
        /// feature key is already present adds nothing.
        /// </summary>
        private Dictionary<FeatureIdentifierClr, DataBindingBase> _dataBindings = new Dictionary<FeatureIdentifierClr, DataBindingBase>();

        public SummaryMolecule(SummaryMoleculeData data, IUIServices uiServices)
            : base(uiServices)
        {
            _data = data;
            // Bindings are made here rather than in BuildUI, so NeedsToExist can judge them and
            // the state id is already rewritten before BuildUI subscribes to it.
            CreateDataBindings();
        }

        public override NeedsToExistEnum NeedsToExist()
        {
            switch(_data.PresentationType)
            {
                // These presentation types always exist, whether or not any line produced a
                // binding.
                case SummaryData.SummaryPresentationType.STOCK_LIBRARY_SUMMARY:
                case SummaryData.SummaryPresentationType.SPECIAL_PAGES_SUMMARY:
                case SummaryData.SummaryPresentationType.ANNOTATIONS_LIST_SUMMARY:
                        return NeedsToExistEnum.YES;
                case SummaryData.SummaryPresentationType.VALUE_SUMMARY:
                case SummaryData.SummaryPresentationType.MULTI_STAPLE_SUMMARY: 
                case SummaryData.SummaryPresentationType.SPECIAL_PAGES_MEDIA_SUMMARY:
                case SummaryData.SummaryPresentationType.CUSTOM_COLOR_SUMMARY:
                default:
					// The other types need at least one binding and no unsupported required line.
					// Example: three lines, two bound and one required but unsupported, gives NO.
					// With the required line supported, VALUE_SUMMARY gives YES and
					// MULTI_STAPLE_SUMMARY gives CONDITIONAL.
					if (_dataBindings.Count > 0 && !_isRequiredFeatureUnsupported)
                    {
                        if (_data.PresentationType == SummaryData.SummaryPresentationType.VALUE_SUMMARY)
                        {
                            return NeedsToExistEnum.YES;
                        }

                        return (NeedsToExistEnum.CONDITIONAL);
                    }
                    else
                    {
                        // NO also covers a summary whose every line was COLLECTION, had an Unknown
                        // leaf, or was unsupported.
                        return NeedsToExistEnum.NO;
                    }
            }
        }

        public override void BuildUI()
        {
            // Don't do anything if we've already built the UI.
            if (_tile == null)
            {
                // Currently we only support SummaryPresentation from the presentation provider.
                _tile = _uiServices.GetPresentationProvider().CreateSummaryTile(_data, _dataBindings, _uiServices);

                // Subscribe to changes to the molecule's state, so we can tell the Tile to update.
                if (_data.StateId != null)
                {
                    _uiServices.GetStateManager().AddListener(_data.StateId, this);
                }

                // Subscribe for any dependent states included in the summary lines
                foreach (SummaryItemData itemData in _data.SummaryLines)
                {
                    if (itemData.StateId != null)
                    {
                        _uiServices.GetStateManager().AddListener(itemData.StateId, this);
                    }
                }
            }
        }

        public override void Activate()
		{
            foreach (KeyValuePair<FeatureIdentifierClr, DataBindingBase> pair in _dataBindings)
            {
                pair.Value.Activate();
            }

            // When StateId is set this reaches _tile through OnStateChanged, so BuildUI or
            // GetTiles must have run first. With no StateId, nothing here changes the tile's
            // flags.
            if (_data.StateId != null)
            {
                OnStateChanged(_data.StateId, _uiServices.GetStateManager().GetStateForId(_data.StateId));
            }
		}

        public override void Deactivate()
        {
            foreach (KeyValuePair<FeatureIdentifierClr, DataBindingBase> pair in _dataBindings)
            {
                pair.Value.Deactivate();
            }
        }

        public override void OnStateChanged(string stateId, StateEnum eState)
        {
            // Change state to Tile if there was a hidden/disabled change to this molecule's state, 
            // otherwise just tell the Tile to re-evaluate it's state
            if (stateId == _data.StateId)
            {
                base.OnStateChanged(stateId, eState);
 
                if (eState == StateEnum.DISABLED)
                {
                    _tile.IsEnabled = false;
                    _tile.IsHidden = false;
                }
                else if (eState == StateEnum.HIDDEN)
                {
                    // HIDDEN keeps IsEnabled true and only hides the tile.
                    _tile.IsEnabled = true;
                    _tile.IsHidden = true;
                }
                else
                {
                    if (IsReadOnly())
                    {
                        _tile.IsEnabled = false;
                        _tile.IsHidden = false;
                    }
                    else
                    {
                        _tile.IsEnabled = true;
                        _tile.IsHidden = false;
                    }
                }
                
            }
            else
            {
                // Any other id is one of the summary lines' states. The tile is only asked to
                // ReEvaluate, and its enabled and hidden flags are not touched here.
                _tile.ReEvaluate();
            }
        }

        private void CreateDataBindings()
        {
            // A null context means there is no non-job context: the state id keeps its value and
            // each line binds its bare feature.
            FeatureIdentifierClr context = null;

            // May need to ignore the context for the whole molecule in the case of 3rd party assemblies
            context = _uiServices.GetContextTracker().GetNonJobContext();

            // Change the molecule state ID if it's non-null to append the context index
            if (context != null && _data.StateId != null)
            {
                // The rewritten id is stored back into _data, so BuildUI, Activate and
                // OnStateChanged all use it.
                _data.StateId = AdjustStateIdWithContext(context.GetLeafFeatureEnumClr(), _data.StateId,_uiServices.GetContextTracker().GetNonJobContextIndex());
            }
            
            // Lines are processed in order, so for features with matching keys the first line's
            // binding and context choice win.
            foreach (SummaryItemData summaryItemData in _data.SummaryLines)
            {
                AddBindingForSummaryLine(summaryItemData, context);
            }
        }

        private void AddBindingForSummaryLine(SummaryItemData summaryItemData, FeatureIdentifierClr context)
        {
            // A COLLECTION line returns before any binding and before any child recursion.
            if (summaryItemData.Type == SummaryItemData.SummaryItemType.COLLECTION)
            {
                // Nothing to do in this case.
                return;
            }

            FeatureIdentifierClr fii;
            // fii is used only to ask the feature manager about syntax and support. The bindings
            // are given the bare feature and the context, or null when the line ignores context.
            if (context != null && !summaryItemData.IgnoreContext)
            {
                fii = new FeatureIdentifierClr(context, summaryItemData.Feature);
            }
            else
            {
                fii = new FeatureIdentifierClr(summaryItemData.Feature);
            }

            // A line whose feature has an Unknown leaf, or whose key is already bound, skips
            // binding, but a GROUP line still recurses into its children below.
            if (summaryItemData.Feature.GetLeafFeatureEnumClr() != FeatureEnum.Unknown && !_dataBindings.ContainsKey(summaryItemData.Feature))
            {
                // The syntax is read for fii, so the context can change which branch is taken.
                switch (_uiServices.GetFeatureManagerProvider().GetFeatureSyntax(fii))
                {
                    case FeatureSyntax.OPTION:
                        // Each case disposes its feature ref through using once the support check
                        // is done.
                        using (OptionFeatureRefClr optionComponent = _uiServices.GetFeatureManagerProvider().GetFeatureRef(fii) as OptionFeatureRefClr)
                        {
                            // Only the option case also checks the new binding's own IsSupported
                            // and disposes it when that is false; that path does not set
                            // _isRequiredFeatureUnsupported.
                            if (optionComponent.IsSupported())
                            {
                                OptionFeatureDataBinding dataBinding = new OptionFeatureDataBinding(summaryItemData.Feature, summaryItemData.IgnoreContext ? null : context, _uiServices);
                                if (dataBinding.IsSupported())
                                {
                                    _dataBindings.Add(summaryItemData.Feature, dataBinding);
                                }
                                else
                                {
                                    dataBinding.Dispose();
                                }
                            }
                            else
                            {
                                if (summaryItemData.IsRequired)
                                {
                                    _isRequiredFeatureUnsupported = true;
                                }
                            }
                        }
                        break;
                    case FeatureSyntax.INTEGER:
                        using (IntegerFeatureRefClr integerComponent = _uiServices.GetFeatureManagerProvider().GetFeatureRef(fii) as IntegerFeatureRefClr)
                        {
                            if (integerComponent.IsSupported())
                            {
                                DataBindingBase dataBinding = new IntegerFeatureDataBinding(summaryItemData.Feature, summaryItemData.IgnoreContext ? null : context, _uiServices);
                                // This branch and the ones after it add the binding as soon as the
                                // feature ref reports support.
                                _dataBindings.Add(summaryItemData.Feature, dataBinding);
                            }
                            else
                            {
                                if (summaryItemData.IsRequired)
                                {
                                    _isRequiredFeatureUnsupported = true;
                                }
                            }
                        }
                        break;
                    case FeatureSyntax.BYTES:
                        using (BytesFeatureRefClr bytesComponent = _uiServices.GetFeatureManagerProvider().GetFeatureRef(fii) as BytesFeatureRefClr)
                        {
                            if (bytesComponent.IsSupported())
                            {
                                // BYTES features are bound with the string binding type, the same
                                // as STRING below.
                                DataBindingBase dataBinding = new StringFeatureDataBinding(summaryItemData.Feature, summaryItemData.IgnoreContext ? null : context, _uiServices);
                                _dataBindings.Add(summaryItemData.Feature, dataBinding);
                            }
                            else
                            {
                                if (summaryItemData.IsRequired)
                                {
                                    _isRequiredFeatureUnsupported = true;
                                }
                            }
                        }
                        break;
                    case FeatureSyntax.STRING:
                        using (StringFeatureRefClr stringComponent = _uiServices.GetFeatureManagerProvider().GetFeatureRef(fii) as StringFeatureRefClr)
                        {
                            if (stringComponent.IsSupported())
                            {
                                DataBindingBase dataBinding = new StringFeatureDataBinding(summaryItemData.Feature, summaryItemData.IgnoreContext ? null : context, _uiServices);
                                _dataBindings.Add(summaryItemData.Feature, dataBinding);
                            }
                            else
                            {
                                if (summaryItemData.IsRequired)
                                {
                                    _isRequiredFeatureUnsupported = true;
                                }
                            }
                        }
                        break;
                    case FeatureSyntax.BOOLEAN:
                        using (BooleanFeatureRefClr booleanComponent = _uiServices.GetFeatureManagerProvider().GetFeatureRef(fii) as BooleanFeatureRefClr)
                        {
                            if (booleanComponent.IsSupported())
                            {
                                DataBindingBase dataBinding = new BooleanFeatureDataBinding(summaryItemData.Feature, summaryItemData.IgnoreContext ? null : context, _uiServices);
                                _dataBindings.Add(summaryItemData.Feature, dataBinding);
                            }
                            else
                            {
                                if (summaryItemData.IsRequired)
                                {
                                    _isRequiredFeatureUnsupported = true;
                                }
                            }
                        }
                        break;
                    case FeatureSyntax.DIMENSION:
                        using (DimensionFeatureRefClr integerComponent = _uiServices.GetFeatureManagerProvider().GetFeatureRef(fii) as DimensionFeatureRefClr)
                        {
                            if (integerComponent.IsSupported())
                            {
                                DataBindingBase dataBinding = new DimensionFeatureDataBinding(summaryItemData.Feature, summaryItemData.IgnoreContext ? null : context, _uiServices);
                                _dataBindings.Add(summaryItemData.Feature, dataBinding);
                            }
                            else
                            {
                                if (summaryItemData.IsRequired)
                                {
                                    _isRequiredFeatureUnsupported = true;
                                }
                            }
                        }
                        break;
                    // Unhandled syntaxes get no binding and do not mark a required line as
                    // unsupported.
                    default:
                        // Don't bother with this line since we don't understand the syntax.
                        ObrefenDebug.Assert(false, "Undhandled syntax: " + _uiServices.GetFeatureManagerProvider().GetFeatureSyntax(fii).ToString());
                        break;
                }
            }

            // A group line may itself carry a feature bound above; its children are then handled
            // with the same context.
            if (summaryItemData.Type == SummaryItemData.SummaryItemType.GROUP)
            {
                SummaryItemGroupData itemGroupData = summaryItemData as SummaryItemGroupData;
                ObrefenDebug.Assert(itemGroupData != null, "summaryItemData is not of type SummaryItemGroupData");
                // now do the children.
                foreach (SummaryItemData childData in itemGroupData.Children)
                {
                    AddBindingForSummaryLine(childData, context);
                }
            }
        }

        public override List<ITile> GetTiles()
        {
            // BuildUI creates the tile only on the first call, so this returns a new one-item list
            // holding the same tile each time.
            BuildUI();

            List<ITile> list = new List<ITile>();
            list.Add(_tile);
            return list;
        }

        protected override void OnDispose()
        {
            // Disposes every binding in the map; the map itself is not cleared.
            foreach (KeyValuePair<FeatureIdentifierClr, DataBindingBase> pair in _dataBindings)
            {
                pair.Value.Dispose();
            }
        }
            
    }
}
