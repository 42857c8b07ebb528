  /*
   * Lets the user create, edit and save user-defined sensors, each one a linear rescaling of one
   * of ten built-in base sensors, kept in the DefinedSensorListClass passed to the constructor. On
   * load it fills the unit and base-sensor combo boxes, rebuilds the list box from the sorted list
   * and shows the last entry read-only until Edit or New enables the two group boxes. Every text,
   * combo or base-sensor change enables the Save button, and that enabled state is also the
   * pending-edits flag checked before switching sensor, adding one or cancelling. Saving validates
   * the four values, then CalculateSensorStartStep turns the two point pairs into a start value
   * and per-step increment on the list entry, and the list is re-sorted and reselected by name.
   */
  using System;
  using System.Collections.Generic;
  using System.Collections;
  using System.Data;
  using System.Drawing;
  using System.Text;
  using System.Windows.Forms;

  using AuxiliaryLibrary.Tools;
  using IxtaVex.Devices;
  using IxtaVex.Sensors;
  using IxtaVex.Settings;
  using System.Linq;

  namespace DataNetR3
  {
      public partial class DefineSensorsForm : Form
      {
          /// <summary>
          /// Checked in SensorNameValidateKeyPress before the key is inserted, so a key is refused
          /// only once the text already holds more than 10 characters; the MaxLength set from
          /// SensorInformation.SENSOR_NAME_SIZE in InitializeForm applies separately.
          /// </summary>
          private const int MAXIMUM_SENSOR_NAME = 10;
          #region Variables

          // *************************************************************
          private DefinedSensorListClass DefinedSensorList;       // Reference for the defined sensor list (shared with DataNetAPI)
          /// <summary>
          /// List position of the sensor being shown or edited, and the target of SaveChanges and
          /// CalculateSensorStartStep. It starts at -1; DefinedSensorListBox_SelectedIndexChanged
          /// compares it with the list box selection to tell a user pick from a selection made by
          /// code.
          /// </summary>
          private int CurrentSelectedSensorIndex;                 // The index of the currently selected defined sensor
          /// <summary>
          /// True while UpdateAllFieldsBySensorList writes the controls, so the BaseSensorsComboBox
          /// change it causes does not make UpdateAllFieldsByBasedSensor overwrite the loaded
          /// values with the base sensor's full range.
          /// </summary>
          private bool UpdatingFieldsBySensorList;                // Indicate if fields are being updated with data from the selected channel
          /// <summary>
          /// Holds the entry added by AddSensorButton_Click until it is saved; if the user discards
          /// changes, CheckIfChangesWereSaved or CancelButton_Click removes exactly this object
          /// from the list.
          /// </summary>
          private SystemSensorInformation NewSensorInfo;          // In case equals null displayes that the sensor isn't new, otherwise it's new
          /// <summary>
          /// Set by SaveChanges; when it is true and CFRMode is on, CancelButton_Click writes one
          /// action record to SettingsFile.CFRDB as the dialog closes.
          /// </summary>
          private bool ThereWasAChange;

          #endregion Variables

          #region Constructor

          // *************************************************************
          public DefineSensorsForm(DefinedSensorListClass DefinedSensorList)
          {
              // Controls must exist before CancelBtn can be assigned; making it the form's
              // CancelButton routes the Esc key to CancelButton_Click.
              InitializeComponent();
              CancelButton = CancelBtn;
              Icon = SettingsFile.BaseSettings.GetIcon();
              // While this is negative, DefinedSensorListBox_SelectedIndexChanged does nothing, so
              // the first selection made during loading cannot raise the save prompt.
              CurrentSelectedSensorIndex = -1;
              // All adds, removals and edits in this form go through this reference; apart from
              // dropping an unsaved new entry, nothing here restores earlier values when the
              // dialog is cancelled.
              this.DefinedSensorList = DefinedSensorList;
              UpdatingFieldsBySensorList = false;
          }

          #endregion Constructor

          #region Form Events

          // *************************************************************
          private void DefineSensorsForm_Load(object sender, EventArgs e)
          {
              // The unit list is bound first so the combo already has items when InitializeForm
              // loads the first sensor and sets its visibility.
              InitializeUnitTypeComboBox();
              InitializeForm();
          }

          #endregion Form Events

          #region Auxiliary Methods

          private void InitializeUnitTypeComboBox()
          {
                // Items are shown by Name; UnitTypeComboBox_SelectedIndexChanged copies the chosen
                // item's Name into the unit text box.
                UnitTypeComboBox.DataSource = DorbeRio.Definitions.EC8xx.SensorDefinitions.DefaultUnits;
                UnitTypeComboBox.DisplayMember = "Name";
          }

          // *************************************************************
          private void InitializeForm()
          {
              // MaxLength limits typed and pasted text alike; the name box also gets the key-press
              // length check in SensorNameValidateKeyPress.
              SensorNameTextBox.MaxLength = SensorInformation.SENSOR_NAME_SIZE;
              SensorUnitTextBox.MaxLength = SensorInformation.SENSOR_UNIT_SIZE;

              // Let user choose only between 0 to 6 decimal places
              for (int i = 0; i < 7; i++)
                  DecimalPlacesComboBox.Items.Add(i.ToString());

              // The items are 0 to 6 in order, so the selected index equals the number of places;
              // 2 matches the value given to new sensors and the fallback in
              // UpdateAllFieldsBySensorList.
              DecimalPlacesComboBox.SelectedIndex = 2;

              // Must come before UpdateSensorList, because loading a sensor searches
              // BaseSensorsComboBox.Items for its type and reads SelectedValue.
              InitializeBaseSensorList();
              UpdateSensorList();
              // Fields start read-only; only the Edit and New buttons enable them.
              EnableAllFields(false);
              // UpdateSensorList selects the last row whenever the list is non-empty, so Edit is
              // enabled only when there is a sensor to edit.
              if (DefinedSensorListBox.SelectedIndex != -1)
                  EditSensorButton.Enabled = true;
          }

          // *************************************************************
          private void ValidateKeyPress(object sender, KeyPressEventArgs e)
          {
              // Code 27 is Esc; it triggers the Cancel button's click so the dialog's cancel logic
              // runs from inside a text box, and the key itself is swallowed.
              if (e.KeyChar == 27)
              {
                  CancelBtn.PerformClick();
                  e.Handled = true;
              }
              else
              {
                  // The char is cast to byte, so only its low 8 bits reach Validation.ValidateKey;
                  // a rejected key is dropped and the message quotes it.
                  if (!Validation.ValidateKey((byte)e.KeyChar))
                  {
                      e.Handled = true;
                      MessageBox.Show("'" + e.KeyChar + "': " + SettingsFile.BaseSettings.GetString("MSG414"), SettingsFile.BaseSettings.ProductName);
                  }
              }
          }

          // *************************************************************
          private void EnableAllFields(bool Enable)
          {
              // The chained assignment gives both group boxes the same state; the list box and the
              // buttons lie outside them and are unaffected.
              SensorPropertiesGroupBox.Enabled =
              DefineValuesGroupBox.Enabled = Enable;
          }

          // *************************************************************
          private void InitializeBaseSensorList()
          {
              // These ten entries, in this fixed and unsorted order, are the only base types a
              // defined sensor can be given through this form.
              ArrayList SystemSensors = new ArrayList();

              SystemSensors.Add(SensorInformation.SystemSensorInfoList[SensorTypeEnum.PSI_5PSI]);
              SystemSensors.Add(SensorInformation.SystemSensorInfoList[SensorTypeEnum.PSI_20PSI]);
              SystemSensors.Add(SensorInformation.SystemSensorInfoList[SensorTypeEnum.PPT]);
              SystemSensors.Add(SensorInformation.SystemSensorInfoList[SensorTypeEnum.Meter_30Meter]);
              SystemSensors.Add(SensorInformation.SystemSensorInfoList[SensorTypeEnum.Humidity]);
              SystemSensors.Add(SensorInformation.SystemSensorInfoList[SensorTypeEnum.PSI_100PSI]);
              SystemSensors.Add(SensorInformation.SystemSensorInfoList[SensorTypeEnum.PPM]);
              SystemSensors.Add(SensorInformation.SystemSensorInfoList[SensorTypeEnum.mmH2O_1cmH2O]);
              SystemSensors.Add(SensorInformation.SystemSensorInfoList[SensorTypeEnum.Temperature]);
              SystemSensors.Add(SensorInformation.SystemSensorInfoList[SensorTypeEnum.mmH2O_10cmH2O]);

              // With no ValueMember set, SelectedValue returns the SystemSensorInformation item
              // itself, which the rest of the form casts back.
              BaseSensorsComboBox.DataSource = SystemSensors;
              BaseSensorsComboBox.DisplayMember = "Name";
          }

          // *************************************************************
          private void UpdateAllFieldsByBasedSensor()
          {
              // Skipped while a defined sensor is being loaded so its stored values survive;
              // otherwise picking a base sensor resets both columns to its full range, e.g.
              // minimum 0 and maximum 100 put 0 in both first boxes and 100 in both second boxes,
              // a one-to-one scale.
              if (!UpdatingFieldsBySensorList)
              {
                  SystemSensorInformation SelectedSensorInfo = (SystemSensorInformation)BaseSensorsComboBox.SelectedValue;

                  BaseSensorValue1TextBox.Text = SelectedSensorInfo.SensorMinimum.ToString();
                  BaseSensorValue2TextBox.Text = SelectedSensorInfo.SensorMaximum.ToString();
                  NewDefinedSensor1TextBox.Text = BaseSensorValue1TextBox.Text;
                  NewDefinedSensor2TextBox.Text = BaseSensorValue2TextBox.Text;
                  // The unit-type choice is offered only for base sensors that support it.
                  UnitTypeComboBox.Visible = SelectedSensorInfo.SensorSupportsUnitType;
              }
          }

          // *************************************************************
          private void UpdateAllFieldsBySensorList()
          {
              // Nothing is loaded when the list box has no selection or its row lies past the
              // list's end, but Save is still disabled at the bottom.
              if (DefinedSensorListBox.SelectedIndex >= 0 &&
                  DefinedSensorListBox.SelectedIndex < DefinedSensorList.Count)
              {
                  UpdatingFieldsBySensorList = true;

                  // A byte counter is enough because the base combo holds ten items.
                  byte Index = 0;

                  // Find the correct item for the BaseSensor combobox to show the correct name for it
                  while ((Index < BaseSensorsComboBox.Items.Count) &&
                         (((SystemSensorInformation)BaseSensorsComboBox.Items[Index]).SensorType !=
                          DefinedSensorList[DefinedSensorListBox.SelectedIndex].SensorType))
                  {
                      Index++;
                  }

                  // With no matching base type the combo keeps its previous selection, and the
                  // fields below are filled from that sensor.
                  if (Index < BaseSensorsComboBox.Items.Count)
                      BaseSensorsComboBox.SelectedIndex = Index;

                  // Read after the combo update so the matching base sensor's limits and
                  // conversions are used.
                  SystemSensorInformation SelectedSensorInfo = (SystemSensorInformation)BaseSensorsComboBox.SelectedValue;

                  UnitTypeComboBox.Visible = SelectedSensorInfo.SensorSupportsUnitType;
                  SensorNameTextBox.Text = DefinedSensorList[DefinedSensorListBox.SelectedIndex].SensorName;
                  SensorUnitTextBox.Text = DefinedSensorList[DefinedSensorListBox.SelectedIndex].SensorUnit;

                  // Start and step both zero marks an entry never run through
                  // CalculateSensorStartStep, as AddSensorButton_Click creates it; such entries
                  // show the base full range in both columns, others convert their stored digital
                  // points back to base values and show the stored user values.
                  if (DefinedSensorList[DefinedSensorListBox.SelectedIndex].StartValue == 0 &&
                      DefinedSensorList[DefinedSensorListBox.SelectedIndex].StepValue == 0)
                  {
                      // When creatig a new sensor, set this variables to base defined values
                      NewDefinedSensor1TextBox.Text = BaseSensorValue1TextBox.Text = SelectedSensorInfo.SensorMinimum.ToString();
                      // Each chained assignment fills the base box first, then copies the same
                      // string into the defined box.
                      NewDefinedSensor2TextBox.Text = BaseSensorValue2TextBox.Text = SelectedSensorInfo.SensorMaximum.ToString(); 
                  }
                  else
                  {
                      // Base Sensor Values
                      BaseSensorValue1TextBox.Text = SelectedSensorInfo.GetSensorValueFromDigitalValue((uint)DefinedSensorList[DefinedSensorListBox.SelectedIndex].DefinedFirstValue).ToString();
                      BaseSensorValue2TextBox.Text = SelectedSensorInfo.GetSensorValueFromDigitalValue((uint)DefinedSensorList[DefinedSensorListBox.SelectedIndex].DefinedSecondValue).ToString();

                      // New Defined Sensor Values
                      NewDefinedSensor1TextBox.Text = DefinedSensorList[DefinedSensorListBox.SelectedIndex].DisplayedUserDefinedFirstValue.ToString();
                      NewDefinedSensor2TextBox.Text = DefinedSensorList[DefinedSensorListBox.SelectedIndex].DisplayedUserDefinedSecondValue.ToString();
                  }

                  // If somehow the NumberOfDecimalPlaces was wrongly assigned, change it to the default value

                  if (SelectedSensorInfo.NumberOfDecimalPlaces < 0 ||
                      DefinedSensorList[DefinedSensorListBox.SelectedIndex].NumberOfDecimalPlaces >= DecimalPlacesComboBox.Items.Count)
                  {
                      // This writes 2 into the list entry itself, so merely selecting a sensor
                      // whose count is 7 or more, past the seven combo items, alters stored data.
                      DefinedSensorList[DefinedSensorListBox.SelectedIndex].NumberOfDecimalPlaces = 2;
                  }

                  // Setting the combo raises DecimalPlacesComboBox_SelectedIndexChanged, which
                  // enables Save; the line at the end of this method turns it off again.
                  DecimalPlacesComboBox.SelectedIndex = DefinedSensorList[DefinedSensorListBox.SelectedIndex].NumberOfDecimalPlaces;
                  // Standard fixed-point format, e.g. 3 places gives "f3", so 12.5 displays as
                  // "12.500".
                  DefinedSensorList[DefinedSensorListBox.SelectedIndex].FormatString = "f" + DefinedSensorList[DefinedSensorListBox.SelectedIndex].NumberOfDecimalPlaces.ToString();

                  UpdatingFieldsBySensorList = false;
              }

              // Loading raises the TextChanged and SelectedIndexChanged handlers, which all enable
              // Save, so it is switched off here to treat freshly loaded data as unchanged.
              SaveButton.Enabled = false;
          }

          #endregion Auxiliary Methods

          #region Event Handlers

          // *************************************************************
          private void DefinedSensorListBox_SelectedIndexChanged(object sender, EventArgs e)
          {
              // Code that selects rows (UpdateSensorList, AddSensorButton_Click, SaveButton_Click)
              // sets CurrentSelectedSensorIndex to the new row before SelectedIndex, so those
              // selections arrive here with equal indexes and are ignored.
              if (DefinedSensorListBox.SelectedIndex >= 0 && CurrentSelectedSensorIndex >= 0 && CurrentSelectedSensorIndex != DefinedSensorListBox.SelectedIndex)
              {
                  // If this variable is needed, it means that something went wrong with the items added -> ... defines which item was selected
                  int OldDefinedSensorListBoxIndex = DefinedSensorListBox.SelectedIndex;

                  // The name is captured before the prompt because saving re-sorts the list: with
                  // rows B, C, Z, renaming Z to A and clicking C at row 1 gives A, B, C after
                  // saving, and the search below finds C at row 2.
                  String SelectedSensorName = DefinedSensorList[DefinedSensorListBox.SelectedIndex].SensorName;
                  
                  // If the user declines, an unsaved new entry is removed and the list rebuilt
                  // before the search below runs.
                  if (!CheckIfChangesWereSaved())
                      return;

                  // FindIndex returns the first entry with that exact name, so with duplicate
                  // names the earlier one is selected.
                  CurrentSelectedSensorIndex = DefinedSensorList.FindIndex(delegate(SystemSensorInformation CurrentSensorInfo)
                  {
                      return CurrentSensorInfo.SensorName == SelectedSensorName;
                  });

                  // When the name is no longer found, e.g. the clicked row was a discarded new
                  // sensor, the clicked position is reused; CurrentSelectedSensorIndex is assigned
                  // before SelectedIndex so the re-entered handler does nothing.
                  if (CurrentSelectedSensorIndex >= 0)
                      DefinedSensorListBox.SelectedIndex = CurrentSelectedSensorIndex;
                  else
                      DefinedSensorListBox.SelectedIndex = CurrentSelectedSensorIndex = OldDefinedSensorListBoxIndex;


                  // The sensor is loaded read-only and Edit re-enabled, so picking a row never
                  // leaves fields editable.
                  UpdateAllFieldsBySensorList();
                  EnableAllFields(false);
                  EditSensorButton.Enabled = true;
              }
          }

          // *************************************************************
          private void BaseSensorsComboBox_SelectedIndexChanged(object sender, EventArgs e)
          {
              // Fires for changes made by code too; UpdateAllFieldsBySensorList disables Save
              // again after loading.
              SaveButton.Enabled = true;
              UpdateAllFieldsByBasedSensor();
          }

          // *************************************************************
          private bool SensorNameExists()
          {
              // Exact, case-sensitive comparison that skips the selected row so keeping a sensor's
              // own name is allowed; it relies on row i matching list entry i, which
              // UpdateSensorList sets up.
              for (int i = 0; i < DefinedSensorList.Count; i++)
              {
                  if (i != DefinedSensorListBox.SelectedIndex &&
                      SensorNameTextBox.Text == DefinedSensorList[i].SensorName)
                      return true;
              }

              return false;
          }

          // *************************************************************
          private void SensorNameTextBox_Leave(object sender, EventArgs e)
          {
              // Focus is sent back so the user stays in the name box until the name is unique and
              // accepted by Validation.ValidateString.
              if (SensorNameExists())
              {
                  MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG767"), SettingsFile.BaseSettings.ProductName);
                  SensorNameTextBox.Focus();
              }
              else
              {
                  if (!Validation.ValidateString(SensorNameTextBox.Text))
                      SensorNameTextBox.Focus();
              }
          }

          // *************************************************************
          private void SensorUnitTextBox_Leave(object sender, EventArgs e)
          {
              // Same rule for the unit: focus returns until Validation.ValidateString accepts the
              // text.
              if (!Validation.ValidateString(SensorUnitTextBox.Text))
                  SensorUnitTextBox.Focus();
          }
          
          // *************************************************************
          private bool ValidateFields()
          {
              // float.Parse uses the current culture, so the decimal separator the user must type
              // follows the system settings.
              float Value1, Value2, Defined1, Defined2;

              Control control;

              try
              {
                  // Validate if we can parse the values
                  Value1 = float.Parse(BaseSensorValue1TextBox.Text);
                  Value2 = float.Parse(BaseSensorValue2TextBox.Text);
                  Defined1 = float.Parse(NewDefinedSensor1TextBox.Text);
                  Defined2 = float.Parse(NewDefinedSensor2TextBox.Text);
              }
              catch (Exception ex)
              {
                  control = Controls.Find(ex.Source, true)[0];
                  // The parse error is shown as a tooltip for 3 seconds and nothing is saved.
                  toolTip.Show(SettingsFile.BaseSettings.GetString("MSG1826"), control, 3000);
                  return false;
              }

              SystemSensorInformation SelectedSensorInfo = (SystemSensorInformation)BaseSensorsComboBox.SelectedValue;
              // The range rule belongs to the base sensor's ValidateDefinedSensorValues, given
              // both raw and both user values.
              bool Valid = SelectedSensorInfo.ValidateDefinedSensorValues(Value1, Value2, Defined1, Defined2);

              if (!Valid)
                  toolTip.Show(SettingsFile.BaseSettings.GetString("MSG1827") + (float.MinValue / 2) + " - " + (float.MaxValue / 2), DefineValuesGroupBox, 3000);

              return Valid;
          }

          // *************************************************************
          private bool SaveChanges()
          {
              // First calculate the start, step and other values for the current selected sensor
              ThereWasAChange = true;
              // The scale is recomputed from the current text boxes before name and unit are
              // copied; out-of-range indexes are ignored by CalculateSensorStartStep.
              // ThereWasAChange is set even then.
              CalculateSensorStartStep(CurrentSelectedSensorIndex);

              // At this point, the current selected defined sensor exists for sure
              // Copy the contents of the sensor name and unit (the other fields are calculated by the CalculateSensorStartStep method
              if (CurrentSelectedSensorIndex >= 0 && CurrentSelectedSensorIndex < DefinedSensorList.Count)
              {
                  // Name and unit reach the list only here, so unsaved edits to an existing sensor
                  // never touch its entry.
                  DefinedSensorList[CurrentSelectedSensorIndex].SensorName = SensorNameTextBox.Text;
                  DefinedSensorList[CurrentSelectedSensorIndex].SensorUnit = SensorUnitTextBox.Text;
                  // The row text is updated in place, though UpdateSensorList rebuilds every row a
                  // few lines later.
                  DefinedSensorListBox.Items[CurrentSelectedSensorIndex] = SensorNameTextBox.Text + " (" + SensorUnitTextBox.Text + ")";
              }

              SaveButton.Enabled = false;

              // Couldn't forget the typical cleaning job
              if (NewSensorInfo != null)
                  NewSensorInfo = null;

              // Rebuilding re-sorts and selects the last row, so callers that want the saved
              // sensor shown must reselect it by name, as SaveButton_Click does.
              UpdateSensorList();
              EnableAllFields(false);
              EditSensorButton.Enabled = true;

              // Every path returns true; both callers still test the result.
              return true;
          }

          // *************************************************************
          private bool CheckIfChangesWereSaved()
          {
              // An enabled Save button is the only record of pending edits.
              if (SaveButton.Enabled == true)
              {
                  // Yes saves through SaveChanges. No needs no undo for an existing sensor,
                  // because text-box edits reach the list only through SaveChanges; for an unsaved
                  // new sensor the entry is removed instead.
                  if (MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1106"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                  {
                      if (!SaveChanges())
                          return false;
                  }
                      // If the user is creating a new sensor, remove it if changes weren't saved
                  else if (NewSensorInfo != null)
                  {
                      // Removes the exact object added by AddSensorButton_Click; the rebuild then
                      // selects the last remaining row.
                      DefinedSensorList.Remove(NewSensorInfo);
                      NewSensorInfo = null;
                      UpdateSensorList();
                  }
              }

              return true;
          }

          // *************************************************************
          private void AddSensorButton_Click(object sender, EventArgs e)
          {
              // Firstly check if changes were saved...
              if (!CheckIfChangesWereSaved())
                  return;

              // With no current sensor, row 0 is used as the index and nothing is recomputed; when
              // the shown sensor has no pending edits, its entry is recomputed from the displayed
              // values before the new one is added.
              if (CurrentSelectedSensorIndex < 0)
                  CurrentSelectedSensorIndex = 0;
              else if (!SaveButton.Enabled)
                  CalculateSensorStartStep(CurrentSelectedSensorIndex);

              NewSensorInfo = new SystemSensorInformation();
              // The shared counter in the settings is pre-incremented, so each new sensor takes
              // the next number and a discarded sensor still uses one up.
              NewSensorInfo.Index = ++SettingsFile.BaseSettings.DefinedSensorIndexer;
              NewSensorInfo.SensorName = SettingsFile.BaseSettings.GetString("MSG768");
              NewSensorInfo.SensorUnit = "";
              // Zero start and step mark the entry as never calculated, so
              // UpdateAllFieldsBySensorList shows the base sensor's full range for it.
              NewSensorInfo.StartValue = 0;
              NewSensorInfo.StepValue = 0;
              NewSensorInfo.NumberOfDecimalPlaces = 2;
              NewSensorInfo.SensorType = SensorTypeEnum.mmH2O_1cmH2O;
              NewSensorInfo.SensorMinimum = SensorInformation.SystemSensorInfoList[SensorTypeEnum.mmH2O_1cmH2O].SensorMinimum;
              NewSensorInfo.SensorMaximum = SensorInformation.SystemSensorInfoList[SensorTypeEnum.mmH2O_1cmH2O].SensorMaximum;

              // Appended unsorted with a matching row at the end of the list box, so row and list
              // index agree until the next UpdateSensorList sorts.
              DefinedSensorList.Add(NewSensorInfo);
              DefinedSensorListBox.Items.Add(NewSensorInfo.SensorName + " (" +
                  NewSensorInfo.SensorUnit + ")");

              // Update the selected index with the new item
              DefinedSensorListBox.SelectedIndex = CurrentSelectedSensorIndex = DefinedSensorListBox.Items.Count - 1;

              // In case the sensor list was empty, no event for the index change was received
              UpdateAllFieldsBySensorList();

              // Allow user to change all fields
              EnableAllFields(true);

              // Enable save button for user to save the changes!
              SaveButton.Enabled = true;
          }

          // *************************************************************
          private void UpdateSensorList()
          {
              // First of all, let's sort the DefinedSensorList alphabetically
              DefinedSensorList.SortBySensorName();

              // Rows are rebuilt in list order after sorting, so row i is entry i, which
              // SensorNameExists, SaveChanges and the index lookups depend on.
              DefinedSensorListBox.Items.Clear();

              for (int i = 0; i < DefinedSensorList.Count; i++)
              {
                  // Add the sensor to the defined sensor list
                  string Item = DefinedSensorList[i].SensorName + " (" +
                      DefinedSensorList[i].SensorUnit + ")";
                  DefinedSensorListBox.Items.Add(Item);
              }

              // CurrentSelectedSensorIndex is assigned before SelectedIndex, so the
              // SelectedIndexChanged this raises sees equal indexes and does nothing; the explicit
              // call below loads the fields instead. With an empty list the fields are disabled.
              if (DefinedSensorListBox.Items.Count > 0)
                  DefinedSensorListBox.SelectedIndex =
                      CurrentSelectedSensorIndex = DefinedSensorListBox.Items.Count - 1;
              else
                  EnableAllFields(false);

              UpdateAllFieldsBySensorList();
          }

          // *************************************************************
          private void CalculateSensorStartStep(int DefinedSensorIndex)
          {
              // Indexes outside the list leave everything unchanged.
              if (DefinedSensorIndex >= 0 && DefinedSensorIndex < DefinedSensorList.Count)
              {
                  SystemSensorInformation BaseSensorInfo = (SystemSensorInformation)BaseSensorsComboBox.SelectedValue;

                  float Value1, Value2, Defined1, Defined2;
                  // These parses have no catch; SaveButton_Click runs ValidateFields first, which
                  // parses the same four boxes.
                  Value1 = float.Parse(BaseSensorValue1TextBox.Text);
                  Value2 = float.Parse(BaseSensorValue2TextBox.Text);
                  Defined1 = float.Parse(NewDefinedSensor1TextBox.Text);
                  Defined2 = float.Parse(NewDefinedSensor2TextBox.Text);

                  // Equal points would give a zero divisor or a flat line, so both pairs fall back
                  // to the base minimum and maximum, e.g. 0 and 100 on both sides give slope 1 and
                  // intercept 0.
                  if (Value1 == Value2 || Defined1 == Defined2)
                  {
                      Value1 = Defined1 = BaseSensorInfo.SensorMinimum;
                      Value2 = Defined2 = BaseSensorInfo.SensorMaximum;
                  }

                  // Line through (Value1, Defined1) and (Value2, Defined2): defined = Slope × raw
                  // + IndependentValue. E.g. raw 4 maps to 0 and raw 20 to 100: Slope = 100 / 16 =
                  // 6.25, IndependentValue = 0 − 6.25 × 4 = −25.
                  float Slope = (float)(Defined2 - Defined1) / (Value2 - Value1);
                  float IndependentValue = (float)Defined1 - (Slope * Value1);

                  // The step count comes from the base type's entry in SystemSensorInfoList, not
                  // from the defined entry.
                  int NumberOfSteps = SensorInformation.SystemSensorInfoList[BaseSensorInfo.SensorType].NumberOfSteps;
                  float EndPoint = 0;

                  /********
                   * IMPORTANT: The channel values are calculated according to the configuration made by the user.
                   *            This means that all channels have the same number of steps, but have a different name and size.
                   *            This means that when a channel defined as temperature is set, the values it will display when logging will be different than the ones in the table below.
                   *            Although we have temperature channels of 16bits (-32768 to 32767), the user may define this channel to 0.1ºC, which will make it range from -3276.8 to 3276.7
                   ********/

                  switch (BaseSensorInfo.SensorType)
                  {
                      // EndPoint is the defined value at a per-type raw span: 1, 10, 50 or 20, or
                      // the base maximum for mmH2O_10cmH2O. All ten base types offered by the
                      // combo have a case.
                      case SensorTypeEnum.mmH2O_1cmH2O:
                          EndPoint = IndependentValue + ((float)1 * Slope);
                          break;
                      case SensorTypeEnum.Humidity:
                      case SensorTypeEnum.PPM:
                      case SensorTypeEnum.PSI_100PSI:
                          EndPoint = IndependentValue + ((float)10 * Slope);
                          break;
                      case SensorTypeEnum.Temperature:
                          EndPoint = IndependentValue + ((float)50 * Slope);
                          break;
                      case SensorTypeEnum.PSI_5PSI:
                      case SensorTypeEnum.PSI_20PSI:
                      case SensorTypeEnum.Meter_30Meter:
                      case SensorTypeEnum.PPT:
                          EndPoint = IndependentValue + ((float)20 * Slope);
                          break;
                      case SensorTypeEnum.mmH2O_10cmH2O:
                          EndPoint = (float)IndependentValue + (BaseSensorInfo.SensorMaximum * Slope);
                          break;
                  }

                  // ActualSize is span × Slope, e.g. Temperature with Slope 6.25 gives 50 × 6.25 =
                  // 312.5; were NumberOfSteps 1000, each step would be 0.3125.
                  float ActualSize = EndPoint - IndependentValue;
                  float ActualStep = (float)ActualSize / NumberOfSteps;

                  // Fill the channel with the respective definitions
                  DefinedSensorList[DefinedSensorIndex].StartValue         = IndependentValue;
                  // StartValue is the intercept, the defined value at raw zero, and StepValue the
                  // defined increment per step.
                  DefinedSensorList[DefinedSensorIndex].StepValue          = (float)ActualStep;
                  DefinedSensorList[DefinedSensorIndex].UserDefinedSensor  = true;
                  // The type is taken from the combo, so saving after picking another base sensor
                  // re-types the entry.
                  DefinedSensorList[DefinedSensorIndex].SensorType         = BaseSensorInfo.SensorType;

                  // *** Both units of measure refer to RAW values. Logger and Defined values are the same ***

                  // 1) Calculate values for LOGGER
                  DefinedSensorList[DefinedSensorIndex].DisplayedLoggerFirstValue  = Value1;
                  // Raw endpoints are kept as entered for display.
                  DefinedSensorList[DefinedSensorIndex].DisplayedLoggerSecondValue = Value2;

                  // Define digital values for Logger
                  DefinedSensorList[DefinedSensorIndex].DefinedFirstValue  = BaseSensorInfo.GetDigitalValueFromSensorValue(Value1);
                  // The same endpoints are also kept as digital values;
                  // UpdateAllFieldsBySensorList converts them back with
                  // GetSensorValueFromDigitalValue to refill the base boxes, so redisplayed raw
                  // values go through this round trip.
                  DefinedSensorList[DefinedSensorIndex].DefinedSecondValue = BaseSensorInfo.GetDigitalValueFromSensorValue(Value2);

                  // 2) Calculate values for USER DEFINED values
                  DefinedSensorList[DefinedSensorIndex].DisplayedUserDefinedFirstValue  = Defined1;
                  DefinedSensorList[DefinedSensorIndex].DisplayedUserDefinedSecondValue = Defined2;

                  // Low and High alarms should be calculated in numerical way! Unlike in previous datanet versions
                  DefinedSensorList[DefinedSensorIndex].LowAlarmValue  = DefinedSensorList[DefinedSensorIndex].DisplayedUserDefinedFirstValue;
                  // Alarms default to the two defined endpoints; CalculateDecimalPointLocation may
                  // replace them right after.
                  DefinedSensorList[DefinedSensorIndex].HighAlarmValue = DefinedSensorList[DefinedSensorIndex].DisplayedUserDefinedSecondValue;

                  // Number of decimal places
                  DefinedSensorList[DefinedSensorIndex].NumberOfDecimalPlaces = (byte)DecimalPlacesComboBox.SelectedIndex;
                  // SelectedIndex is narrowed to byte; with items 0 to 6 it equals the place
                  // count, giving e.g. "f2".
                  DefinedSensorList[DefinedSensorIndex].FormatString = "f" + DefinedSensorList[DefinedSensorIndex].NumberOfDecimalPlaces.ToString();

                  // Calculate the decimal place location for the plot
                  CalculateDecimalPointLocation(DefinedSensorList[DefinedSensorIndex]);       
              }
          }

          // *************************************************************
          public void CalculateDecimalPointLocation(SensorInformation SensorInfo)
          {
              // This indexes by the sensor passed in, and falls back to the list box selection
              // when that sensor is not in the defined list.
              int SensorIndex = DefinedSensorList.FindIndex(delegate(SystemSensorInformation CurrentSensorInfo)
              {
                  // Casting both sides to object compares references, so only this exact object
                  // matches, not an entry with equal contents.
                  return (object)CurrentSensorInfo == (object)SensorInfo;
              });
              if (SensorIndex < 0)
                  SensorIndex = DefinedSensorListBox.SelectedIndex;
              // The decimal count is copied from the list entry, then SortOutMinMax runs on the
              // sensor before its minimum and maximum are read below.
              SensorInfo.DefinedSensorDecimalPointLocation = DefinedSensorList[SensorIndex].NumberOfDecimalPlaces;
              SensorInfo.SortOutMinMax();

              // Base channels do not have predefined alarms
              if ((int)SensorInfo.SensorType > 15)
              {
                  // For SensorType values above 15, the alarms set in CalculateSensorStartStep are
                  // replaced by the sensor's minimum and maximum after SortOutMinMax.
                  DefinedSensorList[SensorIndex].LowAlarmValue = SensorInfo.SensorMinimum;
                  DefinedSensorList[SensorIndex].HighAlarmValue = SensorInfo.SensorMaximum;
              }
          }

          #endregion Event Handlers

        #region Leave Events
          /// <summary>
          /// Subscribed to Leave in InitializeComponent and does nothing; removing it means
          /// removing that subscription too.
          /// </summary>
          private void DecimalPlacesComboBox_Leave(object sender, EventArgs e)
          {
          }
          private void BaseSensorsComboBox_Leave(object sender, EventArgs e)
          {
              // Nothing to do...
          }
          /// <summary>
          /// UpdateTextBoxValue rewrites the text through float parsing, e.g. "1.50" becomes "1.5"
          /// and empty text becomes "0"; when the text changes, TextChanged enables Save.
          /// </summary>
          private void BaseSensorValue1TextBox_Leave(object sender, EventArgs e)
          {
              //Necessário validar o texto da caixa de texto assim que o user acaba de preencher, de forma a que não ocorram
              //diferenças na ordem pretendida pelo user
              UpdateTextBoxValue(BaseSensorValue1TextBox);
          }
          /// <summary>
          /// Same normalising of the text as the other value boxes, on leaving this one.
          /// </summary>
          private void NewDefinedSensor1TextBox_Leave(object sender, EventArgs e)
          {
              UpdateTextBoxValue(NewDefinedSensor1TextBox);
          }
          private void BaseSensorValue2TextBox_Leave(object sender, EventArgs e)
          {
              UpdateTextBoxValue(BaseSensorValue2TextBox);
          }
          private void NewDefinedSensor2TextBox_Leave(object sender, EventArgs e)
          {
              UpdateTextBoxValue(NewDefinedSensor2TextBox);
          }
          #endregion
          /// <summary>
          /// Empty text stays at 0; text that fails to parse shows a message and, because finally
          /// writes Value, which is still 0, the box shows "0", e.g. "abc" becomes "0". Callers
          /// here ignore the returned value.
          /// </summary>
          private float UpdateTextBoxValue(TextBox myTextBox)
          {
              float Value = 0;

              try
              {
                  if (myTextBox.Text != "")
                      Value = float.Parse(myTextBox.Text);
              }
              catch
              {
                  MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG426"), SettingsFile.BaseSettings.ProductName);
              }
              finally
              {
                  myTextBox.Text = Value.ToString();
              }

              return Value;
          }
          /// <summary>
          /// With pending edits, Yes drops an unsaved new sensor, logs and closes; No keeps the
          /// dialog open with the edits intact. Entries saved earlier in this session are not
          /// undone.
          /// </summary>
          private void CancelButton_Click(object sender, EventArgs e)
          {
              if (SaveButton.Enabled == true)
              {
                  if (MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1107"), SettingsFile.BaseSettings.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                  {
                      if (NewSensorInfo != null)
                      {
                          DefinedSensorList.Remove(NewSensorInfo);
                          NewSensorInfo = null;
                      }
                      // At most one record per close, only after at least one save with CFRMode
                      // on, and it carries the name box's current text.
                      if (ThereWasAChange && SettingsFile.BaseSettings.CFRMode)
                      {
                          SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.ALTERACAO_NOME_CANAL, "", -1, "", "Sensor name: " + SensorNameTextBox.Text);
                      }
                      DialogResult = DialogResult.Cancel;
                      this.Close();
                  }
              }
              else
              {
                  if (ThereWasAChange && SettingsFile.BaseSettings.CFRMode)
                  {
                      SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.ALTERACAO_NOME_CANAL, "", -1, "", "Sensor name: " + SensorNameTextBox.Text);
                  }

                  DialogResult = DialogResult.Cancel;
                  this.Close();
               }
          }
          /// <summary>
          /// This and the TextChanged and SelectedIndexChanged handlers below also fire for changes
          /// made by code; loading and saving disable Save again afterwards.
          /// </summary>
          private void SensorNameTextBox_TextChanged(object sender, EventArgs e)
          {
              SaveButton.Enabled = true;
          }
          private void SensorUnitTextBox_TextChanged(object sender, EventArgs e)
          {
              SaveButton.Enabled = true;
          }
          private void DecimalPlacesComboBox_SelectedIndexChanged(object sender, EventArgs e)
          {
              SaveButton.Enabled = true;
          }
          private void BaseSensorValue1TextBox_TextChanged(object sender, EventArgs e)
          {
              SaveButton.Enabled = true;
          }
          private void BaseSensorValue2TextBox_TextChanged(object sender, EventArgs e)
          {
              SaveButton.Enabled = true;
          }

          private void NewDefinedSensor1TextBox_TextChanged(object sender, EventArgs e)
          {
              SaveButton.Enabled = true;
          }
          private void NewDefinedSensor2TextBox_TextChanged(object sender, EventArgs e)
          {
              SaveButton.Enabled = true;
          }

          private void SaveButton_Click(object sender, EventArgs e)
          {
              // Captured before saving because SaveChanges re-sorts the list and selects the last
              // row.
              String SelectedSensorName = SensorNameTextBox.Text;
              
              // Short-circuit: invalid fields stop the click before anything is written to the
              // list.
              if ((!ValidateFields()) || !SaveChanges())
                  return;

              // The saved sensor is found again by name, the first match if names repeat;
              // CurrentSelectedSensorIndex is set before SelectedIndex so the list box handler
              // ignores the change.
              CurrentSelectedSensorIndex = DefinedSensorList.FindIndex(delegate(SystemSensorInformation CurrentSensorInfo)
              {
                  return CurrentSensorInfo.SensorName == SelectedSensorName;
              });

              if (CurrentSelectedSensorIndex >= 0)
                  DefinedSensorListBox.SelectedIndex = CurrentSelectedSensorIndex;
              else
                  DefinedSensorListBox.SelectedIndex = CurrentSelectedSensorIndex = 0;

              // Reloads the saved entry, shows the rounded-trip values and disables Save.
              UpdateAllFieldsBySensorList();
          }

          private void EditSensorButton_Click(object sender, EventArgs e)
          {
              // Enables both groups for the shown sensor; Save stays off until a field changes.
              EnableAllFields(true);
              EditSensorButton.Enabled = false;
          }

          private void UnitTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
          {
              // Only while visible, i.e. the base sensor supports unit types, does choosing a unit
              // overwrite the unit text.
              if (UnitTypeComboBox.Visible)
                  SensorUnitTextBox.Text = (UnitTypeComboBox.SelectedItem as DorbeRio.Definitions.EC8xx.UnitType).Name;
          }

          private void SensorNameValidateKeyPress(object sender, KeyPressEventArgs e)
          {
              // Backspace (8) and Esc (27) always pass; any other key is refused once the text is
              // longer than MAXIMUM_SENSOR_NAME, and allowed keys still go through
              // ValidateKeyPress, which handles Esc.
              if(e.KeyChar != 8 && e.KeyChar != 27 && SensorNameTextBox.Text.Length > MAXIMUM_SENSOR_NAME)
              {
                  e.Handled = true;
                  toolTip.Show(SettingsFile.BaseSettings.GetString("MSG1828"), SensorNameTextBox, 2500);
              }
              else
                  ValidateKeyPress(sender, e);
          }
      }
  }
