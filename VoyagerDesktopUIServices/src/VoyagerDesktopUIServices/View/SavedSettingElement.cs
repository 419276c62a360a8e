/*
 * Holds one feature set's entry in a saved setting under construction. The feature set and summary
 * are fixed at construction. IsParticipating is the only value that can change, and it notifies
 * listeners so a bound check box stays in step.
 */
using System.ComponentModel;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.View;

namespace VoyagerDesktopUIServices.View
{
    /// <summary>
    /// One feature set of a saved setting being made: its summary, and whether the saved setting
    /// takes it in (participates) or leaves it out.
    /// </summary>
    public class SavedSettingElement : INotifyPropertyChanged
    {
        private bool _isParticipating;

        public SavedSettingElement(FeatureSetEnum featureSet, SummaryHelper summary, bool isParticipating)
        {
            FeatureSet = featureSet;
            Summary = summary;
            _isParticipating = isParticipating;
        }

        public FeatureSetEnum FeatureSet { get; private set; }

        public SummaryHelper Summary { get; private set; }

        public bool IsParticipating
        {
            get { return _isParticipating; }
            set
            {
                // Notifying only on a real change keeps setting the same value from raising an
                // event.
                if (_isParticipating != value)
                {
                    _isParticipating = value;
                    // With no subscriber the event is null, so the call is skipped.
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("IsParticipating"));
                    }
                }
            }
        }

        public override string ToString()
        {
            // Shows the summary's header label when there is one; with no summary or a null label,
            // it falls back to the enum name, for example the FeatureSet member's name.
            return Summary != null && Summary.SummaryHeaderLabel != null ? Summary.SummaryHeaderLabel : FeatureSet.ToString();
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
