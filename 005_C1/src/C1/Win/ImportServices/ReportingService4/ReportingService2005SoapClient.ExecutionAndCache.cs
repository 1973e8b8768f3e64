/*
 * Calls a report server's SOAP operations for report links, rendering resources, execution
 * options, cache options and execution snapshot refresh, hiding the request and response message
 * objects from callers. Each of the eight operations has a synchronous wrapper, a Begin/End pair
 * and an event-based Async form. The wrappers pack their arguments into a request object, reach
 * the channel through the interface, then copy response fields into out parameters and return the
 * ServerInfoHeader. The Async forms lazily cache three delegates and hand an argument array to
 * ClientBase.InvokeAsync. InvokeAsync calls the matching Begin*Operation, then End*Operation, then
 * posts On*Completed, which raises the *Completed event.
 */
namespace C1.Win.ImportServices.ReportingService4 {
    using System.ComponentModel;
    using System;
    using System.Xml.Serialization;
    using System.ServiceModel;

    
    public partial class ReportingService2005SoapClient : System.ServiceModel.ClientBase<ReportingService2005Soap>, ReportingService2005Soap {
        
        /// <summary>
        /// Synchronous report-link lookup. It wraps Report in a GetReportLinkRequest, blocks on the
        /// interface call, then hands back the response's Link through the out parameter and its
        /// ServerInfoHeader as the return value. A fault thrown by the call leaves the method
        /// before Link is assigned.
        /// </summary>
        public ServerInfoHeader GetReportLink(string Report, out string Link) {
            GetReportLinkRequest inValue = new GetReportLinkRequest();
            inValue.Report = Report;
            // Going through the interface picks the overload that takes the request message rather
            // than this string overload, so the call reaches the channel instead of recursing
            // here.
            GetReportLinkResponse retVal = ((ReportingService2005Soap)(this)).GetReportLink(inValue);
            Link = retVal.Link;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the channel call without blocking. The returned IAsyncResult must later go to
        /// EndGetReportLink, and callback runs when the reply is ready. The Advanced browsable
        /// state keeps these message-level members out of default IntelliSense listings.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginGetReportLink(GetReportLinkRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReportLink(request, callback, asyncState);
        }
        
        /// <summary>
        /// Callback-style start. It builds the same request as the synchronous form and delegates
        /// to the interface Begin method, so callers must finish with EndGetReportLink(result, out
        /// Link).
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetReportLink(string Report, System.AsyncCallback callback, object asyncState) {
            GetReportLinkRequest inValue = new GetReportLinkRequest();
            inValue.Report = Report;
            return ((ReportingService2005Soap)(this)).BeginGetReportLink(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call started by BeginGetReportLink. Server faults and
        /// communication errors are raised here, not at Begin.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetReportLinkResponse ReportingService2005Soap.EndGetReportLink(System.IAsyncResult result) {
            return base.Channel.EndGetReportLink(result);
        }
        
        /// <summary>
        /// Unpacks the finished response exactly as the synchronous GetReportLink does, so both
        /// paths give the caller Link plus the ServerInfoHeader.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetReportLink(System.IAsyncResult result, out string Link) {
            GetReportLinkResponse retVal = ((ReportingService2005Soap)(this)).EndGetReportLink(result);
            Link = retVal.Link;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Has the BeginOperationDelegate shape that InvokeAsync expects. inValues is the
        /// one-element array built in GetReportLinkAsync, so index 0 must hold the report path;
        /// changing that array's order without changing this cast fails at run time.
        /// </summary>
        private System.IAsyncResult BeginGetReportLinkOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Report = ((string)(inValues[0]));
            return this.BeginGetReportLink(Report, callback, asyncState);
        }
        
        /// <summary>
        /// Has the EndOperationDelegate shape. It finishes the call and boxes the outputs into the
        /// array InvokeAsync later hands over as e.Results: Link at index 0 and the header at index
        /// 1, for example {link, header}.
        /// </summary>
        private object[] EndGetReportLinkOperation(System.IAsyncResult result) {
            // Holds default(string), which is null, until the out argument of EndGetReportLink
            // replaces it with the server's value.
            string Link = this.GetDefaultValueForInitialization<string>();
            ServerInfoHeader retVal = this.EndGetReportLink(result, out Link);
            return new object[] {
                    Link,
                    retVal};
        }
        
