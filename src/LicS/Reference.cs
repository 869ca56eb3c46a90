#pragma warning disable 1591

namespace LicS {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="LicServiceSoap", Namespace="http://www.priravio.com/")]
    public class LicService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback RAOperationCompleted;
        
        private System.Threading.SendOrPostCallback CBOperationCompleted;
        
        public LicService() {
            string urlSetting = System.Configuration.ConfigurationManager.AppSettings["LicS.LicService"];
            if ((urlSetting != null)) {
                this.Url = urlSetting;
            }
            else {
                this.Url = "http://localhost:8080/LicS.asmx";
            }
        }
        
        public event RACompletedEventHandler RACompleted;
        
        public event CBCompletedEventHandler CBCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.priravio.com/RA", RequestNamespace="http://www.priravio.com/", ResponseNamespace="http://www.priravio.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RA(string key, string type, string cdkey, string mccode, string ip) {
            object[] results = this.Invoke("RA", new object[] {
                        key,
                        type,
                        cdkey,
                        mccode,
                        ip});
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginRA(string key, string type, string cdkey, string mccode, string ip, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RA", new object[] {
                        key,
                        type,
                        cdkey,
                        mccode,
                        ip}, callback, asyncState);
        }
        
        public string EndRA(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void RAAsync(string key, string type, string cdkey, string mccode, string ip) {
            this.RAAsync(key, type, cdkey, mccode, ip, null);
        }
        
        public void RAAsync(string key, string type, string cdkey, string mccode, string ip, object userState) {
            if ((this.RAOperationCompleted == null)) {
                this.RAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRAOperationCompleted);
            }
            this.InvokeAsync("RA", new object[] {
                        key,
                        type,
                        cdkey,
                        mccode,
                        ip}, this.RAOperationCompleted, userState);
        }
        
        private void OnRAOperationCompleted(object arg) {
            if ((this.RACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RACompleted(this, new RACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.priravio.com/CB", RequestNamespace="http://www.priravio.com/", ResponseNamespace="http://www.priravio.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CB(string key, string type, string cdkey, string regcode) {
            object[] results = this.Invoke("CB", new object[] {
                        key,
                        type,
                        cdkey,
                        regcode});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginCB(string key, string type, string cdkey, string regcode, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CB", new object[] {
                        key,
                        type,
                        cdkey,
                        regcode}, callback, asyncState);
        }
        
        public bool EndCB(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void CBAsync(string key, string type, string cdkey, string regcode) {
            this.CBAsync(key, type, cdkey, regcode, null);
        }
        
        public void CBAsync(string key, string type, string cdkey, string regcode, object userState) {
            if ((this.CBOperationCompleted == null)) {
                this.CBOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCBOperationCompleted);
            }
            this.InvokeAsync("CB", new object[] {
                        key,
                        type,
                        cdkey,
                        regcode}, this.CBOperationCompleted, userState);
        }
        
        private void OnCBOperationCompleted(object arg) {
            if ((this.CBCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CBCompleted(this, new CBCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void RACompletedEventHandler(object sender, RACompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RACompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public delegate void CBCompletedEventHandler(object sender, CBCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CBCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CBCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591
