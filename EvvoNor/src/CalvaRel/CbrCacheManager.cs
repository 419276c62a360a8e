using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Microsoft.Samples.Printing.PrinterExtension;
using Obrefen.Printers.ProductInformation;

namespace CalvaRel
{
    /// <summary>
    /// Keeps each queue's CBR (configuration-based restrictions) level in its queue properties,
    /// taken from the CBRLevel capability of the queue's product data, and collects the local
    /// printers whose per-user CBR caches may need a refresh.
    /// </summary>
    class CbrCacheManager
    {
        private Logger _logger;
        private List<string> _printersThatMayRequireCbrCacheRefresh = new List<string>();

        public CbrCacheManager(Logger oLogger)
        {
            _logger = oLogger;
        }

        /// <summary>
        /// The per-user CBR caches belong to the print experience's CBR BiDi data source, which
        /// refreshes them in the user's session when it opens a printer; this program does not
        /// refresh them itself.
        /// </summary>
        public bool AreCbrCacheRefreshesAllowedOnThisComputer()
        {
            return false;
        }

        /// <summary>
        /// NOT_VOYAGER for a queue whose driver is not one of this driver's; otherwise
        /// VOYAGER_WITH_CBR when its product data gives a CBRLevel, else VOYAGER_WITHOUT_CBR. The
        /// level is written to the queue properties only when it differs from the one kept there.
        /// </summary>
        public CbrLevelForProductEnum DetermineCbrLevelForThisProductAndEnsureQueuePropertyBagCacheExists(ObrefenQueuePropertiesReaderWriter obrefenQueuePropertiesReaderWriter, string sPrinterName)
        {
            CbrLevelForProductEnum eCbrLevel = CbrLevelForProductEnum.NOT_VOYAGER;
            try
            {
                if (PrintSpoolerApi.IsCompatibleVoyagerV4Driver(sPrinterName))
                {
                    eCbrLevel = CbrLevelForProductEnum.VOYAGER_WITHOUT_CBR;
                    string sProductDataXmlFullPath = PrintSpoolerApi.GetProductDataXmlFullPath(sPrinterName);
                    if (sProductDataXmlFullPath.Length > 0)
                    {
                        string sCbrLevel = (string)XDocument.Load(sProductDataXmlFullPath).Root.Element("capabilities")?.Element("CBRLevel");
                        if (!string.IsNullOrEmpty(sCbrLevel))
                        {
                            eCbrLevel = CbrLevelForProductEnum.VOYAGER_WITH_CBR;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogMessage("==== Exception! Reading the CBR level from the product data of '{0}': {1}", sPrinterName, e.Message);
            }

            if (obrefenQueuePropertiesReaderWriter.GetCbrLevel() != eCbrLevel)
            {
                obrefenQueuePropertiesReaderWriter.SetCbrLevel(eCbrLevel.ToString());
            }
            return eCbrLevel;
        }

        public void UpdateSetOfLocalPrintersThatMayRequireCbrCacheRefresh(ObrefenQueuePropertiesReaderWriter obrefenQueuePropertiesReaderWriter, string sPrinterName, CbrLevelForProductEnum eCbrLevel)
        {
            if (!_printersThatMayRequireCbrCacheRefresh.Contains(sPrinterName))
            {
                _printersThatMayRequireCbrCacheRefresh.Add(sPrinterName);
            }
        }

        public void EnsureCbrCachesAreUpToDateForAllLoggedInUsers()
        {
            foreach (string sPrinterName in _printersThatMayRequireCbrCacheRefresh)
            {
                _logger.LogMessage("\tCBR caches of '{0}' are refreshed by the print experience of each user.", sPrinterName);
            }
        }
    }
}
