#pragma warning disable 1591

namespace Elmelio.Dts.LicenseWebService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ElmelioLicenseWebServiceSoap", Namespace="http://www.vendor.example/Elmelio/Dts/LicenseService")]
    public class ElmelioLicenseWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback ClientLicenseRequestOperationCompleted;
        
        private System.Threading.SendOrPostCallback ClientLicenseRequest2OperationCompleted;
        
        private System.Threading.SendOrPostCallback WebLicenseRequestOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public ElmelioLicenseWebService() {
            this.Url = "http://www.vendor.example/LicenseServer/LicenseService.asmx";
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event ClientLicenseRequestCompletedEventHandler ClientLicenseRequestCompleted;
        
        /// <remarks/>
        public event ClientLicenseRequest2CompletedEventHandler ClientLicenseRequest2Completed;
        
        /// <remarks/>
        public event WebLicenseRequestCompletedEventHandler WebLicenseRequestCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/Elmelio/Dts/LicenseService/ClientLicenseRequest", RequestNamespace="http://www.vendor.example/Elmelio/Dts/LicenseService", ResponseNamespace="http://www.vendor.example/Elmelio/Dts/LicenseService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ClientLicenseRequest(string licenseRequest, out LicenseServiceMessage serviceMessage) {
            object[] results = this.Invoke("ClientLicenseRequest", new object[] {
                        licenseRequest});
            serviceMessage = ((LicenseServiceMessage)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ClientLicenseRequestAsync(string licenseRequest) {
            this.ClientLicenseRequestAsync(licenseRequest, null);
        }
        
        /// <remarks/>
        public void ClientLicenseRequestAsync(string licenseRequest, object userState) {
            if ((this.ClientLicenseRequestOperationCompleted == null)) {
                this.ClientLicenseRequestOperationCompleted = new System.Threading.SendOrPostCallback(this.OnClientLicenseRequestOperationCompleted);
            }
            this.InvokeAsync("ClientLicenseRequest", new object[] {
                        licenseRequest}, this.ClientLicenseRequestOperationCompleted, userState);
        }
        
        private void OnClientLicenseRequestOperationCompleted(object arg) {
            if ((this.ClientLicenseRequestCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.ClientLicenseRequestCompleted(this, new ClientLicenseRequestCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/Elmelio/Dts/LicenseService/ClientLicenseRequest2", RequestNamespace="http://www.vendor.example/Elmelio/Dts/LicenseService", ResponseNamespace="http://www.vendor.example/Elmelio/Dts/LicenseService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ClientLicenseRequest2(string licenseRequest, out string message) {
            object[] results = this.Invoke("ClientLicenseRequest2", new object[] {
                        licenseRequest});
            message = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void ClientLicenseRequest2Async(string licenseRequest) {
            this.ClientLicenseRequest2Async(licenseRequest, null);
        }
        
        /// <remarks/>
        public void ClientLicenseRequest2Async(string licenseRequest, object userState) {
            if ((this.ClientLicenseRequest2OperationCompleted == null)) {
                this.ClientLicenseRequest2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnClientLicenseRequest2OperationCompleted);
            }
            this.InvokeAsync("ClientLicenseRequest2", new object[] {
                        licenseRequest}, this.ClientLicenseRequest2OperationCompleted, userState);
        }
        
        private void OnClientLicenseRequest2OperationCompleted(object arg) {
            if ((this.ClientLicenseRequest2Completed != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.ClientLicenseRequest2Completed(this, new ClientLicenseRequest2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.vendor.example/Elmelio/Dts/LicenseService/WebLicenseRequest", RequestNamespace="http://www.vendor.example/Elmelio/Dts/LicenseService", ResponseNamespace="http://www.vendor.example/Elmelio/Dts/LicenseService", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string WebLicenseRequest(string licenseRequest, string requestIp, out LicenseServiceMessage serviceMessage) {
            object[] results = this.Invoke("WebLicenseRequest", new object[] {
                        licenseRequest,
                        requestIp});
            serviceMessage = ((LicenseServiceMessage)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void WebLicenseRequestAsync(string licenseRequest, string requestIp) {
            this.WebLicenseRequestAsync(licenseRequest, requestIp, null);
        }
        
        /// <remarks/>
        public void WebLicenseRequestAsync(string licenseRequest, string requestIp, object userState) {
            if ((this.WebLicenseRequestOperationCompleted == null)) {
                this.WebLicenseRequestOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWebLicenseRequestOperationCompleted);
            }
            this.InvokeAsync("WebLicenseRequest", new object[] {
                        licenseRequest,
                        requestIp}, this.WebLicenseRequestOperationCompleted, userState);
        }
        
        private void OnWebLicenseRequestOperationCompleted(object arg) {
            if ((this.WebLicenseRequestCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.WebLicenseRequestCompleted(this, new WebLicenseRequestCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    public delegate void ClientLicenseRequestCompletedEventHandler(object sender, ClientLicenseRequestCompletedEventArgs e);
    
    /// <remarks/>
    public delegate void ClientLicenseRequest2CompletedEventHandler(object sender, ClientLicenseRequest2CompletedEventArgs e);
    
    /// <remarks/>
    public delegate void WebLicenseRequestCompletedEventHandler(object sender, WebLicenseRequestCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.vendor.example/Elmelio/Dts/LicenseService")]
    public class LicenseServiceMessage {
        
        private bool messageSetField;
        
        private string messageField;

        private string internalMessageField;
        
        private string productField;
        
        private bool successField;
        
        /// <remarks/>
        public bool MessageSet {
            get {
                return this.messageSetField;
            }
            set {
                this.messageSetField = value;
            }
        }
        
        /// <remarks/>
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public string InternalMessage {
            get {
                return this.internalMessageField;
            }
            set {
                this.internalMessageField = value;
            }
        }

        /// <remarks/>
        public string Product {
            get {
                return this.productField;
            }
            set {
                this.productField = value;
            }
        }
        
        /// <remarks/>
        public bool Success {
            get {
                return this.successField;
            }
            set {
                this.successField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ClientLicenseRequestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ClientLicenseRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public LicenseServiceMessage serviceMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((LicenseServiceMessage)(this.results[1]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ClientLicenseRequest2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ClientLicenseRequest2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public string message {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class WebLicenseRequestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal WebLicenseRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public LicenseServiceMessage serviceMessage {
            get {
                this.RaiseExceptionIfNecessary();
                return ((LicenseServiceMessage)(this.results[1]));
            }
        }
    }
}

#pragma warning restore 1591
