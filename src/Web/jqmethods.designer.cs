#pragma warning disable 1591

namespace ASP {
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class jqmethods_aspx : global::jqmethods, System.Web.IHttpHandler {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static object __fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public jqmethods_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/jqmethods.aspx";
            if ((global::ASP.jqmethods_aspx.__initialized == false)) {
                global::ASP.jqmethods_aspx.__stringResource = this.ReadStringResource();
                dependencies = new string[4];
                dependencies[0] = "~/jqmethods.aspx";
                dependencies[1] = "~/CAPMaster.master";
                dependencies[2] = "~/CAPMaster.master.cs";
                dependencies[3] = "~/jqmethods.aspx.cs";
                global::ASP.jqmethods_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.jqmethods_aspx.__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(global::System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.jqmethods_aspx __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.Title = "";
            __ctrl.MasterPageFile = "~/CAPMaster.master";
            this.InitializeCulture();
            this.AddContentTemplate("CapPlaceHolder", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.jqmethods_aspx.__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.jqmethods_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1005266328;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
namespace __ASP {
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    // class for holding information about fast object creation
    internal class FastObjectFactory_app_web_scojeyku {
        
        private FastObjectFactory_app_web_scojeyku() {
        }
        
        private static object Create_ASP_mytest1_aspx() {
            return new ASP.mytest1_aspx();
        }
        
        private static object Create_ASP_studentsearch_aspx() {
            return new ASP.studentsearch_aspx();
        }
        
        private static object Create_ASP_downloadfile_aspx() {
            return new ASP.downloadfile_aspx();
        }
        
        private static object Create_ASP_jqmethods_aspx() {
            return new ASP.jqmethods_aspx();
        }
        
        private static object Create_ASP_uploadfile_aspx() {
            return new ASP.uploadfile_aspx();
        }
        
        private static object Create_ASP_underconstruction_aspx() {
            return new ASP.underconstruction_aspx();
        }
        
        private static object Create_ASP_searchresults_aspx() {
            return new ASP.searchresults_aspx();
        }
    }
}
#pragma warning restore 1591
