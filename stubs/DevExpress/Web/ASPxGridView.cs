// Stand-in for DevExpress (which can't be had here): holds only what the project uses.
//
// ASPxGridView: binds its DataSource (or the data source control named by DataSourceID) and renders
// a plain HTML table of the rows, with the Columns set in code or markup (without columns, one per
// field of the data). Rows are filtered by FilterExpression and AutoFilterByColumn, sorted by the
// columns' SortAscending/SortDescending, and paged by SettingsPager.PageSize.
//
// Requests: the grid's "callbacks" are ordinary postbacks, __EVENTTARGET = the grid's UniqueID and
// __EVENTARGUMENT = one of
//     CB|<parameters>                  raises CustomCallback, e.Parameters = <parameters>
//     BTN|<buttonId>|<visibleIndex>    raises CustomButtonCallback, e.ButtonID, e.VisibleIndex
//     PAGE|<pageIndex>                 shows that page (PageIndex)
// e.g. from a page's script: __doPostBack('<%= Grid.UniqueID %>', 'CB|' + 3). The custom buttons of a
// command column render as links that post BTN|... ; the pager renders links that post PAGE|... .
// <visibleIndex> counts the visible (filtered and sorted) rows from 0 across all pages.
//
// CustomColumnDisplayText is raised for every data cell rendered, CustomUnboundColumnData for every
// value read from a data column whose field is not in the data. A DetailRow template
// (<Templates><DetailRow>...</DetailRow></Templates>) is rendered under every row of the page;
// a grid inside it reads its master row's KeyFieldName value with GetMasterRowKeyValue().
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI;
using DevExpress.Internal;

namespace DevExpress.Web
{
    /// <summary>The grid's paging settings: PageSize rows a page (0 or less: all rows on one page).</summary>
    public class GridViewPagerSettings
    {
        [DefaultValue(10)]
        public int PageSize { get; set; } = 10;
    }

