/*
 * Provides a WPF tile for building, editing, reordering and deleting "color by words" sentences.
 * Committed sentences are kept as colon-separated strings in a list-of-strings binding. Four
 * option bindings (color, modifier, magnitude, adjustment) hold the parts of the sentence being
 * built, and a fifth option binding holds the step the user is on. The change handlers for those
 * bindings advance that step: picking a color opens an in-progress row, picking a magnitude moves
 * on to the adjustment step, and picking an adjustment commits the sentence. initializeItems
 * rebuilds every list box row from the stored strings after each change. The processNotifications
 * flag mutes the part handlers while the code itself resets or loads values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using VoyagerDesktopUIServices.View.Templates;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View;
using static ObbeNo.DataModelIdsClr;
using CoreInterop;
using VoyagerDesktopUIServices.TextResources;

namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// The current step lives in the state option binding rather than in a field, so every handler
    /// branches on _stateBinding.CurrentValue.
    /// </summary>
    public class ColorByWordsTile : TileBase, IMultiFeatureObserverTile
    {
        private string _featureName;
        protected ObserverMoleculeData _data;
        /// <summary>
        /// Committed sentences in "modifier:color:magnitude:adjustment" form. The list box rows
        /// mirror this list, plus at most one unsaved in-progress row that exists only in the list
        /// box.
        /// </summary>
        ListOfStringsFeatureDataBinding _sentenceBinding;
        /// <summary>
        /// The state and part bindings are assigned in SetUpBindings by dictionary key; a key that
        /// is absent leaves its field null.
        /// </summary>
        OptionFeatureDataBinding _stateBinding;
        OptionFeatureDataBinding _modifierBinding;
        OptionFeatureDataBinding _colorBinding;
        OptionFeatureDataBinding _magnitudeBinding;
        OptionFeatureDataBinding _adjustmentBinding;

        /// <summary>
        /// When false, the modifier, color, magnitude and adjustment handlers skip their step
        /// logic. It is cleared around programmatic writes so that resetting or loading values does
        /// not advance the flow.
        /// </summary>
        private bool processNotifications = true;

        /// <summary>
        /// List box index of the unsaved row being built, or -1 when there is none. initializeItems
        /// re-adds that row only when this equals the number of stored sentences, so the row always
        /// sits directly after them.
        /// </summary>
        private int sentenceInProgressIndex = -1;
        /// <summary>
        /// Index of the stored sentence being edited, or -1. Its value drives which row is marked
        /// as being edited and whether the other rows are disabled.
        /// </summary>
        private int editedItemIndex = -1;

        /// <summary>
        /// Stored text of the edited row as it was before editing began. A cancel writes it back,
        /// because live edits are written into the list as the user changes values.
        /// </summary>
        private string originalSentence = "";
        VDColorByWordsTemplate cbwControl;

        /// <summary>
        /// saveEdit and cancelEdit are set by the button handlers just before processEdit, which
        /// acts only when exactly one of them is true and clears both afterwards. While either is
        /// set, initializeItems does not write the live edit back.
        /// </summary>
        private bool saveEdit;
        private bool cancelEdit;
        /// <summary>
        /// Row index taken from the row button handlers; enterInitialState resets it to -1.
        /// </summary>
        private int selectedItemIndex;
        /// <summary>
        /// Net number of move requests for the edited row: +1 per move up and -1 per move down.
        /// ResetSentencePosition replays the opposite moves on cancel.
        /// </summary>
        int sentencePosition;

        /// <summary>
        /// Upper bound on list box rows; an in-progress row is added only while the count is below
        /// it.
        /// </summary>
        private const int MAX_NUM_OF_COLOR_BY_WORD = 100;

        /// <summary>
        /// Selects which resource-name pattern GetDisplayString builds for a word.
        /// </summary>
        enum CBW_Sentence_Part { COLOR, COLOR_AND_MODIFIER, MAGNITUDE, ADJUSTMENT };


        /// <summary>
        /// Only stores the data and wires the bindings; the visual tree is built later, in
        /// BuildPresentation.
        /// </summary>
        public ColorByWordsTile(ObserverMoleculeData data,
                              Dictionary<string, DataBindingBase> bindings,
                              IViewModelServices viewModelServices)
           : base(viewModelServices)
        {
            _data = data;
            SetUpBindings(bindings);
        }

        //  IMultiFeatureObserverTile implementation

        public string FeatureName
        {
            get { return _featureName; }
            set { _featureName = value; }
        }


        public string MenuButtonSource { get; private set; }
        public string DeleteButtonSource { get; private set; }
        public string SaveButtonSource { get; private set; }
        public string EditButtonSource { get; private set; }

        /// <summary>
        /// cbwControl must exist before enterInitialState runs. Any change event raised by its
        /// writes reaches the color handler, which refreshes the list even while notifications are
        /// muted.
        /// </summary>
        public void BuildUI()
        {
            this.cbwControl = new VDColorByWordsTemplate();
            this.cbwControl.DataContext = this;
            this.enterInitialState();

            if (_data.VerticalSpacing != null)
            {
                this.VerticalSpacing = _data.VerticalSpacing;
            }
            if (System.Windows.SystemParameters.HighContrast)
            {

                var _highContrastWindowTextColor = System.Windows.SystemColors.WindowColor;
                // In high contrast, any window color that is not pure white (for example R=G=B=0)
                // selects the _FFFFFF icon variants. A white window, or normal mode, selects the
                // _000000 variants.
                if (_highContrastWindowTextColor.R != 255 || _highContrastWindowTextColor.G != 255 || _highContrastWindowTextColor.B != 255)
                {
                    this.MenuButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Element_DownArrow_FFFFFF.png", "UI_DownArrow");
                    this.DeleteButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Buttons_16_Remove_FFFFFF.png", "UI_Delete");
                    this.SaveButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Buttons_16_OK_FFFFFF.png", "UI_Save");
                    this.EditButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Buttons_16_Edit_FFFFFF.png", "UI_Edit");
                }
                else
                {
                    this.MenuButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Element_DownArrow_000000.png", "UI_DownArrow");
                    this.DeleteButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Buttons_16_Remove_000000.png", "UI_Delete");
                    this.SaveButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Buttons_16_OK_000000.png", "UI_Save");
                    this.EditButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Buttons_16_Edit_000000.png", "UI_Edit");
                }
            }
            else
            {
                this.MenuButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Element_DownArrow_000000.png", "UI_DownArrow");
                this.DeleteButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Buttons_16_Remove_000000.png", "UI_Delete");
                this.SaveButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Buttons_16_OK_000000.png", "UI_Save");
                this.EditButtonSource = _viewModelServices.GetImageUtility().GetImageSource("/belvinor-uiservices;component/Images/UI_Buttons_16_Edit_000000.png", "UI_Edit");
            }

            // The rows are filled only after the control has joined the panel;
            // setSentenceButtonStates applies each row's template to find its buttons.
            this._panel.Children.Add(this.cbwControl );
            this.initializeItems();
        }

        /// <summary>
        /// Unlike the part handlers, this one ignores processNotifications. If the state is set to
        /// the empty value from outside, the tile returns to its initial step and all parts are
        /// cleared.
        /// </summary>
        public void State_DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentValue" && _stateBinding.CurrentValue == ValueEnum.disclosedcolorDescriptor_empty)
            {
                this.enterInitialState();
            }
        }

        public void Modifier_DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
             if ((processNotifications) && e.PropertyName == "CurrentValue")
             {
                 this.initializeItems();
            }
        }

        /// <summary>
        /// A color pick clears the modifier and then enters the magnitude step. The refresh at the
        /// end runs even when notifications are muted, so the list also redraws during programmatic
        /// color writes.
        /// </summary>
        public void Color_DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
             if ((processNotifications) && e.PropertyName == "CurrentValue")
             {
                _modifierBinding.SetCurrentValue(ValueEnum.disclosedcolorDescriptor_empty);
                this.enterGetMagnitudeState();
            }
            this.initializeItems();

        }

        public void Magnitude_DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // In the color-magnitude step, or while editing, a magnitude moves the flow on to the
            // adjustment step. In the adjustment step, a changed magnitude only redraws; in every
            // other step it is ignored.
            if ((processNotifications) && e.PropertyName == "CurrentValue")
            {
                switch (this._stateBinding.CurrentValue)
                {
                    case (ValueEnum.colorByWordsState_create_color_magnitude):
                    case (ValueEnum.colorByWordsState_edit_color_in_progress):
                        this.enterGetAdjustmentState();
                        break;

                    case (ValueEnum.colorByWordsState_create_adjustment):
                        this.initializeItems();
                        break;

                    case (ValueEnum.colorByWordsState_get_final_word):
                        return;

                    default:
                        return;
                }
            }
        }

        public void Adjustment_DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ((processNotifications) && e.PropertyName == "CurrentValue")
            {
                switch (this._stateBinding.CurrentValue)
                {
                    case (ValueEnum.colorByWordsState_create_adjustment):
                    case (ValueEnum.colorByWordsState_edit_color_in_progress):
                        // done is true only when an adjustment was actually chosen. Clearing it
                        // back to empty moves to the final step without committing anything.
                        this.enterDoneState(this._adjustmentBinding.CurrentValue != ValueEnum.disclosedcolorDescriptor_empty);
                        break;
                }
            }
        }

        public void Sentence_DataBinding_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // This handler is skipped while editing, because initializeItems in that step calls
            // UpdateString on this same list. If that call raises a change, reacting to it here
            // would loop back into initializeItems.
            if (e.PropertyName == "CurrentValue" && _stateBinding.CurrentValue != ValueEnum.colorByWordsState_edit_color_in_progress)
            {
                this.initializeItems();
            }
        }

        /// <summary>
        /// Leaving the tile mid-edit behaves like pressing cancel: the original text and row
        /// position are restored.
        /// </summary>
        public override void Deactivate()
        {
            if (_stateBinding.CurrentValue == ValueEnum.colorByWordsState_edit_color_in_progress)
            {
                saveEdit = false;
                cancelEdit = true;
                processEdit();
            }
        }

        /// <summary>
        /// Bindings are matched first by type and then by key. Null values and unknown keys are
        /// skipped. Each matched binding gets its change handler attached, which is what drives the
        /// step flow.
        /// </summary>
        private void SetUpBindings(Dictionary<string, DataBindingBase> bindings)
        {
            // create a reference to each bound feature for later use.
            foreach (KeyValuePair<string, DataBindingBase> pair in bindings)
            {
                DataBindingBase dataBinding = pair.Value;
                if (dataBinding == null)
                {
                    continue;
                }
                if (dataBinding is ListOfStringsFeatureDataBinding)
                {
                    ListOfStringsFeatureDataBinding bindingAsListOfStrings = dataBinding as ListOfStringsFeatureDataBinding;
                    switch (pair.Key)
                    {
                        case "color-by-words" :
                            _sentenceBinding = bindingAsListOfStrings;
                            _sentenceBinding.PropertyChanged += new PropertyChangedEventHandler(Sentence_DataBinding_PropertyChanged);
                            break;
                    }

                }
                else if (dataBinding is OptionFeatureDataBinding)
                {
                    OptionFeatureDataBinding bindingAsOption = dataBinding as OptionFeatureDataBinding;
                    switch (pair.Key)
                    {
                        case "color-by-words-state":
                            _stateBinding = bindingAsOption;
                            _stateBinding.PropertyChanged += new PropertyChangedEventHandler(State_DataBinding_PropertyChanged);
                            break;

                        case "color-by-words-modifier":
                            _modifierBinding = bindingAsOption;
                            _modifierBinding.PropertyChanged += new PropertyChangedEventHandler(Modifier_DataBinding_PropertyChanged);
                            break;

                        case "color-by-words-color" :
                            _colorBinding = bindingAsOption;
                            _colorBinding.PropertyChanged += new PropertyChangedEventHandler(Color_DataBinding_PropertyChanged);
                            break;

                        case "color-by-words-magnitude":
                            _magnitudeBinding = bindingAsOption;
                            _magnitudeBinding.PropertyChanged += new PropertyChangedEventHandler(Magnitude_DataBinding_PropertyChanged);
                            break;

                        case "color-by-words-adjustment":
                            _adjustmentBinding = bindingAsOption;
                            _adjustmentBinding.PropertyChanged += new PropertyChangedEventHandler(Adjustment_DataBinding_PropertyChanged);
                            break;
                    }

                }
            }
        }

        public void Edit_Button_Click(object sender, RoutedEventArgs e)
        {
            // The row button passes its row index as a boxed int in sender, and the cast depends
            // on that.
            this.selectedItemIndex = (int) sender;
            this.enterEditState();
        }

        public void Save_Button_Click(object sender, RoutedEventArgs e)
        {
            // Save acts on selectedItemIndex as it was set by the Edit click or by the last move.
            this.saveEdit = true;
            this.cancelEdit = false;
            this.processEdit();
        }

        public void Delete_Button_Click(object sender, RoutedEventArgs e)
        {
            this.selectedItemIndex = (int)sender;
            this.deleteItem();
        }

        public void Move_Up_Menu_Click(object sender, RoutedEventArgs e)
        {
            this.selectedItemIndex = (int)sender;
            this.moveItemUp();
        }

        public void Move_Down_Menu_Click(object sender, RoutedEventArgs e)
        {
            this.selectedItemIndex = (int)sender;
            this.moveItemDown();
        }

        public void Cancel_Menu_Click(object sender, RoutedEventArgs e)
        {
            this.saveEdit = false;
            this.cancelEdit = true;
            this.processEdit();
        }

        // state methods
        private void enterInitialState()
        {
            _stateBinding.SetCurrentValue(ValueEnum.colorByWordsState_initial);

            this.processNotifications = false;
            _colorBinding.SetCurrentValue(ValueEnum.disclosedcolorDescriptor_empty);
            _modifierBinding.SetCurrentValue(ValueEnum.disclosedcolorDescriptor_empty);
            _magnitudeBinding.SetCurrentValue(ValueEnum.disclosedcolorDescriptor_empty);
            _adjustmentBinding.SetCurrentValue(ValueEnum.disclosedcolorDescriptor_empty);
            this.processNotifications = true;
            this.selectedItemIndex = -1;
        }

        private void enterGetMagnitudeState()
        {
            // A new row starts only from the initial or final step. Re-picking a color during the
            // magnitude, adjustment or edit steps keeps the current row and just redraws.
            if ((_stateBinding.CurrentValue != ValueEnum.colorByWordsState_edit_color_in_progress) &&
                (_stateBinding.CurrentValue != ValueEnum.colorByWordsState_create_color_magnitude) &&
                (_stateBinding.CurrentValue != ValueEnum.colorByWordsState_create_adjustment))

                {
                _stateBinding.SetCurrentValue(ValueEnum.colorByWordsState_create_color_magnitude);
                // With 3 stored sentences, the row lands at index 3 and sentenceInProgressIndex
                // becomes 3, equal to the stored count, so later refreshes keep re-adding it. At
                // the cap, the step still advances but no row is added.
                if (this.cbwControl.ListBox.Items.Count < MAX_NUM_OF_COLOR_BY_WORD)
                {
                    this.addSentenceToListBox(this.CreateSentenceFromCurrentValues(), true, true, false);
                    this.sentenceInProgressIndex = this.cbwControl.ListBox.Items.Count-1;
                    this.selectedItemIndex = this.sentenceInProgressIndex;
                }
            }
            this.initializeItems();
        }

        private void enterGetAdjustmentState()
        {
            // While editing, the state stays at edit; only the redraw runs, which writes the live
            // values back into the edited row.
            if (_stateBinding.CurrentValue != ValueEnum.colorByWordsState_edit_color_in_progress)
            {
                _stateBinding.SetCurrentValue(ValueEnum.colorByWordsState_create_adjustment);
            }
            this.initializeItems();
        }

        private void enterDoneState(Boolean done)
        {
            if (_stateBinding.CurrentValue != ValueEnum.colorByWordsState_edit_color_in_progress)
            {
                if (done)
                {
                    string sentence = this.CreateSentenceFromCurrentValues();
                    if (!sentence.Equals(""))
                    {
                        // Outside the "all colors except" modifier, every "all " is stripped
                        // before storing. For example, ":all colors:x" is stored as ":colors:x",
                        // and getValueEnum maps "colors" back to "all colors" when the row is
                        // edited.
                        if (!sentence.Contains("all colors except"))
                        {
                            _sentenceBinding.AddString(sentence.Replace("all ", ""), -1);
                        }
                        else
                        {
                            _sentenceBinding.AddString(sentence, -1);
                        }
                    }
                    // The final-word state is set before the redraw so the last row picks its
                    // display format for that state. enterInitialState then moves on to the
                    // initial step.
                    _stateBinding.SetCurrentValue(ValueEnum.colorByWordsState_get_final_word);

                }
                else
                {
                    _stateBinding.SetCurrentValue(ValueEnum.colorByWordsState_get_final_word);
                }
                this.sentenceInProgressIndex = -1;
                this.initializeItems();
                this.enterInitialState();
                return;
            }
            // In the edit step nothing is committed here; the redraw writes the edited values into
            // the stored row instead.
            this.initializeItems();
        }

        private void enterEditState()
        {
            _stateBinding.SetCurrentValue(ValueEnum.colorByWordsState_edit_color_in_progress);

            this.editedItemIndex = this.selectedItemIndex;

            int totalItems = _sentenceBinding.CurrentValue.Count;

            ObrefenDebug.Assert(totalItems > editedItemIndex && editedItemIndex > -1, "", "iTotalAdjustments > editedItemIndex && editedItemIndex >= 0");

            // The Tag holds the raw stored sentence, not the display text, so it can be split back
            // into its parts.
            this.originalSentence = (this.cbwControl.ListBox.Items.GetItemAt(editedItemIndex) as ListBoxItem).Tag as string;
            string[] sentenceParts = this.originalSentence.Split(':');
            _modifierBinding.SetCurrentValue(ValueEnum.disclosedcolorDescriptor_empty);
            // Muted while the parts load, so the color, magnitude and adjustment writes do not
            // trigger step transitions or a commit.
            this.processNotifications = false;
            // A four-part split means a modifier leads. Otherwise index 0 is not read, and any
            // missing trailing part maps to the empty value through getValueEnum.
            if (sentenceParts.Length == 4)  // Word has both color and modifier specified
            {
                ValueEnum colorValueEnum = getValueEnum(_colorBinding, sentenceParts[1]);
                _colorBinding.SetCurrentValue(colorValueEnum);

                ValueEnum modifierValueEnum = getValueEnum(_modifierBinding, sentenceParts[0]);
                _modifierBinding.SetCurrentValue(modifierValueEnum);

                ValueEnum magnitudeValueEnum = getValueEnum(_magnitudeBinding, sentenceParts[2]);
                _magnitudeBinding.SetCurrentValue(magnitudeValueEnum);

                ValueEnum adjustmentValueEnum = getValueEnum(_adjustmentBinding, sentenceParts[3]);
                _adjustmentBinding.SetCurrentValue(adjustmentValueEnum);
            }
            else // Word has only a color specified
            {
                ValueEnum colorValueEnum = getValueEnum(_colorBinding, sentenceParts.Length > 1 ? sentenceParts[1] : "");
                _colorBinding.SetCurrentValue(colorValueEnum);

                ValueEnum magnitudeValueEnum = getValueEnum(_magnitudeBinding, sentenceParts.Length > 2 ? sentenceParts[2] : "");
                _magnitudeBinding.SetCurrentValue(magnitudeValueEnum);

                ValueEnum adjustmentValueEnum = getValueEnum(_adjustmentBinding, sentenceParts.Length > 3 ? sentenceParts[3] : "");
                _adjustmentBinding.SetCurrentValue(adjustmentValueEnum);
            }
            this.processNotifications = true;
            // Editing drops any in-progress row, so the next refresh does not re-add it.
            this.sentenceInProgressIndex = -1;
            this.initializeItems();
        }

        // UI Initialization methods
        private void initializeItems()
        {
            // Outside editing, the rows are rebuilt from the stored list, and the in-progress row
            // is then rebuilt from the current part values so it shows the latest choices.
            if (_stateBinding.CurrentValue != ValueEnum.colorByWordsState_edit_color_in_progress)
            {
                this.cbwControl.ListBox.Items.Clear();
                int totalSentences = _sentenceBinding.CurrentValue.Count;
                int i;
                for (i = 0; i < totalSentences; i++)
                {
                    // The last stored row is flagged as last only when no in-progress row follows
                    // it. With 2 stored sentences and sentenceInProgressIndex 2, row 1 is not
                    // last; with -1, it is.
                    bool isLastSentence = ((i == (totalSentences-1)) && (this.sentenceInProgressIndex != totalSentences));
                    string sentence = _sentenceBinding.CurrentValue[i];
                    this.addSentenceToListBox(sentence, false, isLastSentence, (this.editedItemIndex == i));
                }
                if ((this.sentenceInProgressIndex) == totalSentences && (this.cbwControl.ListBox.Items.Count < MAX_NUM_OF_COLOR_BY_WORD))
                {
                    this.addSentenceToListBox(CreateSentenceFromCurrentValues(), true, true, false);
                }
                this.setSentenceButtonStates();

            }
            else
            {
                // While the user is changing values in the edit step, each refresh first writes
                // the rebuilt sentence into the edited slot. Save and cancel set a flag so that
                // processEdit controls the final text instead.
                if (!cancelEdit && !saveEdit)
                {
                    string sentence = this.CreateSentenceFromCurrentValues();
                    if (!sentence.Equals(""))
                    {
                        if (!sentence.Contains("all colors except"))
                        {
                            _sentenceBinding.UpdateString(sentence.Replace("all ", ""), this.editedItemIndex);
                        }
                        else
                        {
                            _sentenceBinding.UpdateString(sentence, this.editedItemIndex);
                        }
                    }
                }
                this.cbwControl.ListBox.Items.Clear();
                int totalSentences = _sentenceBinding.CurrentValue.Count;
                for (int i = 0; i < totalSentences; i++)
                {
                    bool isLastSentence = ((i == (totalSentences-1)) && (this.sentenceInProgressIndex != totalSentences));
                    string sentence = _sentenceBinding.CurrentValue[i];
                    this.addSentenceToListBox(sentence, false, isLastSentence, (this.editedItemIndex == i));
                }
                this.setSentenceButtonStates();
            }
            // A value other than -1 in editedItemIndex is treated as the edit step for enabling
            // and disabling rows.
            this.UpdateExtendedListBoxItemDisabledStates(this.editedItemIndex != -1);
        }

        private void addSentenceToListBox(string sentence, bool isItemInProgress, bool isLastSentence, bool isItemBeingEdited )
        {
            ExtendedListBoxItem listBoxItem = new ExtendedListBoxItem();
            // Content is the localized display text, and Tag keeps the raw colon-separated
            // sentence that enterEditState reads back. The display format depends on the current
            // step.
            listBoxItem.Content = GetListBoxItemDisplayStringFromCBWSentence(sentence, isLastSentence, _stateBinding.CurrentValue);
            listBoxItem.Tag = sentence;
            if (isItemInProgress)
            {
                listBoxItem.IsSelected = true;
            }
            if (isItemBeingEdited)
            {
                ExtendedListBoxItem.SetIsBeingEdited(listBoxItem, true);
            }
            this.cbwControl.ListBox.Items.Add(listBoxItem);
            this.cbwControl.ListBox.ScrollIntoView(listBoxItem);

            // The index is read after the Add, so it points to where the row actually landed.
            if (isItemInProgress)
            {
                this.sentenceInProgressIndex = this.cbwControl.ListBox.Items.IndexOf(listBoxItem);
            }
        }

        // Sentence building methods.
        private void processEdit()
        {
            // Save rebuilds the sentence from the bindings and stores it at the selected row.
            // Cancel first restores the original text at the current index and then undoes the
            // moves. In both cases the edit fields are cleared before the redraw, so no row stays
            // marked as edited.
            ObrefenDebug.Assert(this.selectedItemIndex >= 0, "", "selectedItemIndex >= 0");
            if (this.selectedItemIndex < 0) { return; }
            if (this.saveEdit && !this.cancelEdit)
            {
                string sentence = this.CreateSentenceFromCurrentValues();
                if (!sentence.Equals(""))
                {
                    if (!sentence.Contains("all colors except"))
                    {
                        _sentenceBinding.UpdateString(sentence.Replace("all ", ""), this.selectedItemIndex);
                    }
                    else
                    {
                        _sentenceBinding.UpdateString(sentence, this.selectedItemIndex);
                    }
                }
                this.editedItemIndex = -1;
                this.originalSentence = "";
                this.sentencePosition = 0;
                this.initializeItems();
                this.enterInitialState();
            }
            else if (this.cancelEdit && !this.saveEdit)
            {
                // The text is restored before ResetSentencePosition, because that call shifts
                // selectedItemIndex while it moves the row back.
                _sentenceBinding.UpdateString(this.originalSentence, this.selectedItemIndex);
                this.ResetSentencePosition();
                this.editedItemIndex = -1;
                this.originalSentence = "";
                this.initializeItems();
                this.enterInitialState();
            }
            this.saveEdit = false;
            this.cancelEdit = false;
        }

        /// <summary>
        /// Example: a row moved up from index 3 to index 1 has sentencePosition 2. Two
        /// MoveStringDown calls at indices 1 and 2 return it to index 3, and selectedItemIndex
        /// follows the row.
        /// </summary>
        private void ResetSentencePosition()
        {
            // reset sentence to original position by undoing all of the move's made by the user.
            if (this.sentencePosition > 0)
            {
                for (int i = this.sentencePosition; i > 0; i--)
                {
                    _sentenceBinding.MoveStringDown(this.selectedItemIndex);
                    this.selectedItemIndex++;
                }
            }
            else if (this.sentencePosition < 0)
            {
                for (int i = -(this.sentencePosition); i > 0; i--)
                {
                    _sentenceBinding.MoveStringUp(this.selectedItemIndex);
                    this.selectedItemIndex--;
                }
            }
            this.sentencePosition = 0;
        }

        private void moveItemUp()
        {
            this.sentencePosition++;
            int iTotalSentences = this.cbwControl.ListBox.Items.Count;
            // Row 0 cannot move up, and an index outside the rows is ignored.
            if ((this.selectedItemIndex <= 0) || (this.selectedItemIndex >= iTotalSentences))
            {
                return;
            }

            // In the create steps the row being moved is the unsaved in-progress row, so only its
            // index shifts. Otherwise the stored string itself moves.
            if ((_stateBinding.CurrentValue == ValueEnum.colorByWordsState_create_color_magnitude) || (_stateBinding.CurrentValue == ValueEnum.colorByWordsState_create_adjustment))
            {
                sentenceInProgressIndex--;
            }
            else
            {
                _sentenceBinding.MoveStringUp(this.selectedItemIndex);
            }
            this.selectedItemIndex--;
            this.editedItemIndex--;
            this.initializeItems();

            // Moving always leaves the tile editing the moved row. The pre-move original text is
            // kept so a cancel restores the text from before the first move, not the live edited
            // Tag.
            string previousOriginal = this.originalSentence;
            this.enterEditState();
            if (previousOriginal.Length > 0) { this.originalSentence = previousOriginal; }
        }

        private void moveItemDown()
        {
            this.sentencePosition--;
            int iTotalSentences = this.cbwControl.ListBox.Items.Count;
            // The last row cannot move down, and a negative index is ignored.
            if ((this.selectedItemIndex < 0) || (this.selectedItemIndex >= iTotalSentences - 1))
            {
                return;
            }

            if ((_stateBinding.CurrentValue == ValueEnum.colorByWordsState_create_color_magnitude) || (_stateBinding.CurrentValue == ValueEnum.colorByWordsState_create_adjustment))
            {
                sentenceInProgressIndex++;
            }
            else
            {
                _sentenceBinding.MoveStringDown(this.selectedItemIndex);
            }
            this.selectedItemIndex++;
            this.editedItemIndex++;
            this.initializeItems();

            string previousOriginal = this.originalSentence;
            this.enterEditState();
            if (previousOriginal.Length > 0) { this.originalSentence = previousOriginal; }
        }

        private void deleteItem()
        {
            ObrefenDebug.Assert(this.selectedItemIndex >= 0, "", "selectedItemIndex >= 0");
            if (this.selectedItemIndex < 0) { return; }

            // The in-progress row is not in the stored list, so deleting it only discards it and
            // resets the parts.
            if (this.selectedItemIndex == this.sentenceInProgressIndex)
            {
                this.sentenceInProgressIndex = -1;
                enterInitialState();
                this.initializeItems();
                this.enterInitialState();
                return;
            }
           
            // Deleting a stored row removes it from the list binding, and the rows are then
            // rebuilt from that list.
            _sentenceBinding.DeleteStringAtIndex(this.selectedItemIndex);
            this.initializeItems();
            if (this.cbwControl.ListBox.Items.Count > 0)
            {
                if (this.selectedItemIndex >= this.cbwControl.ListBox.Items.Count || this.selectedItemIndex < 0)
                {
                    this.selectedItemIndex = this.cbwControl.ListBox.Items.Count - 1;
                }
                
                this.enterInitialState();
                return;

            }
            this.enterInitialState();

        }

        /// <summary>
        /// While editing, only the edited row stays enabled. Otherwise, if an in-progress row
        /// exists, only that row is enabled; with neither, every row is enabled.
        /// </summary>
        private void UpdateExtendedListBoxItemDisabledStates(Boolean inEditState)
        {
            if(inEditState)
            {
                foreach (ExtendedListBoxItem lbi in this.cbwControl.ListBox.Items)
                {
                    if (this.cbwControl.ListBox.Items.IndexOf(lbi) == this.editedItemIndex)
                    {
                        lbi.IsEnabled = true;
                    }
                    else
                    {
                        lbi.IsEnabled = false;
                    }
                }

            }
            else
            {
                foreach (ExtendedListBoxItem lbi in this.cbwControl.ListBox.Items)
                {
                    if (this.sentenceInProgressIndex != -1)
                    {
                        if (this.cbwControl.ListBox.Items.IndexOf(lbi) == this.sentenceInProgressIndex)
                        {
                            lbi.IsEnabled = true;
                        }
                        else
                        {
                            lbi.IsEnabled = false;
                        }
                    }
                    else
                    {
                        lbi.IsEnabled = true;
                    }
                }
            }
        }

        private void setSentenceButtonStates()
        {
            foreach (ExtendedListBoxItem lbi in this.cbwControl.ListBox.Items)
            {
                // The template must be applied before FindName can return the named parts of a
                // freshly created row.
                lbi.ApplyTemplate();
                Button saveButton = (Button)lbi.Template.FindName("SaveButton", lbi);
                Button menuButton = (Button)lbi.Template.FindName("MenuButton", lbi);
                Button editButton = (Button)lbi.Template.FindName("EditButton", lbi);
                Button deleteButton = (Button)lbi.Template.FindName("DeleteButton", lbi);
                MenuItem menuMoveUp = (MenuItem)lbi.Template.FindName("MoveUp", lbi);
                MenuItem menuMoveDown = (MenuItem)lbi.Template.FindName("MoveDown", lbi);

                // The edited row shows Save and the menu (move up, move down, cancel); every other
                // row shows Edit and Delete instead.
                if (ExtendedListBoxItem.GetIsBeingEdited(lbi))
                {
                    saveButton.Visibility = Visibility.Visible;
                    menuButton.Visibility = Visibility.Visible;
                    editButton.Visibility = Visibility.Collapsed;
                    deleteButton.Visibility = Visibility.Collapsed;
                    
                }
                else
                {
                    saveButton.Visibility = Visibility.Collapsed;
                    menuButton.Visibility = Visibility.Collapsed;
                    editButton.Visibility = Visibility.Visible;
                    deleteButton.Visibility = Visibility.Visible;
                }

                if (this.cbwControl.ListBox.Items.IndexOf(lbi) == 0)
                {
                    menuMoveUp.IsEnabled = false;
                }
                else
                {
                    menuMoveUp.IsEnabled = true;
                }

                if (this.cbwControl.ListBox.Items.IndexOf(lbi) == this.cbwControl.ListBox.Items.Count-1)
                {
                    menuMoveDown.IsEnabled = false;
                }
                else
                {
                    menuMoveDown.IsEnabled = true;
                }

                // The in-progress row cannot be edited. This is never re-enabled here, but rows
                // are recreated on every refresh, so the setting does not carry over.
                if (this.cbwControl.ListBox.Items.IndexOf(lbi) == this.sentenceInProgressIndex)
                {
                    editButton.IsEnabled = false;
                }
            }  
        }

        /// <summary>
        /// Reverses the mapping used by CreateSentenceFromCurrentValues: an empty word maps to the
        /// empty value, "colors" maps back to "all colors", and option strings are compared with
        /// hyphens turned into spaces. A word with no match also maps to empty.
        /// </summary>
        private ValueEnum getValueEnum(OptionFeatureDataBinding binding, string value)
        {
            if (value.Length == 0)
                return ValueEnum.disclosedcolorDescriptor_empty;

            if (value.Equals("colors"))
            {
                value = "all colors";
            }
            for (int iValue = 0; iValue < binding.SupportedOptions.Count; iValue++)
            {
                string CPSSValue = ValueIdClr.GetCpssStringFromValueEnum(binding.SupportedOptions[iValue]).Replace('-', ' ');
                if (CPSSValue.Equals(value))
                {
                    return binding.SupportedOptions[iValue];
                }
            }
            return ValueEnum.disclosedcolorDescriptor_empty;
        }

        /// <summary>
        /// Builds "modifier:color:magnitude:adjustment", dropping empty parts from the right. A
        /// magnitude is included only with a color, and an adjustment only with a magnitude. With
        /// no modifier the leading colon stays, so the color is always at index 1 when split.
        /// Examples: ":X:Y" for color X and magnitude Y, "M" for a modifier alone, and "" when
        /// everything is empty.
        /// </summary>
        private string CreateSentenceFromCurrentValues()
        {

            string modifierValue = ValueIdClr.GetCpssStringFromValueEnum(_modifierBinding.CurrentValue).Replace('-', ' ');
            string colorValue = ValueIdClr.GetCpssStringFromValueEnum(_colorBinding.CurrentValue).Replace('-', ' ');
            string magnitudeValue = ValueIdClr.GetCpssStringFromValueEnum(_magnitudeBinding.CurrentValue).Replace('-', ' ');
            string adjustmentValue = ValueIdClr.GetCpssStringFromValueEnum(_adjustmentBinding.CurrentValue).Replace('-', ' ');
            string sentence = "";

            if (_colorBinding.CurrentValue != ValueEnum.disclosedcolorDescriptor_empty)
            {
                if (_magnitudeBinding.CurrentValue != ValueEnum.disclosedcolorDescriptor_empty)
                {
                    if (_adjustmentBinding.CurrentValue != ValueEnum.disclosedcolorDescriptor_empty)
                    {
                        sentence = ":" + colorValue + ":" + magnitudeValue + ":" + adjustmentValue;
                    }
                    else
                    {
                        sentence = ":" + colorValue + ":" + magnitudeValue;
                    }
                }
                else
                {
                    sentence = ":" + colorValue;
                }
             }
            if (_modifierBinding.CurrentValue != ValueEnum.disclosedcolorDescriptor_empty)
            {
                sentence = modifierValue + sentence;
            }
 
            return sentence;
        }

        // Methods for obtaining strings to display the item string in the item list
        // Item display string weill be of the form modifier + color + magnitude + adjustment
        public static string GetListBoxItemDisplayStringFromCBWSentence(string sentence, bool isLastSentence, ValueEnum eCurrentState )
        {
            // remove any leading ':' that may have been originally entered
            if (sentence.Length > 0 && sentence[0] == ':')
            {
                // A sentence without a modifier is stored with a leading colon, which would
                // otherwise produce an empty first word.
                sentence = sentence.TrimStart(':');
            }

            string[] cbwWords = sentence.Split(':');
            bool iHasModifier = HasModifier(cbwWords);
            string modifier = "";
            string magnitude = "";
            string adjustment = "";
            string itemDisplayString = "";
            string itemDisplayFormatString = "";

            switch (cbwWords.Length)
            {
                case 1:
                    modifier = GetDisplayString(cbwWords[0], CBW_Sentence_Part.COLOR);
                    break;
                case 2:
                    if (!iHasModifier)
                    {
                        magnitude = GetDisplayString(cbwWords[1], CBW_Sentence_Part.MAGNITUDE);
                        modifier = GetDisplayString(cbwWords[0], CBW_Sentence_Part.COLOR);
                    }
                    else
                    {
                        modifier = GetDisplayString(cbwWords[0], cbwWords[1], CBW_Sentence_Part.COLOR_AND_MODIFIER);
                    }
                    break;
                case 3:
                    if (!iHasModifier)
                    {
                        magnitude = GetDisplayString(cbwWords[1], CBW_Sentence_Part.MAGNITUDE);
                        adjustment = GetDisplayString(cbwWords[2], CBW_Sentence_Part.ADJUSTMENT);
                        modifier = GetDisplayString(cbwWords[0], CBW_Sentence_Part.COLOR);
                    }
                    else
                    {
                        magnitude = GetDisplayString(cbwWords[2], CBW_Sentence_Part.MAGNITUDE);
                        modifier = GetDisplayString(cbwWords[0], cbwWords[1], CBW_Sentence_Part.COLOR_AND_MODIFIER);
                    }
                    break;
                case 4:
                    magnitude = GetDisplayString(cbwWords[2], CBW_Sentence_Part.MAGNITUDE);
                    adjustment = GetDisplayString(cbwWords[3], CBW_Sentence_Part.ADJUSTMENT);
                    modifier = GetDisplayString(cbwWords[0], cbwWords[1], CBW_Sentence_Part.COLOR_AND_MODIFIER);
                    break;
            }

            // Only the last row varies its format with the step. It uses format 1 during the
            // magnitude step, format 2 during the adjustment step, and format 3 otherwise; every
            // other row uses format 4.
            if ((eCurrentState == ValueEnum.colorByWordsState_create_color_magnitude) && isLastSentence)
            {
                itemDisplayFormatString = TextResources.TextResources.IDS_CBW_FORMAT_1;
            }
            else if ((eCurrentState == ValueEnum.colorByWordsState_create_adjustment) && isLastSentence)
            {
                itemDisplayFormatString = TextResources.TextResources.IDS_CBW_FORMAT_2;
            }
            else if (isLastSentence)
            {            
                itemDisplayFormatString = TextResources.TextResources.IDS_CBW_FORMAT_3;
            }
            else
            {
                itemDisplayFormatString = TextResources.TextResources.IDS_CBW_FORMAT_4; 
            }


            // ResourceManager.GetString returns null for an unknown name, and string.Format
            // renders a null argument as empty.
            itemDisplayString = string.Format(itemDisplayFormatString, modifier, magnitude, adjustment);
            return itemDisplayString;

        }


        /// <summary>
        /// Reports whether the first word is one of the listed modifier words. That tells the
        /// display code whether word 0 is a modifier or a color.
        /// </summary>
        private static bool HasModifier(string[] sentence)
        {
            bool fResult = false;
            if (sentence != null && sentence.Length > 0)
            {
                switch (sentence[0])
                {
                    case "all":
                    case "light":
                    case "vivid":
                    case "dark":
                    case "pale":
                    case "brilliant":
                    case "very dark":
                    case "very deep":
                    case "very pale":
                    case "medium dark":
                    case "medium":
                    case "strong":
                    case "moderate":
                    case "very light":
                    case "all colors except":
                        fResult = true;
                        break;
                }
            }
            return fResult;
        }

          
        // We need to special case for multiple words since they are stored in CBW of the format modifer:color and displayed accordingly    
        private static string GetDisplayString(string cbwModifier, string cbwColor, CBW_Sentence_Part sentencePart)
        {
            string resourceName = "";
            string resourceString = ""; 
            string colorString = cbwColor;
            string cbwModifierString = cbwModifier;

            // handle a custom exception for the string "colors"
            if (!colorString.Equals("colors"))
            {
                colorString = colorString.Replace("colors", "").Trim().Replace(" ", "_");
            }
            else if (colorString.Equals("colors"))
            {
                colorString = "all";
            }


            if (cbwModifierString.Equals("all colors except"))
            {
                cbwModifierString = "except";
            }
            resourceName = ("IDS_CBW_" + colorString + "_COLORS_" + cbwModifierString + "_SENTENCE").ToUpperInvariant();
            resourceString = TextResources.TextResources.ResourceManager.GetString(resourceName);
            return resourceString;
        }

        /// <summary>
        /// COLOR turns "red colors" into IDS_CBW_RED_COLORS_SENTENCE and "colors" into
        /// IDS_CBW_ALL_COLORS_SENTENCE. MAGNITUDE turns "a lot" into IDS_CBW_NLMAG_A_LOT.
        /// ADJUSTMENT only upper-cases the word. Any other part leaves the resource name empty.
        /// </summary>
        private static string GetDisplayString(string word, CBW_Sentence_Part sentencePart)
        {
            string resourceName = "";
            string resourceString = "";
            string s = word;
            switch (sentencePart)
            {
                case CBW_Sentence_Part.COLOR:
                    // handle a custom exception for the string "colors"
                    if (!s.Equals("colors"))
                    {
                        s = s.Replace("colors", "").Trim().Replace(" ", "_");
                    }
                    else if (s.Equals("colors"))
                    {
                        s = "all";
                    }
                    resourceName = "IDS_CBW_" + s.ToUpperInvariant() + "_COLORS_SENTENCE";
                    break;
                case CBW_Sentence_Part.MAGNITUDE:
                    resourceName = "IDS_CBW_NLMAG_" + s.Replace(" ", "_").ToUpperInvariant();
                    break;
                case CBW_Sentence_Part.ADJUSTMENT:
                    resourceName = "IDS_CBW_NLADJ_" + s.ToUpperInvariant();
                    break;
            }
            resourceString = TextResources.TextResources.ResourceManager.GetString(resourceName);
            return resourceString;
        }



        public override void BuildPresentation(Panel panel)
        {
            // The panel is stored first because BuildUI adds the control to _panel.
            this._panel = panel;
            this.BuildUI();
        }

        protected override void ProcessIsHiddenChanged()
        {
        }

        protected override void ProcessIsEnabledChanged()
        {
        }
    }
    
}
