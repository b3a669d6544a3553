/*
 * Runs a page request: XPageHandler turns the request path's file name into a BaseAction subclass
 * of that assembly, makes one instance and calls OnInit, Process and Render on it, in that order.
 * BaseAction.Process reads ZZEventArgs, splits it on ':' and calls at most one virtual hook, which
 * a subclass overrides. The base hooks do nothing.
 */
using System.IO;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// Base of a page action. Process dispatches the posted event: "" and "RETRIEVE:X" to
    /// OnRetrieve, "DEFAULT", "ADDNEW", "UPDATE", "DELETE", and "USERDEF:ACTION:CODE" to OnUserDef.
    /// </summary>
    public class BaseAction
    {
        public StreamContext Trans { get; set; }
        public string DbName { get; set; } = "";
        public string ZZEventArgs { get; set; } = "";
        public string ZZVIEW_STATUS_CODE { get; set; } = "";

        public virtual void OnInit(HttpContext objHttpContext) { }
        public virtual void Render(HtmlTextWriter objTextWriter) { }
        public virtual void OnRetrieve(string cDefined_Code) { }
        public virtual void OnDefault() { }
        public virtual void OnAddNew() { }
        public virtual void OnUpdate() { }
        public virtual void OnDelete() { }
        public virtual void OnUserDef(string cAction_Code, string cDefined_Code) { }

        public virtual void Process()
        {
            // A null is treated as "". It splits to [""] and so reaches OnRetrieve("").
            // "USERDEF:SAVE:X" gives OnUserDef("SAVE", "X"). Parts past those a case reads are
            // ignored, and a first part matching no case calls no hook.
            string[] cArgs = (ZZEventArgs ?? "").Split(':');
            switch (cArgs[0])
            {
                case "":
                case "RETRIEVE": OnRetrieve(cArgs.Length > 1 ? cArgs[1] : ""); break;
                case "DEFAULT": OnDefault(); break;
                case "ADDNEW": OnAddNew(); break;
                case "UPDATE": OnUpdate(); break;
                case "DELETE": OnDelete(); break;
                case "USERDEF": OnUserDef(cArgs.Length > 1 ? cArgs[1] : "", cArgs.Length > 2 ? cArgs[2] : ""); break;
            }
        }
    }

    /// <summary>
    /// The start of a request: makes the page action that the page's name names
    /// (UID02101A.aspx: Ixlelin.UserPanel.UID02101AUI) and runs OnInit, Process and Render.
    /// </summary>
    public class XPageHandler : IHttpHandler
    {
        /// <summary>
        /// False means ASP.NET makes a new handler for each request rather than reusing this one.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext objHttpContext)
        {
            string cPage = Path.GetFileNameWithoutExtension(objHttpContext.Request.Url.AbsolutePath);
            // For example, "/app/UID02101A.aspx" gives "UID02101A" and the type name
            // "Ixlelin.UserPanel.UID02101AUI". It is looked up only in the assembly that holds
            // XPageHandler.
            System.Type objType = typeof(XPageHandler).Assembly.GetType("Ixlelin.UserPanel." + cPage + "UI");
            // A name with no matching type, or a type that isn't a BaseAction, ends in a 404
            // before anything is made.
            if (objType == null || !typeof(BaseAction).IsAssignableFrom(objType))
            {
                throw new HttpException(404, "Not found");
            }
            // CreateInstance needs a public parameterless constructor on the page action.
            BaseAction objAction = (BaseAction)System.Activator.CreateInstance(objType);
            objHttpContext.Response.ContentType = "text/html";
            // OnInit comes first so the action can read the request before Process dispatches the
            // event. Render comes last and writes to the response output.
            objAction.OnInit(objHttpContext);
            objAction.Process();
            objAction.Render(new HtmlTextWriter(objHttpContext.Response.Output));
        }
    }
}
