/*
 * Lets the user resample sensor data already loaded from a set of loggers onto a fixed grid of
 * times measured from a given start time. The constructor measures a repeated sample interval and
 * lists only rates no shorter than it, keeping each combo item after the first at the same index
 * as its entry in RateList. On OK the chosen rate and method are saved to the settings. Then every
 * sensor's time and value lists are replaced in place by averaged or nearest-sample values per
 * grid slot. The first item leaves the data unchanged.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using IxtaVex.Devices;
using System.Drawing;
using IxtaVex;
using IxtaVex.Sensors;
using System.Security.Cryptography.X509Certificates;

namespace DataNetR3
{
    public partial class SyncLoadedDataDialog : Form
    {
        /// <summary>
        /// Candidate intervals. Index 0 is a zero span paired with the first combo item, and each
        /// later index matches the combo item at the same index.
        /// </summary>
        List<TimeSpan> RateList;
        DeviceList<GenericLogger> LoadedDeviceList;
        AdvancedOpenFilterTypeEnum AdvancedOpenFilterType;
        DateTime StartTime;
        /// <summary>
        /// Chosen rate in whole seconds, set on OK. Zero means keep the original samples.
        /// </summary>
        int FilterRate;
        int FilterRateIndex;

        public SyncLoadedDataDialog(DeviceList<GenericLogger> LoadedDeviceList, DateTime StartTime)
        {
            InitializeComponent();

            Icon = SettingsFile.BaseSettings.GetIcon();

            this.LoadedDeviceList = LoadedDeviceList;
            this.StartTime = StartTime;

            // With nothing to resample, the dialog presses its own cancel button once shown, so it
            // closes with DialogResult.Cancel. RateList stays unset on this path.
            if (LoadedDeviceList == null || LoadedDeviceList.Count < 1)
            {
                Shown += (sender, e) => FormCancelButton.PerformClick();
                return;
            }

            TimeSpan FoundRate = FindSlowestRate();
            AdvancedOpenFilterType = AdvancedOpenFilterTypeEnum.OriginalRate;

            RateList = new List<TimeSpan>();
            RateList.Add(new TimeSpan(0, 0, 0));
            RateList.Add(new TimeSpan(0, 0, 10));
            RateList.Add(new TimeSpan(0, 0, 20));
            RateList.Add(new TimeSpan(0, 0, 30));
            RateList.Add(new TimeSpan(0, 1, 0));
            RateList.Add(new TimeSpan(0, 5, 0));
            RateList.Add(new TimeSpan(0, 10, 0));
            RateList.Add(new TimeSpan(0, 15, 0));
            RateList.Add(new TimeSpan(0, 30, 0));
            RateList.Add(new TimeSpan(1, 0, 0));
            RateList.Add(new TimeSpan(1, 30, 0));
            RateList.Add(new TimeSpan(2, 0, 0));
            RateList.Add(new TimeSpan(6, 0, 0));
            RateList.Add(new TimeSpan(12, 0, 0));

            RateComboBox.Items.Add(SettingsFile.BaseSettings.GetString("MSG421"));
            FilterRateIndex = 0;

            bool FoundRateInserted = false;
            // Index is advanced by hand because removing an entry shifts the next one into the
            // same position.
            for (int Index = 1; Index < RateList.Count; )
            {
                if (FoundRate > RateList[Index])
                {
                    RateList.RemoveAt(Index);
                    continue;
                }

                TimeSpan TimeSpanFromList = RateList[Index];
                if (TimeSpanFromList.TotalSeconds == FilterRate)
                    FilterRateIndex = RateComboBox.Items.Count;

                // Only the first surviving entry is checked. If the measured rate is strictly
                // below it, the rate is inserted there and listed now, and the displaced entry
                // follows. Example: a measured 45 s removes 10, 20 and 30 s, then inserts 45 s
                // before 1:00. A rate equal to an entry is not added twice, and one above 12 h
                // leaves only item 0.
                if (!FoundRateInserted)
                {
                    if (FoundRate > TimeSpan.Zero && FoundRate < RateList[Index])
                        RateList.Insert(Index, FoundRate);
                    FoundRateInserted = true;
                }

                RateComboBox.Items.Add(RateList[Index].ToString() + SettingsFile.BaseSettings.GetString("hh:mm:ss"));
                Index++;
            }

            // When no rate matched, the first real rate is preselected if one exists.
            if (FilterRateIndex == 0)
            {
                if (RateComboBox.Items.Count > 1)
                    FilterRateIndex = 1;
                else
                    AdvancedOpenFilterType = AdvancedOpenFilterTypeEnum.OriginalRate;
            }

            // The type was set to OriginalRate above, so the dialog opens on item 0 with both
            // methods cleared and disabled. Setting SelectedIndex also raises
            // RateComboBox_SelectedIndexChanged.
            if (AdvancedOpenFilterType == AdvancedOpenFilterTypeEnum.OriginalRate)
            {
                RateComboBox.SelectedIndex = 0;

                AverageRadioButton.Checked = false;
                AverageRadioButton.Enabled = false;

                CloseSampleRadioButton.Checked = false;
                CloseSampleRadioButton.Enabled = false;
            }
            else
            {
                RateComboBox.SelectedIndex = FilterRateIndex;

                if (AdvancedOpenFilterType == AdvancedOpenFilterTypeEnum.Average)
                {
                    AverageRadioButton.Checked = true;
                    AverageRadioButton.Enabled = true;

                    CloseSampleRadioButton.Checked = false;
                    CloseSampleRadioButton.Enabled = true;
                }
                else
                {
                    AverageRadioButton.Checked = false;
                    AverageRadioButton.Enabled = true;

                    CloseSampleRadioButton.Checked = true;
                    CloseSampleRadioButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Scans the gaps between consecutive sample times of every sensor. A gap raises the result
        /// only when it equals DifferenceFound and exceeds the current result. DifferenceFound
        /// takes any larger gap and drops to zero on a smaller or unequal one. Examples: gaps 10,
        /// 10, 60, 10 give 10; gaps 60, 60 give 60; gaps 20, 10, 10 give 0.
        /// </summary>
        private TimeSpan FindSlowestRate()
        {
            TimeSpan MinimumRate = new TimeSpan(0, 0, 0);
            TimeSpan MaximumRate = new TimeSpan(0, 0, 0);
            TimeSpan RateFound = new TimeSpan(0, 0, 0);
            TimeSpan DifferenceFound = new TimeSpan(0, 0, 0);
            int Index;

            foreach (GenericLogger DeviceFound in LoadedDeviceList )
            {
                foreach (SensorInformation SensorInfoFound in DeviceFound.SensorInfoList)
                {
                    for (Index = 0; Index < SensorInfoFound.SampleTimeArray.Count - 1; Index++)
                    {
                        RateFound = SensorInfoFound.SampleTimeArray[Index + 1] - SensorInfoFound.SampleTimeArray[Index];
                        if (RateFound > DifferenceFound)
                            DifferenceFound = RateFound;
                        else
                        {
                            if ((RateFound == DifferenceFound) && (DifferenceFound > MaximumRate))
                                MaximumRate = DifferenceFound;
                            else
                                DifferenceFound = MinimumRate;
                        }
                    }
                }
            }

            return MaximumRate;
        }

        /// <summary>
        /// Item 0 keeps the original samples, so neither method applies. For a real rate, Average
        /// is checked only when neither button was, so an earlier choice survives a rate change.
        /// </summary>
        private void RateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (RateComboBox.SelectedIndex == 0)
            {
                AverageRadioButton.Checked = false;
                AverageRadioButton.Enabled = false;
                CloseSampleRadioButton.Checked = false;
                CloseSampleRadioButton.Enabled = false;
            }
            else
            {
                if (!AverageRadioButton.Checked && !CloseSampleRadioButton.Checked)
                {
                    AverageRadioButton.Checked = true;
                    CloseSampleRadioButton.Checked = false;
                }
                AverageRadioButton.Enabled = true;
                CloseSampleRadioButton.Enabled = true;
            }
        }

        private void FormOKButton_Click(object sender, EventArgs e)
        {
            if (RateComboBox.SelectedIndex == 0)
            {
                FilterRate = 0;
                AdvancedOpenFilterType = AdvancedOpenFilterTypeEnum.OriginalRate;
            }
            else
            {
                // Relies on RateList and the combo sharing indices. The cast drops fractions, so
                // 45.5 s becomes 45.
                FilterRate = (int)RateList[RateComboBox.SelectedIndex].TotalSeconds;
                if (AverageRadioButton.Checked)
                    AdvancedOpenFilterType = AdvancedOpenFilterTypeEnum.Average;
                else
                    AdvancedOpenFilterType = AdvancedOpenFilterTypeEnum.CloseSample;
            }

            SettingsFile.DataNetSettings.DataFilterRate = FilterRate;
            SettingsFile.DataNetSettings.DataFilterType = AdvancedOpenFilterType;
            SettingsFile.DataNetSettings.SaveSettings();

            // OriginalRate has no case, so the data stay as loaded.
            switch (AdvancedOpenFilterType)
            {
                case AdvancedOpenFilterTypeEnum.Average:
                    FilterDataByAverage();
                    break;

                case AdvancedOpenFilterTypeEnum.CloseSample:
                    FilterDataByClosestSample();
                    break;
            }
        }

        /// <summary>
        /// Replaces each run of consecutive samples that fall in the same slot with their mean.
        /// Grouping holds only for consecutive samples, so the code relies on time order.
        /// </summary>
        private void FilterDataByAverage()
        {
            int SampleCount;
            int Index;
            TimeSpan TimeDifference, NewTimeDifference;
            DateTime NewSampleTime;
            List<DateTime> NewSampleTimeArray;
            List<float> NewSampleValueArray;

            foreach (GenericLogger DeviceFound in LoadedDeviceList)
            {
                foreach (SensorInformation SensorInfoFound in DeviceFound.SensorInfoList)
                {
                    SampleCount = 0;
                    NewSampleTimeArray = new List<DateTime>();
                    NewSampleValueArray = new List<float>();

                    for (Index = 0; Index < SensorInfoFound.SampleTimeArray.Count; Index++)
                    {
                        TimeDifference = SensorInfoFound.SampleTimeArray[Index] - StartTime;
                        // Rounds to the nearest multiple of FilterRate by adding 0.5 before
                        // truncating. Example at 60 s: a sample at +89 s gives 1.48 + 0.5, which
                        // is slot +60 s; one at +91 s gives slot +120 s.
                        NewTimeDifference = TimeSpan.FromSeconds( ((int)(TimeDifference.TotalSeconds / FilterRate + 0.5)) * FilterRate );
                        NewSampleTime = StartTime + NewTimeDifference;

                        // A repeated slot adds to the running sum, and a new slot first turns the
                        // previous sum into a mean. Example at 60 s: 4 at +50 s and 9 at +70 s
                        // become 6.5.
                        if (NewSampleTimeArray.Count > 0)
                        {
                            if (NewSampleTimeArray[NewSampleTimeArray.Count - 1] == NewSampleTime)
                            {
                                SampleCount++;
                                NewSampleValueArray[NewSampleValueArray.Count - 1] += SensorInfoFound.SampleValueArray[Index];
                                continue;
                            }
                            else
                            {
                                NewSampleValueArray[NewSampleValueArray.Count - 1] /= SampleCount;
                                SampleCount = 0;
                            }
                        }

                        SampleCount = 1;
                        NewSampleTimeArray.Add(NewSampleTime);
                        NewSampleValueArray.Add(SensorInfoFound.SampleValueArray[Index]);
                    }

                    // The last slot is divided here because no later slot closes it. An empty
                    // sensor gets empty lists.
                    if (SampleCount > 0)
                        NewSampleValueArray[NewSampleValueArray.Count - 1] /= SampleCount;

                    SensorInfoFound.SampleTimeArray = NewSampleTimeArray;
                    SensorInfoFound.SampleValueArray = NewSampleValueArray;
                }
            }
        }

        /// <summary>
        /// For each slot on the same grid, keeps the value whose original time is nearest the slot
        /// time. LowestDifference holds the signed offset of the kept value.
        /// </summary>
        private void FilterDataByClosestSample()
        {
            TimeSpan TimeDifference, NewTimeDifference;
            DateTime NewSampleTime;
            List<DateTime> NewSampleTimeArray;
            List<float> NewSampleValueArray;
            TimeSpan LowestDifference = new TimeSpan(0, 0, 0);
            int Index;

            foreach (GenericLogger DeviceFound in LoadedDeviceList)
            {
                foreach (SensorInformation SensorInfoFound in DeviceFound.SensorInfoList)
                {
                    NewSampleTimeArray = new List<DateTime>();
                    NewSampleValueArray = new List<float>();

                    for (Index = 0; Index < SensorInfoFound.SampleTimeArray.Count; Index++)
                    {

                        TimeDifference = SensorInfoFound.SampleTimeArray[Index] - StartTime;
                        NewTimeDifference = TimeSpan.FromSeconds(((int)(TimeDifference.TotalSeconds / FilterRate + 0.5)) * FilterRate);
                        NewSampleTime = StartTime + NewTimeDifference;

                        // Only a strictly closer sample replaces the kept one, so ties keep the
                        // earlier value. Example at 60 s: +40 s (offset 20) loses to +65 s (offset
                        // −5), while +50 s beats +70 s.
                        if (NewSampleTimeArray.Count > 0 && NewSampleTimeArray[NewSampleTimeArray.Count - 1] == NewSampleTime)
                        {
                            TimeDifference = NewSampleTime - SensorInfoFound.SampleTimeArray[Index];
                            if (Math.Abs(TimeDifference.TotalSeconds) < Math.Abs(LowestDifference.TotalSeconds))
                            {
                                LowestDifference = TimeDifference;
                                NewSampleValueArray[NewSampleValueArray.Count - 1] = SensorInfoFound.SampleValueArray[Index];
                            }
                        }
                        else
                        {
                            LowestDifference = NewSampleTime - SensorInfoFound.SampleTimeArray[Index];
                            NewSampleTimeArray.Add(NewSampleTime);
                            NewSampleValueArray.Add(SensorInfoFound.SampleValueArray[Index]);
                        }
                    }

                    SensorInfoFound.SampleTimeArray = NewSampleTimeArray;
                    SensorInfoFound.SampleValueArray = NewSampleValueArray;
                }
            }
        }
    }
}