    /// <summary>The grid's templates.</summary>
    public class GridViewTemplates
    {
        /// <summary>Content shown under every row; its container gives the row's DataItem and KeyValue.</summary>
        [PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridViewDetailRowTemplateContainer))]
        public ITemplate DetailRow { get; set; }
    }

    /// <summary>The container a DetailRow template is instantiated in, one per row.</summary>
    public class GridViewDetailRowTemplateContainer : Control, INamingContainer, IDataItemContainer
    {
        internal GridViewDetailRowTemplateContainer(ASPxGridView grid, object dataItem, int visibleIndex, object keyValue)
        {
            Grid = grid;
            DataItem = dataItem;
            VisibleIndex = visibleIndex;
            KeyValue = keyValue;
        }

        public ASPxGridView Grid { get; }

        /// <summary>The master row (null on a postback until the grid binds again).</summary>
        public object DataItem { get; }

        /// <summary>The master row's KeyFieldName value.</summary>
        public object KeyValue { get; }

        public int VisibleIndex { get; }

        int IDataItemContainer.DataItemIndex => VisibleIndex;

        int IDataItemContainer.DisplayIndex => VisibleIndex;
    }

    /// <summary>A data grid rendered as a plain HTML table. See the top of this file for its requests.</summary>
    [ParseChildren(true), PersistChildren(false)]
    public class ASPxGridView : ASPxWebControl, IPostBackEventHandler, INamingContainer
    {
        readonly GridViewColumnCollection columns;
        object dataSource;
        List<object> rows;              // the bound rows, in data order; null until bound in this request
        string[] fieldNames = new string[0];
        List<int> visible;              // indexes into rows of the visible rows, filtered and sorted
        bool detailsBuilt;              // the detail containers match the current page

        public ASPxGridView() : base(HtmlTextWriterTag.Div)
        {
            columns = new GridViewColumnCollection(this);
        }

        public event EventHandler BeforePerformDataSelect;
        public event EventHandler<ASPxGridViewCustomCallbackEventArgs> CustomCallback;
        public event EventHandler<ASPxGridViewCustomButtonCallbackEventArgs> CustomButtonCallback;
        public event EventHandler<ASPxGridViewColumnDisplayTextEventArgs> CustomColumnDisplayText;
        public event EventHandler<ASPxGridViewColumnDataEventArgs> CustomUnboundColumnData;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridViewColumnCollection Columns => columns;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridViewTemplates Templates { get; } = new GridViewTemplates();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridViewPagerSettings SettingsPager { get; } = new GridViewPagerSettings();

        /// <summary>The data: a DataTable/DataSet/DataView, a data source control, or any list of objects. Set it again on every request.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; rows = null; }
        }

        /// <summary>The ID of a data source control the grid selects its rows from.</summary>
        [DefaultValue("")]
        public string DataSourceID
        {
            get { return (string)ViewState["DataSourceID"] ?? string.Empty; }
            set { ViewState["DataSourceID"] = value; rows = null; }
        }

        /// <summary>The field that identifies a row (the key of its detail row).</summary>
        [DefaultValue("")]
        public string KeyFieldName
        {
            get { return (string)ViewState["KeyFieldName"] ?? string.Empty; }
            set { ViewState["KeyFieldName"] = value; }
        }

        /// <summary>A filter on the rows, e.g. "[Date] >= #2024-01-31# AND [Name] = 'x'".</summary>
        [DefaultValue("")]
        public string FilterExpression
        {
            get { return (string)ViewState["FilterExpression"] ?? string.Empty; }
            set { ViewState["FilterExpression"] = value; InvalidateView(); }
        }

        /// <summary>The page shown, from 0.</summary>
        [DefaultValue(0)]
        public int PageIndex
        {
            get { return (int?)ViewState["PageIndex"] ?? 0; }
            set { ViewState["PageIndex"] = Math.Max(0, value); detailsBuilt = false; }
        }

        /// <summary>Keeps the rows whose column value begins with value (text) or equals it (dates, numbers); an empty value clears it.</summary>
        public void AutoFilterByColumn(GridViewColumn column, string value)
        {
            string field = FieldOf(column);
            if (field == null) return;
            var filters = AutoFilters;
            filters.RemoveAll(f => string.Equals(f.Key, field, StringComparison.OrdinalIgnoreCase));
            if (!string.IsNullOrEmpty(value)) filters.Add(new KeyValuePair<string, string>(field, value));
            AutoFilters = filters;
            InvalidateView();
        }

        /// <summary>
        /// The values of fields of a visible row: the value itself for one field name, else an object[]
        /// (null for a row index out of range).
        /// </summary>
        public object GetRowValues(int visibleIndex, params string[] fieldNames)
        {
            List<int> view = VisibleRows;
            if (fieldNames == null || fieldNames.Length == 0) fieldNames = new[] { KeyFieldName };
            if (visibleIndex < 0 || visibleIndex >= view.Count) return null;
            if (fieldNames.Length == 1) return FieldValue(view[visibleIndex], fieldNames[0]);
            var values = new object[fieldNames.Length];
            for (int i = 0; i < fieldNames.Length; i++) values[i] = FieldValue(view[visibleIndex], fieldNames[i]);
            return values;
        }

        /// <summary>In a grid inside a DetailRow template: the KeyFieldName value of the master row; else null.</summary>
        public object GetMasterRowKeyValue()
        {
            for (Control c = Parent; c != null; c = c.Parent)
                if (c is GridViewDetailRowTemplateContainer container) return container.KeyValue;
            return null;
        }

        /// <summary>Raises BeforePerformDataSelect, selects the rows and builds the detail rows of the page.</summary>
        public override void DataBind()
        {
            OnDataBinding(EventArgs.Empty);
            BeforePerformDataSelect?.Invoke(this, EventArgs.Empty);
            rows = DataRows.Select(this, dataSource, dataSource == null ? DataSourceID : null, null, out fieldNames);
            InvalidateView();
            BuildDetailRows(true);
        }

        internal void SortBy(GridViewDataColumn column, ColumnSortOrder order)
        {
            string field = FieldOf(column);
            if (field == null) return;
            var sorts = new List<string>((string[])ViewState["Sort"] ?? new string[0]);
            string entry = (order == ColumnSortOrder.Descending ? "-" : "+") + field;
            int at = sorts.FindIndex(s => string.Equals(s.Substring(1), field, StringComparison.OrdinalIgnoreCase));
            if (at >= 0) sorts[at] = entry; else sorts.Add(entry);
            ViewState["Sort"] = sorts.ToArray();
            InvalidateView();
        }

        static string FieldOf(GridViewColumn column)
        {
            if (column is GridViewDataColumn data && !string.IsNullOrEmpty(data.FieldName)) return data.FieldName;
            return column == null || string.IsNullOrEmpty(column.Name) ? null : column.Name;
        }

        List<KeyValuePair<string, string>> AutoFilters
        {
            get
            {
                var list = new List<KeyValuePair<string, string>>();
                if (ViewState["AutoFilter"] is string[] saved)
                    for (int i = 0; i + 1 < saved.Length; i += 2) list.Add(new KeyValuePair<string, string>(saved[i], saved[i + 1]));
                return list;
            }
            set
            {
                var saved = new List<string>();
                foreach (var f in value) { saved.Add(f.Key); saved.Add(f.Value); }
                ViewState["AutoFilter"] = saved.ToArray();
            }
        }

        void InvalidateView()
        {
            visible = null;
            detailsBuilt = false;
        }

        /// <summary>Binds the rows if nothing has bound them yet in this request.</summary>
        void EnsureRows()
        {
            if (rows != null) return;
            if (dataSource != null || DataSourceID.Length > 0) DataBind();
            else { rows = new List<object>(); fieldNames = new string[0]; }
        }

        List<int> VisibleRows
        {
            get
            {
                EnsureRows();
                if (visible != null) return visible;
                Criteria filter = Criteria.Parse(FilterExpression);
                var autoFilters = AutoFilters;
                var result = new List<int>();
                for (int i = 0; i < rows.Count; i++)
                {
                    int row = i;
                    if (!filter.Matches(f => FieldValue(row, f))) continue;
                    bool pass = true;
                    foreach (var af in autoFilters)
                        if (!AutoFilterMatches(FieldValue(row, af.Key), af.Value)) { pass = false; break; }
                    if (pass) result.Add(row);
                }
                string[] sorts = (string[])ViewState["Sort"];
                if (sorts != null && sorts.Length > 0)
                {
                    var keyed = new List<int>(result);
                    keyed.Sort((a, b) =>
                    {
                        foreach (string s in sorts)
                        {
                            int c = DataRows.Compare(FieldValue(a, s.Substring(1)), FieldValue(b, s.Substring(1)));
                            if (c != 0) return s[0] == '-' ? -c : c;
                        }
                        return a.CompareTo(b);
                    });
                    result = keyed;
                }
                visible = result;
                return visible;
            }
        }

        static bool AutoFilterMatches(object value, string filter)
        {
            if (value == null) return false;
            if (value is string text) return text.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase);
            if (value is DateTime date)
                return DataRows.TryParseDate(filter, out DateTime wanted) && (wanted.TimeOfDay == TimeSpan.Zero ? date.Date == wanted : date == wanted);
            return DataRows.Compare(value, filter) == 0;
        }

        bool IsBoundField(string field)
        {
            foreach (string f in fieldNames)
                if (string.Equals(f, field, StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }

        object FieldValue(int listIndex, string field)
        {
            if (!IsBoundField(field) && !DataRows.HasField(rows[listIndex], field))
            {
                var column = columns[field] as GridViewDataColumn;
                if (column == null) return null;
                var args = new ASPxGridViewColumnDataEventArgs(column);
                CustomUnboundColumnData?.Invoke(this, args);
                return args.Value;
            }
            return DataRows.GetValue(rows[listIndex], field);
        }

        int PageCount(int rowCount)
        {
            int size = SettingsPager.PageSize;
            return size <= 0 ? 1 : Math.Max(1, (rowCount + size - 1) / size);
        }

        /// <summary>The visible indexes of the rows on the current page.</summary>
        void PageRange(out int first, out int count)
        {
            int total = VisibleRows.Count, size = SettingsPager.PageSize;
            if (size <= 0) { first = 0; count = total; return; }
            int page = Math.Min(PageIndex, PageCount(total) - 1);
            first = page * size;
            count = Math.Max(0, Math.Min(size, total - first));
        }

        /// <summary>Makes one DetailRow container for every row of the current page.</summary>
        void BuildDetailRows(bool dataBind)
        {
            if (Templates.DetailRow == null) return;
            Controls.Clear();
            ChildControlsCreated = true; // binding the containers may look up controls; that must not remake them
            PageRange(out int first, out int count);
            var keys = new object[count];
            for (int i = 0; i < count; i++)
            {
                int listIndex = VisibleRows[first + i];
                keys[i] = KeyFieldName.Length > 0 ? FieldValue(listIndex, KeyFieldName) : null;
                var container = new GridViewDetailRowTemplateContainer(this, rows[listIndex], first + i, keys[i]) { ID = "dr" + i.ToString(CultureInfo.InvariantCulture) };
                Templates.DetailRow.InstantiateIn(container);
                Controls.Add(container);
                if (dataBind) container.DataBind();
            }
            ViewState["DetailKeys"] = keys;
            ViewState["DetailFirst"] = first;
            detailsBuilt = true;
        }

        /// <summary>On a postback, remakes the detail containers of the last render so the controls in them get their posted data and events.</summary>
        protected override void CreateChildControls()
        {
            Controls.Clear();
            if (Templates.DetailRow == null || !(ViewState["DetailKeys"] is object[] keys)) return;
            int first = (int?)ViewState["DetailFirst"] ?? 0;
            for (int i = 0; i < keys.Length; i++)
            {
                var container = new GridViewDetailRowTemplateContainer(this, null, first + i, keys[i]) { ID = "dr" + i.ToString(CultureInfo.InvariantCulture) };
                Templates.DetailRow.InstantiateIn(container);
                Controls.Add(container);
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            EnsureRows();
            if (!detailsBuilt) BuildDetailRows(true);
            Page?.ClientScript.GetPostBackEventReference(this, string.Empty); // makes sure __doPostBack is on the page
        }

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            string[] parts = (eventArgument ?? string.Empty).Split(new[] { '|' }, 3);
            switch (parts[0])
            {
                case "CB":
                    CustomCallback?.Invoke(this, new ASPxGridViewCustomCallbackEventArgs(parts.Length > 1 ? eventArgument.Substring(3) : string.Empty));
                    break;
                case "BTN":
                    if (parts.Length == 3 && int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out int row))
                        CustomButtonCallback?.Invoke(this, new ASPxGridViewCustomButtonCallbackEventArgs(parts[1], row));
                    break;
                case "PAGE":
                    if (parts.Length > 1 && int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out int page))
                        PageIndex = page;
                    break;
            }
        }

        List<GridViewColumn> RenderedColumns()
        {
            var list = new List<GridViewColumn>();
            foreach (GridViewColumn c in columns)
                if (c.Visible) list.Add(c);
            if (columns.Count == 0)
                foreach (string f in fieldNames)
                    list.Add(new GridViewDataColumn(f) { Grid = this });
            return list;
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            List<int> view = VisibleRows;
            List<GridViewColumn> shown = RenderedColumns();
            PageRange(out int first, out int count);

            writer.AddAttribute(HtmlTextWriterAttribute.Border, "1");
            writer.AddStyleAttribute(HtmlTextWriterStyle.BorderCollapse, "collapse");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);

            writer.RenderBeginTag(HtmlTextWriterTag.Thead);
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            foreach (GridViewColumn c in shown)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Th);
                writer.WriteEncodedText(c.Caption);
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
            writer.RenderEndTag();

            writer.RenderBeginTag(HtmlTextWriterTag.Tbody);
            if (count == 0)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                writer.AddAttribute(HtmlTextWriterAttribute.Colspan, Math.Max(1, shown.Count).ToString(CultureInfo.InvariantCulture));
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                writer.WriteEncodedText("No data to display");
                writer.RenderEndTag();
                writer.RenderEndTag();
            }
            for (int i = 0; i < count; i++)
            {
                int visibleIndex = first + i, listIndex = view[visibleIndex];
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                foreach (GridViewColumn c in shown)
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    if (c is GridViewDataColumn data) RenderCell(writer, data, visibleIndex, listIndex);
                    else if (c is GridViewCommandColumn command) RenderButtons(writer, command, visibleIndex);
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
                if (Templates.DetailRow != null && i < Controls.Count)
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                    writer.AddAttribute(HtmlTextWriterAttribute.Colspan, Math.Max(1, shown.Count).ToString(CultureInfo.InvariantCulture));
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    Controls[i].RenderControl(writer);
                    writer.RenderEndTag();
                    writer.RenderEndTag();
                }
            }
            writer.RenderEndTag();
            writer.RenderEndTag();

            int pages = PageCount(view.Count);
            if (pages > 1) RenderPager(writer, pages, Math.Min(PageIndex, pages - 1));
        }

        void RenderCell(HtmlTextWriter writer, GridViewDataColumn column, int visibleIndex, int listIndex)
        {
            object value = string.IsNullOrEmpty(column.FieldName) ? null : FieldValue(listIndex, column.FieldName);
            var args = new ASPxGridViewColumnDisplayTextEventArgs(column, visibleIndex, value, DataRows.Format(value));
            CustomColumnDisplayText?.Invoke(this, args);
            writer.WriteEncodedText(args.DisplayText ?? string.Empty);
        }

        void RenderButtons(HtmlTextWriter writer, GridViewCommandColumn column, int visibleIndex)
        {
            foreach (GridViewCommandColumnCustomButton button in column.CustomButtons)
            {
                string argument = "BTN|" + button.ID + "|" + visibleIndex.ToString(CultureInfo.InvariantCulture);
                writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, argument));
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.WriteEncodedText(button.Text ?? button.ID);
                writer.RenderEndTag();
                writer.Write(" ");
            }
        }

        void RenderPager(HtmlTextWriter writer, int pages, int current)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            for (int p = 0; p < pages; p++)
            {
                string label = (p + 1).ToString(CultureInfo.InvariantCulture);
                if (p == current)
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.B);
                    writer.Write(label);
                    writer.RenderEndTag();
                }
                else
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, "PAGE|" + p.ToString(CultureInfo.InvariantCulture)));
                    writer.RenderBeginTag(HtmlTextWriterTag.A);
                    writer.Write(label);
                    writer.RenderEndTag();
                }
                writer.Write(" ");
            }
            writer.RenderEndTag();
        }
    }
}
