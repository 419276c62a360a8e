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
    public class ScrollingDoubleColumnContainer : TileContainerBase, IComponentConnector
    {
        private List<Panel> _columnContainers;
        
        internal ScrollViewer Column1ScrollViewer;
        internal StackPanel ContentPanel1;
        internal StackPanel ContentPanel2;

        private bool _contentLoaded;

        /// <summary>
        /// The container's constructor.
        /// </summary>
        public ScrollingDoubleColumnContainer()
        {
            InitializeComponent();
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
            Uri resourceLocater = new Uri("/belvinor-UIServices;component/view/containers/scrollingdoublecolumncontainer.xaml", UriKind.Relative);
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
                this.Column1ScrollViewer = (ScrollViewer)target;
                return;
            case 2:
                this.ContentPanel1 = (StackPanel)target;
                return;
            case 3:
                this.ContentPanel2 = (StackPanel)target;
                return;
            default:
                this._contentLoaded = true;
                return;
            }
        }
    }
}
