/*
 * Sets up the printer data model used by the secure-print dialog, and saves the user's edits from
 * it. The constructor only stores the driver, user and queue property bags, the queue, and the
 * print-ticket and capabilities XML. Initialize must run before ReadyToUseDataModel and OnOk,
 * because it builds every data source, adds them to a DataModelInstanceClr and gets back the
 * manager that OnOk applies changes through. The Get* accessors build their helper objects lazily
 * on first use, mostly from the driver property bag.
 */
using System;
using System.Collections.Generic;
using VoyagerDesktopUIServices.Model;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using Microsoft.Win32;
using Microsoft.Samples.Printing.PrinterExtension;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using System.Xml.Linq;
using System.Security.Cryptography;
using ValmeLio.View;
using VoyagerDesktopUtilities;
using Obrefen.Printers.PrintTime.Interop;
using Obrefen.Printers.Extensions.Common.Model;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using ObbeNo;
using Obrefen.Printers.Extensions.Common.Utility;

namespace ValmeLio
{ // begin namespace ValmeLio

internal class JMDataModelManager: VoyagerDesktopUIServices.Model.DataModelManagerDesktopBase 
{

    private IPrinterPropertyBag m_driverProperties;
    private IPrinterPropertyBag m_userProperties;
    private QueuePropertyBag m_queuePropertyBag;
    private IPrinterQueue m_queue;
    private string m_sPrintTicketXml;
    private string m_sPrintCapabilitiesXml;

    public JMDataModelManager(IPrinterPropertyBag driverProperties, IPrinterPropertyBag userProperties, QueuePropertyBag queuePropertyBag, IPrinterQueue queue,  string sPrintTicketXml, string sPrintCapabilitiesXml)
    {
        m_driverProperties = driverProperties;
        m_userProperties = userProperties;
        m_queuePropertyBag = queuePropertyBag;
        m_queue = queue;
        m_sPrintTicketXml = sPrintTicketXml;
        m_sPrintCapabilitiesXml = sPrintCapabilitiesXml;
    }

    /// <summary>
    /// Created on the first call and cached in the inherited field, so later calls return the same
    /// instance.
    /// </summary>
    public override ProductMimicUtility GetProductMimicUtility()
    {
        if (m_ProductMimicUtility == null)
        {
            m_ProductMimicUtility = new ProductMimicUtility(m_driverProperties);
        }
        return m_ProductMimicUtility;
    }

    public override ProductDataUtility GetProductDataUtility()
    {
        if (m_ProductDataUtility == null)
        {
            m_ProductDataUtility = new ProductDataUtility(m_driverProperties);
        }
        return m_ProductDataUtility;
    }

    public override ImageTransformUtility GetImageTransformUtility()
    {
        if (m_ImageTransformUtility == null)
        {
            m_ImageTransformUtility = new ImageTransformUtility();
        }
        return m_ImageTransformUtility;
    }
    /// <summary>
    /// Returns whatever the provider overload last created; this class never builds one here, so
    /// callers need the provider overload first.
    /// </summary>
    public override JobNotesUtility GetJobNotesUtility()
    {
        return m_JobNotesUtility;
    }
    /// <summary>
    /// Builds a new instance on every call, replacing the cached one that the parameterless
    /// overload returns.
    /// </summary>
    public override JobNotesUtility GetJobNotesUtility(IFeatureManagerProvider provider)
    {
        return m_JobNotesUtility = new JobNotesUtility(provider);
    }
    public override ImageUtility GetImageUtility()
    {
        if (m_ImageUtility == null)
        {
            m_ImageUtility = new ImageUtility();
        }
        return m_ImageUtility;
    }

    public override StringOverrideUtility GetStringOverrideUtility()
    {
        if (m_StringOverrideUtility == null)
        {
            m_StringOverrideUtility = new StringOverrideUtility(m_driverProperties);
        }
        return m_StringOverrideUtility;
    }

