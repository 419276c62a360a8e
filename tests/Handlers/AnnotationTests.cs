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
            /// <summary>
            /// Names of every dialog opened, in order; its count also decides which element index
            /// the next answer is written to.
            /// </summary>
            public readonly List<string> Dialogs = new List<string>();
            public string Text;
            /// <summary>
            /// Starts as red; setting it to null leaves the element's colour unset so the default
            /// applies.
            /// </summary>
            public string Rgb = "#FF0000";

            public ElementDialogUser(HandlerSession session) { _session = session; }

            public bool TakeAction(ActionData actionData)
            {
                Dialogs.Add(actionData.Dialog);
                // The element index is Dialogs.Count - 1 after adding, so the first dialog fills
                // element 0, the second element 1, and so on.
                _session.UIServices.GetFeatureManagerProvider().GetStringFeatureManager(Element((uint)(Dialogs.Count - 1), FeatureEnum.ANN_TEXT)).SetCurrentValue(Text);
                if (Rgb != null)
                {
                    _session.UIServices.GetFeatureManagerProvider().GetStringFeatureManager(Element((uint)(Dialogs.Count - 1), FeatureEnum.ANN_RGB)).SetCurrentValue(Rgb);
                }
                // Returning true answers the dialog with OK.
                return true;
            }
        }

        /// <summary>
        /// Builds the identifier of one feature of element index under anno_elements and
        /// ANN_ANNOTATION, for example Element(0, ANN_TEXT) for the first element's text.
        /// </summary>
        private static FeatureIdentifierClr Element(uint index, FeatureEnum feature)
        {
            return new FeatureIdentifierClr(FeatureEnum.anno_elements, FeatureEnum.ANN_ANNOTATION, index, feature);
        }

        private static HandlerSession AnnotationSession()
        {
            return new HandlerSession().Start();
        }

        [Fact]
        public void AddingACommentPutsItsElementIntoTheJobsAnnotationAndTheSummary()
        {
            using (HandlerSession s = AnnotationSession())
            {
                AnnotationHandler handler = s.Add(new AnnotationHandler(s.DataModel, s.UIServices, s.UserProperties));
                s.UIServices.SetAnnotationService(handler);
                // Integrate runs after the handler is added and set as the annotation service.
                s.Integrate();
                ElementDialogUser user = new ElementDialogUser(s) { Text = "For review" };
                // Registering with replace makes this user the only taker of OPEN_DIALOG requests,
                // so the handler's dialog is answered in memory.
                s.UIServices.GetActionCenter().RegisterAndReplaceActionTaker(ActionRequest.OPEN_DIALOG, user);
                Assert.False(handler.GetAnnotation().IsAnnotationActive());

                handler.NewAnnotationElement("annotation-comment-dialog");

                Assert.Equal(new[] { "annotation-comment-dialog" }, user.Dialogs);
                Assert.True(handler.GetAnnotation().IsAnnotationActive());
                // The element's type is comment, it carries the typed text, and its font is Segoe
                // UI though the user never set one.
                AnnotationElement element = Assert.Single(handler.GetAnnotation().GetAnnotationElementCol());
                Assert.Equal(ValueEnum.ANNO_EV_COMMENT, element.AnnotationType);
                Assert.Equal("For review", element.Text);
                Assert.Equal("Segoe UI", element.FontFamily);
                Assert.True(s.UIServices.GetFeatureManagerProvider().GetBooleanFeatureManager(new FeatureIdentifierClr(FeatureEnum.ui_anno_elements_in_use)).GetCurrentValue());
                // The element's lines in the annotation summary: font, size, colour.
                string[] summary = handler.GetElementDetailSummery().Split(new[] { "\r\n" }, StringSplitOptions.None);
                Assert.Equal("Segoe UI", summary[0]);
                // The size line ends with the points text resource; the colour line is the
                // resource name for red, matching the user's #FF0000.
                Assert.EndsWith(VoyagerDesktopUIServices.TextResources.TextResources.IDS_POINTS, summary[1]);
                Assert.Equal(VoyagerDesktopUIServices.TextResources.TextResources.IDS_CBW_NLADJ_RED, summary[2]);
            }
        }

        [Fact]
        public void AnElementWhoseColourNobodyPicksHasTheDefaultColour()
        {
            using (HandlerSession s = AnnotationSession())
            {
                AnnotationHandler handler = s.Add(new AnnotationHandler(s.DataModel, s.UIServices, s.UserProperties));
                s.UIServices.SetAnnotationService(handler);
                s.Integrate();
                s.UIServices.GetActionCenter().RegisterAndReplaceActionTaker(ActionRequest.OPEN_DIALOG, new ElementDialogUser(s) { Text = "Draft", Rgb = null });

                handler.NewAnnotationElement("annotation-comment-dialog");

                // With no colour written, the element gets #0000FF and the summary's third line is
                // the blue resource.
                Assert.Equal("#0000FF", Assert.Single(handler.GetAnnotation().GetAnnotationElementCol()).RGB);
                Assert.Equal(VoyagerDesktopUIServices.TextResources.TextResources.IDS_CBW_NLADJ_BLUE, handler.GetElementDetailSummery().Split(new[] { "\r\n" }, StringSplitOptions.None)[2]);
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
                // RefreshAnnotation is called after the delete and before the element list and the
                // active flag are checked.
                handler.GetAnnotation().RefreshAnnotation();

                Assert.Equal(0u, handler.GetAnnotationCount());
                Assert.Empty(handler.GetAnnotation().GetAnnotationElementCol());
                Assert.False(handler.GetAnnotation().IsAnnotationActive());
            }
        }
    }
}
