/*
 * Declares the enum that names which special pages a screen is showing, and the contract for
 * reading and changing the job's covers, inserts and exceptions. The contract covers a change
 * event, presence flags, the current context, the item list, add, edit, delete and reorder
 * operations, and checks for moves, per-type counts and page-range text.
 */
using System;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.View.Interfaces;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;

    /// <summary>
    /// Which special pages a container or dialog is showing.
    /// </summary>
    public enum SpecialPageContext
    {
        NONE,
        JOB,
        INSERTS,
        EXCEPTIONS
    }

    /// <summary>
    /// The covers, inserts and exceptions of the job as the special-pages screens use them.
    /// </summary>
    public interface ISpecialPagesServices
    {
        event EventHandler SpecialPagesChanged;

        bool HasFrontCover { get; }

        bool HasBackCover { get; }

        bool HasInsert { get; }

        bool HasException { get; }

        SpecialPageContext CurrentContext { get; }

        /// <summary>
        /// The data source is optional and defaults to null when a caller leaves it out.
        /// </summary>
        List<SpecialPageItem> GetSpecialPageListItems(ISummaryDataSource dataSource = null);

        void AddInsert();

        void AddException();

        void EditItem(SpecialPageItem specialPageItem);

        void DeleteItem(SpecialPageItem specialPageItem);

        void MoveUp(SpecialPageItem specialPageItem);

        void MoveDown(SpecialPageItem specialPageItem);

        bool CanItemMoveUp(SpecialPageItem specialPageItem);

        bool CanItemMoveDown(SpecialPageItem specialPageItem);

        /// <summary>
        /// Takes a special-page type rather than an item, so the limit is checked for each kind of
        /// page.
        /// </summary>
        bool DoesSpecialPageCountExceedMaximum(SpecialPageItem.SPType specialPageType);

        bool IsValidPageRange(string pageString);
    }
}
