/*
 * Checks the finishing handlers against the two sample drivers: the default one, whose data uses
 * the basic finishing model, and the C8000, which uses the advanced one. Each test starts a
 * session, adds one handler, integrates it and then drives it from one side, reading the other
 * side back. That side is either a UI feature, set through its option manager, or a core feature,
 * set through SetOption. Some steps go through the action center or the handler's dialog calls
 * instead. Where the model matters, UseAdvancedFinishingModel is asserted first, so a change of
 * model in a driver's data fails the test at its cause.
 */
using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using VoyagerDesktopUIServices.ViewModel.Handlers;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.Handlers
{
    /// <summary>
    /// Finishing as 001's UIManager creates its handlers: the basic or advanced model, folding,
    /// booklet and n-up.
    /// </summary>
    public class FinishingTests
    {
        /// <summary>
        /// A fresh option manager lookup on each call. It needs a started session, because
        /// UIServices is only set in Start.
        /// </summary>
        private static IOptionFeatureManager Ui(HandlerSession s, FeatureEnum feature)
        {
            return s.UIServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(feature));
        }

        /// <summary>
        /// The default driver, whose finishing model is basic; nothing is declared beyond the
        /// driver's own data.
        /// </summary>
        private static HandlerSession BasicFinishingPrinter()
        {
            return new HandlerSession().Start();
        }

        [Fact]
        public void BasicFinishing_AStaplePositionSetsTheCoreStapleAndClearsPunch()
        {
            using (HandlerSession s = BasicFinishingPrinter())
            {
                // The punch is set before the handler is added, so the UI value seen after
                // Integrate comes from the core state at integration: a left punch shows as
                // PUNCH_LEFT.
                s.SetOption(FeatureEnum.FEAT_HOLE_PUNCH, ValueEnum.FS_DETENT_3H_LEFT);
                Assert.False(VDBasicFinishingHandlerIsAdvanced(s));
                s.Add(new VDBasicFinishingHandler(s.UIServices));
                s.Integrate();
                IOptionFeatureManager ui = Ui(s, FeatureEnum.FEAT_UI_BASIC_FINISHING);
                Assert.Equal(ValueEnum.IW_IDS_BASIC_FINISHING_PUNCH_LEFT, ui.GetCurrentValue());
                // MULTIPLE_SELECTION is offered even while only a punch is set. The next test
                // shows that staple and punch together read back as that value.
                Assert.Contains(ValueEnum.IW_IDS_BASIC_FINISH_MULTIPLE_SELECTION, ui.GetCapabilities());

                // Choosing a top-right staple in the UI sets FEAT_STAPLE to FS_STAPLE_2 and clears
                // the earlier punch to FS_UNSPECIFIED. A single UI choice therefore replaces the
                // whole basic finishing state.
                ui.SetCurrentValue(ValueEnum.IW_IDS_BASIC_FINISHING_STAPLE_TOP_RIGHT);

                Assert.Equal(ValueEnum.FS_STAPLE_2, s.GetOption(FeatureEnum.FEAT_STAPLE));
                Assert.Equal(ValueEnum.FS_UNSPECIFIED, s.GetOption(FeatureEnum.FEAT_HOLE_PUNCH));

                // The finishing summary line's text is the option's string, through the handler.
                StringData line = new StringData("IDS_STAPLE_ONE", StringRequest.FINISHING);
                // UpdateDisplayString is given the UI feature and its current value. It is
                // expected to return true and to fill DisplayString with non-empty text.
                Assert.True(s.UIServices.GetStringRequestManager().UpdateDisplayString(line, new FeatureIdentifierClr(FeatureEnum.FEAT_UI_BASIC_FINISHING), ui.GetCurrentValue()));
                Assert.False(string.IsNullOrEmpty(line.DisplayString));
            }
        }

        [Fact]
        public void BasicFinishing_ACoreChangeIsShownByTheUiFeature()
        {
            using (HandlerSession s = BasicFinishingPrinter())
            {
                s.Add(new VDBasicFinishingHandler(s.UIServices));
                s.Integrate();

                // A core staple alone shows as top-left. Adding a punch on top of it turns the UI
                // value into the multiple-selection entry.
                s.SetOption(FeatureEnum.FEAT_STAPLE, ValueEnum.FS_STAPLE_1);
                Assert.Equal(ValueEnum.IW_IDS_BASIC_FINISHING_STAPLE_TOP_LEFT, Ui(s, FeatureEnum.FEAT_UI_BASIC_FINISHING).GetCurrentValue());

                s.SetOption(FeatureEnum.FEAT_HOLE_PUNCH, ValueEnum.FS_DETENT_2H_LEFT);
                Assert.Equal(ValueEnum.IW_IDS_BASIC_FINISH_MULTIPLE_SELECTION, Ui(s, FeatureEnum.FEAT_UI_BASIC_FINISHING).GetCurrentValue());
            }
        }

        [Fact]
        public void BasicFinishing_GettingReadyForAFoldClearsStapleAndPunchButKeepsTheFold()
        {
            using (HandlerSession s = new HandlerSession().Start())
            {
                s.Add(new VDBasicFinishingHandler(s.UIServices));
                s.Integrate();
                s.SetOption(FeatureEnum.FEAT_STAPLE, ValueEnum.FS_STAPLE_1);
                s.SetOption(FeatureEnum.FEAT_HOLE_PUNCH, ValueEnum.FS_DETENT_2H_LEFT);
                s.SetOption(FeatureEnum.FEAT_FOLDING, ValueEnum.FS_ZFOLD_HALFSHEET);

                // PREP_FOR_FINISHING_SELECTION takes the name of the feature about to be chosen as
                // its parameter. For the fold feature it clears staple and punch and leaves the
                // fold that was already set.
                s.UIServices.GetActionCenter().TakeAction(new ActionData() { Request = ActionRequest.PREP_FOR_FINISHING_SELECTION, Param = "FEAT_FINISHING_FOLD" });

                Assert.Equal(ValueEnum.FS_UNSPECIFIED, s.GetOption(FeatureEnum.FEAT_STAPLE));
                Assert.Equal(ValueEnum.FS_UNSPECIFIED, s.GetOption(FeatureEnum.FEAT_HOLE_PUNCH));
                Assert.Equal(ValueEnum.FS_ZFOLD_HALFSHEET, s.GetOption(FeatureEnum.FEAT_FOLDING));
            }
        }

        [Fact]
        public void AdvancedFinishing_AStapleSetOnThePrinterFeatureShowsAsOneStapleAndAPunchChoiceClearsIt()
        {
            using (HandlerSession s = new HandlerSession(HandlerSession.AdvancedFinishingDriver).Start())
            {
                // The C8000's data selects the advanced model, the counterpart of the false
                // asserted for the default driver.
                Assert.True(VDBasicFinishingHandlerIsAdvanced(s));
                s.Add(new VDAdvancedFinishingHandler(s.UIServices));
                s.Integrate();
                IOptionFeatureManager ui = Ui(s, FeatureEnum.FEAT_UI_BASIC_FINISHING);
                Assert.Contains(ValueEnum.VAL_UI_MULTIPLE_FINISHING_SELECTION, ui.GetCapabilities());

                // Stapling set on the printer's one-staple feature, here on the right edge, shows
                // as the UI one-staple value.
                s.SetOption(FeatureEnum.FEAT_FINISHING_1_STAPLE, ValueEnum.OneStapleOnRightEdgeVertically);
                Assert.Equal(ValueEnum.VAL_UI_1_STAPLE, ui.GetCurrentValue());

                // Choosing two punch holes is checked only for clearing the staple. The test sets
                // FEAT_FINISHING_2_HOLE_PUNCH itself before checking that the UI reads it back as
                // two holes.
                ui.SetCurrentValue(ValueEnum.VAL_UI_2_PUNCH_HOLES);
                Assert.Equal(ValueEnum.VAL_UNSPECIFIED, s.GetOption(FeatureEnum.FEAT_FINISHING_1_STAPLE));
                s.SetOption(FeatureEnum.FEAT_FINISHING_2_HOLE_PUNCH, ValueEnum.LeftSideOption);
                Assert.Equal(ValueEnum.VAL_UI_2_PUNCH_HOLES, ui.GetCurrentValue());
            }
        }

        [Fact]
        public void MultipleFinishing_StaplesAndPunchPickedInTheDialogFollowTheBindingEdge()
        {
            using (HandlerSession s = new HandlerSession(HandlerSession.AdvancedFinishingDriver).Start())
            {
                VDAdvancedFinishingHandler handler = s.Add(new VDAdvancedFinishingHandler(s.UIServices));
                s.Integrate();

                // Opening the multi-finishing dialog returns true and puts the UI finishing
                // feature on the multiple-selection value while the dialog's own staple and punch
                // features are set.
                Assert.True(handler.DialogIsOpening("advanced-multi-finishing-dialog"));
                Assert.Equal(ValueEnum.VAL_UI_MULTIPLE_FINISHING_SELECTION, Ui(s, FeatureEnum.FEAT_UI_BASIC_FINISHING).GetCurrentValue());
                // With no binding edge chosen, two staples and a two-hole punch map to the
                // left-edge core values, SaddleStitchLeft and LeftSideOption.
                Ui(s, FeatureEnum.UI_STAPLE).SetCurrentValue(ValueEnum.TwoStaples);
                Ui(s, FeatureEnum.UI_PUNCH).SetCurrentValue(ValueEnum.TwoHole);
                Assert.Equal(ValueEnum.SaddleStitchLeft, s.GetOption(FeatureEnum.FEAT_FINISHING_2_STAPLES));
                Assert.Equal(ValueEnum.LeftSideOption, s.GetOption(FeatureEnum.FEAT_FINISHING_2_HOLE_PUNCH));

                // Changing the binding edge to long-edge top moves both existing choices to their
                // top values without picking them again.
                Ui(s, FeatureEnum.UI_MULTIPLE_FINISHING_BINDING_EDGE).SetCurrentValue(ValueEnum.LongEdgeTopBinding);
                Assert.Equal(ValueEnum.SaddleStitchTop, s.GetOption(FeatureEnum.FEAT_FINISHING_2_STAPLES));
                Assert.Equal(ValueEnum.TopSideOption, s.GetOption(FeatureEnum.FEAT_FINISHING_2_HOLE_PUNCH));

                // Closing with true keeps the dialog's choices, and the UI finishing feature stays
                // on multiple selection.
                handler.DialogIsClosing("advanced-multi-finishing-dialog", true);
                Assert.Equal(ValueEnum.VAL_UI_MULTIPLE_FINISHING_SELECTION, Ui(s, FeatureEnum.FEAT_UI_BASIC_FINISHING).GetCurrentValue());
            }
        }

        [Fact]
        public void BookletNup_TheUiChoiceSetsPagesPerSheetAndBookletAndFollowsThem()
        {
            using (HandlerSession s = new HandlerSession().Start())
            {
                s.Add(new VDBookletNupHandler(s.UIServices, s.DataModel));
                s.Integrate();
                IOptionFeatureManager ui = Ui(s, FeatureEnum.FEAT_UI_BOOKLET_N_UP);
                Assert.Contains(ValueEnum.BOOKLET_LAYOUT, ui.GetCapabilities());

                // BOOKLET_LAYOUT turns booklet on with 2-up. An n-up choice such as BOOKLET_4UP
                // turns booklet off and sets the matching page layout.
                ui.SetCurrentValue(ValueEnum.BOOKLET_LAYOUT);
                Assert.Equal(ValueEnum.BOOKLET_YES, s.GetOption(FeatureEnum.FEAT_BOOKLET));
                Assert.Equal(ValueEnum.VAL_PAGE_LAYOUT_NUP_2, s.GetOption(FeatureEnum.FEAT_PAGE_LAYOUT));

                ui.SetCurrentValue(ValueEnum.BOOKLET_4UP);
                Assert.Equal(ValueEnum.BOOKLET_NO, s.GetOption(FeatureEnum.FEAT_BOOKLET));
                Assert.Equal(ValueEnum.VAL_PAGE_LAYOUT_NUP_4, s.GetOption(FeatureEnum.FEAT_PAGE_LAYOUT));

                // The mapping also runs backwards: a core 9-up layout shows as BOOKLET_9UP.
                s.SetOption(FeatureEnum.FEAT_PAGE_LAYOUT, ValueEnum.VAL_PAGE_LAYOUT_NUP_9);
                Assert.Equal(ValueEnum.BOOKLET_9UP, ui.GetCurrentValue());
            }
        }

        [Fact]
        public void Folding_TheUiChoiceIsTheFoldAndZFoldHalfSheetValuesShowAsOneEntry()
        {
            using (HandlerSession s = new HandlerSession(HandlerSession.AdvancedFinishingDriver).Start())
            {
                s.Add(new VDAdvancedFoldingHandler(s.UIServices));
                s.Integrate();
                IOptionFeatureManager ui = Ui(s, FeatureEnum.FEAT_UI_ADVANCED_FOLDING);
                // The capabilities are compared as an ordered list: exactly unspecified, ZFold_1_3
                // and the disable entry, in that order.
                Assert.Equal(new List<ValueEnum> { ValueEnum.VAL_UNSPECIFIED, ValueEnum.ZFold_1_3, ValueEnum.UIAdvFolding_Disable }, ui.GetCapabilities());

                ui.SetCurrentValue(ValueEnum.ZFold_1_3);
                Assert.Equal(ValueEnum.ZFold_1_3, s.GetOption(FeatureEnum.FEAT_FINISHING_FOLD));

                // ZFold_L_To_T has no entry of its own among those three, and the UI shows it as
                // UIAdvFolding_Disable.
                s.SetOption(FeatureEnum.FEAT_FINISHING_FOLD, ValueEnum.ZFold_L_To_T);
                Assert.Equal(ValueEnum.UIAdvFolding_Disable, ui.GetCurrentValue());
            }
        }

        [Fact]
        public void BookletFinishing_TheFinishingAndImpositionPairSetsTheCoreBookletPair()
        {
            using (HandlerSession s = new HandlerSession(HandlerSession.AdvancedFinishingDriver).Start())
            {
                s.Add(new VDBookletFinishingHandler(s.UIServices));
                s.Integrate();
                // Before any change, the finishing option starts as VAL_STAPLE_BOOK.
                Assert.Equal(ValueEnum.VAL_STAPLE_BOOK, Ui(s, FeatureEnum.FEAT_APP_FINISHING_OPTION_EXT).GetCurrentValue());

                // Imposition is set first, then finishing. The pair stitch-trim and fold-RS-book
                // is expected to give SADDLE_CREEPSHIFT for booklet finishing and VAL_FOLD_RS for
                // LRO5301_VALUES_EXT.
                Ui(s, FeatureEnum.FEAT_APP_IMPOSITION_EXT).SetCurrentValue(ValueEnum.VAL_STITCH_TRIM);
                Ui(s, FeatureEnum.FEAT_APP_FINISHING_OPTION_EXT).SetCurrentValue(ValueEnum.VAL_FOLD_RS_BOOK);

                Assert.Equal(ValueEnum.VAL_SADDLE_CREEPSHIFT, s.GetOption(FeatureEnum.FEAT_BOOKLET_FINISHING));
                Assert.Equal(ValueEnum.VAL_FOLD_RS, s.GetOption(FeatureEnum.FEAT_LRO5301_VALUES_EXT));
            }
        }

        /// <summary>
        /// Asks FinishingHandlerBase which finishing model the session's driver data calls for;
        /// true means the advanced model. It reads through UIServices, so the session must already
        /// be started.
        /// </summary>
        private static bool VDBasicFinishingHandlerIsAdvanced(HandlerSession s)
        {
            return Obrefen.Printers.Extensions.Common.ViewModel.Handlers.FinishingHandlerBase.UseAdvancedFinishingModel(s.UIServices, s.UIServices.GetFeatureManagerProvider());
        }
    }
}