        /// <summary>
        /// Runs through the SendOrPostCallback that InvokeAsync posts on the synchronization
        /// context captured when GetReportLinkAsync was called. state is the
        /// InvokeAsyncCompletedEventArgs carrying results, error, cancel flag and user state.
        /// </summary>
        private void OnGetReportLinkCompleted(object state) {
            // With no handler attached, the outcome of the call is dropped, including any error. A
            // handler must be subscribed before completion to see the result.
            if ((this.GetReportLinkCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetReportLinkCompleted(this, new GetReportLinkCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so handlers of overlapping calls cannot tell them apart through
        /// the event args' UserState.
        /// </summary>
        public void GetReportLinkAsync(string Report) {
            this.GetReportLinkAsync(Report, null);
        }
        
        /// <summary>
        /// Event-based form that returns at once. It builds its three delegates on first use and
        /// reuses them on later calls from this client instance. InvokeAsync then runs begin, end
        /// and completion in that order, and the result arrives only through
        /// GetReportLinkCompleted.
        /// </summary>
        public void GetReportLinkAsync(string Report, object userState) {
            if ((this.onBeginGetReportLinkDelegate == null)) {
                this.onBeginGetReportLinkDelegate = new BeginOperationDelegate(this.BeginGetReportLinkOperation);
            }
            if ((this.onEndGetReportLinkDelegate == null)) {
                this.onEndGetReportLinkDelegate = new EndOperationDelegate(this.EndGetReportLinkOperation);
            }
            if ((this.onGetReportLinkCompletedDelegate == null)) {
                this.onGetReportLinkCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReportLinkCompleted);
            }
            // This one-element array is exactly what BeginGetReportLinkOperation reads as
            // inValues. userState is passed through unchanged to the completed event args.
            base.InvokeAsync(this.onBeginGetReportLinkDelegate, new object[] {
                        Report}, this.onEndGetReportLinkDelegate, this.onGetReportLinkCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Message-level update. The request goes straight to the channel, and the call blocks
        /// until the server replies or faults.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetReportLinkResponse ReportingService2005Soap.SetReportLink(SetReportLinkRequest request) {
            return base.Channel.SetReportLink(request);
        }
        
        /// <summary>
        /// Copies BatchHeader, Report and Link onto a SetReportLinkRequest as given. Only the
        /// ServerInfoHeader is returned, since nothing else from the response is used here.
        /// </summary>
        public ServerInfoHeader SetReportLink(BatchHeader BatchHeader, string Report, string Link) {
            SetReportLinkRequest inValue = new SetReportLinkRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.Link = Link;
            SetReportLinkResponse retVal = ((ReportingService2005Soap)(this)).SetReportLink(inValue);
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the link update on the channel without blocking. The IAsyncResult it returns is
        /// what EndSetReportLink must receive.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginSetReportLink(SetReportLinkRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetReportLink(request, callback, asyncState);
        }
        
        /// <summary>
        /// Callback-style start. It fills the request with the same three fields as the synchronous
        /// SetReportLink before handing it to the interface Begin method.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetReportLink(BatchHeader BatchHeader, string Report, string Link, System.AsyncCallback callback, object asyncState) {
            SetReportLinkRequest inValue = new SetReportLinkRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.Link = Link;
            return ((ReportingService2005Soap)(this)).BeginSetReportLink(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call. A rejected update surfaces as an exception thrown from this
        /// call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetReportLinkResponse ReportingService2005Soap.EndSetReportLink(System.IAsyncResult result) {
            return base.Channel.EndSetReportLink(result);
        }
        
        /// <summary>
        /// Returns only the header, so a caller learns of success by this call returning without an
        /// exception.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndSetReportLink(System.IAsyncResult result) {
            SetReportLinkResponse retVal = ((ReportingService2005Soap)(this)).EndSetReportLink(result);
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Slots 0, 1 and 2 must hold BatchHeader, Report and Link in that order, matching the
        /// array built in SetReportLinkAsync. Swapping Report and Link there would silently send
        /// them in the wrong fields, because both are strings.
        /// </summary>
        private System.IAsyncResult BeginSetReportLinkOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string Report = ((string)(inValues[1]));
            string Link = ((string)(inValues[2]));
            return this.BeginSetReportLink(BatchHeader, Report, Link, callback, asyncState);
        }
        
        /// <summary>
        /// Results holds a single element, the header at index 0, because this operation has no
        /// other output.
        /// </summary>
        private object[] EndSetReportLinkOperation(System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndSetReportLink(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion step posted by InvokeAsync. Without a subscriber to SetReportLinkCompleted,
        /// the result and any error are discarded.
        /// </summary>
        private void OnSetReportLinkCompleted(object state) {
            if ((this.SetReportLinkCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetReportLinkCompleted(this, new SetReportLinkCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void SetReportLinkAsync(BatchHeader BatchHeader, string Report, string Link) {
            this.SetReportLinkAsync(BatchHeader, Report, Link, null);
        }
        
        /// <summary>
        /// Lazily creates and caches the begin, end and completion delegates, then starts the
        /// operation through InvokeAsync. The method does not wait for the server.
        /// </summary>
        public void SetReportLinkAsync(BatchHeader BatchHeader, string Report, string Link, object userState) {
            if ((this.onBeginSetReportLinkDelegate == null)) {
                this.onBeginSetReportLinkDelegate = new BeginOperationDelegate(this.BeginSetReportLinkOperation);
            }
            if ((this.onEndSetReportLinkDelegate == null)) {
                this.onEndSetReportLinkDelegate = new EndOperationDelegate(this.EndSetReportLinkOperation);
            }
            if ((this.onSetReportLinkCompletedDelegate == null)) {
                this.onSetReportLinkCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetReportLinkCompleted);
            }
            // Array order BatchHeader, Report, Link is the contract read back by index in
            // BeginSetReportLinkOperation.
            base.InvokeAsync(this.onBeginSetReportLinkDelegate, new object[] {
                        BatchHeader,
                        Report,
                        Link}, this.onEndSetReportLinkDelegate, this.onSetReportLinkCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Message-level fetch of a rendering resource, forwarded to the channel and blocking until
        /// the reply arrives.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetRenderResourceResponse ReportingService2005Soap.GetRenderResource(GetRenderResourceRequest request) {
            return base.Channel.GetRenderResource(request);
        }
        
        /// <summary>
        /// Sends Format and DeviceInfo and returns two outputs besides the header: the resource
        /// bytes in Result and their MimeType. Result is the array held by the response object,
        /// assigned by reference.
        /// </summary>
        public ServerInfoHeader GetRenderResource(string Format, string DeviceInfo, out byte[] Result, out string MimeType) {
            GetRenderResourceRequest inValue = new GetRenderResourceRequest();
            inValue.Format = Format;
            inValue.DeviceInfo = DeviceInfo;
            GetRenderResourceResponse retVal = ((ReportingService2005Soap)(this)).GetRenderResource(inValue);
            Result = retVal.Result;
            MimeType = retVal.MimeType;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the resource request on the channel. The result must be ended with
        /// EndGetRenderResource.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginGetRenderResource(GetRenderResourceRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRenderResource(request, callback, asyncState);
        }
        
        /// <summary>
        /// Callback-style start. It builds the same two-field request as the synchronous
        /// GetRenderResource.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRenderResource(string Format, string DeviceInfo, System.AsyncCallback callback, object asyncState) {
            GetRenderResourceRequest inValue = new GetRenderResourceRequest();
            inValue.Format = Format;
            inValue.DeviceInfo = DeviceInfo;
            return ((ReportingService2005Soap)(this)).BeginGetRenderResource(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call. Faults from the server are thrown here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetRenderResourceResponse ReportingService2005Soap.EndGetRenderResource(System.IAsyncResult result) {
            return base.Channel.EndGetRenderResource(result);
        }
        
        /// <summary>
        /// The byte output is named Result1 here, but it receives the same response property the
        /// synchronous form puts in Result, together with MimeType.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetRenderResource(System.IAsyncResult result, out byte[] Result1, out string MimeType) {
            GetRenderResourceResponse retVal = ((ReportingService2005Soap)(this)).EndGetRenderResource(result);
            Result1 = retVal.Result;
            MimeType = retVal.MimeType;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Slot 0 is Format and slot 1 is DeviceInfo. Both are strings, so an order mistake in
        /// GetRenderResourceAsync would not throw but would send swapped values.
        /// </summary>
        private System.IAsyncResult BeginGetRenderResourceOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Format = ((string)(inValues[0]));
            string DeviceInfo = ((string)(inValues[1]));
            return this.BeginGetRenderResource(Format, DeviceInfo, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes three results in a fixed order: bytes at index 0, MimeType at 1 and header at 2.
        /// For example, a reply for an image resource yields {bytes, mimeType, header}.
        /// </summary>
        private object[] EndGetRenderResourceOperation(System.IAsyncResult result) {
            // Both locals start at their defaults, null for the array and the string, until the
            // out arguments of EndGetRenderResource overwrite them.
            byte[] Result = this.GetDefaultValueForInitialization<byte[]>();
            string MimeType = this.GetDefaultValueForInitialization<string>();
            ServerInfoHeader retVal = this.EndGetRenderResource(result, out Result, out MimeType);
            return new object[] {
                    Result,
                    MimeType,
                    retVal};
        }
        
        /// <summary>
        /// Runs on the captured synchronization context. It wraps e.Results, e.Error, e.Cancelled
        /// and e.UserState into GetRenderResourceCompletedEventArgs only when someone listens.
        /// </summary>
        private void OnGetRenderResourceCompleted(object state) {
            if ((this.GetRenderResourceCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetRenderResourceCompleted(this, new GetRenderResourceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void GetRenderResourceAsync(string Format, string DeviceInfo) {
            this.GetRenderResourceAsync(Format, DeviceInfo, null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use, then lets InvokeAsync drive begin, end and
        /// completion for the resource request.
        /// </summary>
        public void GetRenderResourceAsync(string Format, string DeviceInfo, object userState) {
            if ((this.onBeginGetRenderResourceDelegate == null)) {
                this.onBeginGetRenderResourceDelegate = new BeginOperationDelegate(this.BeginGetRenderResourceOperation);
            }
            if ((this.onEndGetRenderResourceDelegate == null)) {
                this.onEndGetRenderResourceDelegate = new EndOperationDelegate(this.EndGetRenderResourceOperation);
            }
            if ((this.onGetRenderResourceCompletedDelegate == null)) {
                this.onGetRenderResourceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRenderResourceCompleted);
            }
            // Format at index 0 and DeviceInfo at index 1 must match the reads in
            // BeginGetRenderResourceOperation.
            base.InvokeAsync(this.onBeginGetRenderResourceDelegate, new object[] {
                        Format,
                        DeviceInfo}, this.onEndGetRenderResourceDelegate, this.onGetRenderResourceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Message-level call that sets how the server executes a report. It forwards the request
        /// to the channel and blocks.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetExecutionOptionsResponse ReportingService2005Soap.SetExecutionOptions(SetExecutionOptionsRequest request) {
            return base.Channel.SetExecutionOptions(request);
        }
        
        /// <summary>
        /// Sends four values in one request: the batch header, the report path, the
        /// ExecutionSetting value and Item, a ScheduleDefinitionOrReference. Only the header comes
        /// back.
        /// </summary>
        public ServerInfoHeader SetExecutionOptions(BatchHeader BatchHeader, string Report, ExecutionSettingEnum ExecutionSetting, ScheduleDefinitionOrReference Item) {
            SetExecutionOptionsRequest inValue = new SetExecutionOptionsRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.ExecutionSetting = ExecutionSetting;
            inValue.Item = Item;
            SetExecutionOptionsResponse retVal = ((ReportingService2005Soap)(this)).SetExecutionOptions(inValue);
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the execution-options update without blocking. The result must be ended with
        /// EndSetExecutionOptions.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginSetExecutionOptions(SetExecutionOptionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetExecutionOptions(request, callback, asyncState);
        }
        
        /// <summary>
        /// Callback-style start that fills the same four request fields as the synchronous
        /// SetExecutionOptions.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetExecutionOptions(BatchHeader BatchHeader, string Report, ExecutionSettingEnum ExecutionSetting, ScheduleDefinitionOrReference Item, System.AsyncCallback callback, object asyncState) {
            SetExecutionOptionsRequest inValue = new SetExecutionOptionsRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.ExecutionSetting = ExecutionSetting;
            inValue.Item = Item;
            return ((ReportingService2005Soap)(this)).BeginSetExecutionOptions(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call and raises any server fault.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetExecutionOptionsResponse ReportingService2005Soap.EndSetExecutionOptions(System.IAsyncResult result) {
            return base.Channel.EndSetExecutionOptions(result);
        }
        
        /// <summary>
        /// Returns only the header. Failure shows up as an exception rather than as a return value.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndSetExecutionOptions(System.IAsyncResult result) {
            SetExecutionOptionsResponse retVal = ((ReportingService2005Soap)(this)).EndSetExecutionOptions(result);
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Slot 2 is unboxed as ExecutionSettingEnum, and slot 3 is cast to
        /// ScheduleDefinitionOrReference. Both depend on SetExecutionOptionsAsync placing the boxed
        /// enum and the schedule in exactly those positions.
        /// </summary>
        private System.IAsyncResult BeginSetExecutionOptionsOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string Report = ((string)(inValues[1]));
            ExecutionSettingEnum ExecutionSetting = ((ExecutionSettingEnum)(inValues[2]));
            ScheduleDefinitionOrReference Item = ((ScheduleDefinitionOrReference)(inValues[3]));
            return this.BeginSetExecutionOptions(BatchHeader, Report, ExecutionSetting, Item, callback, asyncState);
        }
        
        /// <summary>
        /// Single result: the header at index 0.
        /// </summary>
        private object[] EndSetExecutionOptionsOperation(System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndSetExecutionOptions(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion step. It is skipped when no handler is attached to
        /// SetExecutionOptionsCompleted, so the outcome is then lost.
        /// </summary>
        private void OnSetExecutionOptionsCompleted(object state) {
            if ((this.SetExecutionOptionsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetExecutionOptionsCompleted(this, new SetExecutionOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void SetExecutionOptionsAsync(BatchHeader BatchHeader, string Report, ExecutionSettingEnum ExecutionSetting, ScheduleDefinitionOrReference Item) {
            this.SetExecutionOptionsAsync(BatchHeader, Report, ExecutionSetting, Item, null);
        }
        
        /// <summary>
        /// Caches the three delegates once per instance and starts the operation through
        /// InvokeAsync without waiting for the reply.
        /// </summary>
        public void SetExecutionOptionsAsync(BatchHeader BatchHeader, string Report, ExecutionSettingEnum ExecutionSetting, ScheduleDefinitionOrReference Item, object userState) {
            if ((this.onBeginSetExecutionOptionsDelegate == null)) {
                this.onBeginSetExecutionOptionsDelegate = new BeginOperationDelegate(this.BeginSetExecutionOptionsOperation);
            }
            if ((this.onEndSetExecutionOptionsDelegate == null)) {
                this.onEndSetExecutionOptionsDelegate = new EndOperationDelegate(this.EndSetExecutionOptionsOperation);
            }
            if ((this.onSetExecutionOptionsCompletedDelegate == null)) {
                this.onSetExecutionOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetExecutionOptionsCompleted);
            }
            // The enum is boxed into slot 2 here. This is why BeginSetExecutionOptionsOperation
            // can unbox it back to ExecutionSettingEnum.
            base.InvokeAsync(this.onBeginSetExecutionOptionsDelegate, new object[] {
                        BatchHeader,
                        Report,
                        ExecutionSetting,
                        Item}, this.onEndSetExecutionOptionsDelegate, this.onSetExecutionOptionsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Message-level read of a report's execution options, forwarded to the channel and
        /// blocking until the reply.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetExecutionOptionsResponse ReportingService2005Soap.GetExecutionOptions(GetExecutionOptionsRequest request) {
            return base.Channel.GetExecutionOptions(request);
        }
        
        /// <summary>
        /// Reads back the same two kinds of value SetExecutionOptions sends: the setting into
        /// ExecutionSetting and the schedule choice into Item, with the header returned.
        /// </summary>
        public ServerInfoHeader GetExecutionOptions(string Report, out ExecutionSettingEnum ExecutionSetting, out ScheduleDefinitionOrReference Item) {
            GetExecutionOptionsRequest inValue = new GetExecutionOptionsRequest();
            inValue.Report = Report;
            GetExecutionOptionsResponse retVal = ((ReportingService2005Soap)(this)).GetExecutionOptions(inValue);
            ExecutionSetting = retVal.ExecutionSetting;
            Item = retVal.Item;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the read without blocking. It must be paired with EndGetExecutionOptions.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginGetExecutionOptions(GetExecutionOptionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetExecutionOptions(request, callback, asyncState);
        }
        
        /// <summary>
        /// Callback-style start with only the report path in the request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetExecutionOptions(string Report, System.AsyncCallback callback, object asyncState) {
            GetExecutionOptionsRequest inValue = new GetExecutionOptionsRequest();
            inValue.Report = Report;
            return ((ReportingService2005Soap)(this)).BeginGetExecutionOptions(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call. Server faults surface here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetExecutionOptionsResponse ReportingService2005Soap.EndGetExecutionOptions(System.IAsyncResult result) {
            return base.Channel.EndGetExecutionOptions(result);
        }
        
        /// <summary>
        /// Unpacks setting and Item from the finished response the same way the synchronous
        /// GetExecutionOptions does.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetExecutionOptions(System.IAsyncResult result, out ExecutionSettingEnum ExecutionSetting, out ScheduleDefinitionOrReference Item) {
            GetExecutionOptionsResponse retVal = ((ReportingService2005Soap)(this)).EndGetExecutionOptions(result);
            ExecutionSetting = retVal.ExecutionSetting;
            Item = retVal.Item;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Slot 0 holds the report path from GetExecutionOptionsAsync.
        /// </summary>
        private System.IAsyncResult BeginGetExecutionOptionsOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Report = ((string)(inValues[0]));
            return this.BeginGetExecutionOptions(Report, callback, asyncState);
        }
        
        /// <summary>
        /// Results order is the setting at index 0 (a boxed enum), Item at 1 and the header at 2. A
        /// reader of e.Results must unbox index 0 as ExecutionSettingEnum.
        /// </summary>
        private object[] EndGetExecutionOptionsOperation(System.IAsyncResult result) {
            // default(ExecutionSettingEnum) is the enum's zero value and default for Item is null.
            // Both are overwritten by the out arguments once the call succeeds.
            ExecutionSettingEnum ExecutionSetting = this.GetDefaultValueForInitialization<ExecutionSettingEnum>();
            ScheduleDefinitionOrReference Item = this.GetDefaultValueForInitialization<ScheduleDefinitionOrReference>();
            ServerInfoHeader retVal = this.EndGetExecutionOptions(result, out ExecutionSetting, out Item);
            return new object[] {
                    ExecutionSetting,
                    Item,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetExecutionOptionsCompleted on the captured context. A missing subscriber means
        /// the read result is discarded.
        /// </summary>
        private void OnGetExecutionOptionsCompleted(object state) {
            if ((this.GetExecutionOptionsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetExecutionOptionsCompleted(this, new GetExecutionOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void GetExecutionOptionsAsync(string Report) {
            this.GetExecutionOptionsAsync(Report, null);
        }
        
        /// <summary>
        /// Caches its three delegates on first use, then lets InvokeAsync run the begin, end and
        /// completion steps for the read.
        /// </summary>
        public void GetExecutionOptionsAsync(string Report, object userState) {
            if ((this.onBeginGetExecutionOptionsDelegate == null)) {
                this.onBeginGetExecutionOptionsDelegate = new BeginOperationDelegate(this.BeginGetExecutionOptionsOperation);
            }
            if ((this.onEndGetExecutionOptionsDelegate == null)) {
                this.onEndGetExecutionOptionsDelegate = new EndOperationDelegate(this.EndGetExecutionOptionsOperation);
            }
            if ((this.onGetExecutionOptionsCompletedDelegate == null)) {
                this.onGetExecutionOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetExecutionOptionsCompleted);
            }
            // The one-element array is read by index 0 in BeginGetExecutionOptionsOperation.
            base.InvokeAsync(this.onBeginGetExecutionOptionsDelegate, new object[] {
                        Report}, this.onEndGetExecutionOptionsDelegate, this.onGetExecutionOptionsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Message-level update of a report's cache settings, forwarded to the channel and
        /// blocking.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetCacheOptionsResponse ReportingService2005Soap.SetCacheOptions(SetCacheOptionsRequest request) {
            return base.Channel.SetCacheOptions(request);
        }
        
        /// <summary>
        /// Sends CacheReport as a plain bool together with Item, an ExpirationDefinition, plus the
        /// batch header and report path. Only the header returns.
        /// </summary>
        public ServerInfoHeader SetCacheOptions(BatchHeader BatchHeader, string Report, bool CacheReport, ExpirationDefinition Item) {
            SetCacheOptionsRequest inValue = new SetCacheOptionsRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.CacheReport = CacheReport;
            inValue.Item = Item;
            SetCacheOptionsResponse retVal = ((ReportingService2005Soap)(this)).SetCacheOptions(inValue);
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the cache-options update without blocking. The result must be ended with
        /// EndSetCacheOptions.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginSetCacheOptions(SetCacheOptionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetCacheOptions(request, callback, asyncState);
        }
        
        /// <summary>
        /// Callback-style start that fills the same four request fields as the synchronous
        /// SetCacheOptions.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetCacheOptions(BatchHeader BatchHeader, string Report, bool CacheReport, ExpirationDefinition Item, System.AsyncCallback callback, object asyncState) {
            SetCacheOptionsRequest inValue = new SetCacheOptionsRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.CacheReport = CacheReport;
            inValue.Item = Item;
            return ((ReportingService2005Soap)(this)).BeginSetCacheOptions(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call and raises any server fault.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetCacheOptionsResponse ReportingService2005Soap.EndSetCacheOptions(System.IAsyncResult result) {
            return base.Channel.EndSetCacheOptions(result);
        }
        
        /// <summary>
        /// Returns only the header, so success is signalled by returning without an exception.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndSetCacheOptions(System.IAsyncResult result) {
            SetCacheOptionsResponse retVal = ((ReportingService2005Soap)(this)).EndSetCacheOptions(result);
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// inValues[2] is unboxed to bool, so that slot must hold a boxed bool, as
        /// SetCacheOptionsAsync places there, or InvalidCastException is thrown. For example,
        /// {batch, report, true, expiry} yields CacheReport = true.
        /// </summary>
        private System.IAsyncResult BeginSetCacheOptionsOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string Report = ((string)(inValues[1]));
            bool CacheReport = ((bool)(inValues[2]));
            ExpirationDefinition Item = ((ExpirationDefinition)(inValues[3]));
            return this.BeginSetCacheOptions(BatchHeader, Report, CacheReport, Item, callback, asyncState);
        }
        
        /// <summary>
        /// Single result: the header at index 0.
        /// </summary>
        private object[] EndSetCacheOptionsOperation(System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndSetCacheOptions(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion step for the cache update. It does nothing when SetCacheOptionsCompleted has
        /// no handlers.
        /// </summary>
        private void OnSetCacheOptionsCompleted(object state) {
            if ((this.SetCacheOptionsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetCacheOptionsCompleted(this, new SetCacheOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void SetCacheOptionsAsync(BatchHeader BatchHeader, string Report, bool CacheReport, ExpirationDefinition Item) {
            this.SetCacheOptionsAsync(BatchHeader, Report, CacheReport, Item, null);
        }
        
        /// <summary>
        /// Caches the delegates once per client instance and starts the update through InvokeAsync
        /// without waiting.
        /// </summary>
        public void SetCacheOptionsAsync(BatchHeader BatchHeader, string Report, bool CacheReport, ExpirationDefinition Item, object userState) {
            if ((this.onBeginSetCacheOptionsDelegate == null)) {
                this.onBeginSetCacheOptionsDelegate = new BeginOperationDelegate(this.BeginSetCacheOptionsOperation);
            }
            if ((this.onEndSetCacheOptionsDelegate == null)) {
                this.onEndSetCacheOptionsDelegate = new EndOperationDelegate(this.EndSetCacheOptionsOperation);
            }
            if ((this.onSetCacheOptionsCompletedDelegate == null)) {
                this.onSetCacheOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetCacheOptionsCompleted);
            }
            // The bool CacheReport is boxed into slot 2 here, matching the unbox in
            // BeginSetCacheOptionsOperation.
            base.InvokeAsync(this.onBeginSetCacheOptionsDelegate, new object[] {
                        BatchHeader,
                        Report,
                        CacheReport,
                        Item}, this.onEndSetCacheOptionsDelegate, this.onSetCacheOptionsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Message-level read of a report's cache settings, forwarded to the channel and blocking.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCacheOptionsResponse ReportingService2005Soap.GetCacheOptions(GetCacheOptionsRequest request) {
            return base.Channel.GetCacheOptions(request);
        }
        
        /// <summary>
        /// Returns the cache flag through CacheReport and the expiration through Item, mirroring
        /// the inputs of SetCacheOptions, with the header as the return value.
        /// </summary>
        public ServerInfoHeader GetCacheOptions(string Report, out bool CacheReport, out ExpirationDefinition Item) {
            GetCacheOptionsRequest inValue = new GetCacheOptionsRequest();
            inValue.Report = Report;
            GetCacheOptionsResponse retVal = ((ReportingService2005Soap)(this)).GetCacheOptions(inValue);
            CacheReport = retVal.CacheReport;
            Item = retVal.Item;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the cache-options read without blocking. It must be paired with
        /// EndGetCacheOptions.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginGetCacheOptions(GetCacheOptionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCacheOptions(request, callback, asyncState);
        }
        
        /// <summary>
        /// Callback-style start with only the report path in the request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCacheOptions(string Report, System.AsyncCallback callback, object asyncState) {
            GetCacheOptionsRequest inValue = new GetCacheOptionsRequest();
            inValue.Report = Report;
            return ((ReportingService2005Soap)(this)).BeginGetCacheOptions(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call and surfaces any fault.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCacheOptionsResponse ReportingService2005Soap.EndGetCacheOptions(System.IAsyncResult result) {
            return base.Channel.EndGetCacheOptions(result);
        }
        
        /// <summary>
        /// Unpacks the flag and expiration from the finished response in the same way as the
        /// synchronous GetCacheOptions.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetCacheOptions(System.IAsyncResult result, out bool CacheReport, out ExpirationDefinition Item) {
            GetCacheOptionsResponse retVal = ((ReportingService2005Soap)(this)).EndGetCacheOptions(result);
            CacheReport = retVal.CacheReport;
            Item = retVal.Item;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Slot 0 holds the report path placed by GetCacheOptionsAsync.
        /// </summary>
        private System.IAsyncResult BeginGetCacheOptionsOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Report = ((string)(inValues[0]));
            return this.BeginGetCacheOptions(Report, callback, asyncState);
        }
        
        /// <summary>
        /// Results order is the boxed bool at index 0, Item at 1 and the header at 2. For example,
        /// a cached report gives {true, expiry, header}.
        /// </summary>
        private object[] EndGetCacheOptionsOperation(System.IAsyncResult result) {
            // default(bool) is false and default for Item is null. The out call replaces both with
            // the server's values.
            bool CacheReport = this.GetDefaultValueForInitialization<bool>();
            ExpirationDefinition Item = this.GetDefaultValueForInitialization<ExpirationDefinition>();
            ServerInfoHeader retVal = this.EndGetCacheOptions(result, out CacheReport, out Item);
            return new object[] {
                    CacheReport,
                    Item,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetCacheOptionsCompleted on the captured context, and only when someone is
        /// subscribed.
        /// </summary>
        private void OnGetCacheOptionsCompleted(object state) {
            if ((this.GetCacheOptionsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCacheOptionsCompleted(this, new GetCacheOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void GetCacheOptionsAsync(string Report) {
            this.GetCacheOptionsAsync(Report, null);
        }
        
        /// <summary>
        /// Caches its three delegates on first use, then starts the read through InvokeAsync and
        /// returns immediately.
        /// </summary>
        public void GetCacheOptionsAsync(string Report, object userState) {
            if ((this.onBeginGetCacheOptionsDelegate == null)) {
                this.onBeginGetCacheOptionsDelegate = new BeginOperationDelegate(this.BeginGetCacheOptionsOperation);
            }
            if ((this.onEndGetCacheOptionsDelegate == null)) {
                this.onEndGetCacheOptionsDelegate = new EndOperationDelegate(this.EndGetCacheOptionsOperation);
            }
            if ((this.onGetCacheOptionsCompletedDelegate == null)) {
                this.onGetCacheOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCacheOptionsCompleted);
            }
            // The single-element array is read back by index 0 in BeginGetCacheOptionsOperation.
            base.InvokeAsync(this.onBeginGetCacheOptionsDelegate, new object[] {
                        Report}, this.onEndGetCacheOptionsDelegate, this.onGetCacheOptionsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Message-level request to refresh a report's execution snapshot, forwarded to the channel
        /// and blocking.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateReportExecutionSnapshotResponse ReportingService2005Soap.UpdateReportExecutionSnapshot(UpdateReportExecutionSnapshotRequest request) {
            return base.Channel.UpdateReportExecutionSnapshot(request);
        }
        
        /// <summary>
        /// Takes a batch header and report path, sends them in one request and returns only the
        /// header.
        /// </summary>
        public ServerInfoHeader UpdateReportExecutionSnapshot(BatchHeader BatchHeader, string Report) {
            UpdateReportExecutionSnapshotRequest inValue = new UpdateReportExecutionSnapshotRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            UpdateReportExecutionSnapshotResponse retVal = ((ReportingService2005Soap)(this)).UpdateReportExecutionSnapshot(inValue);
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the snapshot refresh without blocking. The result must be ended with
        /// EndUpdateReportExecutionSnapshot.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginUpdateReportExecutionSnapshot(UpdateReportExecutionSnapshotRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateReportExecutionSnapshot(request, callback, asyncState);
        }
        
        /// <summary>
        /// Callback-style start building the same two-field request as the synchronous form.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateReportExecutionSnapshot(BatchHeader BatchHeader, string Report, System.AsyncCallback callback, object asyncState) {
            UpdateReportExecutionSnapshotRequest inValue = new UpdateReportExecutionSnapshotRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            return ((ReportingService2005Soap)(this)).BeginUpdateReportExecutionSnapshot(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call. Server faults are raised here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateReportExecutionSnapshotResponse ReportingService2005Soap.EndUpdateReportExecutionSnapshot(System.IAsyncResult result) {
            return base.Channel.EndUpdateReportExecutionSnapshot(result);
        }
        
        /// <summary>
        /// Returns only the header. A failed refresh shows up as an exception from this call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndUpdateReportExecutionSnapshot(System.IAsyncResult result) {
            UpdateReportExecutionSnapshotResponse retVal = ((ReportingService2005Soap)(this)).EndUpdateReportExecutionSnapshot(result);
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Slot 0 is BatchHeader and slot 1 is Report, matching the array built in
        /// UpdateReportExecutionSnapshotAsync.
        /// </summary>
        private System.IAsyncResult BeginUpdateReportExecutionSnapshotOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string Report = ((string)(inValues[1]));
            return this.BeginUpdateReportExecutionSnapshot(BatchHeader, Report, callback, asyncState);
        }
        
        /// <summary>
        /// Single result: the header at index 0.
        /// </summary>
        private object[] EndUpdateReportExecutionSnapshotOperation(System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndUpdateReportExecutionSnapshot(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Final step of the event-based refresh. It is skipped when
        /// UpdateReportExecutionSnapshotCompleted has no handlers, so the outcome is then lost.
        /// </summary>
        private void OnUpdateReportExecutionSnapshotCompleted(object state) {
            if ((this.UpdateReportExecutionSnapshotCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateReportExecutionSnapshotCompleted(this, new UpdateReportExecutionSnapshotCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void UpdateReportExecutionSnapshotAsync(BatchHeader BatchHeader, string Report) {
            this.UpdateReportExecutionSnapshotAsync(BatchHeader, Report, null);
        }
        
        /// <summary>
        /// Caches the begin, end and completion delegates once per instance, then hands the
        /// arguments to InvokeAsync without waiting for the server.
        /// </summary>
        public void UpdateReportExecutionSnapshotAsync(BatchHeader BatchHeader, string Report, object userState) {
            if ((this.onBeginUpdateReportExecutionSnapshotDelegate == null)) {
                this.onBeginUpdateReportExecutionSnapshotDelegate = new BeginOperationDelegate(this.BeginUpdateReportExecutionSnapshotOperation);
            }
            if ((this.onEndUpdateReportExecutionSnapshotDelegate == null)) {
                this.onEndUpdateReportExecutionSnapshotDelegate = new EndOperationDelegate(this.EndUpdateReportExecutionSnapshotOperation);
            }
            if ((this.onUpdateReportExecutionSnapshotCompletedDelegate == null)) {
                this.onUpdateReportExecutionSnapshotCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateReportExecutionSnapshotCompleted);
            }
            // The order BatchHeader then Report is what
            // BeginUpdateReportExecutionSnapshotOperation reads by index.
            base.InvokeAsync(this.onBeginUpdateReportExecutionSnapshotDelegate, new object[] {
                        BatchHeader,
                        Report}, this.onEndUpdateReportExecutionSnapshotDelegate, this.onUpdateReportExecutionSnapshotCompletedDelegate, userState);
        }
    }
}
