using System;
using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using VoyagerDesktopUIServices.ViewModel;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.Handlers
{
    /// <summary>
    /// The annotation handler as 001's UIManager creates it: new annotation elements go through
    /// the element dialogs into the job's annotation list, and the annotation summary reads them.
    /// </summary>
    public class AnnotationTests
    {
        // The user in an element dialog: types the text, picks the colour and answers OK.
        private sealed class ElementDialogUser : IActionTaker
        {
            private readonly HandlerSession _session;
            public readonly List<string> Dialogs = new List<string>();
            public string Text;
            public string Rgb = "#FF0000";

            public ElementDialogUser(HandlerSession session) { _session = session; }

            public bool TakeAction(ActionData actionData)
            {
                Dialogs.Add(actionData.Dialog);
                _session.UIServices.GetFeatureManagerProvider().GetStringFeatureManager(Element((uint)(Dialogs.Count - 1), FeatureEnum.ANN_TEXT)).SetCurrentValue(Text);
                _session.UIServices.GetFeatureManagerProvider().GetStringFeatureManager(Element((uint)(Dialogs.Count - 1), FeatureEnum.ANN_RGB)).SetCurrentValue(Rgb);
                return true;
            }
        }

        private static FeatureIdentifierClr Element(uint index, FeatureEnum feature)
        {
            return new FeatureIdentifierClr(FeatureEnum.anno_elements, FeatureEnum.ANN_ANNOTATION, index, feature);
        }

        private static FeatureIdentifierClr Declared(FeatureEnum feature)
        {
            return new FeatureIdentifierClr(FeatureEnum.anno_elements, FeatureEnum.ANN_ANNOTATION, feature);
        }

        // The annotation features an element has, and the features the handler reads beside the
        // annotation store: no data source in 005 declares them yet (the annotation source
        // declares the store's names only), so the test declares them as that source would.
        private static HandlerSession AnnotationSession()
        {
            HandlerSession s = new HandlerSession();
            s.DataModel.AddStringFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.anno_elements, FeatureEnum.ANNO_FT_ANNOTATIONVERSION), "1");
            s.Option(Declared(FeatureEnum.ANNO_FT_ANNOTATIONTYPE), ValueEnum.ANN_COMMENT, ValueEnum.ANN_TIMESTAMP, ValueEnum.ANN_BATES_STAMP, ValueEnum.ANN_PICTURE, ValueEnum.ANN_LINE_NO);
            s.Option(Declared(FeatureEnum.ANNO_FT_TIMESTAMPFORMAT), ValueEnum.ANNO_EV_DATE_TIME);
            s.Option(Declared(FeatureEnum.ANNO_FT_TIMESTAMPFORMAT_DATE), ValueEnum.ANNO_EV_MMDDYY);
            s.Option(Declared(FeatureEnum.ANNO_FT_TIMESTAMPFORMAT_TIME), ValueEnum.ANNO_EV_LOCAL);
            s.Option(Declared(FeatureEnum.ANNO_FT_TIMESTAMPFORMAT_HOUR), ValueEnum.ANNO_EV_12_HRS);
            s.Option(Declared(FeatureEnum.ANNO_FT_DRAWMODE), ValueEnum.ANNO_EV_FOREGROUND);
            s.Option(Declared(FeatureEnum.ANNO_FT_IMPOSITION), ValueEnum.ANNO_EV_ALLPAGES);
            s.Option(Declared(FeatureEnum.ANNO_FT_ONPAGES), ValueEnum.ANNO_EV_ALLPAGES);
            foreach (FeatureEnum integer in new[] { FeatureEnum.ANNO_FT_XPOSITION, FeatureEnum.ANNO_FT_YPOSITION, FeatureEnum.ANNO_FT_XPOSITION_INCHES, FeatureEnum.ANNO_FT_YPOSITION_INCHES,
                FeatureEnum.ANNO_FT_PICTURESCALE, FeatureEnum.ANNO_FT_PICTUREBRIGHTNESS, FeatureEnum.ANNO_FT_ANGLE, FeatureEnum.ANNO_FT_JUSTIFY, FeatureEnum.ANNO_FT_FONTCHARSET, FeatureEnum.ANNO_FT_BLENDTRANSPARENCY })
            {
                s.DataModel.AddIntegerFeatureAsSupported(Declared(integer), 0);
            }
            s.DataModel.AddIntegerFeatureAsSupported(Declared(FeatureEnum.ANNO_FT_FONTSIZE), 0);
            s.DataModel.AddStringFeatureAsSupported(Declared(FeatureEnum.ANNO_FT_TEXT), "");
            s.DataModel.AddStringFeatureAsSupported(Declared(FeatureEnum.ANNO_FT_FONTFAMILY), "");
            s.DataModel.AddStringFeatureAsSupported(Declared(FeatureEnum.ANNO_FT_RGB), "");
            s.String(FeatureEnum.ui_anno_elements_text, "");
            s.Option(new FeatureIdentifierClr(FeatureEnum.preview_context_placeholder, FeatureEnum.preview), ValueEnum.VAL_UNSPECIFIED);
            return s.Start();
        }

        [Fact]
        public void AddingACommentPutsItsElementIntoTheJobsAnnotationAndTheSummary()
        {
            using (HandlerSession s = AnnotationSession())
            {
                AnnotationHandler handler = s.Add(new AnnotationHandler(s.DataModel, s.UIServices, s.UserProperties));
                s.UIServices.SetAnnotationService(handler);
                s.Integrate();
                ElementDialogUser user = new ElementDialogUser(s) { Text = "For review" };
                s.UIServices.GetActionCenter().RegisterAndReplaceActionTaker(ActionRequest.OPEN_DIALOG, user);
                Assert.False(handler.GetAnnotation().IsAnnotationActive());

                handler.NewAnnotationElement("annotation-comment-dialog");

                Assert.Equal(new[] { "annotation-comment-dialog" }, user.Dialogs);
                Assert.True(handler.GetAnnotation().IsAnnotationActive());
                AnnotationElement element = Assert.Single(handler.GetAnnotation().GetAnnotationElementCol());
                Assert.Equal(ValueEnum.ANNO_EV_COMMENT, element.AnnotationType);
                Assert.Equal("For review", element.Text);
                Assert.Equal("Segoe UI", element.FontFamily);
                Assert.True(s.UIServices.GetFeatureManagerProvider().GetBooleanFeatureManager(new FeatureIdentifierClr(FeatureEnum.ui_anno_elements_in_use)).GetCurrentValue());
                // The element's lines in the annotation summary: font, size, colour.
                string[] summary = handler.GetElementDetailSummery().Split(new[] { "\r\n" }, StringSplitOptions.None);
                Assert.Equal("Segoe UI", summary[0]);
                Assert.EndsWith(VoyagerDesktopUIServices.TextResources.TextResources.IDS_POINTS, summary[1]);
                Assert.Equal(VoyagerDesktopUIServices.TextResources.TextResources.IDS_CBW_NLADJ_RED, summary[2]);
            }
        }

        [Fact]
        public void DeletingTheLastElementTurnsTheJobsAnnotationOff()
        {
            using (HandlerSession s = AnnotationSession())
            {
                AnnotationHandler handler = s.Add(new AnnotationHandler(s.DataModel, s.UIServices, s.UserProperties));
                s.UIServices.SetAnnotationService(handler);
                s.Integrate();
                s.UIServices.GetActionCenter().RegisterAndReplaceActionTaker(ActionRequest.OPEN_DIALOG, new ElementDialogUser(s) { Text = "Draft" });
                handler.NewAnnotationElement("annotation-comment-dialog");
                Assert.Equal(1u, handler.GetAnnotationCount());

                handler.DeleteAnnotationElement(0);
                handler.GetAnnotation().RefreshAnnotation();

                Assert.Equal(0u, handler.GetAnnotationCount());
                Assert.Empty(handler.GetAnnotation().GetAnnotationElementCol());
                Assert.False(handler.GetAnnotation().IsAnnotationActive());
            }
        }
    }
}
