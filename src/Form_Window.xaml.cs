/*
 * Runs the main window of a reader data loader. On load it reads or creates communication
 * settings, builds a Communication object from them, hooks its reader-info, progress and
 * conversion events and opens the port, exiting the process if that fails. Events from other
 * threads are re-invoked on the UI dispatcher and then update the reader picture, status label,
 * battery icon and a log text box. Loading datasets opens a modal Form_Dataset window, which the
 * progress and conversion handlers fill while converted datasets collect in listDataSets. Settings
 * edited in a dialog go to the Communication object at once and are written to the settings file
 * when the window closes.
 */
using microsensys.DevTools;
using microsensys.DevTools.Serializer;
using microsensys.MPC;
using microsensys.MPC.Contents;
using microsensys.MPC.Events;
using microsensys.MPC.Settings;
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Xml.Schema;

namespace iID_MPCDataLoad
{
    /// <summary>
    /// Interaction logic for Form_Window.xaml
    /// </summary>
    public partial class Form_Window : Window
    {
        #region Constructor
        public Form_Window()
        {
            InitializeComponent();
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            Title = GlobalVar.APPname;
            Tracer.Initialize(GlobalVar.APPname);
            // SetReaderImage swaps the picture only when the type differs from this tag, so a
            // first event reporting unknown or none leaves the picture as it is.
            this.ReaderImage.Tag = ReaderTypes.unknown;
            listDataSets = new DatasetList();
            loggingBox.Clear();
            this.button_LoadDataSets.IsEnabled = false;
            this.button_LoadDataSets.label_Title.Text = "Load";
            this.button_LoadDataSets.label_Description.Text = "DataSets";
            this.labelID.Content = string.Empty;
            // Counts progress reports that carry the error text; see m_comm_ProgressEvent.
            tries = 0;
        }
        #endregion

        #region MPCCommunication
        /// <summary>
        /// Created in MainWindow_Loaded and null until then, which is why InitializeReader and
        /// MainWindow_Closing check it before use.
        /// </summary>
        Communication m_comm;
        /// <summary>
        /// Local copies of three settings: filled from appSettings, changed by the settings dialog,
        /// and copied back into appSettings by SaveApplicationSettings.
        /// </summary>
        bool readOnlyNewDataSets;
        int WaitBetweenChecks;
        bool ResetPointersAfterRead;

        CommunicationSettings appSettings;
        /// <summary>
        /// The last reader info and memory snapshot accepted by UpdateInfoReader. Both are set
        /// together and cleared together, and both are null before the first event and after a
        /// noreader event.
        /// </summary>
        ReaderInfoEventArgs current_info;
        MemoryEventArgs current_data;
        /// <summary>
        /// Counts AddedDataset events of the running conversion. It is reset on FinishConversion
        /// and again after the dataset window closes.
        /// </summary>
        int counterReceived;
        int tries;

        /// <summary>
        /// Dataset window of the current load. It stays null until the first load, and the progress
        /// and conversion handlers write straight into its controls.
        /// </summary>
        private Form_Dataset DataSets;
        private DatasetList listDataSets;

        #endregion

        #region FormFunctions

        /// <summary>
        /// Settings must be loaded before the Communication object is built from them, and the
        /// three handlers are attached before InitializeReader opens the port.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Tracer.WriteLine("Loaded Window\n");
            current_info = null;
            current_data = null;

            // LoadApplicationSettings returns true when stored settings could not be loaded and
            // defaults were created and saved instead.
            if (LoadApplicationSettings())
            {
                MessageBox.Show("No exist Application Settings, will be load Default Settings.", "Load Settings", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

            this.m_comm = new Communication(appSettings);
            Tracer.WriteLine("Initializate varible Comunication\n");
            this.m_comm.ReaderInfoEvent += new Communication.ReaderInformationEventHandler(m_comm_ReaderInfoEvent);
            this.m_comm.ProgressEvent += new Communication.ProgressEventHandler(m_comm_ProgressEvent);
            this.m_comm.ConversionEvent += new Communication.ConversionEventHandler(m_comm_ConversionEvent);

            InitializeReader();

            this.WindowState = WindowState.Normal;

            this.Button_Info.Focus();
        }

        /// <summary>
        /// Settings are saved only when they were loaded, so closing before MainWindow_Loaded ran
        /// writes nothing; the tracer is disposed last so the earlier trace lines still reach it.
        /// </summary>
        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            if (this.m_comm != null)
                this.m_comm.Dispose();
            if (this.appSettings != null)
                SaveApplicationSettings();
            
            Tracer.WriteLine("Dispose Tracer and Exit.\n");
            Tracer.Dispose();
        }

