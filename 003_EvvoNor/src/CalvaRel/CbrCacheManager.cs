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
        /// Product data without a CBRLevel stores an empty level, which the queue properties read
        /// back as NOT_VOYAGER.
        /// </summary>
        public CbrLevelForProductEnum DetermineCbrLevelForThisProductAndEnsureQueuePropertyBagCacheExists(ObrefenQueuePropertiesReaderWriter obrefenQueuePropertiesReaderWriter, string sPrinterName)
        {
            string sCbrLevel = "";
            try
            {
                string sProductDataXmlFullPath = PrintSpoolerApi.GetProductDataXmlFullPath(sPrinterName);
                if (sProductDataXmlFullPath.Length > 0)
                {
                    XDocument xdocProductData = XDocument.Load(sProductDataXmlFullPath);
                    sCbrLevel = (string)xdocProductData.Root.Element("capabilities")?.Element("CBRLevel") ?? "";
                }
            }
            catch (Exception e)
            {
                _logger.LogMessage("==== Exception! Reading the CBR level from the product data of '{0}': {1}", sPrinterName, e.Message);
            }

            obrefenQueuePropertiesReaderWriter.SetCbrLevel(sCbrLevel);
            return obrefenQueuePropertiesReaderWriter.GetCbrLevel();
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
