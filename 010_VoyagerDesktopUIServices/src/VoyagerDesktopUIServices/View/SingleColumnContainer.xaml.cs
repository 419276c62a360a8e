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
    public class SingleColumnContainer : TileContainerBase, IComponentConnector
    {
        private List<Panel> _columnContainers;
        
        internal Grid TopGrid;
        internal StackPanel ContentPanel;

        private bool _contentLoaded;

        /// <summary>
        /// The container's constructor.
        /// </summary>
        public SingleColumnContainer(bool suppressMargins = false)
        {
            InitializeComponent();
            _topElement = TopGrid;
            if (suppressMargins)
            {
                ContentPanel.Margin = new Thickness(0);
            }
        }

        /// <summary>
        /// Supplies an ordered list of column containers which in this case is a single container
        /// </summary>
        /// <returns></returns>
        public override List<Panel> GetColumnContainers()
        {
            if (_columnContainers == null)
            {
                _columnContainers = new List<Panel>
                {
                    ContentPanel
                };
            }
            return _columnContainers;
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            Uri resourceLocater = new Uri("/belvinor-UIServices;component/view/containers/singlecolumncontainer.xaml", UriKind.Relative);
			Application.LoadComponent(this, resourceLocater);
        }

        /// <summary>
        /// Connect
        /// </summary>
        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
            case 1:
                this.TopGrid = (Grid)target;
                return;
            case 2:
                this.ContentPanel = (StackPanel)target;
                return;
            default:
                this._contentLoaded = true;
                return;
            }
        }
    }
}
