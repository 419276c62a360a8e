using System;
using System.Threading.Tasks;
using System.Xml.Linq;
using CoreInterop;
using Microsoft.Samples.Printing.PrinterExtension;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using VoyagerDesktopUIServices.Ipp;
using static ObbeNo.DataModelIdsClr;
using static ObbeNo.FeatureServicesEnumsClr;

namespace JobTracker
{
    /// <summary>
    /// Data model of one queue for the status window and the job tracker: the driver, queue, user,
    /// application and environment sources, and the printer's device status and job list. Once
    /// ReadyToUseDataModel has run, it asks the queue's printer (IPP) for its job list and alerts;
    /// each answer, imported into the model, raises the job-status or device-status event on the
    /// thread that made the model ready.
    /// </summary>
    internal class JTDataModelManager : VoyagerDesktopUIServices.Model.DataModelManagerDesktopBase
    {
        IPrinterPropertyBag _driverProperties;
        IPrinterPropertyBag _userProperties;
        QueuePropertyBag _queuePropertyBag;
        IPrinterQueue _queue;
        string _sQueueName;
        /// <summary>
        /// How often, in ms, the printer is asked again: the tracker follows its jobs this way,
        /// while the window (-1) asks once, when it opens.
        /// </summary>
        int _iJobStatusPollingInterval;

        public JTDataModelManager(IPrinterPropertyBag driverProperties,
                                  IPrinterPropertyBag userProperties,
                                  QueuePropertyBag queuePropertyBag,
                                  IPrinterQueue queue,
                                  string sQueueName,
                                  int iJobStatusPollingInterval)
        {
            _driverProperties = driverProperties;
            _userProperties = userProperties;
            _queuePropertyBag = queuePropertyBag;
            _queue = queue;
            _sQueueName = sQueueName;
            _iJobStatusPollingInterval = iJobStatusPollingInterval;
        }

        /// <summary>
        /// The Get* accessors create each utility on first use and then return the same instance.
        /// </summary>
        public override ProductMimicUtility GetProductMimicUtility()
        {
            if (m_ProductMimicUtility == null)
            {
                m_ProductMimicUtility = new ProductMimicUtility(_driverProperties);
            }
            return m_ProductMimicUtility;
        }
        public override ProductDataUtility GetProductDataUtility()
        {
            if (m_ProductDataUtility == null)
            {
                m_ProductDataUtility = new ProductDataUtility(_driverProperties);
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
        public override JobNotesUtility GetJobNotesUtility()
        {
            return m_JobNotesUtility;
        }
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
                m_StringOverrideUtility = new StringOverrideUtility(_driverProperties);
            }
            return m_StringOverrideUtility;
        }

        public override void Initialize()
        {
            // Stays open until Dispose, so errors in the data model name this queue.
            _DataModelExecutionContext = new ObrefenExecutionContext(ExecutionContextEnum.ECIE_DESKTOP_JOB_TRACKER_DATA_MODEL_MANAGER, "{0}", _sQueueName);
            _DataModelExecutionContext.AllowContextToBeRemovedOutOfOrder();

            // Defaults to 1 when the registry key or value is missing or unreadable.
            int iInstallAndRunService = 1;
            try
            {
                using (Microsoft.Win32.RegistryKey baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64))
                using (Microsoft.Win32.RegistryKey subkey = baseKey.OpenSubKey("SOFTWARE\\Obrefen\\PrinterDriver\\V6.0\\Options"))
                {
                    iInstallAndRunService = (int)subkey.GetValue("InstallAndRunService", iInstallAndRunService);
                }
            }
            catch
            { }

