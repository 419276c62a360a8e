/*
 * Decides whether accounting codes are offered as a supported option while source data is
 * integrated, with the copy feature as the gate. The constructor caches an option feature manager
 * for the accounting type that subclasses can use. IntegrateSourceData returns false and registers
 * nothing unless the combined smart-file/copy feature is supported and currently set to the copy
 * value. Otherwise it registers the accounting-codes feature with exactly two options and returns
 * true.
 */
using CoreInterop;
using System;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using ObrefenDebug = Obrefen.Printers.Extensions.Common.Utility.ObrefenDebug;
using Obrefen.Printers.Extensions.Common.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Handlers
{
    public abstract class AccountingCodesHandlerBase : IUIHandler, IDisposable
    {
        public AccountingCodesHandlerBase(IUIServices uiServices)
        {
            _uiServices = uiServices;

            _promptForCodesFeatureManager = this._uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new CoreInterop.FeatureIdentifierClr(FeatureEnum.AccountingType));
        }

        /// <summary>
        /// The copy check runs first, so no accounting option is added for a job that is not a
        /// copy.
        /// </summary>
        public virtual bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            //We must check copy with the right function, we should not use the Workflow DataModel property anymore!
            using (var copyWithFeatureRef = _uiServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.SmartFileWithCopyExtension, FeatureEnum.CopyWithCopyExtension)) as OptionFeatureRefClr)
            {
                if (!copyWithFeatureRef.IsSupported())
                {
                    return false;
                }

                // Any current value other than kCopy returns false here, including the kError
                // value passed in.
                if (copyWithFeatureRef.GetCurrentOptionValue(ValueEnum.kError) != ValueEnum.kCopy)
                {
                    return false;
                }
            }

            //add 'None' and 'ROE User Code' as the accounting options
            List<ValueEnum> options = new List<ValueEnum>();
            options.Add(ValueEnum.kNone3);
            options.Add(ValueEnum.kRoeUserCode);

            var accountingFeatureId = new CoreInterop.FeatureIdentifierClr(FeatureEnum.AccountingCodes);

            // The option list is kNone3 then kRoeUserCode, and kNone3 is passed in both value
            // slots that follow the list.
            sourceDataIntegrator.AddOptionFeatureAsSupported(accountingFeatureId, options, ValueEnum.kNone3, ValueEnum.kNone3, false, true);

            return true;
        }

        public void Dispose()
        {
        }

        protected IUIServices _uiServices;

        /// <summary>
        /// Created in the constructor for the accounting-type feature and not read in this class,
        /// so it exists for derived handlers.
        /// </summary>
        protected IOptionFeatureManager _promptForCodesFeatureManager;
    }
}
