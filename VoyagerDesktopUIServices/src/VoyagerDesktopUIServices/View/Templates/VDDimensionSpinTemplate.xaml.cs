/*
 * Wraps a NumericUpDownTextBox declared in XAML as Spin and exposes it through TemplateSpin, so
 * owning code can reach the control directly.
 */
using System.Windows.Controls;
using VoyagerDesktopUIServices.View.Controls;
using VoyagerDesktopUIServices;

namespace VoyagerDesktopUIServices.View.Templates
{
   public partial class VDDimensionSpinTemplate : System.Windows.Controls.UserControl
   {
      public VDDimensionSpinTemplate()
      {
         InitializeComponent();
      }

      public NumericUpDownTextBox TemplateSpin
      {
        get
        {
            return Spin;
        }
      }
   }
 }
