/*
 * Exposes report-server SOAP operations for report definitions, resources, report parameters and
 * linked reports on a WCF ClientBase proxy, each in up to three call styles: blocking calls,
 * Begin/End pairs and event-based ...Async methods. Most operations are layered the same way: an
 * explicit interface member hands a request message to base.Channel, and a public overload packs
 * loose arguments into that request and splits the response into a returned ServerInfoHeader plus
 * out values. Private ...Core methods adapt each Begin/End pair to the object[] convention of
 * ClientBase.InvokeAsync, which runs Begin, then End, then posts a callback that raises the
 * operation's Completed event. Each ...Async method creates its three delegates on first use and
 * caches them in instance fields. The slot order of each argument array must match the casts in
 * the matching Begin...Core, and the order of each results array is what the Completed event args
 * receive.
 */
namespace C1.Win.ImportServices.ReportingService4 {
    using System;

    public partial class ReportingService2005SoapClient : System.ServiceModel.ClientBase<ReportingService2005Soap>, ReportingService2005Soap {

        /// <summary>
        /// Finishes an asynchronous GetReportDefinition using the IAsyncResult its Begin call
        /// returned. It unwraps the response message so the caller gets the definition bytes
        /// through the out parameter and the server header as the return value.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetReportDefinition(System.IAsyncResult result, out byte[] Definition) {
            // Explicit interface members are reachable only through the interface type, so the
            // cast selects the member that returns the whole response message rather than this
            // flattened overload.
            GetReportDefinitionResponse retVal = ((ReportingService2005Soap)(this)).EndGetReportDefinition(result);
            Definition = retVal.Definition;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Has the BeginOperationDelegate shape that InvokeAsync calls. It unpacks the argument
        /// array built in GetReportDefinitionAsync, where slot 0 holds the report path.
        /// </summary>
        private System.IAsyncResult BeginGetReportDefinitionCore(object[] args, System.AsyncCallback callback, object asyncState) {
            // A non-string in slot 0 would throw InvalidCastException here;
            // GetReportDefinitionAsync only ever stores its string argument in this slot.
            string Report = ((string)(args[0]));
            return this.BeginGetReportDefinition(Report, callback, asyncState);
        }
        
        /// <summary>
        /// Has the EndOperationDelegate shape. InvokeAsync calls it after the Begin call completes
        /// and stores the returned array as the Results of the completion args.
        /// </summary>
        private object[] EndGetReportDefinitionCore(System.IAsyncResult result) {
            // GetDefaultValueForInitialization yields default(byte[]), which is null; the out
            // argument of the End call below overwrites it.
            byte[] Definition = this.GetDefaultValueForInitialization<byte[]>();
            ServerInfoHeader retVal = this.EndGetReportDefinition(result, out Definition);
            // The out value comes first and the header last. GetReportDefinitionCompletedEventArgs
            // is given this array unchanged, so reordering it changes what sits at each index for
            // event consumers.
            return new object[] {
                    Definition,
                    retVal};
        }
        
        /// <summary>
        /// Runs as the SendOrPostCallback that InvokeAsync posts once the call has finished. It
        /// turns the generic completion args into the args specific to this operation.
        /// </summary>
        private void GetReportDefinitionCompletedCallback(object state) {
            // With no subscribers the completion, including any error it carries, goes unreported.
            if ((this.GetReportDefinitionCompleted != null)) {
                // The state here is InvokeAsync's InvokeAsyncCompletedEventArgs. It carries the
                // Results array from EndGetReportDefinitionCore, or an Error if the call failed,
                // plus the Cancelled flag and the caller's userState.
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetReportDefinitionCompleted(this, new GetReportDefinitionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload. It passes null as userState, so every completion started through
        /// it reports a null UserState and handlers cannot tell such calls apart by that value.
        /// </summary>
        public void GetReportDefinitionAsync(string Report) {
            this.GetReportDefinitionAsync(Report, null);
        }
        
        /// <summary>
        /// Returns at once; the definition arrives later through GetReportDefinitionCompleted
        /// rather than as a return value.
        /// </summary>
        public void GetReportDefinitionAsync(string Report, object userState) {
            // Each of the three delegates is created on the first call and kept in an instance
            // field, so later calls reuse the same delegate objects.
            if ((this.beginGetReportDefinitionDelegate == null)) {
                this.beginGetReportDefinitionDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginGetReportDefinitionCore);
            }
            if ((this.endGetReportDefinitionDelegate == null)) {
                this.endGetReportDefinitionDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndGetReportDefinitionCore);
            }
            if ((this.getReportDefinitionCompletedDelegate == null)) {
                this.getReportDefinitionCompletedDelegate = new System.Threading.SendOrPostCallback(this.GetReportDefinitionCompletedCallback);
            }
            // The one-element array is what BeginGetReportDefinitionCore reads back as args[0].
            // InvokeAsync chains the Begin and End delegates and the completion callback, passing
            // userState through to the event args.
            this.InvokeAsync(this.beginGetReportDefinitionDelegate, new object[] {
                        Report}, this.endGetReportDefinitionDelegate, this.getReportDefinitionCompletedDelegate, userState);
        }

        /// <summary>
        /// This is the member that actually calls base.Channel for SetReportDefinition; the public
        /// overloads build the request and reach the channel through it.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        SetReportDefinitionResponse ReportingService2005Soap.SetReportDefinition(SetReportDefinitionRequest request) {
            return base.Channel.SetReportDefinition(request);
        }
        
