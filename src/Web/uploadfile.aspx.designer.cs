#pragma warning disable 1591

namespace ASP {
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class uploadfile_aspx : global::uploadfile, System.Web.IHttpHandler {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static object __fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uploadfile_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/uploadfile.aspx";
            if ((global::ASP.uploadfile_aspx.__initialized == false)) {
                global::ASP.uploadfile_aspx.__stringResource = this.ReadStringResource();
                dependencies = new string[4];
                dependencies[0] = "~/uploadfile.aspx";
                dependencies[1] = "~/CAPMaster.master";
                dependencies[2] = "~/CAPMaster.master.cs";
                dependencies[3] = "~/uploadfile.aspx.cs";
                global::ASP.uploadfile_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.uploadfile_aspx.__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControllblError() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblError = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "lblError";
            @__ctrl.CssClass = "style24";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.FileUpload __BuildControlfilePlan() {
            System.Web.UI.WebControls.FileUpload @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.FileUpload();
            this.filePlan = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "filePlan";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button __BuildControlbtnUpload() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.btnUpload = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "btnUpload";
            @__ctrl.Text = "Upload";
            @__ctrl.Click += new System.EventHandler(this.btnUpload_Click);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.HiddenField __BuildControlhdnFilePath() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.hdnFilePath = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "hdnFilePath";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.HiddenField __BuildControlhdnType() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.hdnType = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "hdnType";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(global::System.Web.UI.Control __ctrl) {
            System.Web.UI.WebControls.Label __ctrl1;
            System.Web.UI.WebControls.FileUpload __ctrl2;
            System.Web.UI.WebControls.Button __ctrl3;
            System.Web.UI.WebControls.HiddenField __ctrl4;
            System.Web.UI.WebControls.HiddenField __ctrl5;
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl1 = this.__BuildControllblError();
            __parser.AddParsedSubObject(__ctrl1);
            __ctrl2 = this.__BuildControlfilePlan();
            __parser.AddParsedSubObject(__ctrl2);
            __ctrl3 = this.__BuildControlbtnUpload();
            __parser.AddParsedSubObject(__ctrl3);
            __ctrl4 = this.__BuildControlhdnFilePath();
            __parser.AddParsedSubObject(__ctrl4);
            __ctrl5 = this.__BuildControlhdnType();
            __parser.AddParsedSubObject(__ctrl5);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
        }
        private void __RenderContent1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            this.WriteUTF8ResourceString(@__w, 4753, 1199, true);
            __w.Write(this.hdnFilePath.ClientID);
            __w.Write("\").val();\r\n        var _Type = $(\"#");
            __w.Write(this.hdnType.ClientID);
            __w.Write("\").val();\r\n        window.opener.getFiles(_Type, pathVal);\r\n        window.close();\r\n    }\r\n}\r\n</script>\r\n");
            parameterContainer.Controls[0].RenderControl(@__w);
            __w.Write("\r\n");
            parameterContainer.Controls[1].RenderControl(@__w);
            parameterContainer.Controls[2].RenderControl(@__w);
            __w.Write("\r\n");
            parameterContainer.Controls[3].RenderControl(@__w);
            __w.Write("\r\n");
            parameterContainer.Controls[4].RenderControl(@__w);
            __w.Write("\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.uploadfile_aspx __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __ctrl.MasterPageFile = "~/CAPMaster.master";
            __ctrl.Title = "Untitled Page";
            this.InitializeCulture();
            this.AddContentTemplate("CapPlaceHolder", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.uploadfile_aspx.__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.uploadfile_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 659233662;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
