// Stand-in for DevExpress (which can't be had here): holds only what the project uses.
// Plain Web Forms editors: each renders an ordinary HTML element and reads its posted value back.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI;
using DevExpress.Internal;

namespace DevExpress.Web
{
    /// <summary>A label: a span showing Text (HTML-encoded).</summary>
    public class ASPxLabel : ASPxWebControl
    {
        public ASPxLabel() : base(HtmlTextWriterTag.Span) { }

        [Bindable(true), DefaultValue("")]
        public string Text
        {
            get { return (string)ViewState["Text"] ?? string.Empty; }
            set { ViewState["Text"] = value; }
        }

        protected override void RenderContents(HtmlTextWriter writer) => writer.WriteEncodedText(Text);
    }

    /// <summary>A one-line text box: an input whose posted value comes back as Text.</summary>
    public class ASPxTextBox : ASPxWebControl, IPostBackDataHandler
    {
        public ASPxTextBox() : base(HtmlTextWriterTag.Input) { }

        [Bindable(true), DefaultValue("")]
        public string Text
        {
            get { return (string)ViewState["Text"] ?? string.Empty; }
            set { ViewState["Text"] = value; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Text);
            base.AddAttributesToRender(writer);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            AddAttributesToRender(writer);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted == null || posted == Text) return false;
            Text = posted;
            return true;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent() { }
    }

    /// <summary>A multi-line text box: a textarea whose posted value comes back as Text.</summary>
    public class ASPxMemo : ASPxWebControl, IPostBackDataHandler
    {
        public ASPxMemo() : base(HtmlTextWriterTag.Textarea) { }

        [Bindable(true), DefaultValue("")]
        public string Text
        {
            get { return (string)ViewState["Text"] ?? string.Empty; }
            set { ViewState["Text"] = value; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            // A newline right after <textarea> is dropped by browsers; write one so a leading newline of Text survives.
            writer.WriteLine();
            writer.WriteEncodedText(Text);
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted == null || posted == Text) return false;
            Text = posted;
            return true;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent() { }
    }

    /// <summary>
    /// A date box: a text input holding the date in the current culture's short date format.
    /// The posted text is parsed back into Date/Value; DateChanged is raised when it changed.
    /// </summary>
    public class ASPxDateEdit : ASPxWebControl, IPostBackDataHandler
    {
        public ASPxDateEdit() : base(HtmlTextWriterTag.Input) { }

        public event EventHandler DateChanged;

        /// <summary>The date, or DateTime.MinValue when the box is empty or unreadable.</summary>
        public DateTime Date
        {
            get { return Value is DateTime d ? d : DateTime.MinValue; }
            set { Value = value == DateTime.MinValue ? null : value; }
        }

        /// <summary>The date as an object: a DateTime, or null when the box is empty or unreadable.</summary>
        [Bindable(true)]
        public object Value
        {
            get { return DataRows.TryParseDate(Text, out DateTime d) ? d : null; }
            set
            {
                if (value == null || value is DBNull) Text = string.Empty;
                else if (value is DateTime d) Text = d.ToString("d", CultureInfo.CurrentCulture);
                else Text = Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }

        /// <summary>The text in the box.</summary>
        [DefaultValue("")]
        public string Text
        {
            get { return (string)ViewState["Text"] ?? string.Empty; }
            set { ViewState["Text"] = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Text);
            writer.AddAttribute("placeholder", CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
            base.AddAttributesToRender(writer);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted == null || posted == Text) return false;
            object before = Value;
            Text = posted;
            return !Equals(before, Value);
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent() => DateChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>An item of a combo box's list.</summary>
    public class ListEditItem
    {
        public ListEditItem() { }

        public ListEditItem(string text, object value) { Text = text; Value = value; }

        public string Text { get; set; }

        public object Value { get; set; }
    }

    /// <summary>The items of a combo box.</summary>
    public class ListEditItemCollection : Collection<ListEditItem>
    {
        public ListEditItem Add(string text, object value)
        {
            var item = new ListEditItem(text, value);
            Add(item);
            return item;
        }
    }

    /// <summary>
    /// A drop-down list: a select of Items. The option values posted back are item indexes;
    /// SelectedIndex, Value and Text follow the selected item.
    /// </summary>
    [ParseChildren(true)]
    public class ASPxComboBox : ASPxWebControl, IPostBackDataHandler
    {
        readonly ListEditItemCollection items = new ListEditItemCollection();

        public ASPxComboBox() : base(HtmlTextWriterTag.Select) { }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ListEditItemCollection Items => items;

        [DefaultValue(-1)]
        public int SelectedIndex
        {
            get { int i = (int?)ViewState["SelectedIndex"] ?? -1; return i < items.Count ? i : -1; }
            set { ViewState["SelectedIndex"] = value < -1 ? -1 : value; }
        }

        public object Value
        {
            get { int i = SelectedIndex; return i < 0 ? null : items[i].Value; }
            set
            {
                int found = -1;
                for (int i = 0; i < items.Count && found < 0; i++)
                    if (Equals(items[i].Value, value) || (value != null && Convert.ToString(items[i].Value) == Convert.ToString(value))) found = i;
                SelectedIndex = found;
            }
        }

        public string Text
        {
            get { int i = SelectedIndex; return i < 0 ? string.Empty : items[i].Text ?? Convert.ToString(items[i].Value); }
            set
            {
                int found = -1;
                for (int i = 0; i < items.Count && found < 0; i++)
                    if (items[i].Text == value) found = i;
                SelectedIndex = found;
            }
        }

        protected override object SaveViewState()
        {
            // The items are kept across postbacks, as code may fill them only on the first request.
            var texts = new string[items.Count];
            var values = new object[items.Count];
            for (int i = 0; i < items.Count; i++) { texts[i] = items[i].Text; values[i] = items[i].Value; }
            return new Pair(base.SaveViewState(), new Pair(texts, values));
        }

        protected override void LoadViewState(object savedState)
        {
            var pair = savedState as Pair;
            if (pair == null) { base.LoadViewState(savedState); return; }
            base.LoadViewState(pair.First);
            if (pair.Second is Pair list && list.First is string[] texts && list.Second is object[] values)
            {
                items.Clear();
                for (int i = 0; i < texts.Length; i++) items.Add(new ListEditItem(texts[i], values[i]));
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int selected = SelectedIndex;
            for (int i = 0; i < items.Count; i++)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Value, i.ToString(CultureInfo.InvariantCulture));
                if (i == selected) writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.WriteEncodedText(items[i].Text ?? Convert.ToString(items[i].Value));
                writer.RenderEndTag();
            }
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted == null || !int.TryParse(posted, NumberStyles.Integer, CultureInfo.InvariantCulture, out int index)) return false;
            if (index == SelectedIndex) return false;
            SelectedIndex = index;
            return true;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent() { }
    }

    /// <summary>A button: a submit input that raises Click when it posts the page back.</summary>
    public class ASPxButton : ASPxWebControl, IPostBackEventHandler
    {
        public ASPxButton() : base(HtmlTextWriterTag.Input) { }

        public event EventHandler Click;

        [DefaultValue("")]
        public string Text
        {
            get { return (string)ViewState["Text"] ?? string.Empty; }
            set { ViewState["Text"] = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "submit");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Text);
            base.AddAttributesToRender(writer);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument) => Click?.Invoke(this, EventArgs.Empty);
    }
}
