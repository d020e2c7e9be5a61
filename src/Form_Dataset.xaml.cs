/*
 * Shows datasets read from a device in a list view and writes them to an XML file. AddNewDataSet
 * keeps the received list for saving and builds the grid columns from its table. The save button
 * passes that list to SaveToXML, which maps each dataset to a T243_Info record, serializes the
 * result and, on success, clears the view. The clear button empties the view and asks the
 * communication object to reset the device memory. Data_Saved and memoryCleared, set along these
 * paths, decide whether closing the window first asks for confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.ComponentModel;
using microsensys.MPC.Contents;
using microsensys.DevTools.Serializer;
using microsensys.DevTools.Converter;
using microsensys;
using microsensys.DevTools;
using iID_MPCDataLoad.CustomsControls;

namespace iID_MPCDataLoad
{
    /// <summary>
    /// Interaction logic for Form_Dataset.xaml
    /// </summary>
    public partial class Form_Dataset : Window
    {
        /// <summary>
        /// The getter reads the progress bar directly while the setter stores into perc_completed;
        /// DataSets_Closing uses the getter, so it follows what the bar shows.
        /// </summary>
        public double Completed
        {
            get { return CustomProgressBar.ProgressBar.Value; }
            set{perc_completed = value;}
        }

        private double perc_completed;
        /// <summary>
        /// Set only after a successful XML save; together with memoryCleared it decides whether
        /// closing warns about unsaved data.
        /// </summary>
        private bool Data_Saved;
        private bool memoryCleared;
        /// <summary>
        /// Device connection used here only to start the memory reset; the clear button checks it
        /// for null before use.
        /// </summary>
        private microsensys.MPC.Communication m_COMM;
        /// <summary>
        /// Table view of the loaded datasets, null until AddNewDataSet runs; the close handler
        /// treats null as nothing loaded.
        /// </summary>
        private DataSetCollection m_Data;
        /// <summary>
        /// The list handed to SaveToXML; replaced by an empty list after clearing, so a later save
        /// reports no data.
        /// </summary>
        private DatasetList DataSetList;
        
        public Form_Dataset(microsensys.MPC.Communication _comm)
        {
            m_COMM = _comm;
            // Create this window's main graphics
            InitializeComponent();

            button_Save.IsEnabled = false;
            perc_completed = 0;
            Data_Saved = false;
            memoryCleared = false;
            DataSets.Label_Status.Content = "";
            // Starting with an empty list lets the save button report no data instead of failing
            // when nothing was loaded.
            DataSetList = new DatasetList();
        }

        /// <summary>
        /// Expects m_Data to have been set by AddNewDataSet; one caller checks it for null, the
        /// other runs only after a non-empty list was saved. The table is cleared and the view
        /// refreshed before the list is swapped out.
        /// </summary>
        private void ClearData()
        {
            m_Data.Clear();
            lvwMain.Refresh();
            DataSetList = new DatasetList();

        }

        private void DataSets_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A progress value strictly between 0 and 100 means a load is running; at exactly 0 or
            // 100 this prompt is skipped. Yes lets the window close with DialogResult true, No
            // cancels the close.
            if (Completed<100 && Completed>0)
            {
                MessageBoxResult result1 = MessageBox.Show("The loading will be cancelled. Will you sure close the window?",
                    "Attention", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result1 == MessageBoxResult.Yes)
                {
                    e.Cancel = false;
                    this.DialogResult = true;

                }
                else
                {
                    e.Cancel = true;
                    this.DialogResult = false;
                }
            }
            else if (!Data_Saved && m_Data!=null && !memoryCleared)
            {
                // Reached when no load is running: warns only if data was loaded, not yet saved
                // and the device memory was not reset through the clear button.
                MessageBoxResult _result = MessageBox.Show("The DataSet haven't been saved. Will you sure close the window?",
                    "Attention", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (_result == MessageBoxResult.Yes)
                {
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        private void button_ButtonClicked(object sender, EventArgs e)
        {
            // Files go into a fixed subfolder of the documents folder; SaveToXML appends another
            // separator and creates the folder if it is missing.
            string _savePath = Folder.SpecialFolders.MicrosensysDocuments + "iID® MPCDataLoad - Garviza\\";
            string _resultString = null;

            // Checked before the confirmation, so an empty list, including the fresh one left by
            // ClearData, ends here without writing a file.
            if (DataSetList.Count()==0)
            {
                MessageBox.Show("No Data to save","No Data");
                return;
            }
            MessageBoxResult result = MessageBox.Show("The DataSets will be save and it will be delete. Are you sure?",
                "Save File", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // Save data to XML
                bool _saved = SaveToXML(_savePath, DataSetList, ref _resultString);
                // The list is cleared after the result message, and only when the file was saved.
                MessageBox.Show(_resultString, "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                // The same result text goes to the trace log whether the save succeeded or failed.
                Tracer.WriteLine(_resultString);
                if (_saved)
                {
                    ClearData();
                }
            }
            else
            {
                MessageBox.Show("Not file save", "Information", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        private void dataGrid_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking the list toggles the window between maximized and normal, then
            // refreshes the list view.
            if (DataSets.WindowState == WindowState.Maximized)
            {
                DataSets.WindowState = WindowState.Normal;
            }
            else
            {
                DataSets.WindowState = WindowState.Maximized;
            }
            lvwMain.Refresh();
        }

        private void button_Clear_Click(object sender, RoutedEventArgs e)
        {
            // Confirming clears the shown data and starts the device reset; declining closes the
            // window by setting DialogResult.
            MessageBoxResult result = MessageBox.Show("The device memory will be deleted. Are you sure?", "Information", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
            if (result == MessageBoxResult.Yes)
            {
                Label_Status.Content = "Reseting memory. Please wait a few minutes...";
                if (m_Data != null)
                {
                    ClearData();
                }
                if (m_COMM != null)
                {
                    // The flag is set before the reset starts, so closing afterwards does not warn
                    // about unsaved data; without a connection the local data is still cleared but
                    // the flag stays false.
                    memoryCleared = true;
                    m_COMM.StartResetMPCMemory();
                }
            }
            else
            {
                DialogResult = true;
            }
        }

        /// <summary>
        /// Add a new DataSet to the List.
        /// </summary>
        public void AddNewDataSet(DatasetList dsList)
        {
            try
            {
                // The collection exposes the list as a table for display; the list itself is kept
                // too, because SaveToXML reads Dataset and Entry objects rather than table rows.
                m_Data = new DataSetCollection(dsList);
                DataSetList = dsList;

                GridView _gridview = new GridView();
                // get the columns from the dataset to create the datagrid 
                foreach (DataColumn column in m_Data.DataSets.Columns)
                {
                    GridViewColumn _column = new GridViewColumn();

                    // Columns whose name contains Operation get a fixed width of 400; the others
                    // keep the default automatic width.
                    if (column.ColumnName.Contains("Operation"))
                    { 
                         
                        _column.Width = 400;
                    }
                    // Each column binds to the row field of the same name, so headers and bindings
                    // follow the table's columns.
                    _column.DisplayMemberBinding = new Binding(column.ColumnName);
                    _column.Header = column.ColumnName;
                    _gridview.Columns.Add(_column);
                }

                _gridview.AllowsColumnReorder = false;
                lvwMain.View = _gridview;
                // The table becomes the DataContext and the empty Binding makes ItemsSource follow
                // it, so the rows come from m_Data.DataSets.
                lvwMain.DataContext = m_Data.DataSets;
                lvwMain.SetBinding(ItemsControl.ItemsSourceProperty, new Binding());
            }
            catch (Exception error)
            {
                // Failures while building the view are shown rather than rethrown, so m_Data and
                // DataSetList may already hold the new list.
                MessageBox.Show("Error adding new DataSet" + error.Message.ToString(), "Exception");
            }
        }

        /// <summary>
        /// This function will save all datasets to an XML file.
        /// </summary>
        /// <param name="_path">The folder where the XML file is saved.</param>
        /// <param name="_datasetList">A mpc DataSet List containing the datasets to be saved.</param>
        /// <param name="_resultString">A string that shows the result.</param>
        /// <returns>The resultString will show either an error or the path where the file is saved.</returns>
        public bool SaveToXML(string _path, DatasetList _datasetList, ref string _resultString)
        {
            DatasetList_Garviza dl=new DatasetList_Garviza();
            // The name joins the reader ID with the current time to the second, so two saves
            // within the same second produce the same name, which is when the branch below runs.
            string _save = GlobalVar.ReaderID + "_"+DateTime.Now.ToString("yyyy-MM-dd_HH_mm_ss") + ".xml";
            string _savePath = _path + "\\";
            _resultString = "";
            if (!Folder.Exists(_savePath))
            {
                Folder.Create(_savePath);
            }

            /*
             * if the file exists and should not be overwritten, copy it to its name with
             * the first unused index added, and save the new file under the name
             */
            if (File.Exists(_savePath + _save))
            {
                MessageBoxResult result = MessageBox.Show("The file exist, would you like overwrite it?",
                    "Information", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.No)
                {
                    // Example: if X.xml exists and the user answers No, the path is cut to X, then
                    // at its last parenthesis if any; with X(1).xml already present the loop stops
                    // at 2, the old file is copied to X(2).xml and the new data is then saved
                    // under X.xml.
                    _savePath = _savePath + _save;
                    _savePath = _savePath.Substring(0, _savePath.LastIndexOf("."));
                    _savePath = _savePath.Contains("(") ? _savePath.Substring(0, _savePath.LastIndexOf("(")) : _savePath;
                    int count = 1;
                    while (File.Exists(String.Format(_savePath + "({0}).xml", count.ToString())))
                    {
                        count = count + 1;
                    }
                    _savePath=String.Format(_savePath + "({0}).xml", count.ToString());
                    try
                    {
                        System.IO.File.Copy(_path + "\\" + _save, _savePath);
                        // Resetting to the folder lets the save and the result message below use
                        // the plain file name again.
                        _savePath = _path + "\\";
                    }
                    catch
                    {
                        // A failed backup returns before anything is written, leaving the existing
                        // file as it was.
                        _resultString = "Error while saving XML file. Unable to backup original file.\r\n";
                        return false;
                    }
                }
            }
            try
            {
                // Each dataset yields one record, even if none of its entries match a handled
                // command.
                foreach (Dataset dataset in _datasetList.Datasets)
                {
                    T243_Info record = new T243_Info();
                    record.Timestamp = dataset.Timestamp.ToString("yyyy-MM-dd HH:mm:ss");
                    foreach (Entry entry in dataset.EntryList)
                    {
                        // Entries with a nonzero status are skipped, leaving the matching record
                        // fields at their defaults.
                        if (entry.Status == 0)
                        {
                            switch (entry.CMDInfo)
                            {
                                // RO Code entries and unknown commands add nothing to the record.
                                case "RO Code":
                                    break;
                                case "MNR":
                                    // Zero bytes are removed one at a time, searching again after
                                    // each removal until none remain, then the rest is decoded as
                                    // ASCII into Mess_stelle.
                                    Int32 l = entry.Data.IndexOf((byte)0);
                                    while (l >= 0)
                                    {
                                        entry.Data.RemoveAt(l);
                                        l = entry.Data.IndexOf((byte)0);
                                    }
                                       record.Mess_stelle = ASCII.FromByteArray(entry.Data.ToArray());
                                    break;
                                case "Sensor":
                                    // The text is tab-separated as value, unit and temperature:
                                    // for example 1.25, bar and " 23.4 C" give Druck 1.25 in bar
                                    // and Temperature 23.4 in °C, since the first six characters
                                    // of the third field are trimmed. Fewer than three fields or a
                                    // third field shorter than six characters throws, and the
                                    // outer catch turns that into a failed save.
                                    string sensorText = ASCII.FromByteArray(entry.Data.ToArray());
                                    string[] sensorFields = sensorText.Split('\t');
                                    record.Druck.Wert = sensorFields[0].Trim();
                                    record.Druck.Unit = sensorFields[1];
                                    record.Temperature.Wert = sensorFields[2].Substring(0, 6).Trim();
                                    // Any C in the third field selects Celsius; everything else is
                                    // taken as Fahrenheit.
                                    if (sensorFields[2].IndexOf("C") >= 0)
                                    {
                                        record.Temperature.Unit = "°C";
                                    }
                                    else
                                    {
                                        record.Temperature.Unit = "°F";
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    dl.Datasets.Add(record);
                }
                // On success the message reports the folder rather than the file name and
                // Data_Saved is set; when the serializer returns false, its result text is
                // replaced by a generic error naming the file.
                if (Serializer.XML.SaveToXML<DatasetList_Garviza>(_savePath + _save, dl, ref _resultString))
                {
                    _resultString = String.Format("The file have been save sucessfully. Saved path:{0}",_savePath);
                    Data_Saved = true;
                    return true;
                }
                _resultString = String.Format("Error: Unable to save XML file : {0}", _save);
                return false;
            }
            catch
            {
                _resultString = String.Format("Error: Unable to save XML file : {0}", _save);
                return false;
            }
        }
    }
}
