namespace HL7Parsers.AnesLinkService {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AnesLinkServiceSoapClient : System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>, HL7Parsers.AnesLinkService.AnesLinkServiceSoap {
        
        private System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.BeginOperationDelegate onBeginHelloWorldDelegate;
        
        private System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.EndOperationDelegate onEndHelloWorldDelegate;
        
        private System.Threading.SendOrPostCallback onHelloWorldCompletedDelegate;
        
        private System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.BeginOperationDelegate onBeginUploadDemosDelegate;
        
        private System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.EndOperationDelegate onEndUploadDemosDelegate;
        
        private System.Threading.SendOrPostCallback onUploadDemosCompletedDelegate;
        
        private System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.BeginOperationDelegate onBeginUploadChargeDelegate;
        
        private System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.EndOperationDelegate onEndUploadChargeDelegate;
        
        private System.Threading.SendOrPostCallback onUploadChargeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.BeginOperationDelegate onBeginGetFileInfoDelegate;
        
        private System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.EndOperationDelegate onEndGetFileInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetFileInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.BeginOperationDelegate onBeginUploadChunkDelegate;
        
        private System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.EndOperationDelegate onEndUploadChunkDelegate;
        
        private System.Threading.SendOrPostCallback onUploadChunkCompletedDelegate;
        
        private System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.BeginOperationDelegate onBeginEndUploadDelegate;
        
        private System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.EndOperationDelegate onEndEndUploadDelegate;
        
        private System.Threading.SendOrPostCallback onEndUploadCompletedDelegate;
        
        private System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.BeginOperationDelegate onBeginAppendChunkDelegate;
        
        private System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.EndOperationDelegate onEndAppendChunkDelegate;
        
        private System.Threading.SendOrPostCallback onAppendChunkCompletedDelegate;
        
        public AnesLinkServiceSoapClient() {
        }
        
        public AnesLinkServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AnesLinkServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AnesLinkServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AnesLinkServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<HelloWorldCompletedEventArgs> HelloWorldCompleted;
        
        public event System.EventHandler<UploadDemosCompletedEventArgs> UploadDemosCompleted;
        
        public event System.EventHandler<UploadChargeCompletedEventArgs> UploadChargeCompleted;
        
        public event System.EventHandler<GetFileInfoCompletedEventArgs> GetFileInfoCompleted;
        
        public event System.EventHandler<UploadChunkCompletedEventArgs> UploadChunkCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> EndUploadCompleted;
        
        public event System.EventHandler<AppendChunkCompletedEventArgs> AppendChunkCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HL7Parsers.AnesLinkService.HelloWorldResponse HL7Parsers.AnesLinkService.AnesLinkServiceSoap.HelloWorld(HL7Parsers.AnesLinkService.HelloWorldRequest request) {
            return base.Channel.HelloWorld(request);
        }
        
