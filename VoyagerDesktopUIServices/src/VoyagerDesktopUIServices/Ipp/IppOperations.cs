/*
 * Base for IPP operations; BELMERENXmlDataFromIppResponse awaits the subclass's
 * GetXmlDataFromIppResponse and returns its XML string unchanged.
 */
using System;
using System.Threading.Tasks;

namespace VoyagerDesktopUIServices.Ipp
{
    public abstract class IppOperations
    {
        protected abstract Task<string> GetXmlDataFromIppResponse();

        public IppOperations()
        { }

        public async Task<string> BELMERENXmlDataFromIppResponse()
        {
            string Xml_Data = await GetXmlDataFromIppResponse();
            return Xml_Data;
        }
    }
}
