using System;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using VoyagerDesktopUIServices.ViewModel;
using VoyagerDesktopUIServices.ViewModel.Handlers;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using Xunit;
using Xunit.Abstractions;

namespace Tests.Handlers
{
    public class SmokeTests
    {
        private readonly ITestOutputHelper m_Out;
        public SmokeTests(ITestOutputHelper o) { m_Out = o; }

        private void Try(string name, Action a)
        {
            try { a(); m_Out.WriteLine("OK " + name); }
            catch (Exception e) { m_Out.WriteLine("FAIL " + name + ": " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
        }

        [Fact]
        public void All()
        {
            using (HandlerSession s = new HandlerSession())
            {
                Try("start", () => s.Start());
                var ui = s.UIServices;
                var dm = s.DataModel;
                Try("bidi", () => ui.SetBidiUtility(new BidiUtility(ui, dm, true)));
                Try("media", () => new UIMediaUtility(ui, dm.GetFeatureManagerProvider()));
                Try("sp", () => new UISpecialPagesUtility(ui, dm.GetFeatureManagerProvider()));
                Try("stock", () => ui.SetStockLibraryUtility(new StockLibraryUtility(dm, ui)));
                Try("bnup", () => s.Add(new VDBookletNupHandler(ui, dm)));
                Try("adv?", () => m_Out.WriteLine(FinishingHandlerBase.UseAdvancedFinishingModel(ui, dm.GetFeatureManagerProvider()).ToString()));
                Try("basicfin", () => s.Add(new VDBasicFinishingHandler(ui)));
                Try("advfin", () => new VDAdvancedFinishingHandler(ui));
                Try("fold", () => s.Add(new VDAdvancedFoldingHandler(ui)));
                Try("pm", () => s.Add(new ProductMimicHandler(ui)));
                Try("paper", () => s.Add(new VDPaperHandler(ui, dm)));
                Try("es", () => { var h = s.Add(new EarthSmartHandler(ui)); ui.SetEarthSmartHandler(h); });
                Try("jn", () => { var h = s.Add(new JobNotificationHandler(ui)); ui.SetJobNotificationHandler(h); });
                Try("mp", () => { var h = s.Add(new MultiPassHandler(ui, dm)); ui.SetMultiPassHandler(h); });
                Try("ce", () => { var h = s.Add(new ColorEffectsHandler(ui, dm)); ui.SetColorEffectsHandler(h); });
                Try("cv", () => { var h = s.Add(new CustomValueHandler(ui)); ui.SetCustomValueService(h); });
                Try("bk", () => s.Add(new VDBookletFinishingHandler(ui)));
                Try("units", () => s.Add(new UnitsHandler(ui)));
                Try("jt", () => s.Add(new JobTypeHandler(ui, s.UserProperties)));
                Try("notes", () => s.Add(new JobNotesHandler(ui)));
                Try("img", () => s.Add(new ImageOptionsHandler(ui, dm)));
                Try("sph", () => { var h = s.Add(new SpecialPagesHandler(ui, dm)); ui.SetSpecialPagesHandler(h); });
                Try("ss", () => { var h = s.Add(new SavedSettingsHandler(ui, dm, s.UserProperties)); ui.SetSavedSettingsHandler(h); });
                Try("ac", () => s.Add(new AdvancedColorHandler(ui)));
                Try("ann", () => { var h = s.Add(new AnnotationHandler(dm, ui, s.UserProperties)); ui.SetAnnotationService(h); });
                Try("xpif", () => s.Add(new ImportExportXpifHandler(ui, dm)));
                Try("od", () => s.Add(new OutputDestinationHandler(ui)));
                Try("cbr", () => { var h = s.Add(new CbrHandler(ui)); ui.SetCbrHandler(h); });
                Try("al", () => { var h = s.Add(new ALHandler(ui, s.UserProperties)); ui.SetALHandler(h); });
                Try("integrate", () => s.Integrate());
                Try("sli", () => new Obrefen.Printers.Extensions.Common.View.SummaryLineItem().DisplayString = "x");
            }
        }
    }
}
