// Stand-in for DevExpress (which can't be had here): holds only what the project uses.
// The report renderer can't be had here. This XtraReport is a plain holder: CreateDocument() writes
// out the report's data as text lines: the Text of each XRLabel field of the report class (in
// declaration order), then the rows of DataSource (DataMember) that pass FilterString (none when it
// can't be read).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Text;
using DevExpress.Internal;

namespace DevExpress.XtraReports.UI
{
    /// <summary>A text label of a report.</summary>
    public class XRLabel
    {
        public string Text { get; set; }
    }

    /// <summary>A report: labels and bound data, written out as plain text.</summary>
    public class XtraReport : Component
    {
        List<string> document;

        /// <summary>A filter on the data rows, e.g. "[MAWB] = '123' And [Date] Between(#2024-01-01#, #2024-01-31#)".</summary>
        public string FilterString { get; set; }

        /// <summary>The report's data: a DataTable/DataSet/DataView, a data source control, or any list of objects.</summary>
        public object DataSource { get; set; }

        public string DataMember { get; set; }

        /// <summary>Builds the report's document: its lines of text.</summary>
        public void CreateDocument()
        {
            var lines = new List<string>();
            for (Type t = GetType(); t != null && t != typeof(XtraReport); t = t.BaseType)
            {
                var labels = new List<string>();
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (typeof(XRLabel).IsAssignableFrom(f.FieldType) && f.GetValue(this) is XRLabel label && !string.IsNullOrEmpty(label.Text))
                        labels.Add(label.Text);
                lines.InsertRange(0, labels);
            }
            if (DataSource != null)
            {
                List<object> rows = DataRows.Select(DataSource, DataMember, out string[] fields);
                Criteria filter;
                try { filter = Criteria.Parse(FilterString); }
                catch (FormatException e) { lines.Add(e.Message); filter = null; }
                lines.Add(string.Join("\t", fields));
                foreach (object row in rows)
                {
                    if (filter == null || !filter.Matches(f => DataRows.GetValue(row, f))) continue;
                    var cells = new string[fields.Length];
                    for (int i = 0; i < fields.Length; i++) cells[i] = DataRows.Format(DataRows.GetValue(row, fields[i]));
                    lines.Add(string.Join("\t", cells));
                }
            }
            document = lines;
        }

        /// <summary>The document's lines, creating it first if needed.</summary>
        internal IList<string> DocumentLines
        {
            get
            {
                if (document == null) CreateDocument();
                return document;
            }
        }
    }
}
