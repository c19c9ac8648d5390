// Stand-in for DevExpress (which can't be had here): holds only what the project uses.
// Plain containers: each is a div holding the controls written inside it in the markup.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI;

namespace DevExpress.Web
{
    /// <summary>A div that renders the child controls written inside it.</summary>
    [ParseChildren(false), PersistChildren(true)]
    public class ASPxPanel : ASPxWebControl
    {
    }

    /// <summary>
    /// A popup window, here a plain div that renders the child controls written inside it;
    /// it is hidden (display:none) unless ShowOnPageLoad is true.
    /// </summary>
    [ParseChildren(false), PersistChildren(true)]
    public class ASPxPopupControl : ASPxWebControl
    {
        [DefaultValue(false)]
        public bool ShowOnPageLoad
        {
            get { return (bool?)ViewState["ShowOnPageLoad"] ?? false; }
            set { ViewState["ShowOnPageLoad"] = value; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            if (!ShowOnPageLoad) writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
        }
    }

    /// <summary>A dock zone, here a plain div that renders the child controls written inside it.</summary>
    [ParseChildren(false), PersistChildren(true)]
    public class ASPxDockZone : ASPxWebControl
    {
    }

    /// <summary>
    /// A timer: while Enabled, a small script posts the page back after Interval milliseconds
    /// (__EVENTTARGET = the timer's UniqueID), and the postback raises Tick.
    /// </summary>
    public class ASPxTimer : ASPxWebControl, IPostBackEventHandler
    {
        public ASPxTimer() : base(HtmlTextWriterTag.Span) { }

        public event EventHandler Tick;

        [DefaultValue(60000)]
        public int Interval
        {
            get { return (int?)ViewState["Interval"] ?? 60000; }
            set { ViewState["Interval"] = value; }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Enabled && Page != null)
            {
                string script = "setTimeout(function(){" + Page.ClientScript.GetPostBackEventReference(this, string.Empty) + ";},"
                    + Interval.ToString(CultureInfo.InvariantCulture) + ");";
                Page.ClientScript.RegisterStartupScript(typeof(ASPxTimer), UniqueID, script, true);
            }
        }

        protected override void Render(HtmlTextWriter writer) { }

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument) => Tick?.Invoke(this, EventArgs.Empty);
    }
}
