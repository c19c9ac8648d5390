namespace Versioned
{
    using System;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Emits script and stylesheet tags whose URLs end in a version query string, so a version
    /// change makes browsers fetch the file again.
    /// </summary>
    public class VersionedFiles
    {
       
        #region Constructor(s)        

        /// <summary>
        /// Initializes a new instance of the <see cref="VersionedFiles"/> class.
        /// </summary>
        public VersionedFiles()
        {            
        }

        #endregion

        #region ScriptHelper

        /// <summary>
        /// Provides a  simplified interface for produced cache friendly, version controlled script references
        /// resulting in the browser always containing the latest version.
        /// </summary>
        public static class ScriptHelper
        {
            /// <summary>
            /// The js format
            /// </summary>
            private static string jsFormat = "<script src=\"{0}?ver={1}\"></script>";

            /// <summary>
            /// The CSS format
            /// </summary>
            private static string cssFormat = "<link href = \"{0}?ver={1}\" rel=\"stylesheet\" />";

            /// <summary>
            /// Renders the specified paths.
            /// </summary>
            /// <param name="paths">The paths.</param>
            /// <returns>IHtmlString.</returns>
            public static System.Web.IHtmlString Render(String paths_type, params string[] paths)
            {
                // The type match is exact and case-sensitive, so "JS" or "Css" falls through to
                // the last branch.
                if (paths_type == "js")
                {
                    return RenderFormat(JsTagFormat, paths);
                }
                if (paths_type == "css")
                {
                    return RenderFormat(CssTagFormat, paths);
                }
                else
                {
                    // An empty format always makes RenderFormat throw ArgumentException, so an
                    // unknown type fails rather than rendering nothing.
                    return RenderFormat("", paths);
                }
            }

            /// <summary>
            /// Renders the format.
            /// </summary>
            /// <param name="tagFormat">The tag format.</param>
            /// <param name="paths">The paths.</param>
            /// <returns>IHtmlString.</returns>
            /// <exception cref="System.ArgumentNullException">Paths cannot be empty
            /// or
            /// paths</exception>
            /// <exception cref="System.ArgumentException">Tag Format cannot be null</exception>
            public static System.Web.IHtmlString RenderFormat(string tagFormat, params string[] paths)
            {
                // The format is checked before the paths, so a bad type is reported even when the
                // paths are also null.
                if (string.IsNullOrEmpty(tagFormat))
                {
                    throw new ArgumentException("Tag Format cannot be null");
                }

                if (paths == null)
                {
                    throw new ArgumentNullException("Paths cannot be empty");
                }
                // Every path is checked before any output is built, so one null or empty entry
                // fails the whole call. A zero-length array passes and renders an empty string.
                if (paths.Any(string.IsNullOrEmpty)) { throw new ArgumentException("paths"); }

                return BuildHtml(tagFormat, paths);
            }

            /// <summary>
            /// Gets or sets the js tag format.
            /// </summary>
            /// <value>The js format.</value>
            public static string JsTagFormat
            {
                get { return jsFormat; }
                // The format must keep {0} for the path and {1} for the version. The field is
                // static, so setting it changes every later render in the process.
                set { jsFormat = value; }
            }

            /// <summary>
            /// Gets or sets the CSS tag format.
            /// </summary>
            /// <value>The CSS tag format.</value>
            public static string CssTagFormat
            {
                get { return cssFormat; }
                set { cssFormat = value; }
            }

            /// <summary>
            /// Builds the HTML.
            /// </summary>
            /// <param name="tagFormat">The tag format.</param>
            /// <param name="paths">The paths.</param>
            /// <returns>IHtmlString.</returns>
            private static System.Web.IHtmlString BuildHtml(string tagFormat, params string[] paths)
            {
                var sb = new StringBuilder();
                foreach (var path in paths)
                {
                    // The version is read on every render, so an assignment to _VersionNumber
                    // applies to the next call.
                    var ver = VersionNumber._VersionNumber;
                    var item = new VersionedFile(path, ver, tagFormat);
                    sb.Append(item.RenderOutput());
                    // Each tag ends with a newline, including the last one.
                    sb.Append(Environment.NewLine);
                }
                // The result is an HtmlString, so the tags are written without further HTML
                // encoding.
                return new System.Web.HtmlString(sb.ToString());
            }
              
        }

        #endregion ScriptHelper

        #region HtmlFile

        /// <summary>
        ///     Abstraction of a file reference for css,js.
        /// </summary>
        internal abstract class HtmlFile
        {
            #region Constructor(s)

            #endregion Constructor(s)

            #region Behaviors

            /// <summary>
            ///     Gets a string that can be emitted to the output stream
            ///     of the browser for display or processing.
            /// </summary>
            public abstract string RenderOutput();

            #endregion Behaviors
        }

        #endregion HtmlFile

        #region VersionedFile

        /// <summary>
        /// Can be used to produce script references in HTML that vary based on a version identifier.
        /// </summary>
        internal class VersionedFile : HtmlFile
        {
            #region Fields

            /// <summary>
            /// The _version
            /// </summary>
            private string _version;

            /// <summary>
            /// The _path
            /// </summary>
            private string _path;

            /// <summary>
            /// The _format
            /// </summary>
            private string _format;

            #endregion

            #region Constructor(s)

            /// <summary>
            /// Initializes a new instance of the <see cref="VersionedFile" /> class.
            /// </summary>
            /// <param name="path">The path to the versioned file.</param>
            /// <param name="version">The unique version identifier. Eg Timestamp, File hashkey.</param>
            /// <param name="format">The format.</param>
            public VersionedFile(string path, string version, string format)
            {
                if (version != null)  _version = version; 
                if (path != null)  _path = path; 
                // A null or empty format leaves _format null, which makes RenderOutput return an
                // empty string.
                if (!string.IsNullOrEmpty(format))  _format = format;                
            }
            #endregion

            #region Behaviors

            /// <summary>
            /// Renders the output.
            /// </summary>
            /// <returns>a string containing the formatted html file reference.</returns>
            public override string RenderOutput()
            {
                if (!string.IsNullOrEmpty(this._path) && !string.IsNullOrEmpty(this._format))
                {
                    // "/js/app.js" with the default js format gives <script
                    // src="/js/app.js?ver=202411261"></script>. A null version leaves "?ver=" with
                    // nothing after it.
                    var output = string.Format(this._format, this._path, this._version);
                    return output;
                }
                return string.Empty;
            }

            #endregion
        }

        #endregion VersionedFile
                  
    }

    public class VersionNumber
    {
        /// <summary>
        /// Changing this value changes the query string on every rendered reference.
        /// </summary>
        public static string _VersionNumber = "202411261";
    }
}