        private void InitializeReader()
        {
            if (this.m_comm != null)
            {
                // If the port cannot be opened, an error is shown and the whole process ends with
                // exit code 0 instead of running without a port.
                if (this.m_comm.OpenCommunication())
                {
                    // Assigns rather than appends, so the port message replaces anything already
                    // in the log.
                    this.loggingBox.Text = string.Format("{0}: OPEN Port succesfully. \n", DateTime.Now.ToLongTimeString());
                    Tracer.WriteLine("OPEN Port succesfully. \n");
                }
                else
                {
                    MessageBox.Show("Bitte überprüfen Sie die Einstellungen in dem Reader Connection Tool\r\nDie Anwendung wird nun beendet", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    Environment.Exit(0);
                }

            }
        }
        /// <summary>
        /// Show the Image Of the connected Reader
        /// </summary>
        private void SetReaderImage(ReaderTypes _reader, int _readerID)
        {
            Uri resourceUri = null;

            // The bitmap is reloaded only when the type changes. For example, two events for the
            // same type but different reader IDs leave the picture untouched.
            if ((ReaderTypes)this.ReaderImage.Tag != _reader)
            {
                this.ReaderImage.Tag = _reader;

                switch (_reader)
                {
                    case ReaderTypes.POCKETmini:
                        resourceUri = new Uri(@"\Pictures\POCKETmini.png", UriKind.Relative);
                        break;
                    case ReaderTypes.POCKETwork:
                        resourceUri = new Uri(@"\Pictures\POCKETwork.png", UriKind.Relative);
                        break;
                    case ReaderTypes.POCKETwork2017:
                        resourceUri = new Uri(@"\Pictures\POCKETwork_2017.png", UriKind.Relative);
                        break;
                    case ReaderTypes.none:
                    case ReaderTypes.unknown:
                        resourceUri = new Uri(@"\Pictures\emptyReader.png", UriKind.Relative);
                        break;
                    case ReaderTypes.noreader:
                        resourceUri = new Uri(@"\Pictures\230x290_noReader2.png", UriKind.Relative);
                        break;

                    // Any type not listed clears the picture.
                    default:
                        resourceUri = null;
                        break;
                }

                if (resourceUri != null)
                    ReaderImage.Source = new BitmapImage(resourceUri);
                else
                    ReaderImage.Source = null;
            }
        }

        private void m_comm_ProgressEvent(object sender, ProgressEventArgs e)
        {
            try
            {
                // A call from another thread is forwarded synchronously through Dispatcher.Invoke
                // to this same method and then returns, so the code below always runs on the UI
                // thread.
                if (!Dispatcher.Thread.Equals(Thread.CurrentThread))
                {
                    Dispatcher.Invoke(new Communication.ProgressEventHandler(m_comm_ProgressEvent), sender, e);
                    return;
                }
                // Progress is shown only in the dataset window; any exception while updating it is
                // traced by the catch below and otherwise ignored.
                DataSets.Label_Status.Content = e.CurrentOperation;

                // Counts reports whose operation text equals GlobalVar.Error. On the third one the
                // counter restarts at zero and the Clear button is shown and focused, so reports
                // 3, 6, 9 and so on each reveal it.
                if (string.Compare(GlobalVar.Error, e.CurrentOperation) == 0)
                {
                    tries++;
                    if (tries == 3)
                    {
                        tries = 0;
                        DataSets.button_Clear.Visibility = Visibility.Visible; DataSets.button_Clear.Focus();
                    }
                }

                // Only a default branch exists, so every report, error reports included, updates
                // the percentage label and the bar.
                switch (e.CurrentOperation)
                {
                    default:
                        DataSets.CustomProgressBar.label_Percent.Content = string.Format("{0}% Completed", e.TotalPercentage);
                        DataSets.CustomProgressBar.ProgressBar.Value = e.TotalPercentage;
                        break;
                }
            }
            catch (Exception ex)
            {
                Tracer.WriteLine("Exception found" + ex.Message.ToString() + ". \n");
            }
        }
        /// <summary>
        /// Uses the same dispatcher forwarding as the progress handler. StartConversion disables
        /// the load button, and each AddedDataset appends to listDataSets and counts it.
        /// FinishConversion hands the whole list to the dataset window, reports the count and
        /// enables saving.
        /// </summary>
        private void m_comm_ConversionEvent(object sender, ConversionEventInfo info, Dataset ds)
        {
            try
            {


                if (!Dispatcher.Thread.Equals(Thread.CurrentThread))
                {
                    Dispatcher.Invoke(new Communication.ConversionEventHandler(m_comm_ConversionEvent), sender, info, ds);
                    return;
                }
                else
                {
                    Tracer.WriteLine(info.ToString());
                    switch (info)
                    {
                        case ConversionEventInfo.StartConversion:
                            this.button_LoadDataSets.IsEnabled = false;
                            AddInfoToLog("Start Load DataSets");
                            break;
                        case ConversionEventInfo.AddedDataset:

                            listDataSets.Add(ds);

                            counterReceived++;
                            break;
                        case ConversionEventInfo.FinishConversion:
                            DataSets.AddNewDataSet(listDataSets);
                            // After three AddedDataset events this reads "Conversion COMPLETED (3
                            // DataSet received)".
                            DataSets.Label_Status.Content = string.Format("Conversion COMPLETED ({0} DataSet received)", counterReceived);
                            AddInfoToLog(string.Format("Read {0} DataSets", counterReceived));

                            // Only the counter is reset here; listDataSets keeps its contents
                            // until button_LoadDataSets_ButtonClicked replaces it after the window
                            // closes.
                            counterReceived = 0;
                            DataSets.button_Save.IsEnabled = true;
                            break;

                        case ConversionEventInfo.FailedConversion:
                            // An active dataset window is closed after the user confirms there is
                            // no reader. The status text and log entry after this block are
                            // written in either case.
                            if (DataSets != null)
                            {
                                if (DataSets.IsActive)
                                {
                                    DataSets.Label_Status.Content = "Failed Conversion.No Reader Detect";
                                    AddInfoToLog("DataSets read failed");
                                    MessageBoxResult m = MessageBox.Show("The DataSet Window will be Closed,there isn't any connected reader", "Information", MessageBoxButton.OK, MessageBoxImage.Error);
                                    if (m == MessageBoxResult.OK)
                                    {
                                        DataSets.Close();
                                    }
                                }
                            }
                            DataSets.Label_Status.Content = "Failed Conversion.No Reader Detect";
                            AddInfoToLog("DataSets read failed");
                            break;
                        case ConversionEventInfo.NoNewDataSet:
                            MessageBox.Show("No new Dataset to read ", "NoDataSet", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            loggingBox.AppendText(string.Format("{0}: {1}\r\n", DateTime.Now.ToLongTimeString(), "No new dataset to read"));
                            Tracer.WriteLine("No new dataset to read");
                            // Forces the bar to its maximum and the label to 100%, so the window
                            // shows completion when there was nothing to read.
                            DataSets.CustomProgressBar.ProgressBar.Value = DataSets.CustomProgressBar.ProgressBar.Maximum;
                            DataSets.CustomProgressBar.label_Percent.Content = string.Format("100% Completed");
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.WriteLine(" Exception found" + ex.Message.ToString() + ". \n");
            }
        }
        private void m_comm_ReaderInfoEvent(object sender, ReaderInfoEventArgs e, MemoryEventArgs me)
        {
            try
            {
                // Uses the same dispatcher forwarding as the other handlers. The display is always
                // updated on the first event, on the first event after a noreader reset, and on
                // every noreader event. Otherwise it is updated only when ChangeInformation finds
                // a difference; if none is found the method returns before touching the picture.
                if (!Dispatcher.Thread.Equals(Thread.CurrentThread))
                {
                    Dispatcher.Invoke(new Communication.ReaderInformationEventHandler(m_comm_ReaderInfoEvent), sender, e, me);
                    return;
                }
                else
                {
                    Tracer.WriteLine(e.Type.ToString() + " Founded. \n");
                    // The && binds tighter than ||, so this reads as (both snapshots null) or
                    // (type is noreader).
                    if (current_data == null && current_info == null || e.Type == ReaderTypes.noreader)
                    {
                        UpdateInfoReader(e, me);
                    }
                    else
                    {
                        if (ChangeInformation(e, me))
                        {
                            UpdateInfoReader(e, me);
                        }
                        else
                        {
                            return;
                        }
                    }
                    SetReaderImage(e.Type, e.ReaderID);
                    this.Refresh();
                }
            }
            catch (Exception ex)
            {
                Tracer.WriteLine(" Exception found" + ex.Message.ToString() + ". \n");
            }
        }

        private void UpdateInfoReader(ReaderInfoEventArgs _e, MemoryEventArgs _me)
        {
            // The event data becomes the new snapshot before branching, so later ChangeInformation
            // calls compare against it; GlobalVar.ReaderID is updated for every accepted event,
            // noreader included.
            current_data = _me;
            current_info = _e;
            GlobalVar.ReaderID = current_info.ReaderID;

            switch (current_info.Type)
            {
                case ReaderTypes.POCKETmini:
                case ReaderTypes.POCKETwork:
                case ReaderTypes.POCKETwork2017:
                    // Raises the priority of the current thread, which is the UI thread because
                    // the handlers dispatch there; nothing in this window lowers it again.
                    Thread.CurrentThread.Priority = ThreadPriority.Highest;
                    this.button_LoadDataSets.IsEnabled = true;
                    AddInfoToLog("READER FOUND");
                    //Logging Info Reader
                    AddReadInfoToLog(current_info, current_data);

                    RefreshStatusLabel(current_info.Type, current_info.ReaderID, current_info.BatteryStatus, Brushes.LightGreen);
                    AddInfoToLog("Read Info Reader Completed");
                    this.button_LoadDataSets.Focus();
                    break;
                case ReaderTypes.unknown:
                case ReaderTypes.none:
                    AddInfoToLog(current_info.Type.ToString());
                    RefreshStatusLabel(this.current_info.Type, current_info.ReaderID, current_info.BatteryStatus, Brushes.Yellow);
                    break;
                case ReaderTypes.noreader:
                    // Closes an active dataset window and disables loading. It then shows reader
                    // ID 0 with an empty battery string, which selects the unknown icon. Clearing
                    // both snapshots makes the next event of any type update the display in full.
                    if (this.DataSets != null)
                    {
                        if (DataSets.IsActive)
                        {
                            DataSets.Label_Status.Content = "Failed Conversion.No Reader Detect";
                            AddInfoToLog("DataSets read failed");
                            MessageBoxResult m = MessageBox.Show("The DataSet Window will be Closed,there isn't any connected reader", "Information", MessageBoxButton.OK, MessageBoxImage.Error);
                            if (m == MessageBoxResult.OK)
                            {
                                DataSets.Close();
                            }
                        }
                    }
                    this.button_LoadDataSets.IsEnabled = false;
                    AddInfoToLog(current_info.Type.ToString());
                    // The label reads "0 (noreader)" here.
                    RefreshStatusLabel(ReaderTypes.noreader, 0, "",Brushes.Tomato);
                    this.current_data = null;
                    this.current_info = null;
                    break;
            }
        }

        #endregion


        /// <summary>
        /// Load a Dataset List from an existing XML file
        /// </summary>
        /// <param name="_path">Full path with which the DatasetList should be loaded</param>
        /// <param name="_datasetList">Loaded DatasetList if operation was succesful</param>
        /// <param name="_resultString">Returns any string that describes the state of the executed operation.</param>
        /// <returns>True if a valid XML file could be found and loading was succesful, false otherwise.</returns>
        public bool LoadFromXML(string _path, ref DatasetList _datasetList, ref string _resultString)
        {
            // Returns false with an empty result string when the file does not exist. It also
            // returns false, with an error message, when the serializer reports failure or throws.
            // On success the result string is whatever the serializer set.
            _resultString = "";
            if (!File.Exists(_path))
                return false;

            try
            {
                if (Serializer.XML.LoadFromXML<DatasetList>(_path, ref _datasetList, ref _resultString))
                    return true;
                else
                {
                    _resultString = string.Format("Error: Unable loading datasets from {0}", _path);
                    return false;
                }
            }
            catch
            {
                _resultString = string.Format("Error: Unable loading datasets from {0}", _path);
                return false;
            }
        }

        /// <summary>
        /// Creates a new XMLDocument object
        /// </summary>
        /// <param name="_xmldoc">A new, empty XMLDocument object</param>
        /// <param name="_header">Root element of the new XMLDocument object</param>
        public static void CreateNewXMLDoc(ref XmlDocument _xmldoc, string _header)
        {
            // An empty header becomes a root element named XML.
            _header = _header == "" ? "XML" : _header;
            _xmldoc = new XmlDocument();
            XmlDeclaration xmldecl = _xmldoc.CreateXmlDeclaration("1.0", "UTF-16", "");
            XmlSchema xs = new XmlSchema();
            XmlElement rootNode = _xmldoc.CreateElement("", _header, "");
            _xmldoc.Schemas.Add(xs);
            _xmldoc.AppendChild(rootNode);
            // The declaration is inserted before the root after the root has been appended, so it
            // ends up as the first node of the document.
            _xmldoc.InsertBefore(xmldecl, rootNode);
        }

        /// <summary>
        /// Add an string like time trigger or number of dataset to read to the textbox logging
        /// </summary>
        /// <param name="_logString">Info that you want to set in the logging textbox</param>
        private void AddInfoToLog(string _logString)
        {
            try
            {
                // Each entry starts with a 24-hour time, for example "14:05:09: READER FOUND"; any
                // exception is swallowed so logging does not interrupt the caller.
                String time = DateTime.Now.ToString("HH:mm:ss");
                loggingBox.AppendText(string.Format("{0}: {1}\n", time, _logString));
                loggingBox.ScrollToEnd();
            }
            catch (Exception)
            {
                
                
            }
        }

        /// <summary>
        /// Add all the information to the textbox logging,show all the information that the Reader have
        /// </summary>
        /// <param name="_info">Information about the Reader</param>
        /// <param name="_mem">Memory Content Information about the Reader</param>
        private void AddReadInfoToLog(ReaderInfoEventArgs _info, MemoryEventArgs _mem)
        {
            try
            {
                loggingBox.AppendText(string.Format("\tReader Type: {0}\n", _info.Type.ToString()));
                loggingBox.AppendText(string.Format("\tReader ID: {0}\n", _info.ReaderID));
                loggingBox.AppendText(string.Format("\tCurrent mode: {0}\n ", _info.Mode));
                loggingBox.AppendText(string.Format("\tBattery: {0}\n ", _info.BatteryStatus));
                loggingBox.AppendText(string.Format("\tFunction Name: {0}\r\n ", _info.ScriptName));
                // Read dates in the year 2000 or earlier, such as DateTime.MinValue, count as no
                // recorded read and are shown as No-Info.
                if (_mem.LastRead.Year > 2000)
                {
                    loggingBox.AppendText(string.Format("\tLast Read: {0}\n", _mem.LastRead.ToString("yyyy-MM-dd HH:mm:ss")));
                }
                else
                {
                    loggingBox.AppendText(string.Format("\tLast Read: No-Info\n"));
                }
                loggingBox.AppendText(string.Format("\tDatasets: {0}\n", _mem.DatasetsTotal.ToString()));
                loggingBox.AppendText(string.Format("\tPercentage used: {0}\n", _mem.PercentageUsed.ToString()));
                loggingBox.AppendText(string.Format("\tTotal Memory: {0}\n", _mem.DatasetMemSize.ToString()));
                loggingBox.ScrollToEnd();
            }
            catch (Exception)
            {


            }
        }

        /// <summary>
        /// Load an XML file the the config of the Application
        /// </summary>
        private bool LoadApplicationSettings()
        {
            // Returns true only when defaults were created because loading returned false. An
            // exception is traced and leaves the result false and the three local settings
            // unchanged.
            bool tosave = false;
            try
            {
                Tracer.WriteLine("Load Application Settings\n");
                if (!Serializer.XML.SaveSettings.Load<CommunicationSettings>(GlobalVar.APPname, ref appSettings))
                {
                    //Application Setting don't exist
                    appSettings = new CommunicationSettings();
                    Serializer.XML.SaveSettings.Save<CommunicationSettings>(GlobalVar.APPname, appSettings);
                    tosave = true;
                }

                readOnlyNewDataSets = appSettings.ReadOnlyNewDatasets;
                ResetPointersAfterRead = appSettings.ResetPointersAfterRead;
                WaitBetweenChecks = appSettings.WaitBetweenChecks;
            }
            catch (Exception ex)
            {
                Tracer.WriteLine("Exception Loading Settings" + ex.Message.ToString() + "\n");
            }
            
            return tosave;
        }


        /// <summary>
        /// Save an XML file the the config of the Application
        /// </summary>
        private void SaveApplicationSettings()
        {
            // The settings dialog updates only the local fields and m_comm, so their values are
            // copied back into appSettings before it is saved.
            appSettings.ReadOnlyNewDatasets = readOnlyNewDataSets;
            appSettings.ResetPointersAfterRead = ResetPointersAfterRead;
            appSettings.WaitBetweenChecks = WaitBetweenChecks;
            Serializer.XML.SaveSettings.Save<CommunicationSettings>(GlobalVar.APPname, appSettings);
            Tracer.WriteLine("Application Setting Saved. \n");
        }

        private void button_LoadDataSets_ButtonClicked(object sender, EventArgs e)
        {
            try
            {
                Tracer.WriteLine("Load DataSet pressed\n");

                // A new dataset window is created for each load, and reading starts before
                // ShowDialog blocks, so events arriving during the modal dialog fill it. When the
                // dialog returns true the running read is cancelled. In every case the counter and
                // list are reset and the button is re-enabled for the next load.
                DataSets = new Form_Dataset(this.m_comm);
                DataSets.Owner = this;
                if (m_comm!=null)
                    this.m_comm.StartReadContents();
                if (DataSets.ShowDialog() == true)
                    m_comm.CancelReadOperation();
                counterReceived = 0;
                this.listDataSets = new DatasetList();
                this.button_LoadDataSets.IsEnabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception" + ex.Message, "Exception");
            }
               

        }
        
        private void Button_Info_Click(object sender, RoutedEventArgs e)
        {
           // Opens the information dialog modally, centred on this window, with the application
           // name and version.
           Info_Window info = new Info_Window { Owner = this, WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner, SWName = GlobalVar.APPname, CurrentVersion = GlobalVar.APPVersion };
            info.ShowDialog();
            Tracer.WriteLine("Show Information Dialog. \n");
        }

        private void Button_Settings_Click(object sender, RoutedEventArgs e)
        {
           Form_Settings setting= new Form_Settings();
            setting.Owner = this;
            setting.ReadNewDatasets = this.readOnlyNewDataSets;
            setting.ResetPoint = this.ResetPointersAfterRead;
            // The dialog edits the wait time as text.
            setting.TimetoWait = this.WaitBetweenChecks.ToString();
            setting.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            // After OK the text is parsed with Convert.ToInt32, so a non-numeric value throws at
            // that point. New values take effect on m_comm immediately but reach the settings file
            // only when the window closes.
            if (setting.ShowDialog() == true)
            {
                this.readOnlyNewDataSets = setting.ReadNewDatasets;
                this.ResetPointersAfterRead = setting.ResetPoint;
                this.WaitBetweenChecks = Convert.ToInt32( setting.TimetoWait);
                m_comm.ReadOnlyNewDatasets = this.readOnlyNewDataSets;
                m_comm.ResetPointersAfterRead = this.ResetPointersAfterRead;
                m_comm.WaitTimeBetweenChecks = this.WaitBetweenChecks;
            }
        }      

        private void RefreshStatusLabel(ReaderTypes _type, int _readerID, string _akku, Brush _color)
        {
            // Shows the ID and then the type, for example "1234 (unknown)". The battery text must
            // match one of four upper-case values exactly; anything else, an empty string
            // included, shows the unknown icon.
            labelID.Content = string.Format("{0} ({1})", _readerID.ToString(), _type.ToString());
            switch (_akku) 
            {
                case "LOW":
                    StatusAkku.Source = new BitmapImage(new Uri(@"/Resources/BatteryLOW.ico", UriKind.Relative));
                    break;
                case "MEDIUM":
                    StatusAkku.Source = new BitmapImage(new Uri(@"/Resources/BatteryMEDIUM.ico", UriKind.Relative));
                    break;
                case "GOOD":
                    StatusAkku.Source = new BitmapImage(new Uri(@"/Resources/BatteryGOOD.ico", UriKind.Relative));
                    break;
                case "PERFECT":
                    StatusAkku.Source = new BitmapImage(new Uri(@"/Resources/BatteryPERFECT.ico", UriKind.Relative));
                    break;
                default:
                    StatusAkku.Source = new BitmapImage(new Uri(@"/Resources/UNKNOWN.ico", UriKind.Relative));
                    break;
            }
            StatusLabel_Color.Background = _color;
        }
        private Boolean ChangeInformation(ReaderInfoEventArgs _e, MemoryEventArgs _me) 
        {
            // Returns true on the first field that differs from the stored snapshot. On the memory
            // side it compares only the dataset total and the last-read time, so a change in
            // percentage used or memory size alone does not refresh the display. Both snapshots
            // are non-null here, because the caller reaches this only when they are set.
            return ( _e.BatteryStatus != current_info.BatteryStatus
                  || _e.Mode != current_info.Mode
                  || _e.ReaderID != current_info.ReaderID
                  || _e.ScriptName != current_info.ScriptName
                  || _e.Type != current_info.Type
                  || _me.DatasetsTotal != current_data.DatasetsTotal
                  || _me.LastRead != current_data.LastRead);
        }
    }
}
