// Stand-in for DevExpress (which can't be had here): holds only what the project uses.
// The arguments of the grid events the project handles.
using System;

namespace DevExpress.Web
{
    /// <summary>Arguments of ASPxGridView.CustomCallback: the parameters string sent by the page.</summary>
    public class ASPxGridViewCustomCallbackEventArgs : EventArgs
    {
        public ASPxGridViewCustomCallbackEventArgs(string parameters) { Parameters = parameters; }

        public string Parameters { get; }
    }

    /// <summary>Arguments of ASPxGridView.CustomButtonCallback: which custom button was clicked in which row.</summary>
    public class ASPxGridViewCustomButtonCallbackEventArgs : EventArgs
    {
        public ASPxGridViewCustomButtonCallbackEventArgs(string buttonID, int visibleIndex)
        {
            ButtonID = buttonID;
            VisibleIndex = visibleIndex;
        }

        public string ButtonID { get; }

        /// <summary>The row's index among the grid's visible (filtered and sorted) rows, across all pages.</summary>
        public int VisibleIndex { get; }
    }

    /// <summary>Arguments of ASPxGridView.CustomColumnDisplayText: set DisplayText to change what a cell shows.</summary>
    public class ASPxGridViewColumnDisplayTextEventArgs : EventArgs
    {
        internal ASPxGridViewColumnDisplayTextEventArgs(GridViewDataColumn column, int visibleIndex, object value, string displayText)
        {
            Column = column;
            VisibleIndex = visibleIndex;
            Value = value;
            DisplayText = displayText;
        }

        public GridViewDataColumn Column { get; }

        public object Value { get; }

        public string DisplayText { get; set; }

        /// <summary>The row's index among the grid's visible rows, across all pages.</summary>
        public int VisibleIndex { get; }

        /// <summary>The same as VisibleIndex.</summary>
        public int VisibleRowIndex => VisibleIndex;
    }

    /// <summary>Arguments of ASPxGridView.CustomUnboundColumnData: set Value to supply an unbound column's value for a row.</summary>
    public class ASPxGridViewColumnDataEventArgs : EventArgs
    {
        internal ASPxGridViewColumnDataEventArgs(GridViewDataColumn column)
        {
            Column = column;
        }

        public GridViewDataColumn Column { get; }

        public object Value { get; set; }
    }
}
