using System;
using System.Collections.Generic;
using System.Linq;
using static ObbeNo.DataModelIdsClr;
using static ObbeNo.FeatureServicesEnumsClr;
using static ObbeNo.ObserverEnumsClr;

namespace CoreInterop.Engine
{
    /// <summary>
    /// The layers of settings a feature has a value in. The active defaults are the overridden
    /// defaults while those are active, else the factory defaults; supplemental defaults fill in
    /// where the active defaults leave a feature unspecified.
    /// </summary>
    internal enum SettingsLayer
    {
        Current,
        FactoryDefault,
        OverriddenDefault,
        SupplementalDefault,
        LoadedPreset
    }

    /// <summary>
    /// Receives what the data model tells its observers. The native InteropObserver and the data
    /// sources implement it.
    /// </summary>
    internal interface IObserverSink
    {
        void ProcessNotificationBundle(NotificationBundleData oBundle, uint uiPriority);
        void ProcessEventNotification(EventEnum eEvent, uint uiPriority);
    }

    /// <summary>
    /// One change: in which settings, to which feature, of what kind.
    /// </summary>
    internal sealed class FeatureChangeData
    {
        public readonly SettingsEnum Settings;
        public readonly SettingPath Path;
        public readonly FeatureChangeEnum Change;

        public FeatureChangeData(SettingsEnum eSettings, SettingPath oPath, FeatureChangeEnum eChange)
        {
            Settings = eSettings;
            Path = oPath;
            Change = eChange;
        }
    }

    /// <summary>
    /// The changes one observer is told about in one delivery.
    /// </summary>
    internal sealed class NotificationBundleData
    {
        public readonly List<FeatureChangeData> Changes = new List<FeatureChangeData>();
    }

    internal sealed class ObserverRegistration
    {
        public IObserverSink Sink;
        public SettingsEnum Settings;
        public SettingPath Path;        // null: every feature
        public FeatureChangeEnum Change;
        public uint Priority;
        public long Sequence;

        public bool Matches(FeatureChangeData oChange)
        {
            if (Settings != SettingsEnum.SETTINGS_ANY && Settings != oChange.Settings)
            {
                return false;
            }
            if (Path != null && !Path.IsPrefixOf(oChange.Path))
            {
                return false;
            }
            switch (Change)
            {
                case FeatureChangeEnum.FEAT_CHANGE_ANY:
                    return true;
                case FeatureChangeEnum.FEAT_CHANGE_ANY_BUT_PARENT_SPECIFIED_OR_CREATED:
                    return oChange.Change != FeatureChangeEnum.FEAT_CHANGE_PARENT_SPECIFIED_OR_CREATED;
                case FeatureChangeEnum.FEAT_CHANGE_STATE_CHANGED:
                    return oChange.Change == FeatureChangeEnum.FEAT_CHANGE_STATE_CHANGED
                        || oChange.Change == FeatureChangeEnum.FEAT_CHANGE_OPTIONS_STATE_CHANGED
                        || oChange.Change == FeatureChangeEnum.FEAT_CHANGE_UNSPECIFIED_STATE_CHANGED;
                default:
                    return Change == oChange.Change;
            }
        }
    }

    internal sealed class EventRegistration
    {
        public IObserverSink Sink;
        public EventEnum Event;
        public uint Priority;
        public long Sequence;
    }

    /// <summary>
    /// The undo records of one open transaction. A group transaction (a dialog's) lets
    /// notifications through as changes happen, also inside a plain transaction, whose held
    /// notifications it delivers when it opens; a plain transaction holds them until it is closed.
    /// </summary>
    internal sealed class TransactionLog
    {
        public readonly bool Group;
        public readonly List<Action> Undo = new List<Action>();
        public bool Closed;
        public int HeldDepth;

        public TransactionLog(bool fGroup)
        {
            Group = fGroup;
        }
    }

    /// <summary>
    /// The data model behind one DataModelManager: feature declarations, the values of every
    /// settings layer, the observers, and the open transactions. Every change goes through
    /// SetValue or a declaration method, which record it for undo and notify the observers
    /// registered for it, in priority order, once per delivery.
    /// </summary>
    internal sealed class DataModel
    {
        private readonly Dictionary<int, FeatureDecl> m_Decls = new Dictionary<int, FeatureDecl>();
        private readonly Dictionary<int, object>[] m_aLayers;
        private readonly Dictionary<int, int> m_CloneMasters = new Dictionary<int, int>();

