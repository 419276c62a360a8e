/*
 * Translates option values between a string name and a pair of managed enums (a feature and a
 * value), in both directions. The constructor fills two static dictionaries the first time any
 * instance is created, and every later instance shares those same tables. Each registration goes
 * through AddEntry, which indexes one entry object under its (feature, value) pair and again under
 * its (feature, name) pair. The two lookup methods search one of those indexes and return the
 * whole entry, or null when the pair is not registered. A caller can therefore turn a name into
 * its enum value, or an enum value back into its name.
 */
using System;
using System.Collections.Generic;
using ManagedFeatureEnum = ObbeNo.DataModelIdsClr.FeatureEnum;
using ManagedValueEnum = ObbeNo.DataModelIdsClr.ValueEnum;

namespace EvvoNor
{
    /// <summary>
    /// Builds no per-instance state; creating an instance only makes sure the shared static tables
    /// exist and are filled, so the lookup methods can be called on any instance.
    /// </summary>
    class XmlConfigCpssOptionValueDictionary
    {
        /// <summary>
        /// Static index keyed by the structural pair (feature, value). Tuple compares its items by
        /// value, so a freshly created tuple with the same two enums finds the stored entry.
        /// </summary>
        private static Dictionary<Tuple<ManagedFeatureEnum, ManagedValueEnum>, XmlConfigCpssOptionValueEntry>
            m_dictionaryByFeatureAndValueEnum;
        /// <summary>
        /// Static index over the same entries as the enum index, keyed by (feature, name). Because
        /// the feature is part of the key, a name such as "none" or "on" can be registered under
        /// several features without clashing.
        /// </summary>
        private static Dictionary<Tuple<ManagedFeatureEnum, string>, XmlConfigCpssOptionValueEntry>
            m_dictionaryByFeatureAndCpssName;

