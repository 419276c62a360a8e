using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Obrefen.Printers.Extensions.Common.View;

namespace VoyagerDesktopUIServices.View
{
    public partial class ScrollingDoubleColumnContainer : TileContainerBase
    {
        private List<Panel> _columnContainers;

        /// <summary>
        /// The container's constructor.
        /// </summary>
        public ScrollingDoubleColumnContainer()
        {
            InitializeComponent();
            _topElement = Column1ScrollViewer;
        }

        /// <summary>
        /// Supplies an ordered list of column containers which in this case are two containers
        /// </summary>
        /// <returns></returns>
        public override List<Panel> GetColumnContainers()
        {
            if (_columnContainers == null)
            {
                _columnContainers = new List<Panel>
                {
                    ContentPanel1,
                    ContentPanel2
                };
            }
            return _columnContainers;
        }
    }
}