        private readonly List<ObserverRegistration> m_Observers = new List<ObserverRegistration>();
        private readonly List<EventRegistration> m_EventObservers = new List<EventRegistration>();
        private long m_lSequence;

        private readonly List<TransactionLog> m_OpenTransactions = new List<TransactionLog>();
        private bool m_fUndoing;
        private int m_iDeferDepth;
        private bool m_fFlushing;
        private readonly List<FeatureChangeData> m_Pending = new List<FeatureChangeData>();
        private readonly HashSet<Tuple<SettingsEnum, int, FeatureChangeEnum>> m_PendingKeys = new HashSet<Tuple<SettingsEnum, int, FeatureChangeEnum>>();

        public readonly List<EngineDataSource> DataSources = new List<EngineDataSource>();

        /// <summary>
        /// The features whose values are the job's settings, which travel with it in the print
        /// ticket (PrintTicketSource): those the driver's capabilities (DriverPropertyBagSource) and
        /// the handlers (DataModelManagerClr's declarations) declare, without list indices. The
        /// settings under them, at any depth, are the job's too.
        /// </summary>
        public readonly HashSet<SettingPath> JobFeatures = new HashSet<SettingPath>();

        public readonly int BuiltInDataSourceSet;
        public readonly int Mode;
        public readonly string DataRootDirectory;
        public readonly bool ReadOnly;

        public bool OverriddenDefaultsActive;
        public bool FactoryDefaultsTemporarilyActive;
        public bool RecordingTransactions;
        public bool ReadyForUse;

        public DataModel(int iBuiltInDataSourceSet, int iMode, string sDataRootDirectory, bool fReadOnly)
        {
            BuiltInDataSourceSet = iBuiltInDataSourceSet;
            Mode = iMode;
            DataRootDirectory = sDataRootDirectory;
            ReadOnly = fReadOnly;
            m_aLayers = new Dictionary<int, object>[Enum.GetValues(typeof(SettingsLayer)).Length];
            for (int i = 0; i < m_aLayers.Length; i++)
            {
                m_aLayers[i] = new Dictionary<int, object>();
            }
        }

        #region Declarations

        /// <summary>
        /// The declaration a path uses: its own, else its template's, else (in a context) its bare
        /// leaf feature's; null when the feature was never declared. An item of a list of strings
        /// is a string feature with the list's support, length and characters, whether or not the
        /// list holds that item.
        /// </summary>
        public FeatureDecl FindDecl(SettingPath oPath)
        {
            FeatureDecl oDecl;
            if (m_Decls.TryGetValue(oPath.Id, out oDecl))
            {
                return oDecl;
            }
            if (!m_Decls.TryGetValue(oPath.Template.Id, out oDecl) && !(oPath.HasParentContext && m_Decls.TryGetValue(oPath.LeafOnly.Id, out oDecl)))
            {
                return null;
            }
            if (oDecl.Kind == FeatureKind.ListOfStrings && oPath[oPath.Count - 1].Index >= 0)
            {
                return new FeatureDecl(FeatureKind.String) { Supported = oDecl.Supported, Range = oDecl.Range, SupportedCharacters = oDecl.SupportedCharacters };
            }
            return oDecl;
        }

        /// <summary>
        /// The path's own declaration, made from the one it used so far when it has none.
        /// </summary>
        private FeatureDecl OwnDecl(SettingPath oPath)
        {
            FeatureDecl oDecl;
            if (!m_Decls.TryGetValue(oPath.Id, out oDecl))
            {
                FeatureDecl oInherited = FindDecl(oPath);
                oDecl = oInherited != null ? oInherited.Clone() : new FeatureDecl(FeatureCatalog.KindOf(oPath.Leaf));
                m_Decls[oPath.Id] = oDecl;
            }
            return oDecl;
        }

        public FeatureKind KindOf(SettingPath oPath)
        {
            FeatureDecl oDecl = FindDecl(oPath);
            return oDecl != null ? oDecl.Kind : FeatureCatalog.KindOf(oPath.Leaf);
        }

        public bool IsSupported(SettingPath oPath)
        {
            FeatureDecl oDecl = FindDecl(oPath);
            return oDecl != null && oDecl.Supported;
        }

