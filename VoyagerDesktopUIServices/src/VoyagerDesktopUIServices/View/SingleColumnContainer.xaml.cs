/*
 * Hosts tiles in a single column: the constructor loads the XAML view, records TopGrid as the base
 * class's top element and can clear the content margins, while GetColumnContainers returns a
 * cached one-panel list.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using SysWindows = System.Windows;
using Obrefen.Printers.Extensions.Common.View;

namespace VoyagerDesktopUIServices.View
{
    public partial class SingleColumnContainer : TileContainerBase
    {
        private List<Panel> _columnContainers;

        /// <summary>
        /// The container's constructor.
        /// </summary>
        public SingleColumnContainer(bool suppressMargins = false)
        {
            InitializeComponent();
            _topElement = TopGrid;
            if (suppressMargins)
            {
                // This runs after InitializeComponent because ContentPanel exists only once the
                // XAML has loaded, and it replaces any margin set there.
                ContentPanel.Margin = new Thickness(0);
            }
        }

        /// <summary>
        /// Supplies an ordered list of column containers which in this case is a single container
        /// </summary>
        /// <returns></returns>
        public override List<Panel> GetColumnContainers()
        {
            // Built on the first call only, so every caller receives the same list instance.
            if (_columnContainers == null)
            {
                _columnContainers = new List<Panel>
                {
                    ContentPanel
                };
            }
            return _columnContainers;
        }
    }
}
