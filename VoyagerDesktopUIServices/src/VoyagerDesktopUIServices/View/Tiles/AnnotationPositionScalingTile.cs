/*
 * Drives a WPF tile that moves, justifies, rotates and scales an annotation through integer
 * feature bindings. The constructor keeps the molecule data and picks bindings out of the
 * dictionary by key, subscribing to change notifications on most of them. BuildPresentation sets
 * the panel and then BuildUI creates the template, wires every button, copies the binding values
 * into cached fields and paints the button images. Button clicks write new values to the bindings
 * or ask the annotation service for a new justification. Binding notifications then refresh the
 * cached fields and repaint the pressed or unpressed images, so the images follow the bindings
 * whether a value changed here or elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Data;
using VoyagerDesktopUIServices.View.Templates;
using System.ComponentModel;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.View.Tiles
{
  internal class AnnotationPositionScalingTile : TileBase, Obrefen.Printers.Extensions.Common.Interfaces.IMultiFeatureObserverTile
  {
    /// <summary>
    /// Molecule data whose feature list BuildUI scans to decide whether the scaling controls are
    /// shown.
    /// </summary>
    protected ObserverMoleculeData _data;
    private VDAnnotationPositionRotationScalingTemplate _annotationPositionRotationScalingTemplate;
    private IntegerFeatureDataBinding _UiXPositionBinding;
    private IntegerFeatureDataBinding _UiYPositionBinding;
    private IntegerFeatureDataBinding _UiXPositionInchesBinding;
    private IntegerFeatureDataBinding _UiYPositionInchesBinding;
    private IntegerFeatureDataBinding _UiJustifyBinding;
    private IntegerFeatureDataBinding _UiAngleBinding;
    private IntegerFeatureDataBinding _UiScaleBinding;
    /// <summary>
    /// Cached copies of the X and Y binding values. The position highlights read these fields
    /// rather than the bindings, so each change handler must update them before repainting.
    /// </summary>
    private int _reletiveXPosition;
    private int _reletiveYPosition;
    /// <summary>
    /// Cached angle in degrees, from 0 to 359 when set by the step buttons, compared against the
    /// preset angles to choose which rotation image looks pressed.
    /// </summary>
    private int _currentAngle;
    /// <summary>
    /// Justification bit flags. The top, bottom, left and right flags are tested with a bitwise
    /// AND, so several can be set at once. The value starts at no-justify and is replaced by the
    /// binding value in BuildUI or by the annotation service's return value.
    /// </summary>
    private int _currentJustify  = VDConstants.ANNOTATION_NO_JUSTIFY;
    /// <summary>
    /// Starts at 100 and keeps that value when the picture scale feature is missing, because
    /// BuildUI reads the scale binding only when scaling is available.
    /// </summary>
    private int _currentScale = 100;

    /// <summary>
    /// Bindings are wired here, before any UI exists, so BuildUI can read their current values as
    /// soon as it runs.
    /// </summary>
    public AnnotationPositionScalingTile(ObserverMoleculeData data, Dictionary<string, DataBindingBase> bindings, IViewModelServices viewModelServices) : base(viewModelServices)
    {
      _data = data;
      SetUpBindings(bindings);
    }

    /// <summary>
    /// Builds the template, attaches every click handler and paints the initial highlights. It
    /// expects base._panel to be set already, which BuildPresentation does just before calling it.
    /// </summary>
    public void BuildUI()
    {
      _annotationPositionRotationScalingTemplate = new VDAnnotationPositionRotationScalingTemplate();
      // The tile itself is the data context, so any template bindings resolve against this object.
      _annotationPositionRotationScalingTemplate.DataContext = this;
      base._panel.Children.Add(_annotationPositionRotationScalingTemplate);

      // The four arrow buttons move the annotation by one UI increment. The five buttons after
      // them set justification or re-centre the annotation.
      _annotationPositionRotationScalingTemplate.PositionLeftButton.Click += PositionLeftButton_Click;
      _annotationPositionRotationScalingTemplate.PositionRightButton.Click += PositionRightButton_Click;
      _annotationPositionRotationScalingTemplate.PositionTopButton.Click += PositionTopButton_Click;
      _annotationPositionRotationScalingTemplate.PositionBottomButton.Click += PositionBottomButton_Click;

      _annotationPositionRotationScalingTemplate.CenterButton.Click += CenterButton_Click;
      _annotationPositionRotationScalingTemplate.TopButton.Click += TopButton_Click;
      _annotationPositionRotationScalingTemplate.BottomButton.Click += BottomButton_Click;
      _annotationPositionRotationScalingTemplate.LeftButton.Click += LeftButton_Click;
      _annotationPositionRotationScalingTemplate.RightButton.Click += RightButton_Click;

      // The angle buttons either step by one degree with wraparound or jump to a preset angle.
      _annotationPositionRotationScalingTemplate.AngleUpButton.Click += AngleUpButton_Click;
      _annotationPositionRotationScalingTemplate.AngleDownButton.Click += AngleDownButton_Click;
      _annotationPositionRotationScalingTemplate.Minus90Button.Click += Minus90Button_Click;
      _annotationPositionRotationScalingTemplate.Minus60Button.Click += Minus60Button_Click;
      _annotationPositionRotationScalingTemplate.Minus45Button.Click += Minus45Button_Click;
      _annotationPositionRotationScalingTemplate.Minus30Button.Click += Minus30Button_Click;
      _annotationPositionRotationScalingTemplate.ZeroButton.Click += ZeroButton_Click;
      _annotationPositionRotationScalingTemplate.Plus30Button.Click += Plus30Button_Click;
      _annotationPositionRotationScalingTemplate.Plus45Button.Click += Plus45Button_Click;
      _annotationPositionRotationScalingTemplate.Plus60Button.Click += Plus60Button_Click;
      _annotationPositionRotationScalingTemplate.Plus90Button.Click += Plus90Button_Click;

      // The scale buttons either step by one percent within 1 to 1000 or jump to a preset
      // percentage.
      _annotationPositionRotationScalingTemplate.ScaleUpButton.Click += ScaleUpButton_Click;
      _annotationPositionRotationScalingTemplate.ScaleDownButton.Click += ScaleDownButton_Click;
      _annotationPositionRotationScalingTemplate.TenPercentButton.Click += TenPercentButton_Click;
      _annotationPositionRotationScalingTemplate.TwentyFivePercentButton.Click += TwentyFivePercentButton_Click;
      _annotationPositionRotationScalingTemplate.FiftyPercentButton.Click += FiftyPercentButton_Click;
      _annotationPositionRotationScalingTemplate.SeventyFivePercentButton.Click += SeventyFivePercentButton_Click;
      _annotationPositionRotationScalingTemplate.OneHundredPercentButton.Click += OneHundredPercentButton_Click;
      _annotationPositionRotationScalingTemplate.OneHundredTwentyFivePercentButton.Click += OneHundredTwentyFivePercentButton_Click;
      _annotationPositionRotationScalingTemplate.OneHundredFiftyPercentButton.Click += OneHundredFiftyPercentButton_Click;
      _annotationPositionRotationScalingTemplate.TwoHundredPercentButton.Click += TwoHundredPercentButton_Click;
      _annotationPositionRotationScalingTemplate.FiveHundredPercentButton.Click += FiveHundredPercentButton_Click;

      // Caching the current values is needed before the highlight methods run, because those
      // methods compare only the cached fields.
      _reletiveXPosition = _UiXPositionBinding.CurrentValue;
      _reletiveYPosition = _UiYPositionBinding.CurrentValue;
      _currentAngle      = _UiAngleBinding.CurrentValue;
      _currentJustify    = _UiJustifyBinding.CurrentValue;
       
      ProcessPositionControlButtionHighlights();
      ProcessAngleControlButtionHighlights();

      // Scaling counts as available when any feature's leaf enum is FEATURE_PictureScale. The loop
      // does not stop at the first match, but the result is the same.
      bool hasModernScaling = false;
      foreach (var feature in _data.Features)
      {
        if (feature.Feature.GetLeafFeatureEnumClr() == FeatureEnum.FEATURE_PictureScale)
        {
          hasModernScaling = true;
        }
      }
      // Without that feature, the whole scaling panel is collapsed and the scale binding is never
      // read here.
      if (!hasModernScaling)
      {
        _annotationPositionRotationScalingTemplate.ScalingPanel.Visibility = Visibility.Collapsed;
      }
      else
      {
        // The scale is read only in this branch, so the scale highlights are first painted only
        // when the panel is visible.
        _currentScale = _UiScaleBinding.CurrentValue;
        ProcessScaleControlButtionHighlights();
      }
    }

    /// <summary>
    /// Keeps only values that are IntegerFeatureDataBinding and assigns each one to a field
    /// according to its dictionary key. A key that is absent leaves its field null, and an unknown
    /// key is ignored.
    /// </summary>
    private void SetUpBindings(Dictionary<string, DataBindingBase> bindings)
    {
      foreach (var binding in bindings)
      {
        var key = binding.Key;
        var bindingValue = binding.Value;
        // The null test and the type test together skip entries that are null and entries of any
        // other binding type.
        if (bindingValue != null && bindingValue is IntegerFeatureDataBinding)
        {
          var bindingValueAsIntegerFeature = bindingValue as IntegerFeatureDataBinding;
          switch (key)
          {
            // This key is accepted but deliberately assigned to no field.
            case "brightness-api":
              break;

            // The X, Y, justify, angle and scale bindings get PropertyChanged handlers so that
            // outside changes repaint the highlights.
            case "x-offset-api":
              _UiXPositionBinding = bindingValueAsIntegerFeature;
              _UiXPositionBinding.PropertyChanged += UiXPositionBinding_PropertyChanged;
              break;
            case "y-offset-api":
              _UiYPositionBinding = bindingValueAsIntegerFeature;
              _UiYPositionBinding.PropertyChanged += UiYPositionBinding_PropertyChanged;
              break;
            // The two inch bindings get no handler. They are written only by the arrow-button
            // handlers, as a side effect of changing the relative offset.
            case "x-offset-inches-api":
              _UiXPositionInchesBinding = bindingValueAsIntegerFeature;
              break;
            case "y-offset-inches-api":
               _UiYPositionInchesBinding = bindingValueAsIntegerFeature;
              break;
            case "justify-api":
              _UiJustifyBinding = bindingValueAsIntegerFeature;
              _UiJustifyBinding.PropertyChanged += UiJustifyBinding_PropertyChanged;
              break;
            case "angle-api":
              _UiAngleBinding = bindingValueAsIntegerFeature;
              _UiAngleBinding.PropertyChanged += UiAngleBinding_PropertyChanged;
              break;
            case "picture-scale-api":
              _UiScaleBinding = bindingValueAsIntegerFeature;
              _UiScaleBinding.PropertyChanged += UiScaleBinding_PropertyChanged;
              break;
            default:
              break;
          }
        }
      }
    }

    /// <summary>
    /// Each binding handler reacts only when CurrentValue changes. It copies the new value into the
    /// matching cached field and repaints that group of button images. The Y, justify, angle and
    /// scale handlers below follow the same pattern.
    /// </summary>
    void UiXPositionBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "CurrentValue")
      {
        _reletiveXPosition = _UiXPositionBinding.CurrentValue;
        ProcessPositionControlButtionHighlights();
      }
    }

    void UiYPositionBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if(e.PropertyName == "CurrentValue")
      {
        _reletiveYPosition = _UiYPositionBinding.CurrentValue;
        ProcessPositionControlButtionHighlights();
      }
    }

    void UiJustifyBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "CurrentValue")
      {
        _currentJustify = _UiJustifyBinding.CurrentValue;
        ProcessPositionControlButtionHighlights();
      }
    }

    void UiAngleBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "CurrentValue")
      {
        _currentAngle = _UiAngleBinding.CurrentValue;
        ProcessAngleControlButtionHighlights();
      }
    }

    void UiScaleBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "CurrentValue")
      {
        _currentScale = _UiScaleBinding.CurrentValue;
        ProcessScaleControlButtionHighlights();
      }
    }

    /// <summary>
    /// Moves left by one relative-unit increment and adjusts the inch offset by the same step
    /// converted to inches.
    /// </summary>
    void PositionLeftButton_Click(object sender, RoutedEventArgs e)
    {
      _UiXPositionBinding.SetCurrentValue(_UiXPositionBinding.CurrentValue - (int)VDConstants.ANNOTATION_RELATIVE_UNITS_UI_INCREMENT);

      // The converted distance is truncated toward zero by the int cast in the lines below. For
      // example, 2.9 inches changes the inch binding by 2, and 0.6 changes it by 0.
      double inchValue = _viewModelServices.GetAnnotationService().ConvertXRelUnitsToInches(VDConstants.ANNOTATION_RELATIVE_UNITS_UI_INCREMENT);
      // When the right-justify bit is set, the inch offset moves opposite to the relative offset.
      // Moving left then adds inches instead of subtracting them.
      if ((_UiJustifyBinding.CurrentValue & VDConstants.ANNOTATION_RIGHT_JUSTIFY) == VDConstants.ANNOTATION_RIGHT_JUSTIFY)
      {
        _UiXPositionInchesBinding.SetCurrentValue(_UiXPositionInchesBinding.CurrentValue + (int)inchValue);
      }
      else
      {
        _UiXPositionInchesBinding.SetCurrentValue(_UiXPositionInchesBinding.CurrentValue - (int)inchValue);
      }
      // Repaints at once with the cached fields. The X binding's own change handler also repaints
      // when it notifies.
      ProcessPositionControlButtionHighlights();
    }

    /// <summary>
    /// Mirrors the left button. The relative X grows by one increment, and the inch offset shrinks
    /// when right-justified and grows otherwise.
    /// </summary>
    void PositionRightButton_Click(object sender, RoutedEventArgs e)
    {
      _UiXPositionBinding.SetCurrentValue(_UiXPositionBinding.CurrentValue + (int)VDConstants.ANNOTATION_RELATIVE_UNITS_UI_INCREMENT);

      double inchValue = _viewModelServices.GetAnnotationService().ConvertXRelUnitsToInches(VDConstants.ANNOTATION_RELATIVE_UNITS_UI_INCREMENT);
      if ((_UiJustifyBinding.CurrentValue & VDConstants.ANNOTATION_RIGHT_JUSTIFY) == VDConstants.ANNOTATION_RIGHT_JUSTIFY)
      {
        _UiXPositionInchesBinding.SetCurrentValue(_UiXPositionInchesBinding.CurrentValue - (int)inchValue);
      }
      else
      {
        _UiXPositionInchesBinding.SetCurrentValue(_UiXPositionInchesBinding.CurrentValue + (int)inchValue);
      }
      ProcessPositionControlButtionHighlights();
    }


      /// <summary>
      /// Moves up by decreasing relative Y by one increment. The Y conversion is used for the inch
      /// step.
      /// </summary>
      void PositionTopButton_Click(object sender, RoutedEventArgs e)
    {
      _UiYPositionBinding.SetCurrentValue(_UiYPositionBinding.CurrentValue - (int)VDConstants.ANNOTATION_RELATIVE_UNITS_UI_INCREMENT);

      double inchValue = _viewModelServices.GetAnnotationService().ConvertYRelUnitsToInches(VDConstants.ANNOTATION_RELATIVE_UNITS_UI_INCREMENT);
      // The bottom-justify bit plays the role that right-justify plays for X. When it is set,
      // moving up adds to the inch offset.
      if ((_UiJustifyBinding.CurrentValue & VDConstants.ANNOTATION_BOTTOM_JUSTIFY) == VDConstants.ANNOTATION_BOTTOM_JUSTIFY)
      {
        _UiYPositionInchesBinding.SetCurrentValue(_UiYPositionInchesBinding.CurrentValue + (int)inchValue);
      }
      else
      {
        _UiYPositionInchesBinding.SetCurrentValue(_UiYPositionInchesBinding.CurrentValue - (int)inchValue);
      }

      ProcessPositionControlButtionHighlights();
    }

    /// <summary>
    /// Moves down by increasing relative Y. The inch offset shrinks when bottom-justified and grows
    /// otherwise.
    /// </summary>
    void PositionBottomButton_Click(object sender, RoutedEventArgs e)
    {
      _UiYPositionBinding.SetCurrentValue(_UiYPositionBinding.CurrentValue + (int)VDConstants.ANNOTATION_RELATIVE_UNITS_UI_INCREMENT);

      double inchValue = _viewModelServices.GetAnnotationService().ConvertYRelUnitsToInches(VDConstants.ANNOTATION_RELATIVE_UNITS_UI_INCREMENT);
      if ((_UiJustifyBinding.CurrentValue & VDConstants.ANNOTATION_BOTTOM_JUSTIFY) == VDConstants.ANNOTATION_BOTTOM_JUSTIFY)
      {
        _UiYPositionInchesBinding.SetCurrentValue(_UiYPositionInchesBinding.CurrentValue - (int)inchValue);
      }
      else
      {
        _UiYPositionInchesBinding.SetCurrentValue(_UiYPositionInchesBinding.CurrentValue + (int)inchValue);
      }
      ProcessPositionControlButtionHighlights();
    }

    /// <summary>
    /// Sets both relative offsets to zero, which makes the centre image appear pressed once the X
    /// and Y fields are updated. It then clears justification through the annotation service.
    /// </summary>
    void CenterButton_Click(object sender, RoutedEventArgs e)
    {
      _UiXPositionBinding.SetCurrentValue(0);
      _UiYPositionBinding.SetCurrentValue(0);
      ProcessPositionControlButtionHighlights();

      // The cached justification is reset locally as well as sent to the service, so the next
      // justify button starts from no flags.
      _currentJustify = VDConstants.ANNOTATION_NO_JUSTIFY;
      _viewModelServices.GetAnnotationService().SetJustification(_currentJustify);
    }

    /// <summary>
    /// The annotation service takes the current flags and returns the new combination. The four
    /// justify handlers store that result and repaint the position images.
    /// </summary>
    void TopButton_Click(object sender, RoutedEventArgs e)
    {
      _currentJustify = _viewModelServices.GetAnnotationService().ProcessTopJustifyButton(_currentJustify);
      ProcessPositionControlButtionHighlights();
    }

    void BottomButton_Click(object sender, RoutedEventArgs e)
    {
      _currentJustify = _viewModelServices.GetAnnotationService().ProcessBottomJustifyButton(_currentJustify);
      ProcessPositionControlButtionHighlights();
    }

    void LeftButton_Click(object sender, RoutedEventArgs e)
    {
      _currentJustify = _viewModelServices.GetAnnotationService().ProcessLeftJustifyButton(_currentJustify);
      ProcessPositionControlButtionHighlights();
    }

    void RightButton_Click(object sender, RoutedEventArgs e)
    {
      _currentJustify = _viewModelServices.GetAnnotationService().ProcessRightJustifyButton(_currentJustify);
      ProcessPositionControlButtionHighlights();
    }

    // angles +/- 1
    void AngleUpButton_Click(object sender, RoutedEventArgs e)
    {
      // Wraps past 359 back to 0. For example, 359 plus 1 becomes 0.
      int newValue = _UiAngleBinding.CurrentValue + 1;
      if (newValue > 359)
      {
        newValue = 0;
      }
      _UiAngleBinding.SetCurrentValue(newValue);
    }

    /// <summary>
    /// Wraps below 0 up to 359. For example, 0 minus 1 becomes 359.
    /// </summary>
    void AngleDownButton_Click(object sender, RoutedEventArgs e)
    {
      int newValue = _UiAngleBinding.CurrentValue - 1;
      if (newValue < 0)
      {
        newValue = 359;
      }
      _UiAngleBinding.SetCurrentValue(newValue);
    }

    /// <summary>
    /// Negative presets are stored as the equivalent angle in 0 to 359. For example, minus 90 is
    /// written as 270, minus 60 as 300, minus 45 as 315 and minus 30 as 330.
    /// </summary>
    void Minus90Button_Click(object sender, RoutedEventArgs e)
    {
      _UiAngleBinding.SetCurrentValue(270);
    }

    void Minus60Button_Click(object sender, RoutedEventArgs e)
    {
      _UiAngleBinding.SetCurrentValue(300);
    }

    void Minus45Button_Click(object sender, RoutedEventArgs e)
    {
      _UiAngleBinding.SetCurrentValue(315);
    }

    void Minus30Button_Click(object sender, RoutedEventArgs e)
    {
      _UiAngleBinding.SetCurrentValue(330);
    }

    void ZeroButton_Click(object sender, RoutedEventArgs e)
    {
      // Zero and the positive presets are written as they are, with no conversion.
      _UiAngleBinding.SetCurrentValue(0);
    }

    void Plus30Button_Click(object sender, RoutedEventArgs e)
    {
      _UiAngleBinding.SetCurrentValue(30);
    }

    void Plus45Button_Click(object sender, RoutedEventArgs e)
    {
      _UiAngleBinding.SetCurrentValue(45);
    }

    void Plus60Button_Click(object sender, RoutedEventArgs e)
    {
      _UiAngleBinding.SetCurrentValue(60);
    }

    void Plus90Button_Click(object sender, RoutedEventArgs e)
    {
      _UiAngleBinding.SetCurrentValue(90);
    }


    /// <summary>
    /// Steps the scale up by one percent and stops at 1000. For example, 1000 stays 1000 and 999
    /// becomes 1000.
    /// </summary>
    void ScaleUpButton_Click(object sender, RoutedEventArgs e)
    {
      if(_UiScaleBinding.CurrentValue == 1000)
      {
        return;
      }
      _UiScaleBinding.SetCurrentValue(_UiScaleBinding.CurrentValue + 1);
    }

    /// <summary>
    /// Steps the scale down by one percent and stops at 1. For example, 1 stays 1 and 2 becomes 1.
    /// </summary>
    void ScaleDownButton_Click(object sender, RoutedEventArgs e)
    {
      if (_UiScaleBinding.CurrentValue == 1)
      {
        return;
      }
      _UiScaleBinding.SetCurrentValue(_UiScaleBinding.CurrentValue - 1);
    }

    /// <summary>
    /// Each preset button writes a fixed percentage. The scale binding's change handler then
    /// repaints the preset images.
    /// </summary>
    void TenPercentButton_Click(object sender, RoutedEventArgs e)
    {
      _UiScaleBinding.SetCurrentValue(10);
    }

    void TwentyFivePercentButton_Click(object sender, RoutedEventArgs e)
    {
      _UiScaleBinding.SetCurrentValue(25);
    }

    void FiftyPercentButton_Click(object sender, RoutedEventArgs e)
    {
      _UiScaleBinding.SetCurrentValue(50);
    }

    void SeventyFivePercentButton_Click(object sender, RoutedEventArgs e)
    {
      _UiScaleBinding.SetCurrentValue(75);
    }

    void OneHundredPercentButton_Click(object sender, RoutedEventArgs e)
    {
      _UiScaleBinding.SetCurrentValue(100);
    }

    void OneHundredTwentyFivePercentButton_Click(object sender, RoutedEventArgs e)
    {
      _UiScaleBinding.SetCurrentValue(125);
    }

    void OneHundredFiftyPercentButton_Click(object sender, RoutedEventArgs e)
    {
      _UiScaleBinding.SetCurrentValue(150);
    }

    void TwoHundredPercentButton_Click(object sender, RoutedEventArgs e)
    {
      _UiScaleBinding.SetCurrentValue(200);
    }

    void FiveHundredPercentButton_Click(object sender, RoutedEventArgs e)
    {
      _UiScaleBinding.SetCurrentValue(500);
    }

    /// <summary>
    /// Chooses pressed or normal images for the centre button and the four justify buttons. Each
    /// image is replaced on every call, whether or not its state changed.
    /// </summary>
    private void ProcessPositionControlButtionHighlights()
    {
      Uri uri;
      // The centre image looks pressed only when both cached offsets are exactly zero. For
      // example, X of 0 with Y of 5 shows it unpressed.
      if(_reletiveXPosition == 0 && _reletiveYPosition == 0)
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_24_Position_Center_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_24_Position_Center.png");
      }
      _annotationPositionRotationScalingTemplate.CenterButtonImage.Source = new BitmapImage(uri);

      // Each side is tested on its own bit, so top and left can both look pressed when both flags
      // are set.
      if ((_currentJustify & VDConstants.ANNOTATION_TOP_JUSTIFY) == VDConstants.ANNOTATION_TOP_JUSTIFY)
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_24_Position_Top_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_24_Position_Top.png");
      }
      _annotationPositionRotationScalingTemplate.TopButtonImage.Source = new BitmapImage(uri);

      if ((_currentJustify & VDConstants.ANNOTATION_BOTTOM_JUSTIFY) == VDConstants.ANNOTATION_BOTTOM_JUSTIFY)
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_24_Position_Bottom_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_24_Position_Bottom.png");
      }
      _annotationPositionRotationScalingTemplate.BottomButtonImage.Source = new BitmapImage(uri);

      if ((_currentJustify & VDConstants.ANNOTATION_LEFT_JUSTIFY) == VDConstants.ANNOTATION_LEFT_JUSTIFY)
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_24_Position_Left_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_24_Position_Left.png");
      }
      _annotationPositionRotationScalingTemplate.LeftButtonImage.Source = new BitmapImage(uri);

      if ((_currentJustify & VDConstants.ANNOTATION_RIGHT_JUSTIFY) == VDConstants.ANNOTATION_RIGHT_JUSTIFY)
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_24_Position_Right_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_24_Position_Right.png");
      }
      _annotationPositionRotationScalingTemplate.RightButtonImage.Source = new BitmapImage(uri);
    }

    private void ProcessAngleControlButtionHighlights()
    {
      Uri uri;
      
      //Rotation images are reversed

      if(_currentAngle == 270)
      {
        // The button for 270 degrees, the minus-90 button, gets the image labelled plus 90.
        // Likewise, each preset below uses the image with the opposite sign.
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Angle_+90_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Angle_+90.png");
      }
      _annotationPositionRotationScalingTemplate.Minus90ButtonImage.Source = new BitmapImage(uri);

      // Only an exact match presses a preset image. An angle such as 44 leaves every preset image
      // unpressed.
      if (_currentAngle == 300)
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Angle_+60_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Angle_+60.png");
      }
      _annotationPositionRotationScalingTemplate.Minus60ButtonImage.Source = new BitmapImage(uri);

      if (_currentAngle == 315)
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Angle_+45_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Angle_+45.png");
      }
      _annotationPositionRotationScalingTemplate.Minus45ButtonImage.Source = new BitmapImage(uri);

      if (_currentAngle == 330)
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Angle_+30_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Angle_+30.png");
      }
      _annotationPositionRotationScalingTemplate.Minus30ButtonImage.Source = new BitmapImage(uri);

      if (_currentAngle == 0)
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Angle_0_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Angle_0.png");
      }
      _annotationPositionRotationScalingTemplate.ZeroButtonImage.Source = new BitmapImage(uri);

      if (_currentAngle == 30)
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Angle_-30_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Angle_-30.png");
      }
      _annotationPositionRotationScalingTemplate.Plus30ButtonImage.Source = new BitmapImage(uri);

      if (_currentAngle == 45)
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Angle_-45_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Angle_-45.png");
      }
      _annotationPositionRotationScalingTemplate.Plus45ButtonImage.Source = new BitmapImage(uri);

      if (_currentAngle == 60)
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Angle_-60_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Angle_-60.png");
      }
      _annotationPositionRotationScalingTemplate.Plus60ButtonImage.Source = new BitmapImage(uri);

      if (_currentAngle == 90)
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Angle_-90_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Angle_-90.png");
      }
      _annotationPositionRotationScalingTemplate.Plus90ButtonImage.Source = new BitmapImage(uri);
      
    }

    /// <summary>
    /// Marks the preset whose percentage equals the cached scale. Values without a preset, such as
    /// 101, leave all nine scale images unpressed.
    /// </summary>
    private void ProcessScaleControlButtionHighlights()
    {
      Uri uri;

      // This method only runs after the picture scale feature is found, because the scaling panel
      // is collapsed otherwise.
      if (_currentScale == 10)
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Scale_10_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Scale_10.png");
      }
      _annotationPositionRotationScalingTemplate.TenPercentButtonImage.Source = new BitmapImage(uri);

      if (_currentScale == 25)
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Scale_25_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Scale_25.png");
      }
      _annotationPositionRotationScalingTemplate.TwentyFivePercentButtonImage.Source = new BitmapImage(uri);

      if (_currentScale == 50)
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Scale_50_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Scale_50.png");
      }
      _annotationPositionRotationScalingTemplate.FiftyPercentButtonImage.Source = new BitmapImage(uri);

      if (_currentScale == 75)
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Scale_75_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Scale_75.png");
      }
      _annotationPositionRotationScalingTemplate.SeventyFivePercentButtonImage.Source = new BitmapImage(uri);

      if (_currentScale == 100)
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Scale_100_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Scale_100.png");
      }
      _annotationPositionRotationScalingTemplate.OneHundredPercentButtonImage.Source = new BitmapImage(uri);

      if (_currentScale == 125)
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Scale_125_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Scale_125.png");
      }
      _annotationPositionRotationScalingTemplate.OneHundredTwentyFivePercentButtonImage.Source = new BitmapImage(uri);

      if (_currentScale == 150)
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Scale_150_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Scale_150.png");
      }
      _annotationPositionRotationScalingTemplate.OneHundredFiftyPercentButtonImage.Source = new BitmapImage(uri);

      if (_currentScale == 200)
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Scale_200_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Scale_200.png");
      }
      _annotationPositionRotationScalingTemplate.TwoHundredPercentButtonImage.Source = new BitmapImage(uri);

      if (_currentScale == 500)
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Scale_500_Pressed.png");
      }
      else
      {
        uri = new Uri("pack://application:,,,/belvinor-UIServices;Component/images/Annotaitons_16_Scale_500.png");
      }
      _annotationPositionRotationScalingTemplate.FiveHundredPercentButtonImage.Source = new BitmapImage(uri);
    }

    /// <summary>
    /// The panel must be stored first, because BuildUI adds the template to base._panel.
    /// </summary>
    public override void BuildPresentation(System.Windows.Controls.Panel panel)
    {
      base._panel = panel;
      BuildUI();
    }

    /// <summary>
    /// Hiding the tile needs no extra work here, so the override is empty.
    /// </summary>
    protected override void ProcessIsHiddenChanged()
    {
    }

    /// <summary>
    /// Enabling or disabling the tile needs no extra work here either, so the override is empty.
    /// </summary>
    protected override void ProcessIsEnabledChanged()
    {
    }
  }
}
