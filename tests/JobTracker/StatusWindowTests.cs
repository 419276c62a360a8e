using System.IO;
using System.Linq;
using System.Resources;
using System.Xml.Linq;
using JobTracker;
using Microsoft.Samples.Printing.PrinterExtension;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Tests.Lib004;
using Tests.UI010;
using Obrefen.Printers.Extensions.Common.ViewModel;
using VoyagerDesktopUIServices.ViewModel;
using VoyagerDesktopUIServices.ViewModel.Molecules;
using Xunit;

namespace Tests.JobTracker
{
    /// <summary>
    /// The status window's view model, as JTUIManager builds it from JTUIData.xml for a queue
    /// (JTUIManager and the window are WPF).
    /// </summary>
    [Collection("Printer host")]
    public class StatusWindowTests
    {
        [Fact]
        public void TheStatusWindowHoldsItsTabs()
        {
            using (PrinterHostFolder host = new PrinterHostFolder())
            {
                IPrinterExtensionContext office = JobTrackingTests.Office(host);
                using (JTDataModelManager model = JobTrackingTests.NewModel(office, -1))
                {
                    model.Initialize();
                    // The services the tabs ask for, as JTUIManager.Initialize registers them.
                    UIServices uiServices = new UIServices(new MoleculeContainerManager(), new RecordingPresentationProvider(), model.GetFeatureManagerProvider(), model.GetTransactionServices(), office.DriverProperties, office.Queue);
                    uiServices.SetProductDataUtility(model.GetProductDataUtility());
                    uiServices.SetContextTracker(new ContextTracker());
                    uiServices.SetBidiUtility(new BidiUtility(uiServices, model));
                    XmlUIBuilder builder = new XmlUIBuilder(ProgramUIDataWithoutOptions(), uiServices);
                    uiServices.SetUIBuilder(builder);

                    Assert.IsType<TabMolecule>(Assert.Single(builder.BuildUI("device-status-main-window").AllMolecules));
                }
            }
        }

        /// <summary>
        /// JTUIData.xml as the program carries it, its option molecules (WPF types) left out.
        /// </summary>
        private static Stream ProgramUIDataWithoutOptions()
        {
            System.Reflection.Assembly program = typeof(JTDataModelManager).Assembly;
            XDocument uiData = XDocument.Load(new ResourceManager(program.GetName().Name + ".g", program).GetStream("jtuidata.xml"));
            uiData.Descendants("option-molecule-data").Select(data => data.Parent).Remove();
            MemoryStream stream = new MemoryStream();
            uiData.Save(stream);
            stream.Position = 0;
            return stream;
        }
    }
}
