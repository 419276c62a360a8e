/*
 * Picks the picture for a media option value. It finds the first tray whose current media equals
 * the value and returns a fixed bypass-tray image name when that tray's distribution medium is the
 * bypass tray. Otherwise it returns the image data's own Source. The number of trays to probe
 * comes from the supported values of the supported-media-list feature, and each tray index is then
 * queried for its media and distribution medium.
 */
using System;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using static ObbeNo.DataModelIdsClr;
using CoreInterop;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    class BypassTrayPickByTrayImageHandler : IImageRequestHandler
    {
        IFeatureManagerProvider _featureManagerProvider;
        public BypassTrayPickByTrayImageHandler(IFeatureManagerProvider featureManager)
        {
            _featureManagerProvider = featureManager;
        }
        public string GetImageFilename(ImageRequestManager imageRequestManager, ImageData imageData)
        {
            // Only the overload that takes a value is implemented, so callers must supply the
            // option value.
            throw new NotSupportedException();
        }
        public string GetImageFilename(ImageRequestManager imageRequestManager, ImageData imageData, ValueEnum value)
        {
            List<ValueEnum> tmpPickTrayList = null;
            using (OptionFeatureRefClr supportedMedia = (_featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.SUPPORTED_MEDIA_LIST, FeatureEnum.DEF_SUPPORTED_MEDIA_LIST)) as OptionFeatureRefClr))
            {
                // Only the count of this list is used, as the number of tray indexes to probe; the
                // values themselves are not read.
                tmpPickTrayList = supportedMedia.GetSupportedOptionValues();
            }

            for (int numPickTrays = 0; numPickTrays < tmpPickTrayList.Count; numPickTrays++)
            {
                // Both stay VALUE_UNDEFINED when the tray's feature is not supported.
                ValueEnum DistributionMedium = ValueEnum.VALUE_UNDEFINED;
                ValueEnum SheetModel = ValueEnum.VALUE_UNDEFINED;

                using (OptionFeatureRefClr Media = (_featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.SUPPORTED_MEDIA_LIST, (uint)numPickTrays, FeatureEnum.DEF_SUPPORTED_MEDIA_LIST)) as OptionFeatureRefClr))
                {
                    if (Media.IsSupported())
                    {
                        SheetModel = Media.GetCurrentOptionValue(SheetModel);
                    }
                }

                using (OptionFeatureRefClr mediumKeyword = (_featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.SUPPORTED_MEDIA_LIST, (uint)numPickTrays, FeatureEnum.DEF_DISTRIBUTION_MEDIUM)) as OptionFeatureRefClr))
                {
                    if (mediumKeyword.IsSupported())
                    {
                        DistributionMedium = mediumKeyword.GetCurrentOptionValue(DistributionMedium);
                    }
                }

                // The first tray whose media matches decides the result; later trays are not
                // looked at, even if one of them is the bypass tray.
                if (SheetModel == value)
                {
                    if(DistributionMedium== ValueEnum.VALUE_BYPASSTRAY)
                        return "Paper_24_SelectByTray_Tray_Bypass.png";
                    else
                        return imageData.Source;
                }
            }
            
            // No tray currently holds the requested media, so the default image is used.
            return imageData.Source;
        }
    }
}
