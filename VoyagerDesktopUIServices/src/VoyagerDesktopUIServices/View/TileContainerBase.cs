/*
 * WPF user control base for a container of tiles, whose IsHidden flag collapses or shows a single
 * top element that a subclass supplies. The setter calls ProcessIsHiddenChanged only on a real
 * change, and unlike the tile base it raises no property-change event.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Interfaces;

namespace VoyagerDesktopUIServices.View
{
    public abstract class TileContainerBase : UserControl, IContainerPresentation
    {
        protected bool _isHidden = false;
        protected FrameworkElement _topElement;

        public TileContainerBase() : base() { }

        /// <summary>
        /// The base reports no column panels by returning null, so callers must allow for null.
        /// </summary>
        public virtual List<Panel> GetColumnContainers()
        {
            return null;
        }

        //----------------------------------------------------------------------------
        public bool IsHidden
        {
            get
            {
                return _isHidden;
            }
            set
            {
                if (_isHidden != value)
                {
                    _isHidden = value;
                    ProcessIsHiddenChanged();
                }
            }
        }


        //----------------------------------------------------------------------------
        protected void ProcessIsHiddenChanged()
        {
            // _topElement must be assigned before IsHidden first changes. Collapsed also removes
            // the element from layout, whereas Hidden would keep its space.
            if (IsHidden == true)
            {
                _topElement.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                _topElement.Visibility = System.Windows.Visibility.Visible;
            }
        }
    }
}
