// Stand-in for DevExpress (which can't be had here): holds only what the project uses.
// Internal helper: reads rows and field values out of whatever the project binds
// (a DataTable/DataSet/DataView, a data source control such as SqlDataSource, a list of objects).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Web.UI;

namespace DevExpress.Internal
{
    internal static class DataRows
    {
        /// <summary>Selects the rows of a data source object, or of the data source control named by dataSourceId.</summary>
        public static List<object> Select(Control owner, object dataSource, string dataSourceId, string dataMember, out string[] fieldNames)
        {
            if (dataSource == null && !string.IsNullOrEmpty(dataSourceId))
            {
                dataSource = FindControl(owner, dataSourceId);
                if (dataSource == null)
                    throw new InvalidOperationException("The DataSourceID '" + dataSourceId + "' of '" + owner.ID + "' names no data source control.");
            }
            return Select(dataSource, dataMember, out fieldNames);
        }

        public static List<object> Select(object dataSource, string dataMember, out string[] fieldNames)
        {
            if (dataSource is IDataSource control)
            {
                // A data source control hands its data to a callback; a data reader is read there and closed.
                List<object> selected = null;
                string[] names = null;
                control.GetView(dataMember ?? string.Empty).Select(DataSourceSelectArguments.Empty, data =>
                {
                    selected = Read(data, out names);
                    (data as IDataReader)?.Close();
                });
                fieldNames = names ?? new string[0];
                return selected ?? new List<object>();
            }
            return Read(Resolve(dataSource, dataMember), out fieldNames);
        }

        static List<object> Read(IEnumerable data, out string[] fieldNames)
        {
            var rows = new List<object>();
            fieldNames = new string[0];
            if (data == null) return rows;
            foreach (object row in data) rows.Add(row);
            PropertyDescriptorCollection props = null;
            if (data is ITypedList typed) props = typed.GetItemProperties(null);
            else if (rows.Count > 0 && rows[0] != null && !(rows[0] is IDictionary)) props = TypeDescriptor.GetProperties(rows[0]);
            if (props != null)
            {
                fieldNames = new string[props.Count];
                for (int i = 0; i < props.Count; i++) fieldNames[i] = props[i].Name;
            }
            else if (rows.Count > 0 && rows[0] is IDictionary dict)
            {
                var names = new List<string>();
                foreach (object k in dict.Keys) names.Add(Convert.ToString(k, CultureInfo.InvariantCulture));
                fieldNames = names.ToArray();
            }
            return rows;
        }

        static IEnumerable Resolve(object dataSource, string dataMember)
        {
            if (dataSource == null) return null;
            if (dataSource is DataSet set)
            {
                if (set.Tables.Count == 0) return null;
                DataTable table = string.IsNullOrEmpty(dataMember) ? set.Tables[0] : set.Tables[dataMember];
                return table == null ? null : table.DefaultView;
            }
            if (dataSource is IListSource listSource) return listSource.GetList();
            if (dataSource is string) return new[] { dataSource };
            return dataSource as IEnumerable;
        }

        /// <summary>Looks for a control by ID in the naming containers around owner, nearest first.</summary>
        public static Control FindControl(Control owner, string id)
        {
            for (Control container = owner.NamingContainer; container != null; container = container.NamingContainer)
            {
                Control found = container.FindControl(id);
                if (found != null) return found;
            }
            return owner.Page == null ? null : owner.Page.FindControl(id);
        }

        /// <summary>The value of a field of a row (DataRowView, DataRow, dictionary or object property); null when absent.</summary>
        public static object GetValue(object row, string field)
        {
            if (row == null || string.IsNullOrEmpty(field)) return null;
            object value;
            if (row is DataRowView view)
                value = view.Row.Table.Columns.Contains(field) ? view[field] : null;
            else if (row is DataRow dataRow)
                value = dataRow.Table.Columns.Contains(field) ? dataRow[field] : null;
            else if (row is IDictionary dict)
                value = dict.Contains(field) ? dict[field] : null;
            else
            {
                PropertyDescriptor prop = TypeDescriptor.GetProperties(row).Find(field, true);
                value = prop == null ? null : prop.GetValue(row);
            }
            return value is DBNull ? null : value;
        }

        public static bool HasField(object row, string field)
        {
            if (row == null || string.IsNullOrEmpty(field)) return false;
            if (row is DataRowView view) return view.Row.Table.Columns.Contains(field);
            if (row is DataRow dataRow) return dataRow.Table.Columns.Contains(field);
            if (row is IDictionary dict) return dict.Contains(field);
            return TypeDescriptor.GetProperties(row).Find(field, true) != null;
        }

        /// <summary>Plain display text of a value: dates without a time part show as short dates.</summary>
        public static string Format(object value)
        {
            if (value == null) return string.Empty;
            if (value is DateTime date)
                return date.TimeOfDay == TimeSpan.Zero ? date.ToString("d", CultureInfo.CurrentCulture) : date.ToString(CultureInfo.CurrentCulture);
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>Parses a date typed by a user or written in a filter, in the current culture first, then invariant.</summary>
        public static bool TryParseDate(string text, out DateTime date)
        {
            text = (text ?? string.Empty).Trim();
            return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date)
                || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
        }

        /// <summary>Compares two values: as dates when either is a date, as numbers when both are numbers, else as text.</summary>
        public static int Compare(object a, object b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            if (a is DateTime || b is DateTime)
            {
                if (ToDate(a, out DateTime da) && ToDate(b, out DateTime db)) return da.CompareTo(db);
            }
            else if (a is bool || b is bool)
            {
                if (ToBool(a, out bool ba) && ToBool(b, out bool bb)) return ba.CompareTo(bb);
            }
            else if (ToNumber(a, out decimal na) && ToNumber(b, out decimal nb))
                return na.CompareTo(nb);
            return string.CompareOrdinal(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture));
        }

        static bool ToDate(object value, out DateTime date)
        {
            if (value is DateTime d) { date = d; return true; }
            return TryParseDate(Convert.ToString(value, CultureInfo.InvariantCulture), out date);
        }

        static bool ToBool(object value, out bool result)
        {
            if (value is bool b) { result = b; return true; }
            return bool.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), out result);
        }

        static bool ToNumber(object value, out decimal number)
        {
            switch (value)
            {
                case byte _: case sbyte _: case short _: case ushort _: case int _: case uint _:
                case long _: case ulong _: case float _: case double _: case decimal _:
                    try { number = Convert.ToDecimal(value, CultureInfo.InvariantCulture); return true; }
                    catch (OverflowException) { number = 0; return false; }
                case string s:
                    return decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out number);
            }
            number = 0;
            return false;
        }
    }
}
