/*
 * Holds the records of a saved XML file as a list of datasets, each with a text timestamp, a
 * Mess_stelle, and a Druck and a Temperature value, each made of text and a unit.
 */
using System.Collections.Generic;

namespace iID_MPCDataLoad
{
    /// <summary>
    /// The records of a saved XML file, one a dataset.
    /// </summary>
    public class DatasetList_Garviza
    {
        public List<T243_Info> Datasets { get; set; } = new List<T243_Info>();
    }

    public class T243_Info
    {
        public string Timestamp { get; set; }
        public string Mess_stelle { get; set; }
        /// <summary>
        /// Both values start as empty objects, so a new dataset's Wert and Unit can be set without
        /// a null check.
        /// </summary>
        public T243_Value Druck { get; set; } = new T243_Value();
        public T243_Value Temperature { get; set; } = new T243_Value();
    }

    public class T243_Value
    {
        public string Wert { get; set; }
        public string Unit { get; set; }
    }
}
