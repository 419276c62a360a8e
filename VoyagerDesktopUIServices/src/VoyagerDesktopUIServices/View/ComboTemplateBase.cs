/*
 * Abstract UserControl base whose subclasses share one public ComboBox field.
 */
using System.Windows.Controls;
using System.Windows;

namespace VoyagerDesktopUIServices.View
{
    public abstract class ComboTemplateBase : UserControl
    {
        public ComboBox TheComboBox;
    }
}
