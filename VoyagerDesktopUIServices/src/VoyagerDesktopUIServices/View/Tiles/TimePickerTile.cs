/*
 * Shows a time picker for a feature that stores a UTC time, and converts between that UTC value
 * and local hours and minutes. The picker is bound two-way to the Time property, so user edits go
 * through the Time setter to OnTimeChanged, which writes a new UTC value to the feature binding.
 * Changes coming from the feature arrive in DataBinding_PropertyChanged, which sets Time while
 * _bChangingDataBinding is raised so that value is not written back. BuildPresentation must run
 * before the hidden and enabled handlers, which use the control it creates.
 */
using System;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using VoyagerDesktopUIServices.View.Templates;
using Obrefen.Printers.Extensions.Common.Molecules;
using System.Windows;
using System.Windows.Controls;
using CoreInterop;

namespace VoyagerDesktopUIServices.View.Tiles
{
    class TimePickerTile : TileBase, ITimeTile
    {

        /// <summary>
        /// Local time of day shown in the picker; only hours and minutes are used, and seconds are
        /// always zero.
        /// </summary>
        TimeSpan _Time = new TimeSpan();
        private TimeMoleculeData _data;
        private DateTimeFeatureDataBinding _timeFeatureDataBinding;

        private VDTimePickerTemplate _timeControl;
        
        /// <summary>
        /// True only while a feature-side change is being copied into Time, so the setter skips the
        /// write-back to the feature.
        /// </summary>
        private bool _bChangingDataBinding = false;

        public TimePickerTile(TimeMoleculeData data, DateTimeFeatureDataBinding dataBinding, IViewModelServices viewModelServices)
            :base(viewModelServices)
        {
            _data = data;

            _timeFeatureDataBinding = dataBinding;
            _timeFeatureDataBinding.PropertyChanged += new PropertyChangedEventHandler(DataBinding_PropertyChanged);
        }

        #region ITimeTile Members

        public TimeSpan Time
        {
            get
            {
                return _Time;
            }
            set
            {
                // An unchanged value raises no notification and no write, which stops the two-way
                // binding from looping.
                if (_Time != value)
                {
                    _Time = value;

                    if (!_bChangingDataBinding)
                    {
                        OnTimeChanged(_Time);
                    }

                    OnPropertyChanged("Time");
                }
            }
        }

        #endregion

        #region ITile Members

        public string Label
        {
            get;
            private set;
        }

        /// <summary>
        /// Reads the current feature value before binding, so the picker shows it from the start.
        /// </summary>
        public void BuildUI()
        {
            _timeControl = new VDTimePickerTemplate();
            _timeControl.DataContext = this;

            int currentHour = 0;
            int currentMinute = 0;
            // An unspecified feature shows 00:00.
            if(_timeFeatureDataBinding.IsSpecified())
            {
                UtcTimeClr utcTime = (UtcTimeClr)_timeFeatureDataBinding.CurrentValue;
                utcTime.GetHoursAndMinutesInCurrentTimeZone(ref currentHour, ref currentMinute);
            }
            // The field is set directly, not through Time, so building the UI writes nothing back
            // to the feature.
            _Time = new TimeSpan(currentHour, currentMinute, 0);


                _timeControl.TimeControl.SetBinding(TimePicker.ValueProperty,
                    new Binding() 
                    { 
                        Source = this,
                        Path = new PropertyPath( "Time" ), 
                        Mode = BindingMode.TwoWay });

            if (_data.VerticalSpacing != null)
            {
                VerticalSpacing = _data.VerticalSpacing;
            }

            // The label is set only when the string request manager reports that the display
            // string was resolved; otherwise Label stays null.
            if (_data.Label != null && _viewModelServices.GetStringRequestManager().UpdateDisplayString(_data.Label))
            {
                Label = _data.Label.DisplayString;
            }

            // Both copying and pasting on the picker are cancelled, so the time can only change
            // through the picker itself.
            DataObject.AddCopyingHandler(_timeControl.TimeControl, new DataObjectCopyingEventHandler(OnCancelCommand));
            DataObject.AddPastingHandler(_timeControl.TimeControl, new DataObjectPastingEventHandler(OnCancelCommand));

            base._panel.Children.Add(_timeControl);
        }

        /// <summary>
        /// Only CurrentValue changes are handled, and the flag is cleared after Time is set, so the
        /// picker still gets the PropertyChanged notification.
        /// </summary>
        public void DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentValue")
            {
                _bChangingDataBinding = true;
                int currentHour = 0;
                int currentMinute = 0;
                UtcTimeClr utcTime = (UtcTimeClr)_timeFeatureDataBinding.CurrentValue;
                utcTime.GetHoursAndMinutesInCurrentTimeZone(ref currentHour, ref currentMinute);
                this.Time = new TimeSpan(currentHour, currentMinute, 0);
                _bChangingDataBinding = false;
            }
        }

        /// <summary>
        /// The time is placed on today's date before conversion, so today's local offset is used;
        /// for example 09:30 local at UTC+2 becomes 07:30 UTC.
        /// </summary>
        private void OnTimeChanged(TimeSpan value)
        {
            UtcTimeClr utcTime = new UtcTimeClr();
            DateTime utcValue = DateTime.Today.Add(new TimeSpan(value.Hours, value.Minutes, 0)).ToUniversalTime();
            utcTime.SetUtcHoursAndMinutes(utcValue.Hour, utcValue.Minute);
            _timeFeatureDataBinding.CurrentValue = utcTime;
        }

        private void OnCancelCommand(object sender, DataObjectEventArgs e)
        {
            e.CancelCommand();
        }

        /// <summary>
        /// The panel is stored before BuildUI because BuildUI adds the control to it.
        /// </summary>
        public override void BuildPresentation(Panel panel)
        {
            _panel = panel;
            BuildUI();
        }
        #endregion

        /// <summary>
        /// Both this handler and the one below use _timeControl, so they need BuildPresentation to
        /// have run.
        /// </summary>
        protected override void ProcessIsHiddenChanged()
        {
            if (IsHidden)
            {
                _timeControl.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                _timeControl.Visibility = System.Windows.Visibility.Visible;
            }
        }

        protected override void ProcessIsEnabledChanged()
        {
            if (IsEnabled)
            {
                _timeControl.IsEnabled = true;
            }
            else
            {
                _timeControl.IsEnabled = false;
            }
        }
    }
}
