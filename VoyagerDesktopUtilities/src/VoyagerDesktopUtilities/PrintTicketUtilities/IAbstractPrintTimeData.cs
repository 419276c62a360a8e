/*
 * Declares the read-only data a print job supplies at print time. This covers job and user
 * identity from the UI, metadata about the producing application, per-user passcode and annotation
 * data, accounting and billing identifiers, save options, and print-submission format overrides.
 * Every member is a getter, so implementations expose this data but callers never change it
 * through this interface.
 */
namespace VoyagerDesktopUtilities.PrintTicketUtilities
{
    public interface IAbstractPrintTimeData
    {
        // 1. UI provides following "Job" data -
        string GetJobName();
        string GetUserName();
        string GetDomainName();
        string GetClientJobId();

        // 2. PDL File Metadata -
        bool IsCreatorNamePdlOnlyAGuess();
        string GetCreatorNamePdl();
        string GetCreatorVersionPdl();

        string GetObrefenSimple1EncodedDefaultPasscodeForThisUser();
        string GetAnnotationStoreData();
        bool IsDriverCollationRequested();
        bool IsUserClickedOkFromPrintTimePopUpUI();

        // 3. User Secret "Shared" Data (Contacts Secret Shared Stuff)
        string GetJobAccountingUserId();
        string GetJobAccountingUserPasscode();

        string GetJobAccountId();

        string GetJobBillingId();
        string GetJobBillingPasscode();

        string GetJobAccountGeneralId();
        string GetJobAccountGroupId();

        string GetSaveName();

        string GetSaveLocationMailboxNumber();
        string GetSaveLocation();
        string GetPrintAndSave();
        string GetSecureSavedJob();
        string GetSaveContext();
        string GetSecurePasscode(); 

        bool IsPrintSubmissionJobOrRenderingPdlOverridden();
        /// <summary>
        /// These two values are returned as unsigned integers with no enum attached, so callers
        /// interpret the numbers themselves.
        /// </summary>
        uint GetPrintSubmissionDocumentFormatForXcpt();
        uint GetPrintSubmissionDocumentReadingOrientationForXcpt();
    }
}
