namespace Obrefen.Printers.Extensions.Common.ViewModel.Handlers
{
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using CoreInterop;
   using static ObbeNo.DataModelIdsClr;
   using static ObbeNo.ObserverEnumsClr;
   using Obrefen.Printers.Extensions.Common.Interfaces;
   using Obrefen.Printers.Extensions.Common.Model;
   using Obrefen.Printers.Extensions.Common.Model.Interfaces;
   using Obrefen.Printers.Extensions.Common.Utility;
   using Obrefen.Printers.Extensions.Common.View.Interfaces;

   /// <summary>
   /// Class SpecialPagesHandlerBase provides a base class implementation for shared handler code
   /// for the device-specific handlers of Insert and Exception special pages.
   /// </summary>
   public abstract class SpecialPagesHandlerBase : IUIHandler, IDisposable, ISpecialPagesServices, IFeatureSetSupportDeterminer
   {
      /// <summary>
      /// UI Services will have a mapping of specialized derived handlers.  We
      /// have this field to cache the common object.
      /// </summary>
      protected IUIServices _uiServices;
      /// <summary>
      /// Cached reference.
      /// </summary>
      protected ISpecialPagesServicesClr _specialPagesServices;
      /// <summary>
      /// Collection of the summary items to be displayed in the special pages list.
      /// </summary>
      protected List<SpecialPageItem> _specialPageListItems;
      /// <summary>
      /// List of objects that provides information about the inserts and exceptions.
      /// </summary>
      protected SpecialPagesSummaryItemListClr _summaryItemList;
      /// <summary>
      /// Represents the context to be used for the current add or edit operation of
      /// an Insert or Exception.
      /// </summary>
      protected FeatureIdentifierClr _currentSpecialPageContext = null;
      /// <summary>
      /// Index of the current special page context within its list of values.
      /// </summary>
      protected uint _currentSpecialPageContextIndex;
      /// <summary>
      /// Creates a store to hold user selected special pages.
      /// </summary>
      protected SelectedSpecialPageItemsClr _currentSelectedItems;
      // Used by methods to operate on selected summary list item.
      protected SpecialPageSummaryItemClr _currentSummaryItem;

      // Type of edit currently underway.
      protected EditState _editState;
      // Used to relate the Special Pages Type value to special pages support.
      protected IOptionFeatureManager _specialPagesTypeFeatureManager;

      // Fires when the special pages change.
      protected EventHandler _SpecialPagesChanged;

      /// <summary>
      /// Cap on inserts, and separately on exceptions. DoesSpecialPageCountExceedMaximum uses a
      /// strict "&gt;" test, so a list holding exactly 250 items is not over the limit.
      /// </summary>
      protected const uint SPECIAL_PAGE_LIMIT = 250;

      /// <summary>
      /// Supported edit states.
      /// </summary>
      protected enum EditState
      {
         ADD_INSERT = 0,
         ADD_EXCEPTION,
         EDIT_INSERT,
         EDIT_EXCEPTION
      }

      /// <summary>
      /// C'tor.
      /// </summary>
      public SpecialPagesHandlerBase (IUIServices uiServices, IDataModelManager dataModelManager)
      {
         _uiServices = uiServices;
         _specialPagesServices = dataModelManager.GetSpecialPagesServicesClr();
         CurrentContext = SpecialPageContext.JOB;

         // Tell the Feature set support manager about our features for the "in general" cases.
         _uiServices.GetFeatureSetSupportManager().AddFeatureSetSupportDeterminer(FeatureSetEnum.FS_COVERS, this);
         _uiServices.GetFeatureSetSupportManager().AddFeatureSetSupportDeterminer(FeatureSetEnum.FS_SPECIAL_PAGES, this);
      }