        public void AddFeatureAsSupported(SettingPath oPath, bool fIsRequired, List<ValueEnum> supportedValues)
        {
            FeatureDecl oDecl = OwnDecl(oPath);
            bool fWasSupported = oDecl.Supported;
            bool fWasRequired = oDecl.Required;
            oDecl.Supported = true;
            oDecl.Required = fIsRequired;
            RecordUndo(() => { oDecl.Supported = fWasSupported; oDecl.Required = fWasRequired; NotifyCapability(oPath, FeatureChangeEnum.FEAT_CHANGE_SUPPORTED_CHANGED); });
            if (supportedValues != null)
            {
                oDecl.Kind = FeatureKind.Option;
                SetSupportedValues(oPath, supportedValues, false);
            }
            if (!fWasSupported)
            {
                NotifyCapability(oPath, FeatureChangeEnum.FEAT_CHANGE_SUPPORTED_CHANGED);
            }
            if (fWasRequired != fIsRequired)
            {
                NotifyCapability(oPath, FeatureChangeEnum.FEAT_CHANGE_REQUIRED_CHANGED);
            }
        }

        public void SetSupported(SettingPath oPath, bool fSupported)
        {
            ChangeDecl(oPath, FeatureChangeEnum.FEAT_CHANGE_SUPPORTED_CHANGED, d => d.Supported, (d, v) => d.Supported = v, fSupported);
        }

        /// <summary>
        /// Replaces (or, with fMerge, adds to) the supported option values. A feature cloned from
        /// this one follows.
        /// </summary>
        public void SetSupportedValues(SettingPath oPath, List<ValueEnum> values, bool fMerge)
        {
            FeatureDecl oDecl = OwnDecl(oPath);
            List<ValueEnum> newValues = fMerge && oDecl.SupportedValues != null ? new List<ValueEnum>(oDecl.SupportedValues) : new List<ValueEnum>();
            foreach (ValueEnum eValue in values ?? new List<ValueEnum>())
            {
                if (!newValues.Contains(eValue))
                {
                    newValues.Add(eValue);
                }
            }
            ChangeDecl(oPath, FeatureChangeEnum.FEAT_CHANGE_VALUE_CHANGED, d => d.SupportedValues, (d, v) => d.SupportedValues = v, newValues, SequenceEqual);
            foreach (KeyValuePair<int, int> oClone in m_CloneMasters.ToList())
            {
                if (oClone.Value == oPath.Id)
                {
                    SetSupportedValues(SettingPath.FromId(oClone.Key), newValues, false);
                }
            }
        }

        private static bool SequenceEqual(List<ValueEnum> a, List<ValueEnum> b)
        {
            return a == b || (a != null && b != null && a.SequenceEqual(b));
        }

        /// <summary>
        /// Changes one capability of a declaration, records the undo and notifies
        /// SETTINGS_CAPABILITIES observers with eChange when the capability changed.
        /// </summary>
        public void ChangeDecl<T>(SettingPath oPath, FeatureChangeEnum eChange, Func<FeatureDecl, T> get, Action<FeatureDecl, T> set, T newValue, Func<T, T, bool> equal = null)
        {
            FeatureDecl oDecl = OwnDecl(oPath);
            T oldValue = get(oDecl);
            if (equal != null ? equal(oldValue, newValue) : EqualityComparer<T>.Default.Equals(oldValue, newValue))
            {
                return;
            }
            set(oDecl, newValue);
            RecordUndo(() => { set(oDecl, oldValue); NotifyCapability(oPath, eChange); });
            NotifyCapability(oPath, eChange);
        }

        /// <summary>
        /// Changes the restriction state of a feature, or of one of its options, and notifies the
        /// current-settings observers with eChange.
        /// </summary>
        public void ChangeState<T>(SettingPath oPath, FeatureChangeEnum eChange, Func<FeatureDecl, T> get, Action<FeatureDecl, T> set, T newValue)
        {
            FeatureDecl oDecl = OwnDecl(oPath);
            T oldValue = get(oDecl);
            if (EqualityComparer<T>.Default.Equals(oldValue, newValue))
            {
                return;
            }
            set(oDecl, newValue);
            RecordUndo(() => { set(oDecl, oldValue); Notify(SettingsEnum.SETTINGS_CURRENT, oPath, eChange); });
            Notify(SettingsEnum.SETTINGS_CURRENT, oPath, eChange);
        }

