using System.Windows;
using System.Windows.Controls;
using VoyagerDesktopUIServices.View.Tiles;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.View.Templates
{
    /// <summary>
    /// Saved Setting Inclusion List Template
    /// </summary>
    public partial class VDSavedSettingInclusionListTemplate : UserControl
    {
        #region Construction
        /// <summary>
        /// Constructor
        /// </summary>
        public VDSavedSettingInclusionListTemplate()
        {
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Invoked when the Click event occurs.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The parameters of the ButtonBase.Click event.</param>
        private void IncludeExcludeButton_Click(object sender, RoutedEventArgs e)
        {            
            Button btnClicked = sender as Button;
            // The button sits in an item data template, so its templated parent is the
            // ContentPresenter whose Content is the list item that was clicked.
            object templatedParent =  btnClicked.TemplatedParent;
            ContentPresenter contentPresenter = templatedParent as ContentPresenter;
            // If the button is not inside a ContentPresenter, the click is ignored.
            if (contentPresenter != null)
            {
                object item = contentPresenter.Content;
                // let tile handle the event.
                (this.DataContext as FeatureSetInclusionListTile).IncludeExcludeButtonClicked(item);
            }
        }        
    }
}