    /// <summary>
    /// Order matters here: the execution context is recorded first, then each data source is
    /// created and added, and only then is the model instantiated.
    /// </summary>
    public override void Initialize()
    {
        // A local ProductDataUtility is used rather than GetProductDataUtility, so the cached
        // field stays unset.
        var pdu = new Obrefen.Printers.Extensions.Common.Model.ProductDataUtility(m_driverProperties);
        var sProductBaseName = pdu.GetInternalProductName();
        var sQueue = m_queuePropertyBag.ObrefenQueuePropertiesReader.GetRawIpOrHostName();
        {
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.JMDataModelManager_DeviceIP, sQueue);
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.JMDataModelManager_QueueName, m_queue.Name);
            
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.JMDataModelManager_DriverVersion, "v4-driver");
            // Cleared rather than set, so a value left by an earlier run does not stay attached to
            // this context.
            ObrefenExecutionContext.RemoveContextInformation(ExecutionContextEnum.JMDataModelManager_DirverCoreToPollerExchangeVersion);
            
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.JMDataModelManager_ProductModel, pdu.GetProductModelName());
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.JMDataModelManager_Family, sProductBaseName);
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.JMDataModelManager_ControllerType, pdu.TryGetControllerFamily());
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.JMDataModelManager_ProductDisplayName, pdu.TryGetProductDisplayString());
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.JMDataModelManager_PDL, CoreInterop.ValueIdClr.GetCpssStringFromValueEnum((ObbeNo.DataModelIdsClr.ValueEnum)pdu.GetPdl()));      
        }

        string sContext = "JMDataModelManager for Queue: '" + m_queue.Name + "' and Product: " + sProductBaseName;
        Logging.LogErr("Context for Errors: " + sContext);

        // Pushes a named context holding the queue and product text, and allows it to be removed
        // out of order relative to other pushed contexts.
        _DataModelExecutionContext = new ObrefenExecutionContext(ExecutionContextEnum.JMDataModelManager_PollerContext, sContext);
        _DataModelExecutionContext.AllowContextToBeRemovedOutOfOrder();

        // If construction throws, the exception is dropped and Initialize goes on; the field keeps
        // whatever value it already had and is still added further down.
        try
        {
            m_DriverPropertyBagDataSourceClr = new CoreInterop.DriverPropertyBagDataSourceClr(CoreInterop.DriverPropertyBagDataSetEnumClr.PollerDataModelPlusProductMimicDataModel, m_driverProperties, m_queuePropertyBag, ObbeNo.DataModelIdsClr.ValueEnum.value_id_enum_core_exchange_device_source_empty);
        }
        catch (Exception)
        {
        }


        {
            // A print-ticket source is only built when both XML strings are non-empty; otherwise
            // it stays null and is skipped when sources are added.
            if (m_sPrintTicketXml.Length > 0 && m_sPrintCapabilitiesXml.Length > 0)
            {
                m_PrintTicketDataSourceClr = new CoreInterop.PrintTicketDataSourceClr(m_sPrintTicketXml, m_sPrintCapabilitiesXml);
            }
        }        

        // Defaults to On. It is overridden only when the registry value can be read and cast to
        // int.
        int nInstallRunSvcEnabled = (int)InstallRunService.States.On;
        try
        {
            using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                using (RegistryKey OptionKey = localKey.OpenSubKey("SOFTWARE\\Obrefen\\PrinterDriver\\V6.0\\Options"))
                {
                    // If the Options key is missing, OpenSubKey returns null and the call throws;
                    // if the stored value is not a DWORD, the cast throws. Either exception is
                    // caught below and the default stays in place.
                    nInstallRunSvcEnabled = (int)OptionKey.GetValue("InstallAndRunService", nInstallRunSvcEnabled);

                }
            }
        }
        catch { };

        m_QueuePropertyBagDataSourceClr = new CoreInterop.QueuePropertyBagDataSourceClr(m_queue.Name, false, ModelUses.DataModelModeEnum.InitializeEditableModel.ToString(), m_queuePropertyBag, m_driverProperties, WarmUpModeEnumClr.PlainMainWindowWarmUp, CoreInterop.QueuePropertyBagDataModelTypeEnumClr.SimpleDataModel, nInstallRunSvcEnabled);

        //
        // FeatureServices data model setup
        //
        m_ApplicationContextDataSourceClr = new CoreInterop.ApplicationContextDataSourceClr();
        // The construction context taken from the application-context source is passed on to the
        // XML config source.
        var context = m_ApplicationContextDataSourceClr.GetConstructionContext();
        m_EnvironmentDataSourceClr = new CoreInterop.EnvironmentDataSourceClr();
        m_UserPropertiesDataSourceClr = new CoreInterop.UserPropertiesDataSourceClr(m_userProperties, m_driverProperties, m_queue.Name, nInstallRunSvcEnabled);
        m_AnnotationDataSourceClr = new CoreInterop.AnnotationDataSourceClr(m_userProperties, m_driverProperties);


        m_DataModelInstanceClr = new CoreInterop.DataModelInstanceClr(CoreInterop.BuiltInDataSourceSetEnumClr.SecurePrintDesktopPlusCbrPlusMimic, DataModelModeEnumClr.InitializeEditableModel, ProgramData.VoyagerDesktopDataRootDirectory());


        m_DeviceStatusDataSourceClr = new CoreInterop.DeviceStatusDataSourceClr(m_driverProperties, m_queue.Name, false);

        m_XmlConfigDataSourceClr = new XmlConfigDataSourceClr(DataModelModeEnumClr.InitializeEditableModel, context, m_queue.Name, m_queuePropertyBag);

        // Every source has to be added before InstantiateDataModel, which builds the manager from
        // the set of sources registered at that point.
        if (m_PrintTicketDataSourceClr != null) this.m_DataModelInstanceClr.AddDataSourceClr(m_PrintTicketDataSourceClr);
        this.m_DataModelInstanceClr.AddDataSourceClr(m_DeviceStatusDataSourceClr);
        this.m_DataModelInstanceClr.AddDataSourceClr(m_CbrThreadedBidiDataSourceClr);
        this.m_DataModelInstanceClr.AddDataSourceClr(m_DriverPropertyBagDataSourceClr);
        this.m_DataModelInstanceClr.AddDataSourceClr(m_QueuePropertyBagDataSourceClr);
        this.m_DataModelInstanceClr.AddDataSourceClr(m_ApplicationContextDataSourceClr);
        this.m_DataModelInstanceClr.AddDataSourceClr(m_EnvironmentDataSourceClr);
        this.m_DataModelInstanceClr.AddDataSourceClr(m_UserPropertiesDataSourceClr);
        this.m_DataModelInstanceClr.AddDataSourceClr(m_AnnotationDataSourceClr);
        this.m_DataModelInstanceClr.AddDataSourceClr(m_XmlConfigDataSourceClr);
        AddApplicationConstraintDataSource();
        m_DataModelManagerClr = m_DataModelInstanceClr.InstantiateDataModel();
    }

    /// <summary>
    /// Forwards to the data model instance, so Initialize must have run first.
    /// </summary>
    public override void ReadyToUseDataModel()
    {
        m_DataModelInstanceClr.ReadyToUseDataModel();
    }


    /// <summary>
    /// Sends the pending edits through the manager's ApplyChanges. The result enum is filled in by
    /// reference and only used in the assert message, and the boolean outcome is what the dialog
    /// receives.
    /// </summary>
    public override bool OnOk()
    {
        var result = FeatureServicesEnumsClr.ApplyChangesResultEnum.ApplyChangesResult_Success;
        var fApplyChangesSucceeded = m_DataModelManagerClr.ApplyChanges(ref result);
        ObrefenDebug.Assert(fApplyChangesSucceeded, "The DataModel's ApplyChanges() method failed (ApplyChangesResultEnum:" + result.ToString() + "). Development should investigate if you see this message.");

        return fApplyChangesSucceeded;
    }


    /// <summary>
    /// Nothing is undone here; unapplied edits are simply never passed to ApplyChanges.
    /// </summary>
    public override void OnCancel()
    {
    }}

} // end namespace ValmeLio