        /// <summary>
        /// Fills both tables on the first construction only; later constructions find them already
        /// built and do nothing, so the contents are fixed once the first instance exists.
        /// </summary>
        public XmlConfigCpssOptionValueDictionary()
        {
            // Only the enum index is tested here, because both dictionaries are assigned together
            // just below and are filled by the same calls.
            if (m_dictionaryByFeatureAndValueEnum == null)
            {
                // Both dictionaries must exist before the first AddEntry call, since that method
                // writes into each of them.
                m_dictionaryByFeatureAndValueEnum = new Dictionary<Tuple<ManagedFeatureEnum, ManagedValueEnum>, XmlConfigCpssOptionValueEntry>();
                m_dictionaryByFeatureAndCpssName = new Dictionary<Tuple<ManagedFeatureEnum, string>, XmlConfigCpssOptionValueEntry>();
                // Each name may appear only once per feature, and each value enum only once per
                // feature; a repeat of either pair makes Dictionary.Add throw ArgumentException
                // out of this constructor.
                AddEntry(new XmlConfigCpssOptionValueEntry("normal-print", ManagedFeatureEnum.workflow, ManagedValueEnum.Workflow_Local_Printing));
                AddEntry(new XmlConfigCpssOptionValueEntry("secure-print", ManagedFeatureEnum.workflow, ManagedValueEnum.Workflow_Secure_Printing));
                AddEntry(new XmlConfigCpssOptionValueEntry("delayed-print", ManagedFeatureEnum.workflow, ManagedValueEnum.ns0000_Delayed_Print));
                AddEntry(new XmlConfigCpssOptionValueEntry("save", ManagedFeatureEnum.workflow, ManagedValueEnum.Workflow_Saved_Job_Only));
                AddEntry(new XmlConfigCpssOptionValueEntry("fax", ManagedFeatureEnum.workflow, ManagedValueEnum.Workflow_Fax));
                AddEntry(new XmlConfigCpssOptionValueEntry("print-and-save", ManagedFeatureEnum.workflow, ManagedValueEnum.Workflow_Print_And_Save));
                AddEntry(new XmlConfigCpssOptionValueEntry("personal-print", ManagedFeatureEnum.workflow, ManagedValueEnum.Workflow_Personal_Print));
                AddEntry(new XmlConfigCpssOptionValueEntry("proof-print", ManagedFeatureEnum.workflow, ManagedValueEnum.Workflow_Proof_Print));
                AddEntry(new XmlConfigCpssOptionValueEntry("personal-saved-print", ManagedFeatureEnum.workflow, ManagedValueEnum.Workflow_Personal_Saved_Print));
                AddEntry(new XmlConfigCpssOptionValueEntry("saved-print", ManagedFeatureEnum.workflow, ManagedValueEnum.Workflow_Saved_Print));
                AddEntry(new XmlConfigCpssOptionValueEntry("print-with", ManagedFeatureEnum.workflow, ManagedValueEnum.Workflow_Print_with_Job_Name));
                AddEntry(new XmlConfigCpssOptionValueEntry("hold-job", ManagedFeatureEnum.workflow, ManagedValueEnum.Workflow_Hold));
                AddEntry(new XmlConfigCpssOptionValueEntry("create-background-form", ManagedFeatureEnum.workflow, ManagedValueEnum.Workflow_Create_Background_Form));
                AddEntry(new XmlConfigCpssOptionValueEntry("proof-print-with-job-name", ManagedFeatureEnum.workflow, ManagedValueEnum.Workflow_Proof_Print_with_Job_Name));
                // "none" is also registered under paperTabBackground and userBilling. Each
                // registration is a separate entry because the feature forms part of every key.
                AddEntry(new XmlConfigCpssOptionValueEntry("none", ManagedFeatureEnum.workflow, ManagedValueEnum.Workflow_None));
                // In the apqcAutomatic group, some value enums carry numeric suffixes instead of
                // descriptive words; they are used exactly as declared.
                AddEntry(new XmlConfigCpssOptionValueEntry("automatic", ManagedFeatureEnum.apqcAutomatic, ManagedValueEnum.ApqcAutomatic_Automatic));
                AddEntry(new XmlConfigCpssOptionValueEntry("enhanced", ManagedFeatureEnum.apqcAutomatic, ManagedValueEnum.ApqcAutomatic5470));
                AddEntry(new XmlConfigCpssOptionValueEntry("fast-color", ManagedFeatureEnum.apqcAutomatic, ManagedValueEnum.ApqcAutomatic_Fast_Color));
                AddEntry(new XmlConfigCpssOptionValueEntry("highest-quality", ManagedFeatureEnum.apqcAutomatic, ManagedValueEnum.ApqcAutomatic5479));
                AddEntry(new XmlConfigCpssOptionValueEntry("highest-resolution", ManagedFeatureEnum.apqcAutomatic, ManagedValueEnum.ApqcAutomatic5478));
                AddEntry(new XmlConfigCpssOptionValueEntry("high-speed", ManagedFeatureEnum.apqcAutomatic, ManagedValueEnum.ApqcAutomatic_High_Speed));
                AddEntry(new XmlConfigCpssOptionValueEntry("photographic", ManagedFeatureEnum.apqcAutomatic, ManagedValueEnum.ApqcAutomatic_Photographic));
                AddEntry(new XmlConfigCpssOptionValueEntry("standard", ManagedFeatureEnum.apqcAutomatic, ManagedValueEnum.ApqcAutomatic_Standard));
                AddEntry(new XmlConfigCpssOptionValueEntry("toner-saver", ManagedFeatureEnum.apqcAutomatic, ManagedValueEnum.ApqcAutomatic_Toner_Saver));
                AddEntry(new XmlConfigCpssOptionValueEntry("fast-draft", ManagedFeatureEnum.apqcAutomatic, ManagedValueEnum.ApqcAutomatic_Fast_Draft));
                // Unlike the other names, this one and the next use an underscore and uppercase
                // letters. String keys match exactly and case-sensitively, so a lookup for
                // "600-dpi" or "600_dpi" returns null.
                AddEntry(new XmlConfigCpssOptionValueEntry("600_DPI", ManagedFeatureEnum.apqcAutomatic, ManagedValueEnum.ApqcAutomatic_fast_Draft_600DPI));
                AddEntry(new XmlConfigCpssOptionValueEntry("1200_DPI", ManagedFeatureEnum.apqcAutomatic, ManagedValueEnum.ApqcAutomatic_fast_Draft_1200DPI));
                // Two values for paperTabBackground. The "none" here maps to a different enum
                // member than the workflow "none" above.
                AddEntry(new XmlConfigCpssOptionValueEntry("none", ManagedFeatureEnum.paperTabBackground, ManagedValueEnum.ns0497_None));
                AddEntry(new XmlConfigCpssOptionValueEntry("user-id", ManagedFeatureEnum.paperTabBackground, ManagedValueEnum.ns0497_User_ID));
                AddEntry(new XmlConfigCpssOptionValueEntry("outlines-on", ManagedFeatureEnum.areaTab, ManagedValueEnum.ns0198_On));
                AddEntry(new XmlConfigCpssOptionValueEntry("outlines-off", ManagedFeatureEnum.areaTab, ManagedValueEnum.ns0198_Off));
                // Folding values come in pairs whose names end in "pi" and "po", and each maps to
                // its own enum member.
                AddEntry(new XmlConfigCpssOptionValueEntry("c-fold-pi", ManagedFeatureEnum.folding, ManagedValueEnum.ns0269_C_fold_PI));
                AddEntry(new XmlConfigCpssOptionValueEntry("c-fold-po", ManagedFeatureEnum.folding, ManagedValueEnum.ns0269_C_fold_PO));
                AddEntry(new XmlConfigCpssOptionValueEntry("z-fold-pi", ManagedFeatureEnum.folding, ManagedValueEnum.ns0269_Z_fold_PI));
                AddEntry(new XmlConfigCpssOptionValueEntry("z-fold-po", ManagedFeatureEnum.folding, ManagedValueEnum.ns0269_Z_fold_PO));
                AddEntry(new XmlConfigCpssOptionValueEntry("bi-fold-pi", ManagedFeatureEnum.folding, ManagedValueEnum.ns0269_Bi_fold_PI));
                AddEntry(new XmlConfigCpssOptionValueEntry("bi-fold-po", ManagedFeatureEnum.folding, ManagedValueEnum.ns0269_Bi_fold_PO));
                AddEntry(new XmlConfigCpssOptionValueEntry("bi-fold-multi-pi", ManagedFeatureEnum.folding, ManagedValueEnum.ns0269_Bi_fold_Multi_PI));
                AddEntry(new XmlConfigCpssOptionValueEntry("bi-fold-multi-po", ManagedFeatureEnum.folding, ManagedValueEnum.ns0269_Bi_fold_Multi_PO));
                AddEntry(new XmlConfigCpssOptionValueEntry("z-fold-halfsheet-lb", ManagedFeatureEnum.folding, ManagedValueEnum.ns0269_Half_sheet_fold_LB));
                AddEntry(new XmlConfigCpssOptionValueEntry("z-fold-halfsheet-rb", ManagedFeatureEnum.folding, ManagedValueEnum.ns0269_Half_sheet_fold_RB));
                AddEntry(new XmlConfigCpssOptionValueEntry("z-fold-halfsheet-tb", ManagedFeatureEnum.folding, ManagedValueEnum.ns0269_Half_sheet_fold_TB));
                AddEntry(new XmlConfigCpssOptionValueEntry("z-fold-halfsheet-bb", ManagedFeatureEnum.folding, ManagedValueEnum.ns0269_Half_sheet_fold_BB));
                // Every tray1Option name maps to a distinct enum member, even though the members
                // use two different prefixes.
                AddEntry(new XmlConfigCpssOptionValueEntry("2-trays", ManagedFeatureEnum.tray1Option, ManagedValueEnum.Optional_2_trays));
                AddEntry(new XmlConfigCpssOptionValueEntry("3-trays", ManagedFeatureEnum.tray1Option, ManagedValueEnum.ns0232_3_trays));
                AddEntry(new XmlConfigCpssOptionValueEntry("4-trays", ManagedFeatureEnum.tray1Option, ManagedValueEnum.Optional_4_trays));
                AddEntry(new XmlConfigCpssOptionValueEntry("5-trays", ManagedFeatureEnum.tray1Option, ManagedValueEnum.ns0232_5_trays));
                AddEntry(new XmlConfigCpssOptionValueEntry("6-trays", ManagedFeatureEnum.tray1Option, ManagedValueEnum.ns0232_6_trays));
                AddEntry(new XmlConfigCpssOptionValueEntry("7-trays", ManagedFeatureEnum.tray1Option, ManagedValueEnum.ns0232_7_trays));
                AddEntry(new XmlConfigCpssOptionValueEntry("1-extra-tray", ManagedFeatureEnum.tray1Option, ManagedValueEnum.Optional_1_extra_tray));
                AddEntry(new XmlConfigCpssOptionValueEntry("2-extra-trays", ManagedFeatureEnum.tray1Option, ManagedValueEnum.Optional_2_extra_tray));
                AddEntry(new XmlConfigCpssOptionValueEntry("3-extra-trays", ManagedFeatureEnum.tray1Option, ManagedValueEnum.Optional_3_extra_tray));
                // "not-installed" and "installed" recur under finisherOption, punchUnit,
                // outputTray and ns0393_Pagecut_Module, each time bound to that feature's own enum
                // member.
                AddEntry(new XmlConfigCpssOptionValueEntry("not-installed", ManagedFeatureEnum.finisherOption, ManagedValueEnum.ns0233_Not_installed));
                AddEntry(new XmlConfigCpssOptionValueEntry("installed", ManagedFeatureEnum.finisherOption, ManagedValueEnum.ns0233_Installed));
                AddEntry(new XmlConfigCpssOptionValueEntry("standard-finisher", ManagedFeatureEnum.finisherOption, ManagedValueEnum.ns0233_Standard_finisher));
                AddEntry(new XmlConfigCpssOptionValueEntry("not-installed", ManagedFeatureEnum.punchUnit, ManagedValueEnum.ns0234_Not_installed));
                AddEntry(new XmlConfigCpssOptionValueEntry("punch-2-hole-stack", ManagedFeatureEnum.punchUnit, ManagedValueEnum.ns0234_Punch_2_hole_stack));
                AddEntry(new XmlConfigCpssOptionValueEntry("punch-2-and-3-hole-stack", ManagedFeatureEnum.punchUnit, ManagedValueEnum.ns0234_Punch_2_and_3_hole_stack));
                AddEntry(new XmlConfigCpssOptionValueEntry("punch-2-and-4-hole-stack", ManagedFeatureEnum.punchUnit, ManagedValueEnum.ns0234_Punch_2_and_4_hole_stack));
                AddEntry(new XmlConfigCpssOptionValueEntry("punch-3-hole-stack", ManagedFeatureEnum.punchUnit, ManagedValueEnum.ns0234_Punch_3_hole_stack));
                AddEntry(new XmlConfigCpssOptionValueEntry("punch-4-hole-stack", ManagedFeatureEnum.punchUnit, ManagedValueEnum.ns0234_Punch_4_hole_stack));
                AddEntry(new XmlConfigCpssOptionValueEntry("installed", ManagedFeatureEnum.outputTray, ManagedValueEnum.Output_Tray_Installed));
                AddEntry(new XmlConfigCpssOptionValueEntry("not-installed", ManagedFeatureEnum.outputTray, ManagedValueEnum.ns0235_Not_installed));
                AddEntry(new XmlConfigCpssOptionValueEntry("not-installed", ManagedFeatureEnum.ns0393_Pagecut_Module, ManagedValueEnum.ns0393_Not_installed));
                AddEntry(new XmlConfigCpssOptionValueEntry("installed", ManagedFeatureEnum.ns0393_Pagecut_Module, ManagedValueEnum.ns0393_Installed));
                AddEntry(new XmlConfigCpssOptionValueEntry("enabled", ManagedFeatureEnum.ns0980_HCSS, ManagedValueEnum.ns0980_Enabled));
                AddEntry(new XmlConfigCpssOptionValueEntry("disabled", ManagedFeatureEnum.ns0980_HCSS, ManagedValueEnum.ns0980_Disabled));
                AddEntry(new XmlConfigCpssOptionValueEntry("secure-print-only-enabled", ManagedFeatureEnum.xrxNetSecurePrintOnly, ManagedValueEnum.ns0386_Secure_Print_Only_enabled));
                AddEntry(new XmlConfigCpssOptionValueEntry("secure-print-only-disabled", ManagedFeatureEnum.xrxNetSecurePrintOnly, ManagedValueEnum.ns0386_Secure_Print_Only_disabled));
                AddEntry(new XmlConfigCpssOptionValueEntry("bidi-communication-auto", ManagedFeatureEnum.xrxNetBidiCommunication, ManagedValueEnum.BI_DI_communication_Auto));
                AddEntry(new XmlConfigCpssOptionValueEntry("bidi-communication-off", ManagedFeatureEnum.xrxNetBidiCommunication, ManagedValueEnum.ns0228_Off));
                AddEntry(new XmlConfigCpssOptionValueEntry("bidi-communication-manual", ManagedFeatureEnum.xrxNetBidiCommunication, ManagedValueEnum.BI_DI_communication_Manual));
                AddEntry(new XmlConfigCpssOptionValueEntry("sync-bw-on", ManagedFeatureEnum.ns0788_Sync_BW_Job, ManagedValueEnum.ns0788_Sync_BW_ON));
                AddEntry(new XmlConfigCpssOptionValueEntry("sync-bw-off", ManagedFeatureEnum.ns0788_Sync_BW_Job, ManagedValueEnum.ns0788_Sync_BW_OFF));
                AddEntry(new XmlConfigCpssOptionValueEntry("sync-bw-not-forced", ManagedFeatureEnum.ns0788_Sync_BW_Job, ManagedValueEnum.ns0788_Sync_BW_Not_Forced));
                // "on" and "off" also recur under several later features, such as billingFaxState
                // and ns0213_Mandatory_Account. A name lookup therefore needs the right feature to
                // get the right value.
                AddEntry(new XmlConfigCpssOptionValueEntry("on", ManagedFeatureEnum.booklettingOutputHoldTray, ManagedValueEnum.BM_on));
                AddEntry(new XmlConfigCpssOptionValueEntry("off", ManagedFeatureEnum.booklettingOutputHoldTray, ManagedValueEnum.VAL_OFF));
                AddEntry(new XmlConfigCpssOptionValueEntry("enabled", ManagedFeatureEnum.doNotDetect, ManagedValueEnum.ns0231_Enabled));
                AddEntry(new XmlConfigCpssOptionValueEntry("disabled", ManagedFeatureEnum.doNotDetect, ManagedValueEnum.ns0231_Disabled));
                // "standard" also appears under apqcAutomatic above. For example,
                // GetEntryByFeatureAndCpssName(userBilling, "standard") returns the
                // UserBilling_Standard entry, while asking with workflow and "standard" returns
                // null.
                AddEntry(new XmlConfigCpssOptionValueEntry("none", ManagedFeatureEnum.userBilling, ManagedValueEnum.UserBilling_None));
                AddEntry(new XmlConfigCpssOptionValueEntry("local-billing-secure", ManagedFeatureEnum.userBilling, ManagedValueEnum.UserBilling_Local_Billing_Secure));
                AddEntry(new XmlConfigCpssOptionValueEntry("standard", ManagedFeatureEnum.userBilling, ManagedValueEnum.UserBilling_Standard));
                AddEntry(new XmlConfigCpssOptionValueEntry("network", ManagedFeatureEnum.userBilling, ManagedValueEnum.UserBilling_Network));
                AddEntry(new XmlConfigCpssOptionValueEntry("billing", ManagedFeatureEnum.userBilling, ManagedValueEnum.UserBilling_Billing));
                AddEntry(new XmlConfigCpssOptionValueEntry("network-billing", ManagedFeatureEnum.userBilling, ManagedValueEnum.UserBilling_Network_Billing));
                AddEntry(new XmlConfigCpssOptionValueEntry("internal-auditron", ManagedFeatureEnum.userBilling, ManagedValueEnum.UserBilling_Internal_Auditron));
                AddEntry(new XmlConfigCpssOptionValueEntry("on", ManagedFeatureEnum.billingFaxState, ManagedValueEnum.ns0214_On));
                AddEntry(new XmlConfigCpssOptionValueEntry("off", ManagedFeatureEnum.billingFaxState, ManagedValueEnum.ns0214_Off));
                AddEntry(new XmlConfigCpssOptionValueEntry("on", ManagedFeatureEnum.ns0819_Audit_Job_Id, ManagedValueEnum.Audit_Job_ID_On));
                AddEntry(new XmlConfigCpssOptionValueEntry("off", ManagedFeatureEnum.ns0819_Audit_Job_Id, ManagedValueEnum.Audit_Job_ID_Off));
                AddEntry(new XmlConfigCpssOptionValueEntry("on", ManagedFeatureEnum.xrxNetPrintUnaccountedJob, ManagedValueEnum.ns0215_On));
                AddEntry(new XmlConfigCpssOptionValueEntry("off", ManagedFeatureEnum.xrxNetPrintUnaccountedJob, ManagedValueEnum.ns0215_Off));
                // Accounting modes for billingDisableTypeSelect. The names are kept apart by
                // feature, not by a shared prefix.
                AddEntry(new XmlConfigCpssOptionValueEntry("every-job", ManagedFeatureEnum.billingDisableTypeSelect, ManagedValueEnum.ns0212_Every_Job));
                AddEntry(new XmlConfigCpssOptionValueEntry("never", ManagedFeatureEnum.billingDisableTypeSelect, ManagedValueEnum.ns0212_Never));
                AddEntry(new XmlConfigCpssOptionValueEntry("for-color", ManagedFeatureEnum.billingDisableTypeSelect, ManagedValueEnum.ns0212_Accounting_for_Color));
                AddEntry(new XmlConfigCpssOptionValueEntry("for-monochrome-and-color", ManagedFeatureEnum.billingDisableTypeSelect, ManagedValueEnum.ns0212_Accounting_for_Color_and_Black));
                AddEntry(new XmlConfigCpssOptionValueEntry("for-fax", ManagedFeatureEnum.billingDisableTypeSelect, ManagedValueEnum.ns0212_Accounting_for_Fax));
                AddEntry(new XmlConfigCpssOptionValueEntry("for-color-and-fax", ManagedFeatureEnum.billingDisableTypeSelect, ManagedValueEnum.ns0212_Accounting_for_Color_and_Fax));
                AddEntry(new XmlConfigCpssOptionValueEntry("disabled", ManagedFeatureEnum.xrxIotIqApp, ManagedValueEnum.ns1101_Billing_IQ_Disabled));
                AddEntry(new XmlConfigCpssOptionValueEntry("enabled", ManagedFeatureEnum.xrxIotIqApp, ManagedValueEnum.ns1101_Billing_IQ_Enabled));
                AddEntry(new XmlConfigCpssOptionValueEntry("on", ManagedFeatureEnum.ns0213_Mandatory_Account, ManagedValueEnum.ns0213_On));
                AddEntry(new XmlConfigCpssOptionValueEntry("off", ManagedFeatureEnum.ns0213_Mandatory_Account, ManagedValueEnum.ns0213_Off));
                AddEntry(new XmlConfigCpssOptionValueEntry("default-group-account", ManagedFeatureEnum.ns0218_Billing_Account_Id_Default, ManagedValueEnum.Billing_Account_default_group_account));
                AddEntry(new XmlConfigCpssOptionValueEntry("general-account", ManagedFeatureEnum.ns0218_Billing_Account_Id_Default, ManagedValueEnum.Billing_Account_general_account));
                AddEntry(new XmlConfigCpssOptionValueEntry("group-account", ManagedFeatureEnum.ns0218_Billing_Account_Id_Default, ManagedValueEnum.Billing_Account_group_account));
            }
        }

