/*
 * Picks the DataTemplate for combo box items: a non-null item in a FrameworkElement container gets
 * the resource keyed "ComboBoxCombinedTemplate", looked up through FindResource; other cases
 * return null.
 */
using System.Windows;
using System.Windows.Controls;

namespace VoyagerDesktopUIServices.View
{
    public class ComboBoxItemTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement frameworkElement = container as FrameworkElement;

            if (frameworkElement != null && item != null)
            {
                return frameworkElement.FindResource("ComboBoxCombinedTemplate") as DataTemplate;
            }

            return null;
        }
    }
}
