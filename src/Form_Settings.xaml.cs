/*
 * Edits three settings for its owner: whether to read new datasets, whether to reset pointers, and
 * a wait time kept as text. Setting a property before showing the dialog fills the matching
 * control and its backing field. OK copies the controls back into the fields and closes with
 * DialogResult true, so the owner reads the properties afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace iID_MPCDataLoad
{
    /// <summary>
    /// Interaction logic for Form_Settings.xaml
    /// </summary>
    public partial class Form_Settings : Window
    {
        private bool _ReadNewDataSet;
        public bool ReadNewDatasets
        {
            // Returns the backing field, which OK and the check box handlers keep in step with the
            // control.
            get { return _ReadNewDataSet; }
            set { Checkbox_ReadNewDataSet.IsChecked = value; _ReadNewDataSet = value; }
        }

        private bool _ResetPointers;
        public bool ResetPoint
        {
            get { return _ResetPointers; }
            set { Checkbox_ResetPointer.IsChecked = value; _ResetPointers = value; }
        }

        private string _WaitTime;
        public string TimetoWait
        {
            get { return _WaitTime; }
            set { textBox_Time.Text = value; _WaitTime = value; }
        }

        public Form_Settings()
        {
            InitializeComponent();
        }

        private void Window_Closed(object sender, EventArgs e)
        {

        }

        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult mResult;
            // Allow this Dialog's owner to Read or Write the settings attributes
            if (Checkbox_ResetPointer.IsChecked==true)
            {
                // Resetting pointers deletes the device's datasets after reading, so it needs
                // confirmation; No unchecks the box and leaves the dialog open for another choice.
                mResult = MessageBox.Show("ResetPointers has been selected,all DataSets in device will delete after read. Are you sure?","Reset",
                    MessageBoxButton.YesNo,MessageBoxImage.Question);
                if (mResult == MessageBoxResult.Yes)
                {
                    _ReadNewDataSet = (bool)Checkbox_ReadNewDataSet.IsChecked;
                    _ResetPointers = (bool)Checkbox_ResetPointer.IsChecked;
                    _WaitTime = textBox_Time.Text;
                    this.DialogResult = true;
                }
                else
                {
                    // Unchecking also raises Checkbox_ResetPointer_Unchecked, which sets
                    // ResetPoint back to false.
                    Checkbox_ResetPointer.IsChecked = false;
                }
                
            }
            else
            {
                _ReadNewDataSet = (bool)Checkbox_ReadNewDataSet.IsChecked;
                _ResetPointers = (bool)Checkbox_ResetPointer.IsChecked;
                _WaitTime = textBox_Time.Text;
                this.DialogResult = true;
            }
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel closes with false; values already written by the check box handlers stay in
            // the fields.
            this.DialogResult = false;
        }

        private void checkBox_ReadNew_Checked(object sender, RoutedEventArgs e)
        {
            // The checked and unchecked handlers write through the properties, so the backing
            // fields follow each click at once rather than waiting for OK.
            ReadNewDatasets = (bool)(sender as CheckBox).IsChecked;
        }

        private void checkBox_ResetPointers_Checked(object sender, RoutedEventArgs e)
        {
            ResetPoint = (bool)(sender as CheckBox).IsChecked;
        }

        private void Checkbox_ReadNewDataSet_Unchecked(object sender, RoutedEventArgs e)
        {
            ReadNewDatasets = (bool)(sender as CheckBox).IsChecked;
        }

        private void Checkbox_ResetPointer_Unchecked(object sender, RoutedEventArgs e)
        {
            ResetPoint = (bool)(sender as CheckBox).IsChecked;
        }
    }
}