        /// <summary>
        /// Makes oClone a copy of oMaster's declaration; later changes to the master's supported
        /// values are copied too.
        /// </summary>
        public void BeginFeatureClone(SettingPath oClone, SettingPath oMaster)
        {
            FeatureDecl oMasterDecl = FindDecl(oMaster);
            if (oMasterDecl != null)
            {
                m_Decls[oClone.Id] = oMasterDecl.Clone();
            }
            m_CloneMasters[oClone.Id] = oMaster.Id;
            NotifyCapability(oClone, FeatureChangeEnum.FEAT_CHANGE_SUPPORTED_CHANGED);
            NotifyCapability(oClone, FeatureChangeEnum.FEAT_CHANGE_VALUE_CHANGED);
        }

        private void NotifyCapability(SettingPath oPath, FeatureChangeEnum eChange)
        {
            Notify(SettingsEnum.SETTINGS_CAPABILITIES, oPath, eChange);
        }

        #endregion

        #region Values

        public SettingsLayer ActiveDefaultLayer =>
            OverriddenDefaultsActive && !FactoryDefaultsTemporarilyActive ? SettingsLayer.OverriddenDefault : SettingsLayer.FactoryDefault;

        public bool TryGetValue(SettingsLayer eLayer, SettingPath oPath, out object oValue)
        {
            return m_aLayers[(int)eLayer].TryGetValue(oPath.Id, out oValue);
        }

        /// <summary>
        /// The default a feature falls back to: the active defaults, then the supplemental
        /// defaults, then (while overridden defaults are active) the factory defaults. A feature
        /// of a list item without a default of its own has its template's.
        /// </summary>
        public bool TryGetEffectiveDefault(SettingPath oPath, out object oValue)
        {
            return TryGetValue(ActiveDefaultLayer, oPath, out oValue)
                || TryGetValue(SettingsLayer.SupplementalDefault, oPath, out oValue)
                || (ActiveDefaultLayer != SettingsLayer.FactoryDefault && TryGetValue(SettingsLayer.FactoryDefault, oPath, out oValue))
                || (oPath.IsInListOfValues && TryGetEffectiveDefault(oPath.Template, out oValue));
        }

        public bool TryGetFactoryDefault(SettingPath oPath, out object oValue)
        {
            return TryGetValue(SettingsLayer.FactoryDefault, oPath, out oValue)
                || TryGetValue(SettingsLayer.SupplementalDefault, oPath, out oValue)
                || (oPath.IsInListOfValues && TryGetFactoryDefault(oPath.Template, out oValue));
        }