      /// <summary>
      /// Called by the panel manager to signal handler to integrate its source/handler data with
      /// the panel's data sources.
      /// </summary>
      /// <param name="sourceDataIntegrator">Interface to make calls for data integration.</param>
      /// <param name="featureManagerProvider">Gives access to the handler's features as a panel data source provider.</param>
      /// <returns>True if panel should be added, false if not.</returns>
      public virtual bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
      {
         List<ValueEnum> supportedValuesList = new List<ValueEnum>();
         bool isExceptionListSupported = featureManagerProvider.IsSupported(new FeatureIdentifierClr(FeatureEnum.EXCEPTION_LIST));
         bool isCoverFeatureSupported = featureManagerProvider.IsSupported(new FeatureIdentifierClr(FeatureEnum.COVERS_OPTION));

         // Choose which kind of support will be advertised across to the UI indirection layer.
         ValueEnum specialPagesOption = ValueEnum.E_SPECIAL_PAGES_MACHINE_COVERS_EXCEPTIONS_AND_INSERTS;
         // Exception list support decides the advertised level. Exceptions without covers still
         // count as full support, so only the two "no exceptions" combinations lower the option.
         if (!isExceptionListSupported && isCoverFeatureSupported)
         {
            specialPagesOption = ValueEnum.E_SPECIAL_PAGES_MACHINE_COVERS_ONLY;
         }
         else if (!isExceptionListSupported && !isCoverFeatureSupported)
         {
            specialPagesOption = ValueEnum.E_SPECIAL_PAGES_MACHINE_NOT_SUPPORTED;
         }
         supportedValuesList.Add(specialPagesOption);

         // The list holds exactly one value, so that value is also passed as both the default and
         // the current value. The option can only ever report what this device supports.
         sourceDataIntegrator.AddOptionFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.SPECIAL_PAGES_TYPE), supportedValuesList, supportedValuesList[0], supportedValuesList[0], true, true);

