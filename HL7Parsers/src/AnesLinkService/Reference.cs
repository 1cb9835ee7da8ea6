namespace HL7Parsers.AnesLinkService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://talbevex.com/webservices/", ConfigurationName="AnesLinkService.AnesLinkServiceSoap")]
    public interface AnesLinkServiceSoap {
        
        // CODEGEN: Generating message contract since the operation HelloWorld is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://talbevex.com/webservices/HelloWorld", ReplyAction="*")]
        HelloWorldResponse HelloWorld(HelloWorldRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://talbevex.com/webservices/HelloWorld", ReplyAction="*")]
        System.IAsyncResult BeginHelloWorld(HelloWorldRequest request, System.AsyncCallback callback, object asyncState);
        
        HelloWorldResponse EndHelloWorld(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since the operation UploadDemos is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://talbevex.com/webservices/UploadDemos", ReplyAction="*")]
        UploadDemosResponse UploadDemos(UploadDemosRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://talbevex.com/webservices/UploadDemos", ReplyAction="*")]
        System.IAsyncResult BeginUploadDemos(UploadDemosRequest request, System.AsyncCallback callback, object asyncState);
        
        UploadDemosResponse EndUploadDemos(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since the operation UploadCharge is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://talbevex.com/webservices/UploadCharge", ReplyAction="*")]
        UploadChargeResponse UploadCharge(UploadChargeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://talbevex.com/webservices/UploadCharge", ReplyAction="*")]
        System.IAsyncResult BeginUploadCharge(UploadChargeRequest request, System.AsyncCallback callback, object asyncState);
        
        UploadChargeResponse EndUploadCharge(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since the operation GetFileInfo is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://talbevex.com/webservices/GetFileInfo", ReplyAction="*")]
        GetFileInfoResponse GetFileInfo(GetFileInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://talbevex.com/webservices/GetFileInfo", ReplyAction="*")]
        System.IAsyncResult BeginGetFileInfo(GetFileInfoRequest request, System.AsyncCallback callback, object asyncState);
        
        GetFileInfoResponse EndGetFileInfo(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since the operation UploadChunk is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://talbevex.com/webservices/UploadChunk", ReplyAction="*")]
        UploadChunkResponse UploadChunk(UploadChunkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://talbevex.com/webservices/UploadChunk", ReplyAction="*")]
        System.IAsyncResult BeginUploadChunk(UploadChunkRequest request, System.AsyncCallback callback, object asyncState);
        
        UploadChunkResponse EndUploadChunk(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since the operation EndUpload is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://talbevex.com/webservices/EndUpload", ReplyAction="*")]
        EndUploadResponse EndUpload(EndUploadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://talbevex.com/webservices/EndUpload", ReplyAction="*")]
        System.IAsyncResult BeginEndUpload(EndUploadRequest request, System.AsyncCallback callback, object asyncState);
        
        EndUploadResponse EndEndUpload(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since the operation AppendChunk is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://talbevex.com/webservices/AppendChunk", ReplyAction="*")]
        AppendChunkResponse AppendChunk(AppendChunkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://talbevex.com/webservices/AppendChunk", ReplyAction="*")]
        System.IAsyncResult BeginAppendChunk(AppendChunkRequest request, System.AsyncCallback callback, object asyncState);
        
        AppendChunkResponse EndAppendChunk(System.IAsyncResult result);
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UploadErrorCode", Namespace="http://talbevex.com/webservices/")]
    public enum UploadErrorCode {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoError,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidLogin,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DatabaseInsertError,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FileSystemWriteError,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnknownFileType,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AppendChunkError,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ComputeHashError,
    }
}