        /// <summary>
        /// Reverse lookup from an enum pair to its entry. Reading the result's CpssName gives the
        /// text for a value. For example, (folding, ns0269_Z_fold_PI) returns the entry named
        /// "z-fold-pi".
        /// </summary>
        public XmlConfigCpssOptionValueEntry GetEntryByFeatureAndValueEnum(ManagedFeatureEnum eFeature, ManagedValueEnum eValue)
        {
            // TryGetValue leaves foundEntry null when the pair is absent, so an unregistered pair
            // gives null rather than an exception. Callers must check for null.
            XmlConfigCpssOptionValueEntry foundEntry = null;
            m_dictionaryByFeatureAndValueEnum.TryGetValue(Tuple.Create(eFeature, eValue), out foundEntry);

            return foundEntry;
        }

        /// <summary>
        /// Forward lookup from a name to its entry; the name must match exactly, including case.
        /// For example, (folding, "z-fold-pi") returns the same entry object that the enum lookup
        /// returns for (folding, ns0269_Z_fold_PI).
        /// </summary>
        public XmlConfigCpssOptionValueEntry GetEntryByFeatureAndCpssName(ManagedFeatureEnum eFeature, string sCpssName)
        {
            XmlConfigCpssOptionValueEntry foundEntry = null;
            // The tuple is built fresh on every call; it still finds the stored key because Tuple
            // equality compares both items, not references.
            m_dictionaryByFeatureAndCpssName.TryGetValue(Tuple.Create(eFeature, sCpssName), out foundEntry);

            return foundEntry;
        }

        /// <summary>
        /// Registers one entry in both indexes, so the two lookup directions always share the same
        /// entry objects.
        /// </summary>
        private void AddEntry(XmlConfigCpssOptionValueEntry newEntry)
        {
            // The enum index is written first. If the name key is a duplicate, the entry stays in
            // this index while the next Add throws.
            m_dictionaryByFeatureAndValueEnum.Add(Tuple.Create(newEntry.Feature, newEntry.Value), newEntry);
            m_dictionaryByFeatureAndCpssName.Add(Tuple.Create(newEntry.Feature, newEntry.CpssName), newEntry);
        }
    }
}
