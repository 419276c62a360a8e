/*
 * These tests drive SpecialPagesHandler through the session's option managers. They check that
 * setting the covers option lists a front cover and that deleting the listed item resets the
 * option. They also check the page-range syntax the handler accepts. The handler is added, and in
 * the covers test registered with UIServices, before Integrate is called.
 */
using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using VoyagerDesktopUIServices.ViewModel.Handlers;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.Handlers
{
    /// <summary>
    /// Covers, inserts and exceptions as 001's UIManager creates SpecialPagesHandler.
    /// </summary>
    public class SpecialPagesTests
    {
        [Fact]
        public void Covers_AFrontCoverIsListedByTheHandlerAndRemovingItLeavesNoCover()
        {
            using (HandlerSession s = new HandlerSession().Start())
            {
                // Registering the handler with UIServices, as well as adding it to the session,
                // happens before Integrate in this test.
                SpecialPagesHandler handler = s.Add(new SpecialPagesHandler(s.UIServices, s.DataModel));
                s.UIServices.SetSpecialPagesHandler(handler);
                s.Integrate();
                Assert.Equal(ValueEnum.E_SPECIAL_PAGES_MACHINE_COVERS_EXCEPTIONS_AND_INSERTS, s.GetOption(FeatureEnum.SPECIAL_PAGES_TYPE));
                int changes = 0;
                // Counts SpecialPagesChanged events, so a change made through the option manager
                // alone can be seen to notify the handler.
                handler.SpecialPagesChanged += (sender, e) => changes++;

                // The covers dialog sets the covers option.
                s.UIServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.COVERS_OPTION)).SetCurrentValue(ValueEnum.E_COVERS_FRONT_ONLY);
                Assert.True(changes > 0);
                Assert.True(handler.HasFrontCover);
                Assert.False(handler.HasBackCover);
                SpecialPageItem cover = Assert.Single(handler.GetSpecialPageListItems());
                Assert.Equal(SpecialPageItem.SPType.FRONT_COVER, cover.SpecialPageType);

                // Deleting the cover item sets COVERS_OPTION back to E_COVERS_NONE, and the item
                // list becomes empty.
                handler.DeleteItem(cover);
                Assert.Equal(ValueEnum.E_COVERS_NONE, s.GetOption(FeatureEnum.COVERS_OPTION));
                Assert.Empty(handler.GetSpecialPageListItems());
            }
        }

        [Fact]
        public void PageRanges_TheHandlerChecksTheInsertPagesTheUserTypes()
        {
            using (HandlerSession s = new HandlerSession().Start())
            {
                SpecialPagesHandler handler = s.Add(new SpecialPagesHandler(s.UIServices, s.DataModel));
                s.Integrate();
                // Comma-separated pages and hyphen ranges with spaces are valid. A non-numeric
                // entry makes the whole string invalid.
                Assert.True(handler.IsValidPageRange("2, 5-6"));
                Assert.False(handler.IsValidPageRange("2,x"));
            }
        }
    }
}