        /// <summary>
        /// Blocking upload of a report definition. The batch header, report path and definition
        /// bytes go into a SetReportDefinitionRequest, and the response is split into the Warnings
        /// out value and the returned header.
        /// </summary>
        public ServerInfoHeader SetReportDefinition(BatchHeader BatchHeader, string Report, byte[] Definition, out Warning[] Warnings) {
            SetReportDefinitionRequest inValue = new SetReportDefinitionRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.Definition = Definition;
            // The cast is required because the request/response member is an explicit interface
            // implementation and does not resolve through the class type.
            SetReportDefinitionResponse retVal = ((ReportingService2005Soap)(this)).SetReportDefinition(inValue);
            Warnings = retVal.Warnings;
            return retVal.ServerInfoHeader;
        }

        /// <summary>
        /// Starts the channel send. The IAsyncResult it returns must later go to
        /// EndSetReportDefinition on this same client to collect the response.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginSetReportDefinition(SetReportDefinitionRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetReportDefinition(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the same three-field request as the blocking overload, so both paths send
        /// identical payloads.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetReportDefinition(BatchHeader BatchHeader, string Report, byte[] Definition, System.AsyncCallback callback, object asyncState) {
            SetReportDefinitionRequest inValue = new SetReportDefinitionRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.Definition = Definition;
            // callback and asyncState pass through unchanged, so the caller's AsyncCallback
            // receives the IAsyncResult from the channel.
            return ((ReportingService2005Soap)(this)).BeginSetReportDefinition(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the full response message; the public End overload below unwraps it.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        SetReportDefinitionResponse ReportingService2005Soap.EndSetReportDefinition(System.IAsyncResult result) {
            return base.Channel.EndSetReportDefinition(result);
        }
        
        /// <summary>
        /// Completes a send started by either Begin overload. Warnings is copied straight from the
        /// response with no null check or replacement.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndSetReportDefinition(System.IAsyncResult result, out Warning[] Warnings) {
            SetReportDefinitionResponse retVal = ((ReportingService2005Soap)(this)).EndSetReportDefinition(result);
            Warnings = retVal.Warnings;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// The casts follow the order SetReportDefinitionAsync used to fill the array: header at 0,
        /// report path at 1, definition bytes at 2. A slot holding the wrong type would throw
        /// InvalidCastException here.
        /// </summary>
        private System.IAsyncResult BeginSetReportDefinitionCore(object[] args, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(args[0]));
            string Report = ((string)(args[1]));
            byte[] Definition = ((byte[])(args[2]));
            return this.BeginSetReportDefinition(BatchHeader, Report, Definition, callback, asyncState);
        }
        
        /// <summary>
        /// The Warnings local starts at default(Warning[]) and is replaced by the End call's out
        /// value; the array puts Warnings at index 0 and the header at 1.
        /// </summary>
        private object[] EndSetReportDefinitionCore(System.IAsyncResult result) {
            Warning[] Warnings = this.GetDefaultValueForInitialization<Warning[]>();
            ServerInfoHeader retVal = this.EndSetReportDefinition(result, out Warnings);
            return new object[] {
                    Warnings,
                    retVal};
        }
        
