// Stand-in for the reader SDK's Communication class and the reader it talks to. The reader is a
// device, so this plays one reader whose memory is a DatasetList XML file beside the program
// (ReaderMemory.xml): the reader is there while that file is.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using microsensys.DevTools.Serializer;
using microsensys.MPC.Contents;
using microsensys.MPC.Events;
using microsensys.MPC.Settings;

namespace microsensys.MPC
{
    public enum ReaderTypes
    {
        unknown,
        none,
        noreader,
        POCKETmini,
        POCKETwork,
        POCKETwork2017
    }

    public class Communication : IDisposable
    {
        public delegate void ReaderInformationEventHandler(object sender, ReaderInfoEventArgs e, MemoryEventArgs me);
        public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
        public delegate void ConversionEventHandler(object sender, ConversionEventInfo info, Dataset ds);

        public event ReaderInformationEventHandler ReaderInfoEvent;
        public event ProgressEventHandler ProgressEvent;
        public event ConversionEventHandler ConversionEvent;

        public bool ReadOnlyNewDatasets { get; set; }
        public bool ResetPointersAfterRead { get; set; }
        public int WaitTimeBetweenChecks { get; set; }

        private const int MemorySize = 100;
        private static readonly string MemoryFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ReaderMemory.xml");
        private readonly object m_MemoryLock = new object();
        private volatile bool m_Open;
        private volatile bool m_Cancel;
        private DateTime m_LastRead;

        public Communication(CommunicationSettings settings)
        {
            ReadOnlyNewDatasets = settings.ReadOnlyNewDatasets;
            ResetPointersAfterRead = settings.ResetPointersAfterRead;
            WaitTimeBetweenChecks = settings.WaitBetweenChecks;
        }

        public bool OpenCommunication()
        {
            m_Open = true;
            StartThread(CheckReader);
            return true;
        }

        public void StartReadContents()
        {
            m_Cancel = false;
            StartThread(ReadContents);
        }

        public void CancelReadOperation()
        {
            m_Cancel = true;
        }

        public void StartResetMPCMemory()
        {
            StartThread(ResetMemory);
        }

        /// <summary>
        /// Ends the checks without waiting on the thread, which may be waiting on the caller.
        /// </summary>
        public void Dispose()
        {
            m_Open = false;
        }

        private static void StartThread(ThreadStart work)
        {
            new Thread(work) { IsBackground = true }.Start();
        }

        private void CheckReader()
        {
            string lastReport = null;
            while (m_Open)
            {
                ReaderInfoEventArgs info = new ReaderInfoEventArgs { Type = ReaderTypes.noreader };
                MemoryEventArgs memory = new MemoryEventArgs();
                if (System.IO.File.Exists(MemoryFile))
                {
                    // This stub always reports the same fixed reader type, ID, battery, mode and
                    // script whenever the memory file exists, unlike the SDK, which reports the
                    // values of the reader actually attached.
                    info = new ReaderInfoEventArgs { Type = ReaderTypes.POCKETmini, ReaderID = 4711, BatteryStatus = "GOOD", Mode = "Logger", ScriptName = "Pressure and temperature" };
                    DatasetList datasets = LoadMemory();
                    memory.DatasetsTotal = datasets == null ? 0 : datasets.Count();
                    memory.LastRead = m_LastRead;
                    memory.DatasetMemSize = MemorySize;
                    memory.PercentageUsed = memory.DatasetsTotal * 100 / MemorySize;
                }
                string report = string.Join("|", info.Type, memory.DatasetsTotal, memory.LastRead.Ticks);
                if (report != lastReport && ReaderInfoEvent != null)
                    ReaderInfoEvent(this, info, memory);
                lastReport = report;
                Thread.Sleep(WaitTimeBetweenChecks);
            }
        }

        private void ReadContents()
        {
            if (!System.IO.File.Exists(MemoryFile))
            {
                RaiseConversion(ConversionEventInfo.FailedConversion, null);
                return;
            }
            DatasetList memory = LoadMemory();
            for (int tries = 1; memory == null; tries++)
            {
                RaiseProgress("Error", 0);
                if (tries == 3)
                    return;
                memory = LoadMemory();
            }

            RaiseConversion(ConversionEventInfo.StartConversion, null);
            Dataset[] toRead = memory.Datasets.Where(ds => !ReadOnlyNewDatasets || ds.Timestamp > m_LastRead).ToArray();
            if (toRead.Length == 0)
            {
                RaiseConversion(ConversionEventInfo.NoNewDataSet, null);
                return;
            }
            for (int i = 0; i < toRead.Length; i++)
            {
                if (m_Cancel)
                    return;
                RaiseProgress(string.Format("Reading DataSet {0} of {1}", i + 1, toRead.Length), (i + 1) * 100 / toRead.Length);
                RaiseConversion(ConversionEventInfo.AddedDataset, toRead[i]);
            }
            RaiseConversion(ConversionEventInfo.FinishConversion, null);
            m_LastRead = DateTime.Now;
            if (ResetPointersAfterRead)
                SaveMemory(new DatasetList());
        }

        private void ResetMemory()
        {
            RaiseProgress("Resetting memory", 0);
            if (System.IO.File.Exists(MemoryFile) && SaveMemory(new DatasetList()))
                RaiseProgress("Memory reset", 100);
            else
                RaiseProgress("Error", 0);
        }

        /// <summary>
        /// The reader's memory, or null when the file does not load.
        /// </summary>
        private DatasetList LoadMemory()
        {
            DatasetList memory = null;
            string result = null;
            lock (m_MemoryLock)
                return Serializer.XML.LoadFromXML(MemoryFile, ref memory, ref result) ? memory : null;
        }

        private bool SaveMemory(DatasetList memory)
        {
            string result = null;
            lock (m_MemoryLock)
                return Serializer.XML.SaveToXML(MemoryFile, memory, ref result);
        }

        private void RaiseProgress(string operation, int percentage)
        {
            if (ProgressEvent != null)
                ProgressEvent(this, new ProgressEventArgs { CurrentOperation = operation, TotalPercentage = percentage });
        }

        private void RaiseConversion(ConversionEventInfo info, Dataset ds)
        {
            if (ConversionEvent != null)
                ConversionEvent(this, info, ds);
        }
    }
}
