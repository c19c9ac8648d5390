// Stand-in for DevExpress (which can't be had here): holds only what the project uses.
// Chart series and their data filters. A series takes its points from the chart's data: one point
// per row that passes its DataFilters, the argument from ArgumentDataMember and the value from the
// first of ValueDataMembersSerializable (field names separated by ';').
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using DevExpress.Internal;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    /// <summary>How a series' data filters combine.</summary>
    public enum ConjunctionTypes
    {
        And = 0,
        Or = 1
    }

    /// <summary>How a data filter compares a row's value with its own.</summary>
    public enum DataFilterCondition
    {
        GreaterThanOrEqual,
        LessThanOrEqual
    }

    /// <summary>A condition on one column of the chart's data.</summary>
    public class DataFilter
    {
        public DataFilter(string columnName, string dataType, DataFilterCondition condition, object value)
        {
            ColumnName = columnName;
            DataType = string.IsNullOrEmpty(dataType) ? null : Type.GetType(dataType, false);
            Condition = condition;
            Value = value;
        }

        public string ColumnName { get; }

        public Type DataType { get; }

        public DataFilterCondition Condition { get; }

        public object Value { get; }

        internal bool Matches(object rowValue)
        {
            if (rowValue == null || Value == null) return false;
            object wanted = Value;
            if (DataType == typeof(DateTime) && !(wanted is DateTime))
            {
                if (!DataRows.TryParseDate(Convert.ToString(wanted), out DateTime date)) return false;
                wanted = date;
            }
            int c = DataRows.Compare(rowValue, wanted);
            return Condition == DataFilterCondition.GreaterThanOrEqual ? c >= 0 : c <= 0;
        }
    }

    /// <summary>The data filters of a series.</summary>
    public class DataFilterCollection : Collection<DataFilter>
    {
        public void AddRange(DataFilter[] filters)
        {
            foreach (DataFilter f in filters) Add(f);
        }
    }

    /// <summary>A series of a chart.</summary>
    public class Series
    {
        public string Name { get; set; }

        /// <summary>The field giving each point's argument.</summary>
        public string ArgumentDataMember { get; set; }

        /// <summary>The fields giving each point's values, separated by ';' (the first is shown).</summary>
        public string ValueDataMembersSerializable { get; set; }

        [DefaultValue(DefaultBoolean.Default)]
        public DefaultBoolean LabelsVisibility { get; set; } = DefaultBoolean.Default;

        [DefaultValue(ConjunctionTypes.And)]
        public ConjunctionTypes DataFiltersConjunctionMode { get; set; } = ConjunctionTypes.And;

        public DataFilterCollection DataFilters { get; } = new DataFilterCollection();

        /// <summary>The (argument, value) points of the series over the given rows.</summary>
        internal List<KeyValuePair<object, object>> Points(IEnumerable<object> rows)
        {
            string valueMember = (ValueDataMembersSerializable ?? string.Empty).Split(';')[0].Trim();
            var points = new List<KeyValuePair<object, object>>();
            foreach (object row in rows)
            {
                if (!PassesFilters(row)) continue;
                points.Add(new KeyValuePair<object, object>(DataRows.GetValue(row, ArgumentDataMember), DataRows.GetValue(row, valueMember)));
            }
            return points;
        }

        bool PassesFilters(object row)
        {
            if (DataFilters.Count == 0) return true;
            bool and = DataFiltersConjunctionMode == ConjunctionTypes.And;
            foreach (DataFilter f in DataFilters)
            {
                bool match = f.Matches(DataRows.GetValue(row, f.ColumnName));
                if (and && !match) return false;
                if (!and && match) return true;
            }
            return and;
        }
    }

    /// <summary>The series of a chart, by position or by name.</summary>
    public class SeriesCollection : Collection<Series>
    {
        public Series this[string name]
        {
            get
            {
                foreach (Series s in this)
                    if (s.Name == name) return s;
                return null;
            }
        }
    }
}
