// Stand-in for the reader SDK's dataset classes: what a reader stores, and a table of it to show.
using System;
using System.Collections.Generic;
using System.Data;
using microsensys.DevTools.Converter;

namespace microsensys.MPC.Contents
{
    public class Entry
    {
        public string CMDInfo { get; set; }
        /// <summary>0 is a good read.</summary>
        public int Status { get; set; }
        public List<byte> Data { get; set; } = new List<byte>();
    }

    public class Dataset
    {
        public DateTime Timestamp { get; set; }
        public List<Entry> EntryList { get; set; } = new List<Entry>();
    }

    public class DatasetList
    {
        public List<Dataset> Datasets { get; set; } = new List<Dataset>();

        public void Add(Dataset dataset)
        {
            Datasets.Add(dataset);
        }

        public int Count()
        {
            return Datasets.Count;
        }
    }

    /// <summary>
    /// A table with a row a dataset: its timestamp and a column for each entry kind, holding that
    /// entry's data as text.
    /// </summary>
    public class DataSetCollection
    {
        public DataTable DataSets { get; private set; }

        public DataSetCollection(DatasetList list)
        {
            DataSets = new DataTable("DataSets");
            DataSets.Columns.Add("Timestamp", typeof(DateTime));
            foreach (Dataset dataset in list.Datasets)
            {
                DataRow row = DataSets.NewRow();
                row["Timestamp"] = dataset.Timestamp;
                foreach (Entry entry in dataset.EntryList)
                {
                    if (!DataSets.Columns.Contains(entry.CMDInfo))
                        DataSets.Columns.Add(entry.CMDInfo, typeof(string));
                    row[entry.CMDInfo] = ASCII.FromByteArray(entry.Data.ToArray()).TrimEnd('\0');
                }
                DataSets.Rows.Add(row);
            }
        }

        public void Clear()
        {
            DataSets.Clear();
        }
    }
}