        /// <summary>
        /// Whether any feature under oPath has a value in the layer.
        /// </summary>
        public bool HasAnyValueUnder(SettingsLayer eLayer, SettingPath oPath)
        {
            foreach (int iId in m_aLayers[(int)eLayer].Keys)
            {
                if (oPath.IsPrefixOf(SettingPath.FromId(iId)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Stores a value (null makes the feature unspecified). A value the feature's declaration
        /// does not allow is refused: nothing changes and false is returned.
        /// </summary>
        public bool SetValue(SettingsLayer eLayer, SettingPath oPath, object oValue)
        {
            if (oValue != null)
            {
                FeatureDecl oDecl = FindDecl(oPath);
                if (oDecl != null && !oDecl.Allows(oValue))
                {
                    return false;
                }
            }
            StoreValue(eLayer, oPath, oValue);
            return true;
        }

        private void StoreValue(SettingsLayer eLayer, SettingPath oPath, object oValue)
        {
            Dictionary<int, object> layer = m_aLayers[(int)eLayer];
            object oOldValue;
            bool fHadValue = layer.TryGetValue(oPath.Id, out oOldValue);
            if (fHadValue ? ValuesEqual(oOldValue, oValue) : oValue == null)
            {
                return;
            }
            if (oValue == null)
            {
                layer.Remove(oPath.Id);
            }
            else
            {
                layer[oPath.Id] = oValue;
            }
            RecordUndo(() => StoreValue(eLayer, oPath, fHadValue ? oOldValue : null));
            Notify(SettingsOf(eLayer), oPath, FeatureChangeEnum.FEAT_CHANGE_VALUE_CHANGED);
            if (eLayer == SettingsLayer.Current && !fHadValue && oPath.Parent != null && !HasOtherValueUnder(layer, oPath.Parent, oPath))
            {
                Notify(SettingsEnum.SETTINGS_CURRENT, oPath.Parent, FeatureChangeEnum.FEAT_CHANGE_PARENT_SPECIFIED_OR_CREATED);
            }
        }

        private static bool HasOtherValueUnder(Dictionary<int, object> layer, SettingPath oParent, SettingPath oExcept)
        {
            foreach (int iId in layer.Keys)
            {
                if (iId != oExcept.Id && oParent.IsPrefixOf(SettingPath.FromId(iId)))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool ValuesEqual(object a, object b)
        {
            if (a == null || b == null)
            {
                return a == b;
            }
            if (a is byte[] && b is byte[])
            {
                return ((byte[])a).SequenceEqual((byte[])b);
            }
            if (a is List<string> && b is List<string>)
            {
                return ((List<string>)a).SequenceEqual((List<string>)b);
            }
            if (a is List<ValueEnum> && b is List<ValueEnum>)
            {
                return ((List<ValueEnum>)a).SequenceEqual((List<ValueEnum>)b);
            }
            return a.Equals(b);
        }

        public static SettingsEnum SettingsOf(SettingsLayer eLayer)
        {
            switch (eLayer)
            {
                case SettingsLayer.Current: return SettingsEnum.SETTINGS_CURRENT;
                case SettingsLayer.SupplementalDefault: return SettingsEnum.SETTINGS_SUPPLEMENTAL_DEFAULT;
                case SettingsLayer.LoadedPreset: return SettingsEnum.SETTINGS_PRESETS;
                default: return SettingsEnum.SETTINGS_DEFAULT;
            }
        }

        /// <summary>
        /// The paths in a layer that oPath is an ancestor of, in path order.
        /// </summary>
        public List<SettingPath> PathsUnder(SettingsLayer eLayer, SettingPath oPath)
        {
            List<SettingPath> paths = new List<SettingPath>();
            foreach (int iId in m_aLayers[(int)eLayer].Keys)
            {
                SettingPath oCandidate = SettingPath.FromId(iId);
                if (oPath.IsPrefixOf(oCandidate))
                {
                    paths.Add(oCandidate);
                }
            }
            paths.Sort();
            return paths;
        }

        /// <summary>
        /// The number of items of the list oList in a layer: one more than the highest item index
        /// that holds a value.
        /// </summary>
        public uint CountListItems(SettingsLayer eLayer, SettingPath oList)
        {
            int iPosition = oList.Count - 1;
            int iHighest = -1;
            foreach (SettingPath oPath in PathsUnder(eLayer, oList))
            {
                if (oPath.Count > iPosition)
                {
                    iHighest = Math.Max(iHighest, oPath[iPosition].Index);
                }
            }
            return (uint)(iHighest + 1);
        }

        /// <summary>
        /// Removes one item of a list and moves the items after it down by one; from the current
        /// settings, from the defaults below them first, whose items would else show through.
        /// </summary>
        public void DeleteListItem(SettingsLayer eLayer, SettingPath oList, uint uiIndex)
        {
            if (eLayer == SettingsLayer.Current)
            {
                foreach (SettingsLayer eDefault in new[] { SettingsLayer.FactoryDefault, SettingsLayer.OverriddenDefault, SettingsLayer.SupplementalDefault })
                {
                    DeleteListItem(eDefault, oList, uiIndex);
                }
            }
            int iPosition = oList.Count - 1;
            uint uiCount = CountListItems(eLayer, oList);
            List<SettingPath> paths = PathsUnder(eLayer, oList);
            foreach (SettingPath oPath in paths)
            {
                if (oPath.Count > iPosition && oPath[iPosition].Index == (int)uiIndex)
                {
                    StoreValue(eLayer, oPath, null);
                }
            }
            for (uint uiItem = uiIndex + 1; uiItem < uiCount; uiItem++)
            {
                foreach (SettingPath oPath in paths)
                {
                    object oValue;
                    if (oPath.Count > iPosition && oPath[iPosition].Index == (int)uiItem && TryGetValue(eLayer, oPath, out oValue))
                    {
                        StoreValue(eLayer, oPath.WithIndexAt(iPosition, (int)uiItem - 1), oValue);
                        StoreValue(eLayer, oPath, null);
                    }
                }
            }
        }

        public void DeleteAllListItems(SettingsLayer eLayer, SettingPath oList)
        {
            foreach (SettingPath oPath in PathsUnder(eLayer, oList))
            {
                if (oPath.Count >= oList.Count && oPath[oList.Count - 1].Index >= 0)
                {
                    StoreValue(eLayer, oPath, null);
                }
            }
        }

        #endregion

        /// <summary>
        /// One "path = value" line per value of a layer, in path order, for debug log files.
        /// </summary>
        public string DumpLayer(SettingsLayer eLayer)
        {
            System.Text.StringBuilder oText = new System.Text.StringBuilder();
            foreach (SettingPath oPath in PathsUnder(eLayer, SettingPath.Empty))
            {
                oText.Append(oPath).Append(" = ").Append(FormatValue(m_aLayers[(int)eLayer][oPath.Id])).AppendLine();
            }
            return oText.ToString();
        }

        /// <summary>
        /// Every declaration (support, required, supported values, range) and then every default
        /// layer, for debug log files.
        /// </summary>
        public string DumpCapabilitiesAndDefaults()
        {
            System.Text.StringBuilder oText = new System.Text.StringBuilder();
            foreach (KeyValuePair<int, FeatureDecl> oDecl in m_Decls.OrderBy(d => SettingPath.FromId(d.Key)))
            {
                oText.Append(SettingPath.FromId(oDecl.Key)).Append(": ").Append(oDecl.Value.Kind)
                     .Append(oDecl.Value.Supported ? " supported" : " unsupported").Append(oDecl.Value.Required ? " required" : "");
                if (oDecl.Value.SupportedValues != null)
                {
                    oText.Append(" {").Append(string.Join(", ", oDecl.Value.SupportedValues)).Append('}');
                }
                if (oDecl.Value.Range != null)
                {
                    oText.Append(" [").Append(oDecl.Value.Range.Item1).Append("..").Append(oDecl.Value.Range.Item2).Append(']');
                }
                oText.AppendLine();
            }
            foreach (SettingsLayer eLayer in new[] { SettingsLayer.FactoryDefault, SettingsLayer.OverriddenDefault, SettingsLayer.SupplementalDefault })
            {
                oText.AppendLine("[" + eLayer + "]").Append(DumpLayer(eLayer));
            }
            return oText.ToString();
        }

        private static string FormatValue(object oValue)
        {
            if (oValue is byte[])
            {
                return Convert.ToBase64String((byte[])oValue);
            }
            if (oValue is System.Collections.IEnumerable && !(oValue is string))
            {
                return "{" + string.Join(", ", ((System.Collections.IEnumerable)oValue).Cast<object>()) + "}";
            }
            return Convert.ToString(oValue, System.Globalization.CultureInfo.InvariantCulture);
        }

        #region Transactions

        public TransactionLog OpenTransaction(bool fGroup)
        {
            TransactionLog oTransaction = new TransactionLog(fGroup);
            m_OpenTransactions.Add(oTransaction);
            if (!fGroup)
            {
                m_iDeferDepth++;
            }
            else
            {
                oTransaction.HeldDepth = m_iDeferDepth;
                m_iDeferDepth = 0;
                Flush();
            }
            return oTransaction;
        }

        /// <summary>
        /// Closes a transaction and the ones opened inside it. Kept changes join the enclosing
        /// transaction (so it can still undo them); dropped changes are undone. The notifications
        /// a plain transaction held back are delivered now.
        /// </summary>
        public void CloseTransaction(TransactionLog oTransaction, bool fKeepChanges)
        {
            if (oTransaction.Closed)
            {
                return;
            }
            int iIndex = m_OpenTransactions.IndexOf(oTransaction);
            while (m_OpenTransactions.Count > iIndex + 1)
            {
                CloseTransaction(m_OpenTransactions[m_OpenTransactions.Count - 1], fKeepChanges);
            }
            m_OpenTransactions.RemoveAt(iIndex);
            oTransaction.Closed = true;
            if (fKeepChanges)
            {
                if (m_OpenTransactions.Count > 0)
                {
                    m_OpenTransactions[m_OpenTransactions.Count - 1].Undo.AddRange(oTransaction.Undo);
                }
            }
            else
            {
                m_fUndoing = true;
                try
                {
                    for (int i = oTransaction.Undo.Count - 1; i >= 0; i--)
                    {
                        oTransaction.Undo[i]();
                    }
                }
                finally
                {
                    m_fUndoing = false;
                }
            }
            if (!oTransaction.Group)
            {
                m_iDeferDepth--;
                Flush();
            }
            else
            {
                m_iDeferDepth += oTransaction.HeldDepth;
            }
        }

        private void RecordUndo(Action undo)
        {
            if (!m_fUndoing && m_OpenTransactions.Count > 0)
            {
                m_OpenTransactions[m_OpenTransactions.Count - 1].Undo.Add(undo);
            }
        }

        /// <summary>
        /// Holds notifications back until the matching EndMassSet.
        /// </summary>
        public void BeginMassSet()
        {
            m_iDeferDepth++;
        }

        public void EndMassSet()
        {
            if (m_iDeferDepth > 0)
            {
                m_iDeferDepth--;
            }
            Flush();
        }

        #endregion

        #region Observers

        public ObserverRegistration RegisterObserver(IObserverSink oSink, SettingsEnum eSettings, SettingPath oPath, FeatureChangeEnum eChange, uint uiPriority)
        {
            ObserverRegistration oRegistration = new ObserverRegistration
            {
                Sink = oSink, Settings = eSettings, Path = oPath, Change = eChange, Priority = uiPriority, Sequence = ++m_lSequence
            };
            m_Observers.Add(oRegistration);
            return oRegistration;
        }

        public void UnregisterObserver(ObserverRegistration oRegistration)
        {
            m_Observers.Remove(oRegistration);
        }

        public EventRegistration RegisterEventObserver(IObserverSink oSink, EventEnum eEvent, uint uiPriority)
        {
            EventRegistration oRegistration = new EventRegistration { Sink = oSink, Event = eEvent, Priority = uiPriority, Sequence = ++m_lSequence };
            m_EventObservers.Add(oRegistration);
            return oRegistration;
        }

        /// <summary>
        /// Drops every registration of a sink.
        /// </summary>
        public void UnregisterAll(IObserverSink oSink)
        {
            m_Observers.RemoveAll(r => r.Sink == oSink);
            m_EventObservers.RemoveAll(r => r.Sink == oSink);
        }

        /// <summary>
        /// Queues a change; it is delivered at once unless a transaction or mass set holds
        /// notifications back. The same change queued twice is delivered once.
        /// </summary>
        public void Notify(SettingsEnum eSettings, SettingPath oPath, FeatureChangeEnum eChange)
        {
            if (m_PendingKeys.Add(Tuple.Create(eSettings, oPath.Id, eChange)))
            {
                m_Pending.Add(new FeatureChangeData(eSettings, oPath, eChange));
            }
            Flush();
        }

        /// <summary>
        /// Delivers the queued changes: each observer gets one bundle with the changes it
        /// registered for, observers in priority order (lower value first) and, within one
        /// priority, in the order they registered. Changes made by observers are delivered in a
        /// further round.
        /// </summary>
        public void Flush()
        {
            if (m_iDeferDepth > 0 || m_fFlushing)
            {
                return;
            }
            m_fFlushing = true;
            try
            {
                while (m_Pending.Count > 0)
                {
                    List<FeatureChangeData> changes = new List<FeatureChangeData>(m_Pending);
                    m_Pending.Clear();
                    m_PendingKeys.Clear();
                    List<ObserverRegistration> observers = m_Observers.OrderBy(r => r.Priority).ThenBy(r => r.Sequence).ToList();
                    foreach (ObserverRegistration oRegistration in observers)
                    {
                        if (!m_Observers.Contains(oRegistration))
                        {
                            continue;
                        }
                        NotificationBundleData oBundle = new NotificationBundleData();
                        oBundle.Changes.AddRange(changes.Where(oRegistration.Matches));
                        if (oBundle.Changes.Count > 0)
                        {
                            oRegistration.Sink.ProcessNotificationBundle(oBundle, oRegistration.Priority);
                        }
                    }
                }
            }
            finally
            {
                m_fFlushing = false;
            }
        }

        /// <summary>
        /// Tells the event observers registered for eEvent (or for EVENT_ANY) about it, in
        /// priority order.
        /// </summary>
        public void ProcessEvent(EventEnum eEvent)
        {
            List<EventRegistration> observers = m_EventObservers
                .Where(r => r.Event == eEvent || r.Event == EventEnum.EVENT_ANY)
                .OrderBy(r => r.Priority).ThenBy(r => r.Sequence).ToList();
            foreach (EventRegistration oRegistration in observers)
            {
                if (m_EventObservers.Contains(oRegistration))
                {
                    oRegistration.Sink.ProcessEventNotification(eEvent, oRegistration.Priority);
                }
            }
        }

        #endregion
    }
}
