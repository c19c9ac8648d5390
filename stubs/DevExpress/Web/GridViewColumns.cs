// Stand-in for DevExpress (which can't be had here): holds only what the project uses.
// The grid's columns. Markup lists them in <Columns>; a data column shows the field named by
// FieldName. A data column whose field is not in the bound data is unbound: its values come
// from the grid's CustomUnboundColumnData event.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Web.UI;

namespace DevExpress.Web
{
    /// <summary>A column of an ASPxGridView.</summary>
    public abstract class GridViewColumn
    {
        string caption;

        internal ASPxGridView Grid { get; set; }

        /// <summary>The header text.</summary>
        public string Caption
        {
            get { return caption ?? DefaultCaption; }
            set { caption = value; }
        }

        internal virtual string DefaultCaption => Name ?? string.Empty;

        /// <summary>A name to find the column by in Columns[...].</summary>
        public string Name { get; set; }

        [DefaultValue(true)]
        public bool Visible { get; set; } = true;
    }

    /// <summary>The sort direction of a column.</summary>
    public enum ColumnSortOrder
    {
        None = 0,
        Ascending = 1,
        Descending = 2
    }

    /// <summary>A column showing a field of the bound rows.</summary>
    public class GridViewDataColumn : GridViewColumn
    {
        public GridViewDataColumn() { }

        public GridViewDataColumn(string fieldName) { FieldName = fieldName; }

        /// <summary>The field whose values the column shows.</summary>
        public string FieldName { get; set; }

        internal override string DefaultCaption => FieldName ?? Name ?? string.Empty;

        /// <summary>Sorts the grid by this column, ascending, after the columns it already sorts by.</summary>
        public void SortAscending() => Grid?.SortBy(this, ColumnSortOrder.Ascending);

        /// <summary>Sorts the grid by this column, descending, after the columns it already sorts by.</summary>
        public void SortDescending() => Grid?.SortBy(this, ColumnSortOrder.Descending);
    }

    /// <summary>A data column for text (markup).</summary>
    public class GridViewDataTextColumn : GridViewDataColumn
    {
    }

    /// <summary>A data column for dates (markup).</summary>
    public class GridViewDataDateColumn : GridViewDataColumn
    {
    }

    /// <summary>A button in a command column; clicking it raises the grid's CustomButtonCallback with its ID.</summary>
    public class GridViewCommandColumnCustomButton
    {
        public string ID { get; set; }

        public string Text { get; set; }
    }

    /// <summary>The custom buttons of a command column.</summary>
    public class GridViewCommandColumnCustomButtonCollection : Collection<GridViewCommandColumnCustomButton>
    {
    }

    /// <summary>A column of buttons shown in every row.</summary>
    [ParseChildren(true)]
    public class GridViewCommandColumn : GridViewColumn
    {
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridViewCommandColumnCustomButtonCollection CustomButtons { get; } = new GridViewCommandColumnCustomButtonCollection();
    }

    /// <summary>The columns of a grid. The string indexer finds a column by FieldName, then Name, then Caption.</summary>
    public class GridViewColumnCollection : Collection<GridViewColumn>
    {
        readonly ASPxGridView grid;

        internal GridViewColumnCollection(ASPxGridView grid) { this.grid = grid; }

        public GridViewColumn this[string name]
        {
            get
            {
                foreach (GridViewColumn c in this)
                    if (c is GridViewDataColumn d && string.Equals(d.FieldName, name, StringComparison.OrdinalIgnoreCase)) return c;
                foreach (GridViewColumn c in this)
                    if (string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)) return c;
                foreach (GridViewColumn c in this)
                    if (string.Equals(c.Caption, name, StringComparison.OrdinalIgnoreCase)) return c;
                return null;
            }
        }

        protected override void InsertItem(int index, GridViewColumn item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            item.Grid = grid;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, GridViewColumn item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            item.Grid = grid;
            base.SetItem(index, item);
        }
    }
}
