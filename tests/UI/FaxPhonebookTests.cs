/*
 * Writes a phonebook file that has two recipient entries sharing id "1" with different names and
 * numbers. It then adds a recipient through FaxPhonebook and checks that the file's text is
 * unchanged, character for character.
 */
using System.IO;
using VoyagerDesktopUIServices.Model;
using Xunit;

namespace Tests.UI
{
    /// <summary>
    /// The personal fax phonebook file (FaxPhonebook).
    /// </summary>
    public class FaxPhonebookTests
    {
        /// <summary>
        /// Builds one RecipientEntry element by plain string joining with no escaping, so the
        /// values passed in must hold no XML markup characters.
        /// </summary>
        private static string Entry(string id, string name, string faxNumber)
        {
            return "<RecipientEntry><RecipientId>" + id + "</RecipientId><RecipientName>" + name + "</RecipientName><FaxNumber>" + faxNumber + "</FaxNumber></RecipientEntry>";
        }

        [Fact]
        public void APhonebookThatCannotBeReadWholeIsNotOverwritten()
        {
            string sPhonebook = Path.GetTempFileName();
            try
            {
                // Both entries carry RecipientId "1" but differ in name and number, so the
                // phonebook cannot map the file to one recipient per id.
                File.WriteAllText(sPhonebook, "<FaxPhonebook><Recipients>" + Entry("1", "Sales", "5550100") + Entry("1", "Sales desk", "5550101")
                                              + Entry("2", "Support", "5550199") + "</Recipients></FaxPhonebook>");
                // The exact text is taken after writing, so the comparison below also covers
                // whatever encoding WriteAllText produced.
                string before = File.ReadAllText(sPhonebook);

                new FaxPhonebook(sPhonebook).AddRecipient("Office", "5550123", "", "", "", "");

                Assert.Equal(before, File.ReadAllText(sPhonebook));
            }
            finally
            {
                // Runs even when the assertion fails, so no temporary file is left behind.
                File.Delete(sPhonebook);
            }
        }
    }
}
