using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml.Linq;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using Tests.Handlers;
using ValmeLio;
using VoyagerDesktopApp;
using VoyagerDesktopUIServices.ViewModel;
using VoyagerDesktopUIServices.ViewModel.Handlers;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using Xunit;

namespace Tests.PrintPreferences
{
    /// <summary>
    /// The UI data the programs carry (001's UIData.xml, 008's JMUIData.xml), read by XmlUIBuilder
    /// as the UI managers load them: the dialogs the handlers open are found there, and each
    /// molecule names a feature of the data model.
    /// </summary>
    public class UIDataTests
    {
        private static Stream ProgramUIData(Assembly program, string name)
        {
            return new ResourceManager(program.GetName().Name + ".g", program).GetStream(name);
        }

        // The dialogs that the handlers UIManager.Initialize creates listen to (the finishing
        // handler is the one the printer's model picks) that the program's UI data lacks.
        private static List<string> DialogsNotFound(bool advancedFinishing)
        {
            using (HandlerSession s = new HandlerSession().Start())
            {
                XmlUIBuilder builder = new XmlUIBuilder(ProgramUIData(typeof(VDDataModelManager).Assembly, "uidata.xml"), s.UIServices);
                s.UIServices.SetUIBuilder(builder);
                s.Add(new VDBookletNupHandler(s.UIServices, s.DataModel));
                s.Add(advancedFinishing ? (IUIHandler)new VDAdvancedFinishingHandler(s.UIServices) : new VDBasicFinishingHandler(s.UIServices));
                s.Add(new VDAdvancedFoldingHandler(s.UIServices));
                s.Add(new VDPaperHandler(s.UIServices, s.DataModel));
                s.Add(new EarthSmartHandler(s.UIServices));
                s.Add(new ColorEffectsHandler(s.UIServices, s.DataModel));
                s.Add(new CustomValueHandler(s.UIServices));
                s.Add(new JobTypeHandler(s.UIServices, s.UserProperties));
                s.Add(new ImageOptionsHandler(s.UIServices, s.DataModel));
                s.Add(new SpecialPagesHandler(s.UIServices, s.DataModel));
                s.Add(new AnnotationHandler(s.DataModel, s.UIServices, s.UserProperties));
                s.Add(new ImportExportXpifHandler(s.UIServices, s.DataModel));
                new StockLibraryUtility(s.DataModel, s.UIServices);

                IDictionary listeners = (IDictionary)typeof(DialogManager).GetField("_dialogListeners", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(s.UIServices.GetDialogManager());
                Assert.NotEmpty(listeners);
                // The annotation picture's file browser is the system's (its listener opens it and
                // answers that no dialog replaces it).
                return listeners.Keys.Cast<string>().Where(id => id != "win32-file-browser" && ((IVDUIBuilder)builder).GetDataForDialog(id) == null).ToList();
            }
        }

        [Fact]
        public void EachDialogTheHandlersOpenIsFoundByTheDialogManager()
        {
            Assert.Empty(DialogsNotFound(false));
            Assert.Empty(DialogsNotFound(true));

            // 008's fax prompt opens FaxHandler's dialogs from JMUIData.xml.
            XElement containers = XDocument.Load(ProgramUIData(typeof(JMUIManager).Assembly, "jmuidata.xml")).Root.Element("containers");
            foreach (string id in new[] { FaxHandler.FAX_RECIPIENT_DIALOG_ID, FaxHandler.FAX_GROUP_DIALOG_ID, FaxHandler.FAX_PHONEBOOK_DIALOG_ID })
            {
                Assert.NotNull((string)containers.Elements("container").Single(c => (string)c.Attribute("id") == id).Attribute("dialog-template"));
            }
        }

        [Fact]
        public void EachMoleculeOfTheProgramsUIDataNamesAFeatureOfTheModel()
        {
            // A name that is no feature would leave its molecule out on every printer.
            foreach (Stream uiData in new[] { ProgramUIData(typeof(VDDataModelManager).Assembly, "uidata.xml"), ProgramUIData(typeof(JMUIManager).Assembly, "jmuidata.xml") })
            {
                List<string> features = XDocument.Load(uiData).Descendants().Where(e => e.Name.LocalName.EndsWith("-molecule-data"))
                    .Elements("feature").Select(f => f.Value).ToList();
                Assert.NotEmpty(features);
                Assert.Empty(features.Where(f => FeatureIdentifierClr.ConstructFromXmlFeatureElement(f) == null));
            }
        }
    }
}
