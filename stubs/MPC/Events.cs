// Stand-in for the reader SDK's event arguments.
using System;

namespace microsensys.MPC.Events
{
    public class ReaderInfoEventArgs : EventArgs
    {
        public ReaderTypes Type { get; set; }
        public int ReaderID { get; set; }
        /// <summary>"LOW", "MEDIUM", "GOOD" or "PERFECT".</summary>
        public string BatteryStatus { get; set; }
        public string Mode { get; set; }
        public string ScriptName { get; set; }
    }

    public class MemoryEventArgs : EventArgs
    {
        public DateTime LastRead { get; set; }
        public int DatasetsTotal { get; set; }
        public int PercentageUsed { get; set; }
        public int DatasetMemSize { get; set; }
    }

    public class ProgressEventArgs : EventArgs
    {
        public string CurrentOperation { get; set; }
        public int TotalPercentage { get; set; }
    }

    public enum ConversionEventInfo
    {
        StartConversion,
        AddedDataset,
        FinishConversion,
        FailedConversion,
        NoNewDataSet
    }
}
