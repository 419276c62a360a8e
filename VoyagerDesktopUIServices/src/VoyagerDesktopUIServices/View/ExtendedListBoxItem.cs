/*
 * ListBoxItem subclass that carries an IsBeingEdited flag, registered as an attached bool
 * dependency property that defaults to false. Its static accessors accept only
 * ExtendedListBoxItem, and AffectsRender makes any change trigger a new render pass.
 */
using System.Windows;
using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View
{	
	public class ExtendedListBoxItem:ListBoxItem
    {
        public static readonly DependencyProperty IsBeingEditedProperty =
            DependencyProperty.RegisterAttached( "IsBeingEdited",
                                                 typeof(bool),
                                                 typeof(ExtendedListBoxItem),
                                                 new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Setting the flag through SetValue lets XAML styles and triggers react to it.
        /// </summary>
        public static void SetIsBeingEdited(ExtendedListBoxItem element, bool value)
        {
            element.SetValue(IsBeingEditedProperty, value);
        }

        public static bool GetIsBeingEdited(ExtendedListBoxItem element)
        {
            return (bool)element.GetValue(IsBeingEditedProperty);
        }
    }
}