        /// <summary>
        /// Raises SetReportDefinitionCompleted with this client as sender, using the results,
        /// error, cancel flag and user state that InvokeAsync collected.
        /// </summary>
        private void SetReportDefinitionCompletedCallback(object state) {
            if ((this.SetReportDefinitionCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.SetReportDefinitionCompleted(this, new SetReportDefinitionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void SetReportDefinitionAsync(BatchHeader BatchHeader, string Report, byte[] Definition) {
            this.SetReportDefinitionAsync(BatchHeader, Report, Definition, null);
        }
        
        /// <summary>
        /// Creates and caches this operation's begin, end and completion delegates if they are
        /// missing, then starts the call. The method returns before the server replies.
        /// </summary>
        public void SetReportDefinitionAsync(BatchHeader BatchHeader, string Report, byte[] Definition, object userState) {
            if ((this.beginSetReportDefinitionDelegate == null)) {
                this.beginSetReportDefinitionDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginSetReportDefinitionCore);
            }
            if ((this.endSetReportDefinitionDelegate == null)) {
                this.endSetReportDefinitionDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndSetReportDefinitionCore);
            }
            if ((this.setReportDefinitionCompletedDelegate == null)) {
                this.setReportDefinitionCompletedDelegate = new System.Threading.SendOrPostCallback(this.SetReportDefinitionCompletedCallback);
            }
            // The argument order here is the contract that BeginSetReportDefinitionCore indexes
            // into: header, report, definition.
            this.InvokeAsync(this.beginSetReportDefinitionDelegate, new object[] {
                        BatchHeader,
                        Report,
                        Definition}, this.endSetReportDefinitionDelegate, this.setReportDefinitionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the CreateResourceRequest over the channel and returns the response message
        /// unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateResourceResponse ReportingService2005Soap.CreateResource(CreateResourceRequest request) {
            return base.Channel.CreateResource(request);
        }

        /// <summary>
        /// Blocking resource creation. All seven arguments are copied into the request as given,
        /// and only the ServerInfoHeader comes back because the response carries no other value
        /// this overload exposes.
        /// </summary>
        public ServerInfoHeader CreateResource(BatchHeader BatchHeader, string Resource, string Parent, bool Overwrite, byte[] Contents, string MimeType, Property[] Properties) {
            CreateResourceRequest inValue = new CreateResourceRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Resource = Resource;
            inValue.Parent = Parent;
            inValue.Overwrite = Overwrite;
            inValue.Contents = Contents;
            inValue.MimeType = MimeType;
            inValue.Properties = Properties;
            // The interface cast reaches the explicit member above, which is the one that calls
            // the channel.
            CreateResourceResponse retVal = ((ReportingService2005Soap)(this)).CreateResource(inValue);
            return retVal.ServerInfoHeader;
        }

        /// <summary>
        /// Channel-level Begin for CreateResource; its IAsyncResult pairs with the interface
        /// EndCreateResource.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginCreateResource(CreateResourceRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateResource(request, callback, asyncState);
        }
        
        /// <summary>
        /// Fills the same request fields as the blocking CreateResource, then starts the call
        /// asynchronously, passing callback and asyncState through.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateResource(BatchHeader BatchHeader, string Resource, string Parent, bool Overwrite, byte[] Contents, string MimeType, Property[] Properties, System.AsyncCallback callback, object asyncState) {
            CreateResourceRequest inValue = new CreateResourceRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Resource = Resource;
            inValue.Parent = Parent;
            inValue.Overwrite = Overwrite;
            inValue.Contents = Contents;
            inValue.MimeType = MimeType;
            inValue.Properties = Properties;
            return ((ReportingService2005Soap)(this)).BeginCreateResource(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the raw response message for the public EndCreateResource to unwrap.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateResourceResponse ReportingService2005Soap.EndCreateResource(System.IAsyncResult result) {
            return base.Channel.EndCreateResource(result);
        }
        
        /// <summary>
        /// The header is the only value taken from the response, so this End overload has no out
        /// parameters.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndCreateResource(System.IAsyncResult result) {
            return ((ReportingService2005Soap)(this)).EndCreateResource(result).ServerInfoHeader;
        }
        
        /// <summary>
        /// Reads the seven slots in the order CreateResourceAsync stored them: header, resource,
        /// parent, overwrite flag, contents, MIME type, properties.
        /// </summary>
        private System.IAsyncResult BeginCreateResourceCore(object[] args, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(args[0]));
            string Resource = ((string)(args[1]));
            string Parent = ((string)(args[2]));
            // Unboxing needs args[3] to hold a boxed bool; CreateResourceAsync always stores its
            // bool argument there, and a null or other type would throw.
            bool Overwrite = ((bool)(args[3]));
            byte[] Contents = ((byte[])(args[4]));
            string MimeType = ((string)(args[5]));
            Property[] Properties = ((Property[])(args[6]));
            return this.BeginCreateResource(BatchHeader, Resource, Parent, Overwrite, Contents, MimeType, Properties, callback, asyncState);
        }
        
        /// <summary>
        /// A one-element results array holding just the header, since no out values exist for this
        /// operation.
        /// </summary>
        private object[] EndCreateResourceCore(System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndCreateResource(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises CreateResourceCompleted from the generic completion args; nothing happens when no
        /// handler is attached.
        /// </summary>
        private void CreateResourceCompletedCallback(object state) {
            if ((this.CreateResourceCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateResourceCompleted(this, new CreateResourceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void CreateResourceAsync(BatchHeader BatchHeader, string Resource, string Parent, bool Overwrite, byte[] Contents, string MimeType, Property[] Properties) {
            this.CreateResourceAsync(BatchHeader, Resource, Parent, Overwrite, Contents, MimeType, Properties, null);
        }
        
        /// <summary>
        /// Uses the same create-once delegate caching as the other Async methods, but with this
        /// operation's own three fields.
        /// </summary>
        public void CreateResourceAsync(BatchHeader BatchHeader, string Resource, string Parent, bool Overwrite, byte[] Contents, string MimeType, Property[] Properties, object userState) {
            if ((this.beginCreateResourceDelegate == null)) {
                this.beginCreateResourceDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginCreateResourceCore);
            }
            if ((this.endCreateResourceDelegate == null)) {
                this.endCreateResourceDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndCreateResourceCore);
            }
            if ((this.createResourceCompletedDelegate == null)) {
                this.createResourceCompletedDelegate = new System.Threading.SendOrPostCallback(this.CreateResourceCompletedCallback);
            }
            // Seven values in the order BeginCreateResourceCore reads them; Overwrite is boxed
            // when placed in the object array.
            this.InvokeAsync(this.beginCreateResourceDelegate, new object[] {
                        BatchHeader,
                        Resource,
                        Parent,
                        Overwrite,
                        Contents,
                        MimeType,
                        Properties}, this.endCreateResourceDelegate, this.createResourceCompletedDelegate, userState);
        }

        /// <summary>
        /// Channel call for SetResourceContents, returning the response message as received.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        SetResourceContentsResponse ReportingService2005Soap.SetResourceContents(SetResourceContentsRequest request) {
            return base.Channel.SetResourceContents(request);
        }
        
        /// <summary>
        /// Blocking replacement of a resource's bytes and MIME type; only the server header is
        /// returned.
        /// </summary>
        public ServerInfoHeader SetResourceContents(BatchHeader BatchHeader, string Resource, byte[] Contents, string MimeType) {
            SetResourceContentsRequest inValue = new SetResourceContentsRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Resource = Resource;
            inValue.Contents = Contents;
            inValue.MimeType = MimeType;
            SetResourceContentsResponse retVal = ((ReportingService2005Soap)(this)).SetResourceContents(inValue);
            return retVal.ServerInfoHeader;
        }

        /// <summary>
        /// Starts SetResourceContents on the channel; the result must be finished through the
        /// matching End member.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginSetResourceContents(SetResourceContentsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetResourceContents(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the four-field request and starts it; callback and asyncState reach the channel
        /// untouched.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetResourceContents(BatchHeader BatchHeader, string Resource, byte[] Contents, string MimeType, System.AsyncCallback callback, object asyncState) {
            SetResourceContentsRequest inValue = new SetResourceContentsRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Resource = Resource;
            inValue.Contents = Contents;
            inValue.MimeType = MimeType;
            return ((ReportingService2005Soap)(this)).BeginSetResourceContents(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the raw SetResourceContentsResponse for the overload below.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        SetResourceContentsResponse ReportingService2005Soap.EndSetResourceContents(System.IAsyncResult result) {
            return base.Channel.EndSetResourceContents(result);
        }
        
        /// <summary>
        /// Unwraps only the header, since this operation yields no out values.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndSetResourceContents(System.IAsyncResult result) {
            return ((ReportingService2005Soap)(this)).EndSetResourceContents(result).ServerInfoHeader;
        }
        
        /// <summary>
        /// Reads header, resource path, contents and MIME type from slots 0 to 3, matching
        /// SetResourceContentsAsync.
        /// </summary>
        private System.IAsyncResult BeginSetResourceContentsCore(object[] args, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(args[0]));
            string Resource = ((string)(args[1]));
            byte[] Contents = ((byte[])(args[2]));
            string MimeType = ((string)(args[3]));
            return this.BeginSetResourceContents(BatchHeader, Resource, Contents, MimeType, callback, asyncState);
        }
        
        /// <summary>
        /// The results array has a single entry, the header.
        /// </summary>
        private object[] EndSetResourceContentsCore(System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndSetResourceContents(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Converts the generic completion args into SetResourceContentsCompletedEventArgs and
        /// raises the event when a handler is attached.
        /// </summary>
        private void SetResourceContentsCompletedCallback(object state) {
            if ((this.SetResourceContentsCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.SetResourceContentsCompleted(this, new SetResourceContentsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void SetResourceContentsAsync(BatchHeader BatchHeader, string Resource, byte[] Contents, string MimeType) {
            this.SetResourceContentsAsync(BatchHeader, Resource, Contents, MimeType, null);
        }
        
        /// <summary>
        /// Creates the missing delegates once, then starts the call and returns before any reply.
        /// </summary>
        public void SetResourceContentsAsync(BatchHeader BatchHeader, string Resource, byte[] Contents, string MimeType, object userState) {
            if ((this.beginSetResourceContentsDelegate == null)) {
                this.beginSetResourceContentsDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginSetResourceContentsCore);
            }
            if ((this.endSetResourceContentsDelegate == null)) {
                this.endSetResourceContentsDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndSetResourceContentsCore);
            }
            if ((this.setResourceContentsCompletedDelegate == null)) {
                this.setResourceContentsCompletedDelegate = new System.Threading.SendOrPostCallback(this.SetResourceContentsCompletedCallback);
            }
            // Order must match the slot indices used in BeginSetResourceContentsCore.
            this.InvokeAsync(this.beginSetResourceContentsDelegate, new object[] {
                        BatchHeader,
                        Resource,
                        Contents,
                        MimeType}, this.endSetResourceContentsDelegate, this.setResourceContentsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Channel call for GetResourceContents.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetResourceContentsResponse ReportingService2005Soap.GetResourceContents(GetResourceContentsRequest request) {
            return base.Channel.GetResourceContents(request);
        }
        
        /// <summary>
        /// Blocking read of a resource. Only the resource path is sent; contents and MIME type come
        /// back through out parameters and the header is the return value.
        /// </summary>
        public ServerInfoHeader GetResourceContents(string Resource, out byte[] Contents, out string MimeType) {
            GetResourceContentsRequest inValue = new GetResourceContentsRequest();
            inValue.Resource = Resource;
            GetResourceContentsResponse retVal = ((ReportingService2005Soap)(this)).GetResourceContents(inValue);
            // Both out values are taken directly from the response without a null check.
            Contents = retVal.Contents;
            MimeType = retVal.MimeType;
            return retVal.ServerInfoHeader;
        }

        /// <summary>
        /// Channel-level Begin for GetResourceContents.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginGetResourceContents(GetResourceContentsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetResourceContents(request, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the resource path into a request and starts the call; the outputs are collected
        /// later through EndGetResourceContents.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetResourceContents(string Resource, System.AsyncCallback callback, object asyncState) {
            GetResourceContentsRequest inValue = new GetResourceContentsRequest();
            inValue.Resource = Resource;
            return ((ReportingService2005Soap)(this)).BeginGetResourceContents(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the raw response for the End overload below.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetResourceContentsResponse ReportingService2005Soap.EndGetResourceContents(System.IAsyncResult result) {
            return base.Channel.EndGetResourceContents(result);
        }
        
        /// <summary>
        /// Splits the response exactly as the blocking overload does: contents and MIME type as out
        /// values, header as the return value.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetResourceContents(System.IAsyncResult result, out byte[] Contents, out string MimeType) {
            GetResourceContentsResponse retVal = ((ReportingService2005Soap)(this)).EndGetResourceContents(result);
            Contents = retVal.Contents;
            MimeType = retVal.MimeType;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// args[0] is the resource path stored by GetResourceContentsAsync.
        /// </summary>
        private System.IAsyncResult BeginGetResourceContentsCore(object[] args, System.AsyncCallback callback, object asyncState) {
            string Resource = ((string)(args[0]));
            return this.BeginGetResourceContents(Resource, callback, asyncState);
        }
        
        /// <summary>
        /// Both locals start at their defaults, null for the array and the string, and the End call
        /// overwrites them.
        /// </summary>
        private object[] EndGetResourceContentsCore(System.IAsyncResult result) {
            byte[] Contents = this.GetDefaultValueForInitialization<byte[]>();
            string MimeType = this.GetDefaultValueForInitialization<string>();
            ServerInfoHeader retVal = this.EndGetResourceContents(result, out Contents, out MimeType);
            // The layout is Contents at 0, MimeType at 1 and the header at 2. For example,
            // GetResourceContentsAsync with a path packs that path into slot 0 of the argument
            // array, and the handler's e.Results ends up holding bytes, MIME type and header in
            // that order.
            return new object[] {
                    Contents,
                    MimeType,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetResourceContentsCompleted from the generic completion args when a handler is
        /// attached.
        /// </summary>
        private void GetResourceContentsCompletedCallback(object state) {
            if ((this.GetResourceContentsCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetResourceContentsCompleted(this, new GetResourceContentsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetResourceContentsAsync(string Resource) {
            this.GetResourceContentsAsync(Resource, null);
        }
        
        /// <summary>
        /// Creates the missing delegates once, then starts the read; the contents arrive through
        /// the Completed event.
        /// </summary>
        public void GetResourceContentsAsync(string Resource, object userState) {
            if ((this.beginGetResourceContentsDelegate == null)) {
                this.beginGetResourceContentsDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginGetResourceContentsCore);
            }
            if ((this.endGetResourceContentsDelegate == null)) {
                this.endGetResourceContentsDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndGetResourceContentsCore);
            }
            if ((this.getResourceContentsCompletedDelegate == null)) {
                this.getResourceContentsCompletedDelegate = new System.Threading.SendOrPostCallback(this.GetResourceContentsCompletedCallback);
            }
            // The one-element array matches the single slot read by BeginGetResourceContentsCore.
            this.InvokeAsync(this.beginGetResourceContentsDelegate, new object[] {
                        Resource}, this.endGetResourceContentsDelegate, this.getResourceContentsCompletedDelegate, userState);
        }

        /// <summary>
        /// Channel call for GetReportParameters.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetReportParametersResponse ReportingService2005Soap.GetReportParameters(GetReportParametersRequest request) {
            return base.Channel.GetReportParameters(request);
        }
        
        /// <summary>
        /// Blocking parameter query. Report, HistoryID, ForRendering, Values and Credentials go
        /// into the request, the parameter list comes back through the out argument, and the header
        /// is returned.
        /// </summary>
        public ServerInfoHeader GetReportParameters(string Report, string HistoryID, bool ForRendering, ParameterValue[] Values, DataSourceCredentials[] Credentials, out ReportParameter[] Parameters) {
            GetReportParametersRequest inValue = new GetReportParametersRequest();
            inValue.Report = Report;
            inValue.HistoryID = HistoryID;
            inValue.ForRendering = ForRendering;
            inValue.Values = Values;
            inValue.Credentials = Credentials;
            GetReportParametersResponse retVal = ((ReportingService2005Soap)(this)).GetReportParameters(inValue);
            // Copied from the response without a null check, like the other out values here.
            Parameters = retVal.Parameters;
            return retVal.ServerInfoHeader;
        }

        /// <summary>
        /// Channel-level Begin for GetReportParameters.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginGetReportParameters(GetReportParametersRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReportParameters(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the five-field request the blocking overload uses and starts it asynchronously.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetReportParameters(string Report, string HistoryID, bool ForRendering, ParameterValue[] Values, DataSourceCredentials[] Credentials, System.AsyncCallback callback, object asyncState) {
            GetReportParametersRequest inValue = new GetReportParametersRequest();
            inValue.Report = Report;
            inValue.HistoryID = HistoryID;
            inValue.ForRendering = ForRendering;
            inValue.Values = Values;
            inValue.Credentials = Credentials;
            return ((ReportingService2005Soap)(this)).BeginGetReportParameters(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the raw response for the End overload below.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetReportParametersResponse ReportingService2005Soap.EndGetReportParameters(System.IAsyncResult result) {
            return base.Channel.EndGetReportParameters(result);
        }
        
        /// <summary>
        /// Moves the response's Parameters into the out argument and returns the header.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetReportParameters(System.IAsyncResult result, out ReportParameter[] Parameters) {
            GetReportParametersResponse retVal = ((ReportingService2005Soap)(this)).EndGetReportParameters(result);
            Parameters = retVal.Parameters;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Unpacks five slots in the order GetReportParametersAsync stored them: report, history
        /// id, rendering flag, values, credentials.
        /// </summary>
        private System.IAsyncResult BeginGetReportParametersCore(object[] args, System.AsyncCallback callback, object asyncState) {
            string Report = ((string)(args[0]));
            string HistoryID = ((string)(args[1]));
            // Slot 2 is unboxed and must hold a boxed bool, which GetReportParametersAsync always
            // supplies.
            bool ForRendering = ((bool)(args[2]));
            ParameterValue[] Values = ((ParameterValue[])(args[3]));
            DataSourceCredentials[] Credentials = ((DataSourceCredentials[])(args[4]));
            return this.BeginGetReportParameters(Report, HistoryID, ForRendering, Values, Credentials, callback, asyncState);
        }
        
        /// <summary>
        /// The Parameters local starts at default and is filled by the End call's out value.
        /// </summary>
        private object[] EndGetReportParametersCore(System.IAsyncResult result) {
            ReportParameter[] Parameters = this.GetDefaultValueForInitialization<ReportParameter[]>();
            ServerInfoHeader retVal = this.EndGetReportParameters(result, out Parameters);
            // Parameters at index 0 and the header at index 1 form the Results that
            // GetReportParametersCompletedEventArgs receives.
            return new object[] {
                    Parameters,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetReportParametersCompleted from the generic completion args when a handler is
        /// attached.
        /// </summary>
        private void GetReportParametersCompletedCallback(object state) {
            if ((this.GetReportParametersCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetReportParametersCompleted(this, new GetReportParametersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetReportParametersAsync(string Report, string HistoryID, bool ForRendering, ParameterValue[] Values, DataSourceCredentials[] Credentials) {
            this.GetReportParametersAsync(Report, HistoryID, ForRendering, Values, Credentials, null);
        }
        
        /// <summary>
        /// Creates the missing delegates once, then starts the query and returns immediately.
        /// </summary>
        public void GetReportParametersAsync(string Report, string HistoryID, bool ForRendering, ParameterValue[] Values, DataSourceCredentials[] Credentials, object userState) {
            if ((this.beginGetReportParametersDelegate == null)) {
                this.beginGetReportParametersDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginGetReportParametersCore);
            }
            if ((this.endGetReportParametersDelegate == null)) {
                this.endGetReportParametersDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndGetReportParametersCore);
            }
            if ((this.getReportParametersCompletedDelegate == null)) {
                this.getReportParametersCompletedDelegate = new System.Threading.SendOrPostCallback(this.GetReportParametersCompletedCallback);
            }
            // The array order mirrors the casts in BeginGetReportParametersCore; ForRendering is
            // boxed into slot 2.
            this.InvokeAsync(this.beginGetReportParametersDelegate, new object[] {
                        Report,
                        HistoryID,
                        ForRendering,
                        Values,
                        Credentials}, this.endGetReportParametersDelegate, this.getReportParametersCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Channel call for SetReportParameters.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        SetReportParametersResponse ReportingService2005Soap.SetReportParameters(SetReportParametersRequest request) {
            return base.Channel.SetReportParameters(request);
        }
        
        /// <summary>
        /// Blocking update of a report's parameters. The batch header, report path and parameter
        /// array go into the request, and only the header comes back.
        /// </summary>
        public ServerInfoHeader SetReportParameters(BatchHeader BatchHeader, string Report, ReportParameter[] Parameters) {
            SetReportParametersRequest inValue = new SetReportParametersRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.Parameters = Parameters;
            SetReportParametersResponse retVal = ((ReportingService2005Soap)(this)).SetReportParameters(inValue);
            return retVal.ServerInfoHeader;
        }

        /// <summary>
        /// Channel-level Begin for SetReportParameters.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginSetReportParameters(SetReportParametersRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetReportParameters(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the three-field request and starts it, passing callback and asyncState through.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetReportParameters(BatchHeader BatchHeader, string Report, ReportParameter[] Parameters, System.AsyncCallback callback, object asyncState) {
            SetReportParametersRequest inValue = new SetReportParametersRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.Parameters = Parameters;
            return ((ReportingService2005Soap)(this)).BeginSetReportParameters(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the raw response message.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        SetReportParametersResponse ReportingService2005Soap.EndSetReportParameters(System.IAsyncResult result) {
            return base.Channel.EndSetReportParameters(result);
        }
        
        /// <summary>
        /// Returns the header only; this operation yields no out values.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndSetReportParameters(System.IAsyncResult result) {
            return ((ReportingService2005Soap)(this)).EndSetReportParameters(result).ServerInfoHeader;
        }
        
        /// <summary>
        /// Slots 0 to 2 hold the batch header, report path and parameter array, in
        /// SetReportParametersAsync's order.
        /// </summary>
        private System.IAsyncResult BeginSetReportParametersCore(object[] args, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(args[0]));
            string Report = ((string)(args[1]));
            ReportParameter[] Parameters = ((ReportParameter[])(args[2]));
            return this.BeginSetReportParameters(BatchHeader, Report, Parameters, callback, asyncState);
        }
        
        /// <summary>
        /// A single-entry results array containing the header.
        /// </summary>
        private object[] EndSetReportParametersCore(System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndSetReportParameters(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises SetReportParametersCompleted when a handler is attached.
        /// </summary>
        private void SetReportParametersCompletedCallback(object state) {
            if ((this.SetReportParametersCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.SetReportParametersCompleted(this, new SetReportParametersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void SetReportParametersAsync(BatchHeader BatchHeader, string Report, ReportParameter[] Parameters) {
            this.SetReportParametersAsync(BatchHeader, Report, Parameters, null);
        }
        
        /// <summary>
        /// Creates the missing delegates once, then starts the update.
        /// </summary>
        public void SetReportParametersAsync(BatchHeader BatchHeader, string Report, ReportParameter[] Parameters, object userState) {
            if ((this.beginSetReportParametersDelegate == null)) {
                this.beginSetReportParametersDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginSetReportParametersCore);
            }
            if ((this.endSetReportParametersDelegate == null)) {
                this.endSetReportParametersDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndSetReportParametersCore);
            }
            if ((this.setReportParametersCompletedDelegate == null)) {
                this.setReportParametersCompletedDelegate = new System.Threading.SendOrPostCallback(this.SetReportParametersCompletedCallback);
            }
            // Order must stay aligned with BeginSetReportParametersCore.
            this.InvokeAsync(this.beginSetReportParametersDelegate, new object[] {
                        BatchHeader,
                        Report,
                        Parameters}, this.endSetReportParametersDelegate, this.setReportParametersCompletedDelegate, userState);
        }

        /// <summary>
        /// Channel call for CreateLinkedReport.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateLinkedReportResponse ReportingService2005Soap.CreateLinkedReport(CreateLinkedReportRequest request) {
            return base.Channel.CreateLinkedReport(request);
        }
        
        /// <summary>
        /// Blocking creation of a linked report. Report, Parent, Link and Properties go into the
        /// request with the batch header, and only the server header is returned.
        /// </summary>
        public ServerInfoHeader CreateLinkedReport(BatchHeader BatchHeader, string Report, string Parent, string Link, Property[] Properties) {
            CreateLinkedReportRequest inValue = new CreateLinkedReportRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.Parent = Parent;
            inValue.Link = Link;
            inValue.Properties = Properties;
            CreateLinkedReportResponse retVal = ((ReportingService2005Soap)(this)).CreateLinkedReport(inValue);
            return retVal.ServerInfoHeader;
        }

        /// <summary>
        /// Channel-level Begin for CreateLinkedReport.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginCreateLinkedReport(CreateLinkedReportRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateLinkedReport(request, callback, asyncState);
        }
        
        /// <summary>
        /// Fills the same five request fields as the blocking overload, then starts the call
        /// asynchronously.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateLinkedReport(BatchHeader BatchHeader, string Report, string Parent, string Link, Property[] Properties, System.AsyncCallback callback, object asyncState) {
            CreateLinkedReportRequest inValue = new CreateLinkedReportRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.Parent = Parent;
            inValue.Link = Link;
            inValue.Properties = Properties;
            return ((ReportingService2005Soap)(this)).BeginCreateLinkedReport(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the raw response for the public End overload.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateLinkedReportResponse ReportingService2005Soap.EndCreateLinkedReport(System.IAsyncResult result) {
            return base.Channel.EndCreateLinkedReport(result);
        }
        
        /// <summary>
        /// Unwraps only the header, since the response exposes no other value here.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndCreateLinkedReport(System.IAsyncResult result) {
            return ((ReportingService2005Soap)(this)).EndCreateLinkedReport(result).ServerInfoHeader;
        }
        
        /// <summary>
        /// Reads header, report, parent, link and properties from slots 0 to 4 in
        /// CreateLinkedReportAsync's order.
        /// </summary>
        private System.IAsyncResult BeginCreateLinkedReportCore(object[] args, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(args[0]));
            string Report = ((string)(args[1]));
            string Parent = ((string)(args[2]));
            string Link = ((string)(args[3]));
            Property[] Properties = ((Property[])(args[4]));
            return this.BeginCreateLinkedReport(BatchHeader, Report, Parent, Link, Properties, callback, asyncState);
        }
        
        /// <summary>
        /// The results array holds only the header.
        /// </summary>
        private object[] EndCreateLinkedReportCore(System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndCreateLinkedReport(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises CreateLinkedReportCompleted from the generic completion args when a handler is
        /// attached.
        /// </summary>
        private void CreateLinkedReportCompletedCallback(object state) {
            if ((this.CreateLinkedReportCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateLinkedReportCompleted(this, new CreateLinkedReportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void CreateLinkedReportAsync(BatchHeader BatchHeader, string Report, string Parent, string Link, Property[] Properties) {
            this.CreateLinkedReportAsync(BatchHeader, Report, Parent, Link, Properties, null);
        }
        
        /// <summary>
        /// Creates the missing delegates once, then starts the call and returns before the server
        /// replies.
        /// </summary>
        public void CreateLinkedReportAsync(BatchHeader BatchHeader, string Report, string Parent, string Link, Property[] Properties, object userState) {
            if ((this.beginCreateLinkedReportDelegate == null)) {
                this.beginCreateLinkedReportDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.BeginCreateLinkedReportCore);
            }
            if ((this.endCreateLinkedReportDelegate == null)) {
                this.endCreateLinkedReportDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.EndCreateLinkedReportCore);
            }
            if ((this.createLinkedReportCompletedDelegate == null)) {
                this.createLinkedReportCompletedDelegate = new System.Threading.SendOrPostCallback(this.CreateLinkedReportCompletedCallback);
            }
            // Five values in exactly the order BeginCreateLinkedReportCore indexes them.
            this.InvokeAsync(this.beginCreateLinkedReportDelegate, new object[] {
                        BatchHeader,
                        Report,
                        Parent,
                        Link,
                        Properties}, this.endCreateLinkedReportDelegate, this.createLinkedReportCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Passes the GetReportLink request message to the channel and returns the response message
        /// unchanged, with no flattening of fields.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetReportLinkResponse ReportingService2005Soap.GetReportLink(GetReportLinkRequest request) {
            return base.Channel.GetReportLink(request);
        }
    }
}