         // The observer is registered whenever covers or exceptions are supported, so the cached
         // list is refreshed by the services. The extra features are registered only when
         // exceptions are supported.
         if (specialPagesOption != ValueEnum.E_SPECIAL_PAGES_MACHINE_NOT_SUPPORTED)
         {
            // Register the function for delegation when the specialPages features change.
            _specialPagesServices.RegisterForAnySpecialPagesFeatureChanges(this.OnSpecialPagesChanged, ObserverPriorityEnum.P_LOW);
         }
         if (isExceptionListSupported)
         {

            // Also set up and add the Be a single sheet new page feature.  UI uses; handlers manage.
            supportedValuesList.Clear();
            supportedValuesList.Add(ValueEnum.E_BEGIN_A_NEW_PAGE_SINGLE_SIDED);
            supportedValuesList.Add(ValueEnum.E_BEGIN_A_NEW_PAGE_TWO_SIDED);
            sourceDataIntegrator.AddOptionFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.INSERT_BEGINS_A_NEW_SHEET_POLICY), supportedValuesList, ValueEnum.E_BEGIN_A_NEW_PAGE_TWO_SIDED, ValueEnum.E_BEGIN_A_NEW_PAGE_TWO_SIDED, true, true);

            // The EDIT pages control.
            sourceDataIntegrator.AddStringFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.SPECIAL_PAGES_EDIT_INSERT_PAGES), "");
         }

         // The panel is added for covers-only devices as well as for full support.
         return !(specialPagesOption == ValueEnum.E_SPECIAL_PAGES_MACHINE_NOT_SUPPORTED);
      }

      /// <summary>
      /// Event notification.
      /// </summary>
      public event EventHandler SpecialPagesChanged
      {
         add
         {
            // A delegate that is already subscribed is ignored, so each handler fires at most once
            // per change even if a view subscribes again.
            if (_SpecialPagesChanged == null || !_SpecialPagesChanged.GetInvocationList().Contains(value))
            {
               _SpecialPagesChanged += value;
            }
         }
         remove
         {
            _SpecialPagesChanged -= value;
         }
      }

      /// <summary>
      /// Does the list have a front cover.
      /// </summary>
      public bool HasFrontCover
      {
         get
         {
            return HasSpecialPageItemOfType(SpecialPageItem.SPType.FRONT_COVER);
         }
      }

      /// <summary>
      /// Does the list have a back cover.
      /// </summary>
      public bool HasBackCover
      {
         get
         {
            return HasSpecialPageItemOfType(SpecialPageItem.SPType.BACK_COVER);
         }
      }

      /// <summary>
      /// Does the list have an insert.
      /// </summary>
      public bool HasInsert
      {
         get
         {
            return HasSpecialPageItemOfType(SpecialPageItem.SPType.INSERT);
         }
      }

      /// <summary>
      /// Does the list have an exception.
      /// </summary>
      public bool HasException
      {
         get
         {
            return HasSpecialPageItemOfType(SpecialPageItem.SPType.EXCEPTION);
         }
      }

      /// <summary>
      /// Property used to indicate Job Properties or Job Presets are driving the context of special pages.
      /// </summary>
      public SpecialPageContext CurrentContext { get; protected set; }
      /// <summary>
      /// Property used to indicate Special Pages driving the context of special pages.
      /// </summary>
      public bool IsInInsertsContext { get; protected set; }
      /// <summary>
      /// Returns a list of CM classes providing summary information about inserts and exceptions.
      /// </summary>
      /// <param name="dataSource">null or a "data source" that the summary list can use in place
      /// of the CM querying us.  This supports a query such as from the Presets tray.</param>
      public List<SpecialPageItem> GetSpecialPageListItems(ISummaryDataSource dataSource = null)
      {
         // Preset data is rebuilt from raw feature values instead of the live summary list. The
         // items carry only a type and a placeholder media size, so they are good for counting and
         // presence checks but not for editing.
         if (dataSource != null && dataSource is Utility.PresetsSettingsUtility) // future-proof code against more data sources in the call
         {
            // One case, one way to retrieve the state of special pages in preset data.
            List<SpecialPageItem> returnItems = new List<SpecialPageItem>();

            // Do we have a cover?
            ValueEnum frontCoverPolicy = dataSource.GetOptionValue(new FeatureIdentifierClr(FeatureEnum.COVERS_OPTION));
            // Front cover goes first in the list, so the order matches front cover, exceptions,
            // inserts, back cover.
            if (frontCoverPolicy == ValueEnum.E_COVERS_FRONT_ONLY ||
               frontCoverPolicy == ValueEnum.E_COVERS_FRONT_AND_BACK_SAME ||
               frontCoverPolicy == ValueEnum.E_COVERS_FRONT_AND_BACK_DIFFERENT)
            {
               // The only time we need to create something.
               SpecialPageItem addFront = new SpecialPageItem(SpecialPageItem.SPType.FRONT_COVER, ValueEnum.E_USER_FRIENDLY_MEDIA_SIZE);
               returnItems.Add(addFront);
            }

            // Any exceptions?
            if (dataSource.GetBooleanValue(FeatureEnum.EXCEPTION_LIST_FEATURE_ACTIVE) == true)
            {
               // Each list entry becomes one placeholder item. For example, 3 exceptions in the
               // preset give 3 EXCEPTION items.
               for (uint loop = 0; loop < dataSource.GetNumberOfListOfValuesItems(new FeatureIdentifierClr(FeatureEnum.EXCEPTION_LIST)); ++loop)
               {
                  SpecialPageItem addException = new SpecialPageItem(SpecialPageItem.SPType.EXCEPTION, ValueEnum.E_USER_FRIENDLY_MEDIA_SIZE);
                  returnItems.Add(addException);
               }
            }

            // Any inserts?
            if (dataSource.GetBooleanValue(FeatureEnum.INSERT_LIST_FEATURE_ACTIVE) == true)
            {
               for (uint loop = 0; loop < dataSource.GetNumberOfListOfValuesItems(new FeatureIdentifierClr(FeatureEnum.INSERT_LIST)); ++loop)
               {
                  SpecialPageItem addInsert = new SpecialPageItem(SpecialPageItem.SPType.INSERT, ValueEnum.E_USER_FRIENDLY_MEDIA_SIZE);
                  returnItems.Add(addInsert);
               }
            }

            // Finally, back cover check.
            if (frontCoverPolicy == ValueEnum.E_COVERS_BACK_ONLY ||
               frontCoverPolicy == ValueEnum.E_COVERS_FRONT_AND_BACK_SAME ||
               frontCoverPolicy == ValueEnum.E_COVERS_FRONT_AND_BACK_DIFFERENT)
            {
               SpecialPageItem addBack = new SpecialPageItem(SpecialPageItem.SPType.BACK_COVER, ValueEnum.E_USER_FRIENDLY_MEDIA_SIZE);
               returnItems.Add(addBack);
            }

            return returnItems;
         }
         else
         {
            // The cached list is built on first use and then only rebuilt by LoadSpecialPageItems.
            // Callers get the same list instance until a change notification replaces it.
            if (_specialPageListItems == null) // Lazy evaluate the first time.
            {
               LoadSpecialPageItems();
            }

            return _specialPageListItems;
         }
      }

      /// <summary>
      /// Call to add an insert with the common context retrieved from the UI Services
      /// through a registration.  (We don't have a direct reference to the UI services.)
      /// </summary>
      public void AddInsert()
      {
         using (ObrefenExecutionContext xrxec = new ObrefenExecutionContext(ExecutionContextEnum.UI_SCREEN, ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION))
         {
            DoAddInsert();
         }
      }

      /// <summary>
      /// Call to add an exception with the common context retrieved from the UI Services
      /// through a registration.  (We don't have a direct reference to the UI services.)
      /// </summary>
      public void AddException()
      {
         using (ObrefenExecutionContext xrxec = new ObrefenExecutionContext(ExecutionContextEnum.UI_SCREEN, ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION))
         {
            DoAddException();
         }
      }

      /// <summary>
      /// This base-class implementation uses the Special Pages Services' version that does not
      /// need to factor edit status into its logic.
      /// </summary>
      protected virtual void DoAddInsert()
      {
         // A fresh, empty selection tells the services to create a new collection rather than edit
         // an existing one.
         _currentSpecialPageContext = _specialPagesServices.InitializeAnInsertCollectionForAddOrEdit(new SelectedSpecialPageItemsClr());
         uint? nullableIndex = _currentSpecialPageContext.GetIndexIfLeafIsAListOfValues();
         // The context must be an element of a list-of-values feature. In release builds a null
         // index silently becomes 0.
         ObrefenDebug.Assert(nullableIndex != null, "Expecting InitializeAn...CollectionForAddOrEdit() to return a collection hosted in a ListOfValues!");
         _currentSpecialPageContextIndex = nullableIndex.GetValueOrDefault();
         // The pages text is cleared so that a new item does not start with the range of the last
         // edited item.
         _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.SPECIAL_PAGES_EDIT_INSERT_PAGES)).SetCurrentValue("");
         // The edit state is set last. IsValidPageRange reads it to choose insert or exception
         // validation rules.
         _editState = EditState.ADD_INSERT;
      }

      /// <summary>
      /// This base-class implementation uses the Special Pages Services' version that does not
      /// need to factor edit status into its logic.
      /// </summary>
      protected virtual void DoAddException()
      {
         _currentSpecialPageContext = _specialPagesServices.InitializeAnExceptionCollectionForAddOrEdit(new SelectedSpecialPageItemsClr());
         uint? nullableIndex = _currentSpecialPageContext.GetIndexIfLeafIsAListOfValues();
         ObrefenDebug.Assert(nullableIndex != null, "Expecting InitializeAn...CollectionForAddOrEdit() to return a collection hosted in a ListOfValues!");
         _currentSpecialPageContextIndex = nullableIndex.GetValueOrDefault();
         _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.SPECIAL_PAGES_EDIT_INSERT_PAGES)).SetCurrentValue("");
         _editState = EditState.ADD_EXCEPTION;
      }

      /// <summary>
      /// Delete the item.
      /// </summary>
      /// <param name="specialPageItem">Item to delete.</param>
      public void DeleteItem(SpecialPageItem specialPageItem)
      {
         using (ObrefenExecutionContext xrxec = new ObrefenExecutionContext(ExecutionContextEnum.UI_SCREEN, ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION))
         {
            // Read once up front. It is used by both cover branches to decide whether a saddle
            // fold that needs both covers forces the covers off entirely.
            bool bSaddleFolderingSupported = _uiServices.GetFeatureManagerProvider().IsSupported(new FeatureIdentifierClr(FeatureEnum.SADDLE_STITCHING_FOLDING));
            // For cover, we don't call the CMs, we just "remove" by changing the cover option.
            if (specialPageItem.GetSpecialPageItemClr().IsBackCoverItem())
            {
               IOptionFeatureManager coverManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.COVERS_OPTION));
               // Covers are not list items. Removing one means downgrading the COVERS_OPTION
               // value, and the method returns without touching the special pages services.
               if (coverManager.GetCurrentValue() == ValueEnum.E_COVERS_BACK_ONLY)
               {
                  // Only the back cover was set, so no cover remains.
                  coverManager.SetCurrentValue(ValueEnum.E_COVERS_NONE);
                  return;
               }
               else
               {
                  IOptionFeatureManager foldingSettingManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.SADDLE_STITCHING_FOLDING));
                  // With a front-and-back-cover fold active, a single cover is not left alone.
                  // Both are removed.
                  if (bSaddleFolderingSupported && foldingSettingManager.GetCurrentValue() == ValueEnum.E_FOLDING_OPTION_FRONT_AND_BACK_COVER)
                  {
                     coverManager.SetCurrentValue(ValueEnum.E_COVERS_NONE);
                     return;
                  }
                  else
                  {
                     // Otherwise we hit the "fall through" and leave a front cover.
                     coverManager.SetCurrentValue(ValueEnum.E_COVERS_FRONT_ONLY);
                     return;
                  }
               }
            }
            else if (specialPageItem.GetSpecialPageItemClr().IsFrontCoverItem())
            {
               IOptionFeatureManager coverManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.COVERS_OPTION));
               if (coverManager.GetCurrentValue() == ValueEnum.E_COVERS_FRONT_ONLY)
               {
                  // Only the front cover was set, so no cover remains.
                  coverManager.SetCurrentValue(ValueEnum.E_COVERS_NONE);
                  return;
               }
               else
               {
                  IOptionFeatureManager foldingSettingManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.SADDLE_STITCHING_FOLDING));
                  if (bSaddleFolderingSupported && foldingSettingManager.GetCurrentValue() == ValueEnum.E_FOLDING_OPTION_FRONT_AND_BACK_COVER)
                  {
                     // Removing the folding option
                     coverManager.SetCurrentValue(ValueEnum.E_COVERS_NONE);
                     return;
                  }
                  else if (coverManager.IsValueSupported(ValueEnum.E_COVERS_BACK_ONLY))
                  {
                     // Leave the back cover in place.
                     coverManager.SetCurrentValue(ValueEnum.E_COVERS_BACK_ONLY);
                     return;
                  }
                  else
                  {
                     // Otherwise we hit the "fall through" and leave no cover.
                     coverManager.SetCurrentValue(ValueEnum.E_COVERS_NONE);
                     return;
                  }
               }
            }

            // Inserts and Exceptions, however -- we call the CMs.
            using (TransactionRefClr tr = _uiServices.GetOpenTransactionRefClr())
            {
               // The delete works on the selection built from this item. The same fields are later
               // reused by the edit paths.
               SetCurrentSummaryAndSelectedItems(specialPageItem);
               _specialPagesServices.DeleteItems(ref _currentSelectedItems);
               tr.Close(true);
            }
         }
      }

      /// <summary>
      /// Do a promote up.
      /// </summary>
      /// <param name="specialPageItem">Item to promote.</param>
      public void MoveUp(SpecialPageItem specialPageItem)
      {
         using (ObrefenExecutionContext xrxec = new ObrefenExecutionContext(ExecutionContextEnum.UI_SCREEN, ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION))
         {
            using (TransactionRefClr tr = _uiServices.GetOpenTransactionRefClr())
            {
               SetCurrentSummaryAndSelectedItems(specialPageItem);
               // Promote and demote act on inserts only. CanItemMoveUp and CanItemMoveDown are
               // expected to gate these calls.
               _specialPagesServices.PromoteInserts(ref _currentSelectedItems);
               tr.Close(true);
            }
         }
      }

      /// <summary>
      /// Do a promote down.
      /// </summary>
      /// <param name="specialPageItem">Item to promote.</param>
      public void MoveDown(SpecialPageItem specialPageItem)
      {
         using (ObrefenExecutionContext xrxec = new ObrefenExecutionContext(ExecutionContextEnum.UI_SCREEN, ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION))
         {
            using (TransactionRefClr tr = _uiServices.GetOpenTransactionRefClr())
            {
               SetCurrentSummaryAndSelectedItems(specialPageItem);
               _specialPagesServices.DemoteInserts(ref _currentSelectedItems);
               tr.Close(true);
            }
         }
      }

      /// <summary>
      /// Sets up an existing insert or exception for editing. The selection is rebuilt first
      /// because DoEditInsert and DoEditException pass _currentSelectedItems to the services.
      /// Covers match neither branch, so for them only the context and the pages string change, and
      /// the edit state is left as it was.
      /// </summary>
      public void EditItem(SpecialPageItem specialPageItem)
      {
         using (ObrefenExecutionContext xrxec = new ObrefenExecutionContext(ExecutionContextEnum.UI_SCREEN, ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION))
         {
            // This is a provisional context. DoEditInsert and DoEditException replace it with the
            // one returned by the services.
            _currentSpecialPageContext = specialPageItem.GetSpecialPageItemClr().GetSpecialPageItemClr().GetFeatureIdentifierClr();
            SetCurrentSummaryAndSelectedItems(specialPageItem);

            // Copy the pages array state into the edit pages string for the UI.
            _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.SPECIAL_PAGES_EDIT_INSERT_PAGES)).SetCurrentValue(specialPageItem.GetSpecialPageItemClr().GetPagesControlString());
            
            // Set the edit state flag and proceed to the device-specific logic.
            if(specialPageItem.SpecialPageType == SpecialPageItem.SPType.INSERT)
            {
               _editState = EditState.EDIT_INSERT;
               DoEditInsert(specialPageItem);
            }
            else if(specialPageItem.SpecialPageType == SpecialPageItem.SPType.EXCEPTION)
            {
               _editState = EditState.EDIT_EXCEPTION;
               DoEditException();
            }
         }
      }

      /// <summary>
      /// Pass-through to the Special Pages Services class' method.
      /// </summary>
      protected virtual void DoEditInsert(SpecialPageItem specialPageItem)
      {
         //The Be this a single sheet new page feature defaults to two sides, but we need to handle the case of OTHER 1-sided setups before this is default-ish
         if (specialPageItem.PageRange == "")
         {
            IOptionFeatureManager singleSheetFeature = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.INSERT_BEGINS_A_NEW_SHEET_POLICY));
            singleSheetFeature.SetCurrentValue(ValueEnum.E_BEGIN_A_NEW_PAGE_SINGLE_SIDED);
         }
         // Passing the current selection makes the services edit that item rather than create a
         // new one.
         _currentSpecialPageContext = _specialPagesServices.InitializeAnInsertCollectionForAddOrEdit(_currentSelectedItems);
         uint? nullableIndex = _currentSpecialPageContext.GetIndexIfLeafIsAListOfValues();
         ObrefenDebug.Assert(nullableIndex != null, "Expecting InitializeAn...CollectionForAddOrEdit() to return a collection hosted in a ListOfValues!");
         _currentSpecialPageContextIndex = nullableIndex.GetValueOrDefault();
      }

      /// <summary>
      /// Pass-through to the Special Pages Services class' method.
      /// </summary>
      protected virtual void DoEditException()
      {
         _currentSpecialPageContext = _specialPagesServices.InitializeAnExceptionCollectionForAddOrEdit(_currentSelectedItems);
         uint? nullableIndex = _currentSpecialPageContext.GetIndexIfLeafIsAListOfValues();
         ObrefenDebug.Assert(nullableIndex != null, "Expecting InitializeAn...CollectionForAddOrEdit() to return a collection hosted in a ListOfValues!");
         _currentSpecialPageContextIndex = nullableIndex.GetValueOrDefault();
      }

      public bool DoesSpecialPageCountExceedMaximum(SpecialPageItem.SPType specialPageType)
      {
         // Called only to make sure _summaryItemList has been loaded. The returned list itself is
         // not needed.
         GetSpecialPageListItems();
         if(specialPageType == SpecialPageItem.SPType.INSERT)
         {            
            return _summaryItemList.GetNumberOfInsertSummaryItems() > SPECIAL_PAGE_LIMIT;
         }
         else if (specialPageType == SpecialPageItem.SPType.EXCEPTION)
         {
            return _summaryItemList.GetNumberOfExceptionSummaryItems() > SPECIAL_PAGE_LIMIT;
         }

         // Covers and any other type never exceed the cap.
         return false;
      }

      /// <summary>
      /// Used by bound controls to determine enablement.
      /// </summary>
      /// <param name="specialPageItem">The selected item.</param>
      public bool CanItemMoveUp(SpecialPageItem specialPageItem)
      {
         // Only inserts can be promoted, but ok to call the CM-services HCC no-parameters way.
         if (specialPageItem.SpecialPageType != SpecialPageItem.SPType.INSERT)
         {
            return false;
         }

         // Otherwise, we'll call the bool function.
         SelectedSpecialPageItemsClr currentSelectedItems = new SelectedSpecialPageItemsClr();
         currentSelectedItems.AddSelectedItem(specialPageItem.GetSpecialPageItemClr());
         bool returnValue = _specialPagesServices.AreSelectedInsertsPromotable(currentSelectedItems);
         currentSelectedItems.Dispose();
         return returnValue;
      }

      /// <summary>
      /// Used by bound controls to determine enablement.
      /// </summary>
      /// <param name="specialPageItem">The selected item.</param>
      public bool CanItemMoveDown(SpecialPageItem specialPageItem)
      {
         // Only inserts can be demoted, but ok to call the CM-services HCC no-parameters way.
         if (specialPageItem.SpecialPageType != SpecialPageItem.SPType.INSERT)
         {
            return false;
         }

         // Otherwise, we'll call the bool function.
         SelectedSpecialPageItemsClr currentSelectedItems = new SelectedSpecialPageItemsClr();
         currentSelectedItems.AddSelectedItem(specialPageItem.GetSpecialPageItemClr());
         bool returnValue = _specialPagesServices.AreSelectedInsertsDemotable(currentSelectedItems);
         currentSelectedItems.Dispose();
         return returnValue;
      }

      /// <summary>
      /// Implementation of the ISpecialPagesServices interface.
      /// </summary>
      /// <param name="pageString">Pages string of the insert or exception.</param>
      /// <returns>True if it constitutes a valid page range.</returns>
      public bool IsValidPageRange(string pageString)
      {
         // Empty text is always invalid, whatever the edit state.
         if (pageString.Length == 0)
         {
            return false;
         }
         else if (_editState == EditState.ADD_INSERT || _editState == EditState.EDIT_INSERT)
         {
            // Insert is a special case.  Out-of-the-box it uses the pageString == "Before page 1" software string to say 0.
            if (pageString == _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_BEFORE_PAGE_1"))  // NO_STRING_EXTRACTION
            {
               // Special case of an insert has to be turned in to success case.
               return true;
            }
            else
            {
               // No serious side effects to the page-validation call, so run it.
               List<uint> returnPagesList = new List<uint>();
               // Open-ended ranges run to the end of the job. For inserts, only the result code
               // matters and the page list is thrown away.
               return _specialPagesServices.GetListOfPagesForInserts(pageString, ISpecialPagesServicesClr.OpenEndedRangePolicyEnum.SP_END_OF_JOB_BY_DEFAULT_FOR_INSERTS, ref returnPagesList) == ISpecialPagesServicesClr.GetPagesResultEnum.SP_PAGES_OK;
            }
         }
         else // EDIT_EXCEPTION or ADD_EXCEPTION
         {
            // No serious side effects to the page-validation call, so run it.
            List<PageRangeClr> returnRangesList = null;  // not used, just a call wrapper.
            // Exceptions are validated as ranges rather than single pages, with their own
            // open-ended policy.
            return _specialPagesServices.GetListOfPageRangesForExceptions(pageString, ISpecialPagesServicesClr.OpenEndedRangePolicyEnum.SP_END_OF_JOB_BY_DEFAULT_FOR_EXCEPTIONS, ref returnRangesList) == ISpecialPagesServicesClr.GetPagesResultEnum.SP_PAGES_OK;
         }
      }

      /// <summary>
      /// Relates the advertised special pages support to the covers and special pages feature sets.
      /// </summary>
      /// <param name="featureSet">Identifier to say which locus of support-checking.</param>
      /// <returns>True if supported.</returns>
      public virtual bool IsFeatureSetSupported(FeatureSetEnum featureSet)
      {
         // The manager is fetched lazily because the option only exists after IntegrateSourceData
         // has registered it. The constructor registers this determiner earlier than that.
         if (_specialPagesTypeFeatureManager == null)
         {
            _specialPagesTypeFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.SPECIAL_PAGES_TYPE));
         }

         if (featureSet == FeatureSetEnum.FS_SPECIAL_PAGES)
         {
            // The special pages set needs full support. Covers-only devices report false here.
            return _specialPagesTypeFeatureManager.GetCurrentValue() == ValueEnum.E_SPECIAL_PAGES_MACHINE_COVERS_EXCEPTIONS_AND_INSERTS;
         }
         else if (featureSet == FeatureSetEnum.FS_COVERS)
         {
            // The covers set is available both on covers-only devices and on devices with full
            // support.
            return _specialPagesTypeFeatureManager.GetCurrentValue() == ValueEnum.E_SPECIAL_PAGES_MACHINE_COVERS_ONLY ||
                   _specialPagesTypeFeatureManager.GetCurrentValue() == ValueEnum.E_SPECIAL_PAGES_MACHINE_COVERS_EXCEPTIONS_AND_INSERTS;
         }

         return false;
      }

      protected void LoadSpecialPageItems()
      {
         // The previous summary list is disposed before it is replaced. The SpecialPageItem
         // wrappers are rebuilt from the new list, so older wrappers should not be used after a
         // reload.
         if (_summaryItemList != null)
         {
            _summaryItemList.Dispose();
         }
         _summaryItemList = _specialPagesServices.CreateSpecialPagesSummaryItemList();
         _specialPageListItems = new List<SpecialPageItem>();
         foreach (SpecialPageSummaryItemClr summaryItem in _summaryItemList.GetSpecialPagesSummaryItems())
         {
            _specialPageListItems.Add(new SpecialPageItem(summaryItem, _uiServices));
         }
      }

      protected bool HasSpecialPageItemOfType (SpecialPageItem.SPType type)
      {
         // This goes through GetSpecialPageListItems with no data source, so it always checks the
         // live list, never preset data.
         foreach (SpecialPageItem item in GetSpecialPageListItems())
         {
            if (item.SpecialPageType == type)
            {
               return true;
            }
         }
         return false;
      }

      /// <summary>
      /// Helper method used when delete, promote, demote operations occur.
      /// </summary>
      /// <param name="specialPageItem">Indentifies the summary item that was selected.</param>
      protected void SetCurrentSummaryAndSelectedItems(SpecialPageItem specialPageItem)
      {
         // The previous selection and summary item are disposed before being replaced, because
         // each call takes a new summary item from the given page item.
         if (_currentSelectedItems != null) // housekeeping
         {
            _currentSelectedItems.Dispose();
         }
         if (_currentSummaryItem != null) // housekeeping
         {
            _currentSummaryItem.Dispose();
         }
         _currentSelectedItems = new SelectedSpecialPageItemsClr();
         _currentSummaryItem = specialPageItem.GetSpecialPageItemClr();
         _currentSelectedItems.AddSelectedItem(_currentSummaryItem);
      }

      /// <summary>
      /// Central method where CM observer call will land and where we update internal state.
      /// </summary>
      protected void OnSpecialPagesChanged()
      {
         // The list is reloaded before listeners are notified, so they read fresh items when they
         // refresh.
         LoadSpecialPageItems();
         NotifySpecialPagesChangedListeners();
      }

      /// <summary>
      /// This method, called after our internal state has been updated to reflect any CM-specialPages
      /// changes, will notify all of our owner's provided callbacks to get them to refresh for these changes.
      /// </summary>
      protected void NotifySpecialPagesChangedListeners()
      {
         if (_SpecialPagesChanged != null)
         {
            // Listeners receive null event args. They must not depend on the args.
            _SpecialPagesChanged(this, null);
         }
      }

      /// <summary>
      /// Releases the summary list and the current selection items. The observer and feature set
      /// registrations made in IntegrateSourceData and the constructor are not undone here.
      /// </summary>
      public virtual void Dispose()
      {
         if (_summaryItemList != null)
         {
            _summaryItemList.Dispose();
         }
         if (_currentSelectedItems != null)
         {
            _currentSelectedItems.Dispose();
         }
         if (_currentSummaryItem != null)
         {
            _currentSummaryItem.Dispose();
         }
      }
   }
}