            m_DriverPropertyBagDataSourceClr = new DriverPropertyBagDataSourceClr(DriverPropertyBagDataSetEnumClr.IMPORT_ALL_DRIVER_PROPERTY_BAG_DATA, _driverProperties, _queuePropertyBag,
                                                                                  ValueEnum.OBREFEN_OPTGROUP_QUEUE_CONFIGURATION_TOP_LEVEL);
            m_QueuePropertyBagDataSourceClr = new QueuePropertyBagDataSourceClr(_sQueueName, false, "", _queuePropertyBag, _driverProperties, WarmUpModeEnumClr.WarmUpServicesNoWarmupClr, QueuePropertyBagDataModelTypeEnumClr.SimpleDataModel, iInstallAndRunService);
            m_ApplicationContextDataSourceClr = new ApplicationContextDataSourceClr();
            m_EnvironmentDataSourceClr = new EnvironmentDataSourceClr();
            // The notification settings (completed, altered and failed jobs, alert tone) are the
            // user's.
            m_UserPropertiesDataSourceClr = new UserPropertiesDataSourceClr(_userProperties, _driverProperties, _sQueueName, iInstallAndRunService);
            m_DeviceStatusDataSourceClr = new DeviceStatusDataSourceClr(_driverProperties, _sQueueName, false);
            m_JobStatusDataSourceClr = new JobStatusDataSourceClr(_driverProperties, _sQueueName, true, _iJobStatusPollingInterval);

            m_DataModelInstanceClr = new DataModelInstanceClr(BuiltInDataSourceSetEnumClr.BUILT_IN_DATASOURCE_SET_TYPICAL, DataModelModeEnumClr.DM_MODE_DEVICE, VoyagerDesktopUtilities.ProgramData.VoyagerDesktopDataRootDirectory());

            // All sources must be added before InstantiateDataModel.
            m_DataModelInstanceClr.AddDataSourceClr(m_DriverPropertyBagDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_DeviceStatusDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_JobStatusDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_QueuePropertyBagDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_ApplicationContextDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_EnvironmentDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_UserPropertiesDataSourceClr);

            m_DataModelManagerClr = m_DataModelInstanceClr.InstantiateDataModel();
        }
        public override void ReadyToUseDataModel()
        {
            m_DataModelInstanceClr.ReadyToUseDataModel();
            PollPrinterStatus();
        }

        /// <summary>
        /// An answer is imported only when the jobs or the printer's alerts changed since the last
        /// one, so the same state raises no second notice. Stops once the model is disposed; an
        /// answer that comes after that is dropped.
        /// </summary>
        private async void PollPrinterStatus()
        {
            string sIpOrHostName = _queuePropertyBag.ObrefenQueuePropertiesReader.GetRawIpOrHostName();
            string sLastJobStatus = null;
            string sLastAlerts = null;
            do
            {
                // The device status comes first: it tells the model that the printer is
                // connected, which the job list's event needs to fill the window's job queue.
                string sDeviceStatus = await new IppGetPrinterAttributes(sIpOrHostName).BELMERENXmlDataFromIppResponse();
                string sAlerts = String.IsNullOrEmpty(sDeviceStatus) ? null : String.Concat(XDocument.Parse(sDeviceStatus).Root.Descendants("alert-status-col"));
                if ((m_DataModelManagerClr != null) && (sAlerts != null) && (sAlerts != sLastAlerts))
                {
                    sLastAlerts = sAlerts;
                    ImportBELMERENDeviceStatus(sDeviceStatus);
                }
                string sJobStatus = await new IppGetJobs(sIpOrHostName).BELMERENXmlDataFromIppResponse();
                if ((m_DataModelManagerClr != null) && !String.IsNullOrEmpty(sJobStatus) && (sJobStatus != sLastJobStatus))
                {
                    sLastJobStatus = sJobStatus;
                    ImportBELMERENJobStatus(sJobStatus);
                }
                if (_iJobStatusPollingInterval > 0)
                {
                    await Task.Delay(_iJobStatusPollingInterval);
                }
            }
            while ((_iJobStatusPollingInterval > 0) && (m_DataModelManagerClr != null));
        }

        /// <summary>
        /// Writes the changed settings (the notification settings) back to their sources.
        /// </summary>
        public override bool OnOk()
        {
            ApplyChangesResultEnum result = ApplyChangesResultEnum.ACTION_FAILED;
            bool bResult = m_DataModelManagerClr.ApplyChanges(ref result);
            ObrefenDebug.Assert(bResult, "The DataModel's ApplyChanges() method failed (ApplyChangesResultEnum:" + result.ToString() + ").");
            return bResult;
        }
        public override void OnCancel()
        {
        }
    }
}