        public string HelloWorld() {
            HL7Parsers.AnesLinkService.HelloWorldRequest inValue = new HL7Parsers.AnesLinkService.HelloWorldRequest();
            inValue.Body = new HL7Parsers.AnesLinkService.HelloWorldRequestBody();
            HL7Parsers.AnesLinkService.HelloWorldResponse retVal = ((HL7Parsers.AnesLinkService.AnesLinkServiceSoap)(this)).HelloWorld(inValue);
            return retVal.Body.HelloWorldResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult HL7Parsers.AnesLinkService.AnesLinkServiceSoap.BeginHelloWorld(HL7Parsers.AnesLinkService.HelloWorldRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginHelloWorld(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginHelloWorld(System.AsyncCallback callback, object asyncState) {
            HL7Parsers.AnesLinkService.HelloWorldRequest inValue = new HL7Parsers.AnesLinkService.HelloWorldRequest();
            inValue.Body = new HL7Parsers.AnesLinkService.HelloWorldRequestBody();
            return ((HL7Parsers.AnesLinkService.AnesLinkServiceSoap)(this)).BeginHelloWorld(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HL7Parsers.AnesLinkService.HelloWorldResponse HL7Parsers.AnesLinkService.AnesLinkServiceSoap.EndHelloWorld(System.IAsyncResult result) {
            return base.Channel.EndHelloWorld(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndHelloWorld(System.IAsyncResult result) {
            HL7Parsers.AnesLinkService.HelloWorldResponse retVal = ((HL7Parsers.AnesLinkService.AnesLinkServiceSoap)(this)).EndHelloWorld(result);
            return retVal.Body.HelloWorldResult;
        }
        
        private System.IAsyncResult OnBeginHelloWorld(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginHelloWorld(callback, asyncState);
        }
        
        private object[] OnEndHelloWorld(System.IAsyncResult result) {
            string retVal = this.EndHelloWorld(result);
            return new object[] {
                    retVal};
        }
        
        private void OnHelloWorldCompleted(object state) {
            if ((this.HelloWorldCompleted != null)) {
                System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.HelloWorldCompleted(this, new HelloWorldCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void HelloWorldAsync() {
            this.HelloWorldAsync(null);
        }
        
        public void HelloWorldAsync(object userState) {
            if ((this.onBeginHelloWorldDelegate == null)) {
                this.onBeginHelloWorldDelegate = new System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.BeginOperationDelegate(this.OnBeginHelloWorld);
            }
            if ((this.onEndHelloWorldDelegate == null)) {
                this.onEndHelloWorldDelegate = new System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.EndOperationDelegate(this.OnEndHelloWorld);
            }
            if ((this.onHelloWorldCompletedDelegate == null)) {
                this.onHelloWorldCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnHelloWorldCompleted);
            }
            base.InvokeAsync(this.onBeginHelloWorldDelegate, null, this.onEndHelloWorldDelegate, this.onHelloWorldCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HL7Parsers.AnesLinkService.UploadDemosResponse HL7Parsers.AnesLinkService.AnesLinkServiceSoap.UploadDemos(HL7Parsers.AnesLinkService.UploadDemosRequest request) {
            return base.Channel.UploadDemos(request);
        }
        
        public HL7Parsers.AnesLinkService.UploadErrorCode UploadDemos(string userName, string password, string facilityCode, string mrn, string adt) {
            HL7Parsers.AnesLinkService.UploadDemosRequest inValue = new HL7Parsers.AnesLinkService.UploadDemosRequest();
            inValue.Body = new HL7Parsers.AnesLinkService.UploadDemosRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.facilityCode = facilityCode;
            inValue.Body.mrn = mrn;
            inValue.Body.adt = adt;
            HL7Parsers.AnesLinkService.UploadDemosResponse retVal = ((HL7Parsers.AnesLinkService.AnesLinkServiceSoap)(this)).UploadDemos(inValue);
            return retVal.Body.UploadDemosResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult HL7Parsers.AnesLinkService.AnesLinkServiceSoap.BeginUploadDemos(HL7Parsers.AnesLinkService.UploadDemosRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadDemos(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadDemos(string userName, string password, string facilityCode, string mrn, string adt, System.AsyncCallback callback, object asyncState) {
            HL7Parsers.AnesLinkService.UploadDemosRequest inValue = new HL7Parsers.AnesLinkService.UploadDemosRequest();
            inValue.Body = new HL7Parsers.AnesLinkService.UploadDemosRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.facilityCode = facilityCode;
            inValue.Body.mrn = mrn;
            inValue.Body.adt = adt;
            return ((HL7Parsers.AnesLinkService.AnesLinkServiceSoap)(this)).BeginUploadDemos(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HL7Parsers.AnesLinkService.UploadDemosResponse HL7Parsers.AnesLinkService.AnesLinkServiceSoap.EndUploadDemos(System.IAsyncResult result) {
            return base.Channel.EndUploadDemos(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public HL7Parsers.AnesLinkService.UploadErrorCode EndUploadDemos(System.IAsyncResult result) {
            HL7Parsers.AnesLinkService.UploadDemosResponse retVal = ((HL7Parsers.AnesLinkService.AnesLinkServiceSoap)(this)).EndUploadDemos(result);
            return retVal.Body.UploadDemosResult;
        }
        
        private System.IAsyncResult OnBeginUploadDemos(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string facilityCode = ((string)(inValues[2]));
            string mrn = ((string)(inValues[3]));
            string adt = ((string)(inValues[4]));
            return this.BeginUploadDemos(userName, password, facilityCode, mrn, adt, callback, asyncState);
        }
        
        private object[] OnEndUploadDemos(System.IAsyncResult result) {
            HL7Parsers.AnesLinkService.UploadErrorCode retVal = this.EndUploadDemos(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUploadDemosCompleted(object state) {
            if ((this.UploadDemosCompleted != null)) {
                System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.UploadDemosCompleted(this, new UploadDemosCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UploadDemosAsync(string userName, string password, string facilityCode, string mrn, string adt) {
            this.UploadDemosAsync(userName, password, facilityCode, mrn, adt, null);
        }
        
        public void UploadDemosAsync(string userName, string password, string facilityCode, string mrn, string adt, object userState) {
            if ((this.onBeginUploadDemosDelegate == null)) {
                this.onBeginUploadDemosDelegate = new System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.BeginOperationDelegate(this.OnBeginUploadDemos);
            }
            if ((this.onEndUploadDemosDelegate == null)) {
                this.onEndUploadDemosDelegate = new System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.EndOperationDelegate(this.OnEndUploadDemos);
            }
            if ((this.onUploadDemosCompletedDelegate == null)) {
                this.onUploadDemosCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadDemosCompleted);
            }
            base.InvokeAsync(this.onBeginUploadDemosDelegate, new object[] {
                        userName,
                        password,
                        facilityCode,
                        mrn,
                        adt}, this.onEndUploadDemosDelegate, this.onUploadDemosCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HL7Parsers.AnesLinkService.UploadChargeResponse HL7Parsers.AnesLinkService.AnesLinkServiceSoap.UploadCharge(HL7Parsers.AnesLinkService.UploadChargeRequest request) {
            return base.Channel.UploadCharge(request);
        }
        
        public HL7Parsers.AnesLinkService.UploadErrorCode UploadCharge(string userName, string password, string facilityCode, string mrn, System.DateTime dos, System.DateTime postingDate, string adt, string dft) {
            HL7Parsers.AnesLinkService.UploadChargeRequest inValue = new HL7Parsers.AnesLinkService.UploadChargeRequest();
            inValue.Body = new HL7Parsers.AnesLinkService.UploadChargeRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.facilityCode = facilityCode;
            inValue.Body.mrn = mrn;
            inValue.Body.dos = dos;
            inValue.Body.postingDate = postingDate;
            inValue.Body.adt = adt;
            inValue.Body.dft = dft;
            HL7Parsers.AnesLinkService.UploadChargeResponse retVal = ((HL7Parsers.AnesLinkService.AnesLinkServiceSoap)(this)).UploadCharge(inValue);
            return retVal.Body.UploadChargeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult HL7Parsers.AnesLinkService.AnesLinkServiceSoap.BeginUploadCharge(HL7Parsers.AnesLinkService.UploadChargeRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadCharge(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadCharge(string userName, string password, string facilityCode, string mrn, System.DateTime dos, System.DateTime postingDate, string adt, string dft, System.AsyncCallback callback, object asyncState) {
            HL7Parsers.AnesLinkService.UploadChargeRequest inValue = new HL7Parsers.AnesLinkService.UploadChargeRequest();
            inValue.Body = new HL7Parsers.AnesLinkService.UploadChargeRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.facilityCode = facilityCode;
            inValue.Body.mrn = mrn;
            inValue.Body.dos = dos;
            inValue.Body.postingDate = postingDate;
            inValue.Body.adt = adt;
            inValue.Body.dft = dft;
            return ((HL7Parsers.AnesLinkService.AnesLinkServiceSoap)(this)).BeginUploadCharge(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HL7Parsers.AnesLinkService.UploadChargeResponse HL7Parsers.AnesLinkService.AnesLinkServiceSoap.EndUploadCharge(System.IAsyncResult result) {
            return base.Channel.EndUploadCharge(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public HL7Parsers.AnesLinkService.UploadErrorCode EndUploadCharge(System.IAsyncResult result) {
            HL7Parsers.AnesLinkService.UploadChargeResponse retVal = ((HL7Parsers.AnesLinkService.AnesLinkServiceSoap)(this)).EndUploadCharge(result);
            return retVal.Body.UploadChargeResult;
        }
        
        private System.IAsyncResult OnBeginUploadCharge(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string facilityCode = ((string)(inValues[2]));
            string mrn = ((string)(inValues[3]));
            System.DateTime dos = ((System.DateTime)(inValues[4]));
            System.DateTime postingDate = ((System.DateTime)(inValues[5]));
            string adt = ((string)(inValues[6]));
            string dft = ((string)(inValues[7]));
            return this.BeginUploadCharge(userName, password, facilityCode, mrn, dos, postingDate, adt, dft, callback, asyncState);
        }
        
        private object[] OnEndUploadCharge(System.IAsyncResult result) {
            HL7Parsers.AnesLinkService.UploadErrorCode retVal = this.EndUploadCharge(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUploadChargeCompleted(object state) {
            if ((this.UploadChargeCompleted != null)) {
                System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.UploadChargeCompleted(this, new UploadChargeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UploadChargeAsync(string userName, string password, string facilityCode, string mrn, System.DateTime dos, System.DateTime postingDate, string adt, string dft) {
            this.UploadChargeAsync(userName, password, facilityCode, mrn, dos, postingDate, adt, dft, null);
        }
        
        public void UploadChargeAsync(string userName, string password, string facilityCode, string mrn, System.DateTime dos, System.DateTime postingDate, string adt, string dft, object userState) {
            if ((this.onBeginUploadChargeDelegate == null)) {
                this.onBeginUploadChargeDelegate = new System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.BeginOperationDelegate(this.OnBeginUploadCharge);
            }
            if ((this.onEndUploadChargeDelegate == null)) {
                this.onEndUploadChargeDelegate = new System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.EndOperationDelegate(this.OnEndUploadCharge);
            }
            if ((this.onUploadChargeCompletedDelegate == null)) {
                this.onUploadChargeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadChargeCompleted);
            }
            base.InvokeAsync(this.onBeginUploadChargeDelegate, new object[] {
                        userName,
                        password,
                        facilityCode,
                        mrn,
                        dos,
                        postingDate,
                        adt,
                        dft}, this.onEndUploadChargeDelegate, this.onUploadChargeCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HL7Parsers.AnesLinkService.GetFileInfoResponse HL7Parsers.AnesLinkService.AnesLinkServiceSoap.GetFileInfo(HL7Parsers.AnesLinkService.GetFileInfoRequest request) {
            return base.Channel.GetFileInfo(request);
        }
        
        public HL7Parsers.AnesLinkService.UploadErrorCode GetFileInfo(string userName, string password, string facilityCode, int documentID, out int fileSize, out string hashCode) {
            HL7Parsers.AnesLinkService.GetFileInfoRequest inValue = new HL7Parsers.AnesLinkService.GetFileInfoRequest();
            inValue.Body = new HL7Parsers.AnesLinkService.GetFileInfoRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.facilityCode = facilityCode;
            inValue.Body.documentID = documentID;
            HL7Parsers.AnesLinkService.GetFileInfoResponse retVal = ((HL7Parsers.AnesLinkService.AnesLinkServiceSoap)(this)).GetFileInfo(inValue);
            fileSize = retVal.Body.fileSize;
            hashCode = retVal.Body.hashCode;
            return retVal.Body.GetFileInfoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult HL7Parsers.AnesLinkService.AnesLinkServiceSoap.BeginGetFileInfo(HL7Parsers.AnesLinkService.GetFileInfoRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFileInfo(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetFileInfo(string userName, string password, string facilityCode, int documentID, System.AsyncCallback callback, object asyncState) {
            HL7Parsers.AnesLinkService.GetFileInfoRequest inValue = new HL7Parsers.AnesLinkService.GetFileInfoRequest();
            inValue.Body = new HL7Parsers.AnesLinkService.GetFileInfoRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.facilityCode = facilityCode;
            inValue.Body.documentID = documentID;
            return ((HL7Parsers.AnesLinkService.AnesLinkServiceSoap)(this)).BeginGetFileInfo(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HL7Parsers.AnesLinkService.GetFileInfoResponse HL7Parsers.AnesLinkService.AnesLinkServiceSoap.EndGetFileInfo(System.IAsyncResult result) {
            return base.Channel.EndGetFileInfo(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public HL7Parsers.AnesLinkService.UploadErrorCode EndGetFileInfo(System.IAsyncResult result, out int fileSize, out string hashCode) {
            HL7Parsers.AnesLinkService.GetFileInfoResponse retVal = ((HL7Parsers.AnesLinkService.AnesLinkServiceSoap)(this)).EndGetFileInfo(result);
            fileSize = retVal.Body.fileSize;
            hashCode = retVal.Body.hashCode;
            return retVal.Body.GetFileInfoResult;
        }
        
        private System.IAsyncResult OnBeginGetFileInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string facilityCode = ((string)(inValues[2]));
            int documentID = ((int)(inValues[3]));
            return this.BeginGetFileInfo(userName, password, facilityCode, documentID, callback, asyncState);
        }
        
        private object[] OnEndGetFileInfo(System.IAsyncResult result) {
            int fileSize = 0;
            string hashCode = null;
            HL7Parsers.AnesLinkService.UploadErrorCode retVal = this.EndGetFileInfo(result, out fileSize, out hashCode);
            return new object[] {
                    fileSize,
                    hashCode,
                    retVal};
        }
        
        private void OnGetFileInfoCompleted(object state) {
            if ((this.GetFileInfoCompleted != null)) {
                System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetFileInfoCompleted(this, new GetFileInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetFileInfoAsync(string userName, string password, string facilityCode, int documentID) {
            this.GetFileInfoAsync(userName, password, facilityCode, documentID, null);
        }
        
        public void GetFileInfoAsync(string userName, string password, string facilityCode, int documentID, object userState) {
            if ((this.onBeginGetFileInfoDelegate == null)) {
                this.onBeginGetFileInfoDelegate = new System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.BeginOperationDelegate(this.OnBeginGetFileInfo);
            }
            if ((this.onEndGetFileInfoDelegate == null)) {
                this.onEndGetFileInfoDelegate = new System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.EndOperationDelegate(this.OnEndGetFileInfo);
            }
            if ((this.onGetFileInfoCompletedDelegate == null)) {
                this.onGetFileInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFileInfoCompleted);
            }
            base.InvokeAsync(this.onBeginGetFileInfoDelegate, new object[] {
                        userName,
                        password,
                        facilityCode,
                        documentID}, this.onEndGetFileInfoDelegate, this.onGetFileInfoCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HL7Parsers.AnesLinkService.UploadChunkResponse HL7Parsers.AnesLinkService.AnesLinkServiceSoap.UploadChunk(HL7Parsers.AnesLinkService.UploadChunkRequest request) {
            return base.Channel.UploadChunk(request);
        }
        
        public HL7Parsers.AnesLinkService.UploadErrorCode UploadChunk(string userName, string password, string mrn, System.DateTime dos, int documentTypeID, string facilityCode, int locationID, HL7Parsers.AnesLinkService.AnesRecord anesRecord, string HL7Demo, out int documentID) {
            HL7Parsers.AnesLinkService.UploadChunkRequest inValue = new HL7Parsers.AnesLinkService.UploadChunkRequest();
            inValue.Body = new HL7Parsers.AnesLinkService.UploadChunkRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.mrn = mrn;
            inValue.Body.dos = dos;
            inValue.Body.documentTypeID = documentTypeID;
            inValue.Body.facilityCode = facilityCode;
            inValue.Body.locationID = locationID;
            inValue.Body.anesRecord = anesRecord;
            inValue.Body.HL7Demo = HL7Demo;
            HL7Parsers.AnesLinkService.UploadChunkResponse retVal = ((HL7Parsers.AnesLinkService.AnesLinkServiceSoap)(this)).UploadChunk(inValue);
            documentID = retVal.Body.documentID;
            return retVal.Body.UploadChunkResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult HL7Parsers.AnesLinkService.AnesLinkServiceSoap.BeginUploadChunk(HL7Parsers.AnesLinkService.UploadChunkRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadChunk(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadChunk(string userName, string password, string mrn, System.DateTime dos, int documentTypeID, string facilityCode, int locationID, HL7Parsers.AnesLinkService.AnesRecord anesRecord, string HL7Demo, System.AsyncCallback callback, object asyncState) {
            HL7Parsers.AnesLinkService.UploadChunkRequest inValue = new HL7Parsers.AnesLinkService.UploadChunkRequest();
            inValue.Body = new HL7Parsers.AnesLinkService.UploadChunkRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.mrn = mrn;
            inValue.Body.dos = dos;
            inValue.Body.documentTypeID = documentTypeID;
            inValue.Body.facilityCode = facilityCode;
            inValue.Body.locationID = locationID;
            inValue.Body.anesRecord = anesRecord;
            inValue.Body.HL7Demo = HL7Demo;
            return ((HL7Parsers.AnesLinkService.AnesLinkServiceSoap)(this)).BeginUploadChunk(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HL7Parsers.AnesLinkService.UploadChunkResponse HL7Parsers.AnesLinkService.AnesLinkServiceSoap.EndUploadChunk(System.IAsyncResult result) {
            return base.Channel.EndUploadChunk(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public HL7Parsers.AnesLinkService.UploadErrorCode EndUploadChunk(System.IAsyncResult result, out int documentID) {
            HL7Parsers.AnesLinkService.UploadChunkResponse retVal = ((HL7Parsers.AnesLinkService.AnesLinkServiceSoap)(this)).EndUploadChunk(result);
            documentID = retVal.Body.documentID;
            return retVal.Body.UploadChunkResult;
        }
        
        private System.IAsyncResult OnBeginUploadChunk(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string mrn = ((string)(inValues[2]));
            System.DateTime dos = ((System.DateTime)(inValues[3]));
            int documentTypeID = ((int)(inValues[4]));
            string facilityCode = ((string)(inValues[5]));
            int locationID = ((int)(inValues[6]));
            HL7Parsers.AnesLinkService.AnesRecord anesRecord = ((HL7Parsers.AnesLinkService.AnesRecord)(inValues[7]));
            string HL7Demo = ((string)(inValues[8]));
            return this.BeginUploadChunk(userName, password, mrn, dos, documentTypeID, facilityCode, locationID, anesRecord, HL7Demo, callback, asyncState);
        }
        
        private object[] OnEndUploadChunk(System.IAsyncResult result) {
            int documentID = 0;
            HL7Parsers.AnesLinkService.UploadErrorCode retVal = this.EndUploadChunk(result, out documentID);
            return new object[] {
                    documentID,
                    retVal};
        }
        
        private void OnUploadChunkCompleted(object state) {
            if ((this.UploadChunkCompleted != null)) {
                System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.UploadChunkCompleted(this, new UploadChunkCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UploadChunkAsync(string userName, string password, string mrn, System.DateTime dos, int documentTypeID, string facilityCode, int locationID, HL7Parsers.AnesLinkService.AnesRecord anesRecord, string HL7Demo) {
            this.UploadChunkAsync(userName, password, mrn, dos, documentTypeID, facilityCode, locationID, anesRecord, HL7Demo, null);
        }
        
        public void UploadChunkAsync(string userName, string password, string mrn, System.DateTime dos, int documentTypeID, string facilityCode, int locationID, HL7Parsers.AnesLinkService.AnesRecord anesRecord, string HL7Demo, object userState) {
            if ((this.onBeginUploadChunkDelegate == null)) {
                this.onBeginUploadChunkDelegate = new System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.BeginOperationDelegate(this.OnBeginUploadChunk);
            }
            if ((this.onEndUploadChunkDelegate == null)) {
                this.onEndUploadChunkDelegate = new System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.EndOperationDelegate(this.OnEndUploadChunk);
            }
            if ((this.onUploadChunkCompletedDelegate == null)) {
                this.onUploadChunkCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadChunkCompleted);
            }
            base.InvokeAsync(this.onBeginUploadChunkDelegate, new object[] {
                        userName,
                        password,
                        mrn,
                        dos,
                        documentTypeID,
                        facilityCode,
                        locationID,
                        anesRecord,
                        HL7Demo}, this.onEndUploadChunkDelegate, this.onUploadChunkCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HL7Parsers.AnesLinkService.EndUploadResponse HL7Parsers.AnesLinkService.AnesLinkServiceSoap.EndUpload(HL7Parsers.AnesLinkService.EndUploadRequest request) {
            return base.Channel.EndUpload(request);
        }
        
        public void EndUpload(string facilityCode, int documentID) {
            HL7Parsers.AnesLinkService.EndUploadRequest inValue = new HL7Parsers.AnesLinkService.EndUploadRequest();
            inValue.Body = new HL7Parsers.AnesLinkService.EndUploadRequestBody();
            inValue.Body.facilityCode = facilityCode;
            inValue.Body.documentID = documentID;
            HL7Parsers.AnesLinkService.EndUploadResponse retVal = ((HL7Parsers.AnesLinkService.AnesLinkServiceSoap)(this)).EndUpload(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult HL7Parsers.AnesLinkService.AnesLinkServiceSoap.BeginEndUpload(HL7Parsers.AnesLinkService.EndUploadRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEndUpload(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEndUpload(string facilityCode, int documentID, System.AsyncCallback callback, object asyncState) {
            HL7Parsers.AnesLinkService.EndUploadRequest inValue = new HL7Parsers.AnesLinkService.EndUploadRequest();
            inValue.Body = new HL7Parsers.AnesLinkService.EndUploadRequestBody();
            inValue.Body.facilityCode = facilityCode;
            inValue.Body.documentID = documentID;
            return ((HL7Parsers.AnesLinkService.AnesLinkServiceSoap)(this)).BeginEndUpload(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HL7Parsers.AnesLinkService.EndUploadResponse HL7Parsers.AnesLinkService.AnesLinkServiceSoap.EndEndUpload(System.IAsyncResult result) {
            return base.Channel.EndEndUpload(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndEndUpload(System.IAsyncResult result) {
            HL7Parsers.AnesLinkService.EndUploadResponse retVal = ((HL7Parsers.AnesLinkService.AnesLinkServiceSoap)(this)).EndEndUpload(result);
        }
        
        private System.IAsyncResult OnBeginEndUpload(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string facilityCode = ((string)(inValues[0]));
            int documentID = ((int)(inValues[1]));
            return this.BeginEndUpload(facilityCode, documentID, callback, asyncState);
        }
        
        private object[] OnEndEndUpload(System.IAsyncResult result) {
            this.EndEndUpload(result);
            return null;
        }
        
        private void OnEndUploadCompleted(object state) {
            if ((this.EndUploadCompleted != null)) {
                System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.EndUploadCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EndUploadAsync(string facilityCode, int documentID) {
            this.EndUploadAsync(facilityCode, documentID, null);
        }
        
        public void EndUploadAsync(string facilityCode, int documentID, object userState) {
            if ((this.onBeginEndUploadDelegate == null)) {
                this.onBeginEndUploadDelegate = new System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.BeginOperationDelegate(this.OnBeginEndUpload);
            }
            if ((this.onEndEndUploadDelegate == null)) {
                this.onEndEndUploadDelegate = new System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.EndOperationDelegate(this.OnEndEndUpload);
            }
            if ((this.onEndUploadCompletedDelegate == null)) {
                this.onEndUploadCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEndUploadCompleted);
            }
            base.InvokeAsync(this.onBeginEndUploadDelegate, new object[] {
                        facilityCode,
                        documentID}, this.onEndEndUploadDelegate, this.onEndUploadCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HL7Parsers.AnesLinkService.AppendChunkResponse HL7Parsers.AnesLinkService.AnesLinkServiceSoap.AppendChunk(HL7Parsers.AnesLinkService.AppendChunkRequest request) {
            return base.Channel.AppendChunk(request);
        }
        
        public HL7Parsers.AnesLinkService.UploadErrorCode AppendChunk(string userName, string password, string facilityCode, int documentID, byte[] pdfBytes, bool createNew) {
            HL7Parsers.AnesLinkService.AppendChunkRequest inValue = new HL7Parsers.AnesLinkService.AppendChunkRequest();
            inValue.Body = new HL7Parsers.AnesLinkService.AppendChunkRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.facilityCode = facilityCode;
            inValue.Body.documentID = documentID;
            inValue.Body.pdfBytes = pdfBytes;
            inValue.Body.createNew = createNew;
            HL7Parsers.AnesLinkService.AppendChunkResponse retVal = ((HL7Parsers.AnesLinkService.AnesLinkServiceSoap)(this)).AppendChunk(inValue);
            return retVal.Body.AppendChunkResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult HL7Parsers.AnesLinkService.AnesLinkServiceSoap.BeginAppendChunk(HL7Parsers.AnesLinkService.AppendChunkRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAppendChunk(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAppendChunk(string userName, string password, string facilityCode, int documentID, byte[] pdfBytes, bool createNew, System.AsyncCallback callback, object asyncState) {
            HL7Parsers.AnesLinkService.AppendChunkRequest inValue = new HL7Parsers.AnesLinkService.AppendChunkRequest();
            inValue.Body = new HL7Parsers.AnesLinkService.AppendChunkRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.facilityCode = facilityCode;
            inValue.Body.documentID = documentID;
            inValue.Body.pdfBytes = pdfBytes;
            inValue.Body.createNew = createNew;
            return ((HL7Parsers.AnesLinkService.AnesLinkServiceSoap)(this)).BeginAppendChunk(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HL7Parsers.AnesLinkService.AppendChunkResponse HL7Parsers.AnesLinkService.AnesLinkServiceSoap.EndAppendChunk(System.IAsyncResult result) {
            return base.Channel.EndAppendChunk(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public HL7Parsers.AnesLinkService.UploadErrorCode EndAppendChunk(System.IAsyncResult result) {
            HL7Parsers.AnesLinkService.AppendChunkResponse retVal = ((HL7Parsers.AnesLinkService.AnesLinkServiceSoap)(this)).EndAppendChunk(result);
            return retVal.Body.AppendChunkResult;
        }
        
        private System.IAsyncResult OnBeginAppendChunk(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string facilityCode = ((string)(inValues[2]));
            int documentID = ((int)(inValues[3]));
            byte[] pdfBytes = ((byte[])(inValues[4]));
            bool createNew = ((bool)(inValues[5]));
            return this.BeginAppendChunk(userName, password, facilityCode, documentID, pdfBytes, createNew, callback, asyncState);
        }
        
        private object[] OnEndAppendChunk(System.IAsyncResult result) {
            HL7Parsers.AnesLinkService.UploadErrorCode retVal = this.EndAppendChunk(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAppendChunkCompleted(object state) {
            if ((this.AppendChunkCompleted != null)) {
                System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.AppendChunkCompleted(this, new AppendChunkCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AppendChunkAsync(string userName, string password, string facilityCode, int documentID, byte[] pdfBytes, bool createNew) {
            this.AppendChunkAsync(userName, password, facilityCode, documentID, pdfBytes, createNew, null);
        }
        
        public void AppendChunkAsync(string userName, string password, string facilityCode, int documentID, byte[] pdfBytes, bool createNew, object userState) {
            if ((this.onBeginAppendChunkDelegate == null)) {
                this.onBeginAppendChunkDelegate = new System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.BeginOperationDelegate(this.OnBeginAppendChunk);
            }
            if ((this.onEndAppendChunkDelegate == null)) {
                this.onEndAppendChunkDelegate = new System.ServiceModel.ClientBase<HL7Parsers.AnesLinkService.AnesLinkServiceSoap>.EndOperationDelegate(this.OnEndAppendChunk);
            }
            if ((this.onAppendChunkCompletedDelegate == null)) {
                this.onAppendChunkCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAppendChunkCompleted);
            }
            base.InvokeAsync(this.onBeginAppendChunkDelegate, new object[] {
                        userName,
                        password,
                        facilityCode,
                        documentID,
                        pdfBytes,
                        createNew}, this.onEndAppendChunkDelegate, this.onAppendChunkCompletedDelegate, userState);
        }
    }
}
