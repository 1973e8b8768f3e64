/*
 * Exposes report-history and item-data-source operations of a ReportingService2005Soap service
 * over a WCF channel in three calling styles. Each explicit interface member hands the
 * message-contract request or response straight to base.Channel. The public overloads flatten
 * those messages into plain parameters, out parameters and a returned ServerInfoHeader, and they
 * reach the explicit members through a cast to the interface. The event-based XxxAsync methods
 * create three delegates per operation on first use, keep them in instance fields, and pass them
 * to ClientBase.InvokeAsync. InvokeAsync then calls OnBeginXxx with the packed inputs, OnEndXxx to
 * pack the outputs into an object array, and OnXxxCompleted to raise the matching Completed event,
 * so the element positions in those arrays tie the packing and unpacking methods of one operation
 * together.
 */
using System.Xml.Serialization;
using System;
using System.ServiceModel;
using System.ComponentModel;
using System.CodeDom.Compiler;

namespace C1.Win.ImportServices.ReportingService4 {
    public partial class ReportingService2005SoapClient : System.ServiceModel.ClientBase<ReportingService2005Soap>, ReportingService2005Soap {
        
        /// <summary>
        /// Explicit interface member that returns the raw response message from base.Channel.
        /// Nothing here catches anything, so a fault or transport exception from ending the call
        /// propagates to the caller. EditorBrowsable Advanced keeps this member and the others
        /// marked the same way out of default IntelliSense listings.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetItemDataSourcesResponse ReportingService2005Soap.EndSetItemDataSources(System.IAsyncResult result) {
            return base.Channel.EndSetItemDataSources(result);
        }
        
        /// <summary>
        /// Completes a call started with BeginSetItemDataSources and keeps only the
        /// ServerInfoHeader of the response. The interface cast is what selects the explicit member
        /// above. This public method has the identical name and parameter list, so without the cast
        /// the call would bind to itself and recurse until the stack overflows.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndSetItemDataSources(System.IAsyncResult result) {
            return ((ReportingService2005Soap)(this)).EndSetItemDataSources(result).ServerInfoHeader;
        }
        
        /// <summary>
        /// Target of the BeginOperationDelegate used by SetItemDataSourcesAsync. InvokeAsync passes
        /// back the exact array built there, so index 0 must stay the BatchHeader, index 1 the Item
        /// string and index 2 the DataSource array. Reordering only one side makes these casts
        /// throw InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginSetItemDataSources(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string Item = ((string)(inValues[1]));
            DataSource[] DataSources = ((DataSource[])(inValues[2]));
            return this.BeginSetItemDataSources(BatchHeader, Item, DataSources, callback, asyncState);
        }
        
        /// <summary>
        /// Target of the EndOperationDelegate. It finishes the call and wraps the single
        /// ServerInfoHeader in a one-element array. That array is what the completed handler later
        /// receives as e.Results.
        /// </summary>
        private object[] OnEndSetItemDataSources(System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndSetItemDataSources(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// SendOrPostCallback that InvokeAsync posts when the operation ends, through the
        /// synchronization context captured when the call started. When the call is started from a
        /// UI thread, handlers therefore run on that thread.
        /// </summary>
        private void OnSetItemDataSourcesCompleted(object state) {
            // With no subscriber, nothing is raised and the outcome is dropped, including any
            // error the call produced.
            if ((this.SetItemDataSourcesCompleted != null)) {
                // InvokeAsync supplies its own completion args as the post state, so this cast
                // matches what it sends.
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                // Results, Error, Cancelled and UserState are copied into the operation-specific
                // args. Handlers therefore see the one-element array from OnEndSetItemDataSources
                // together with any exception raised while ending the call.
                this.SetItemDataSourcesCompleted(this, new SetItemDataSourcesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState. Handlers can't tell concurrent calls
        /// of this operation apart through e.UserState when this overload is used.
        /// </summary>
        public void SetItemDataSourcesAsync(BatchHeader BatchHeader, string Item, DataSource[] DataSources) {
            this.SetItemDataSourcesAsync(BatchHeader, Item, DataSources, null);
        }

        /// <summary>
        /// Starts the call without blocking; the outcome arrives only through
        /// SetItemDataSourcesCompleted. Each delegate field is filled only while it is null, so the
        /// first call creates the three delegates and later calls reuse the same instances.
        /// </summary>
        public void SetItemDataSourcesAsync(BatchHeader BatchHeader, string Item, DataSource[] DataSources, object userState) {
            if ((this.setItemDataSourcesBeginDelegate == null)) {
                this.setItemDataSourcesBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.OnBeginSetItemDataSources);
            }
            if ((this.setItemDataSourcesEndDelegate == null)) {
                this.setItemDataSourcesEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.OnEndSetItemDataSources);
            }
            if ((this.setItemDataSourcesCompletedDelegate == null)) {
                this.setItemDataSourcesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetItemDataSourcesCompleted);
            }
            // The order of this array is the order OnBeginSetItemDataSources reads back:
            // BatchHeader at 0, Item at 1, DataSources at 2. userState is passed along untouched
            // and reappears as e.UserState.
            base.InvokeAsync(this.setItemDataSourcesBeginDelegate, new object[] {
                        BatchHeader,
                        Item,
                        DataSources}, this.setItemDataSourcesEndDelegate, this.setItemDataSourcesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the request message through the channel and returns the whole response message.
        /// The overloads below use its DataSources and ServerInfoHeader.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetItemDataSourcesResponse ReportingService2005Soap.GetItemDataSources(GetItemDataSourcesRequest request) {
            return base.Channel.GetItemDataSources(request);
        }

        /// <summary>
        /// Blocking call that sets only Item on the request. The DataSources out value is taken
        /// from the response as is, and the header is returned.
        /// </summary>
        public ServerInfoHeader GetItemDataSources(string Item, out DataSource[] DataSources) {
            GetItemDataSourcesRequest inValue = new GetItemDataSourcesRequest();
            inValue.Item = Item;
            // The explicit member has a different signature but cannot be reached through a
            // class-typed reference, so the cast to the interface is required here.
            GetItemDataSourcesResponse retVal = ((ReportingService2005Soap)(this)).GetItemDataSources(inValue);
            DataSources = retVal.DataSources;
            return retVal.ServerInfoHeader;
        }

        /// <summary>
        /// Starts the request on the channel without waiting. The returned IAsyncResult has to be
        /// handed to EndGetItemDataSources on this same client to obtain the reply.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginGetItemDataSources(GetItemDataSourcesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetItemDataSources(request, callback, asyncState);
        }

        /// <summary>
        /// APM entry point that takes plain parameters. It wraps Item into a request message and
        /// starts the call. Each returned IAsyncResult is meant to be ended once, usually from the
        /// callback, to collect the DataSources and header.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetItemDataSources(string Item, System.AsyncCallback callback, object asyncState) {
            GetItemDataSourcesRequest inValue = new GetItemDataSourcesRequest();
            inValue.Item = Item;
            return ((ReportingService2005Soap)(this)).BeginGetItemDataSources(inValue, callback, asyncState);
        }

        /// <summary>
        /// Ends the channel call and returns the full response; an exception raised by the call is
        /// thrown from here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetItemDataSourcesResponse ReportingService2005Soap.EndGetItemDataSources(System.IAsyncResult result) {
            return base.Channel.EndGetItemDataSources(result);
        }

        /// <summary>
        /// Ends the call and splits the response: DataSources goes out through the out parameter
        /// and ServerInfoHeader is the return value.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetItemDataSources(System.IAsyncResult result, out DataSource[] DataSources) {
            GetItemDataSourcesResponse retVal = ((ReportingService2005Soap)(this)).EndGetItemDataSources(result);
            DataSources = retVal.DataSources;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Unpacks the one-element input array built by GetItemDataSourcesAsync, where index 0 is
        /// the Item string.
        /// </summary>
        private System.IAsyncResult OnBeginGetItemDataSources(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Item = ((string)(inValues[0]));
            return this.BeginGetItemDataSources(Item, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the outputs for the completed event with the out value first and the header last.
        /// Index 0 holds the DataSource array and index 1 the ServerInfoHeader.
        /// </summary>
        private object[] OnEndGetItemDataSources(System.IAsyncResult result) {
            // GetDefaultValueForInitialization returns default(T), here null. The End call below
            // overwrites it before the array is built.
            C1.Win.ImportServices.ReportingService4.DataSource[] DataSources = this.GetDefaultValueForInitialization<DataSource[]>();
            ServerInfoHeader retVal = this.EndGetItemDataSources(result, out DataSources);
            return new object[] {
                    DataSources,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetItemDataSourcesCompleted on the captured context, or does nothing when no
        /// handler is attached.
        /// </summary>
        private void OnGetItemDataSourcesCompleted(object state) {
            if ((this.GetItemDataSourcesCompleted != null)) {
                // The completion args from InvokeAsync carry the two-element Results array built
                // in OnEndGetItemDataSources.
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetItemDataSourcesCompleted(this, new GetItemDataSourcesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that passes a null userState through to the completed event.
        /// </summary>
        public void GetItemDataSourcesAsync(string Item) {
            this.GetItemDataSourcesAsync(Item, null);
        }
        
        /// <summary>
        /// Event-based start for GetItemDataSources. The three delegate fields are filled on first
        /// use and reused by every later call to this method.
        /// </summary>
        public void GetItemDataSourcesAsync(string Item, object userState) {
            if ((this.getItemDataSourcesBeginDelegate == null)) {
                this.getItemDataSourcesBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.OnBeginGetItemDataSources);
            }
            if ((this.getItemDataSourcesEndDelegate == null)) {
                this.getItemDataSourcesEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.OnEndGetItemDataSources);
            }
            if ((this.getItemDataSourcesCompletedDelegate == null)) {
                this.getItemDataSourcesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetItemDataSourcesCompleted);
            }
            // There is a single input, so the array has one element, which
            // OnBeginGetItemDataSources reads at index 0.
            base.InvokeAsync(this.getItemDataSourcesBeginDelegate, new object[] {
                        Item}, this.getItemDataSourcesEndDelegate, this.getItemDataSourcesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Channel-level call for the data source prompts query; it returns the complete response
        /// message.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetItemDataSourcePromptsResponse ReportingService2005Soap.GetItemDataSourcePrompts(GetItemDataSourcePromptsRequest request) {
            return base.Channel.GetItemDataSourcePrompts(request);
        }
        
        /// <summary>
        /// Blocking call that sends only Item and returns the ServerInfoHeader, handing the
        /// DataSourcePrompt array back through the out parameter.
        /// </summary>
        public ServerInfoHeader GetItemDataSourcePrompts(string Item, out DataSourcePrompt[] DataSourcePrompts) {
            GetItemDataSourcePromptsRequest inValue = new GetItemDataSourcePromptsRequest();
            inValue.Item = Item;
            GetItemDataSourcePromptsResponse retVal = ((ReportingService2005Soap)(this)).GetItemDataSourcePrompts(inValue);
            DataSourcePrompts = retVal.DataSourcePrompts;
            return retVal.ServerInfoHeader;
        }

        /// <summary>
        /// Starts the prompts request on the channel and returns its IAsyncResult for the matching
        /// End call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginGetItemDataSourcePrompts(GetItemDataSourcePromptsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetItemDataSourcePrompts(request, callback, asyncState);
        }

        /// <summary>
        /// Wraps Item into a request message and starts the prompts call. The callback and
        /// asyncState are passed unchanged to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetItemDataSourcePrompts(string Item, System.AsyncCallback callback, object asyncState) {
            GetItemDataSourcePromptsRequest inValue = new GetItemDataSourcePromptsRequest();
            inValue.Item = Item;
            return ((ReportingService2005Soap)(this)).BeginGetItemDataSourcePrompts(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the channel call and returns the whole prompts response; an exception raised by the
        /// call is thrown from here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetItemDataSourcePromptsResponse ReportingService2005Soap.EndGetItemDataSourcePrompts(System.IAsyncResult result) {
            return base.Channel.EndGetItemDataSourcePrompts(result);
        }
        
        /// <summary>
        /// Ends the prompts call, sending DataSourcePrompts out and returning the ServerInfoHeader.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetItemDataSourcePrompts(System.IAsyncResult result, out DataSourcePrompt[] DataSourcePrompts) {
            GetItemDataSourcePromptsResponse retVal = ((ReportingService2005Soap)(this)).EndGetItemDataSourcePrompts(result);
            DataSourcePrompts = retVal.DataSourcePrompts;
            return retVal.ServerInfoHeader;
        }

        /// <summary>
        /// Index 0 of the array built by GetItemDataSourcePromptsAsync is the Item string.
        /// </summary>
        private System.IAsyncResult OnBeginGetItemDataSourcePrompts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Item = ((string)(inValues[0]));
            return this.BeginGetItemDataSourcePrompts(Item, callback, asyncState);
        }
        
        /// <summary>
        /// Result array layout: index 0 holds DataSourcePrompts and index 1 the ServerInfoHeader,
        /// with the out value first as in the other Get operations here.
        /// </summary>
        private object[] OnEndGetItemDataSourcePrompts(System.IAsyncResult result) {
            // Starts as default(T), which is null for an array, and is replaced by the End call.
            C1.Win.ImportServices.ReportingService4.DataSourcePrompt[] DataSourcePrompts = this.GetDefaultValueForInitialization<DataSourcePrompt[]>();
            ServerInfoHeader retVal = this.EndGetItemDataSourcePrompts(result, out DataSourcePrompts);
            return new object[] {
                    DataSourcePrompts,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetItemDataSourcePromptsCompleted only if a handler is attached. Otherwise the
        /// results and any error are dropped.
        /// </summary>
        private void OnGetItemDataSourcePromptsCompleted(object state) {
            if ((this.GetItemDataSourcePromptsCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetItemDataSourcePromptsCompleted(this, new GetItemDataSourcePromptsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void GetItemDataSourcePromptsAsync(string Item) {
            this.GetItemDataSourcePromptsAsync(Item, null);
        }
        
        /// <summary>
        /// Event-based start for the prompts query. The delegates are cached in fields on the first
        /// call, so repeated calls allocate nothing new for them.
        /// </summary>
        public void GetItemDataSourcePromptsAsync(string Item, object userState) {
            if ((this.getItemDataSourcePromptsBeginDelegate == null)) {
                this.getItemDataSourcePromptsBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.OnBeginGetItemDataSourcePrompts);
            }
            if ((this.getItemDataSourcePromptsEndDelegate == null)) {
                this.getItemDataSourcePromptsEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.OnEndGetItemDataSourcePrompts);
            }
            if ((this.getItemDataSourcePromptsCompletedDelegate == null)) {
                this.getItemDataSourcePromptsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetItemDataSourcePromptsCompleted);
            }
            // A one-element input array whose position must match the index read in
            // OnBeginGetItemDataSourcePrompts.
            base.InvokeAsync(this.getItemDataSourcePromptsBeginDelegate, new object[] {
                        Item}, this.getItemDataSourcePromptsEndDelegate, this.getItemDataSourcePromptsCompletedDelegate, userState);
        }

        /// <summary>
        /// Channel call for creating a report history snapshot; it returns the full response
        /// message.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateReportHistorySnapshotResponse ReportingService2005Soap.CreateReportHistorySnapshot(CreateReportHistorySnapshotRequest request) {
            return base.Channel.CreateReportHistorySnapshot(request);
        }
        
        /// <summary>
        /// Blocking snapshot creation. The request carries BatchHeader and Report. The response
        /// yields HistoryID and Warnings through the out parameters, and the ServerInfoHeader is
        /// returned.
        /// </summary>
        public ServerInfoHeader CreateReportHistorySnapshot(BatchHeader BatchHeader, string Report, out string HistoryID, out Warning[] Warnings) {
            CreateReportHistorySnapshotRequest inValue = new CreateReportHistorySnapshotRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            CreateReportHistorySnapshotResponse retVal = ((ReportingService2005Soap)(this)).CreateReportHistorySnapshot(inValue);
            HistoryID = retVal.HistoryID;
            Warnings = retVal.Warnings;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the snapshot request on the channel without waiting for the reply.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginCreateReportHistorySnapshot(CreateReportHistorySnapshotRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateReportHistorySnapshot(request, callback, asyncState);
        }

        /// <summary>
        /// Builds the snapshot request from BatchHeader and Report and starts it. The result has to
        /// be passed to EndCreateReportHistorySnapshot to read HistoryID and Warnings.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateReportHistorySnapshot(BatchHeader BatchHeader, string Report, System.AsyncCallback callback, object asyncState) {
            CreateReportHistorySnapshotRequest inValue = new CreateReportHistorySnapshotRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            return ((ReportingService2005Soap)(this)).BeginCreateReportHistorySnapshot(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the channel call and returns the raw snapshot response; an exception raised by the
        /// call is thrown from here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateReportHistorySnapshotResponse ReportingService2005Soap.EndCreateReportHistorySnapshot(System.IAsyncResult result) {
            return base.Channel.EndCreateReportHistorySnapshot(result);
        }

        /// <summary>
        /// Ends the snapshot call and splits the response into two out values and the returned
        /// header.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndCreateReportHistorySnapshot(System.IAsyncResult result, out string HistoryID, out Warning[] Warnings) {
            CreateReportHistorySnapshotResponse retVal = ((ReportingService2005Soap)(this)).EndCreateReportHistorySnapshot(result);
            HistoryID = retVal.HistoryID;
            Warnings = retVal.Warnings;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Positions 0 and 1 hold BatchHeader and Report, in the order
        /// CreateReportHistorySnapshotAsync packs them.
        /// </summary>
        private System.IAsyncResult OnBeginCreateReportHistorySnapshot(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string Report = ((string)(inValues[1]));
            return this.BeginCreateReportHistorySnapshot(BatchHeader, Report, callback, asyncState);
        }
        
        /// <summary>
        /// Three-element result: index 0 holds HistoryID, index 1 Warnings and index 2 the
        /// ServerInfoHeader. Moving the header would shift every index a handler reads.
        /// </summary>
        private object[] OnEndCreateReportHistorySnapshot(System.IAsyncResult result) {
            // Both locals start at default(T), which is null for the string and for the array, and
            // both are overwritten by the End call.
            string HistoryID = this.GetDefaultValueForInitialization<string>();
            C1.Win.ImportServices.ReportingService4.Warning[] Warnings = this.GetDefaultValueForInitialization<Warning[]>();
            ServerInfoHeader retVal = this.EndCreateReportHistorySnapshot(result, out HistoryID, out Warnings);
            return new object[] {
                    HistoryID,
                    Warnings,
                    retVal};
        }
        
        /// <summary>
        /// Raises CreateReportHistorySnapshotCompleted with the three-element Results array when a
        /// handler is attached.
        /// </summary>
        private void OnCreateReportHistorySnapshotCompleted(object state) {
            if ((this.CreateReportHistorySnapshotCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateReportHistorySnapshotCompleted(this, new CreateReportHistorySnapshotCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that passes a null userState.
        /// </summary>
        public void CreateReportHistorySnapshotAsync(BatchHeader BatchHeader, string Report) {
            this.CreateReportHistorySnapshotAsync(BatchHeader, Report, null);
        }
        
        /// <summary>
        /// Event-based snapshot creation; the three delegates are created on the first call and
        /// reused afterwards.
        /// </summary>
        public void CreateReportHistorySnapshotAsync(BatchHeader BatchHeader, string Report, object userState) {
            if ((this.createReportHistorySnapshotBeginDelegate == null)) {
                this.createReportHistorySnapshotBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.OnBeginCreateReportHistorySnapshot);
            }
            if ((this.createReportHistorySnapshotEndDelegate == null)) {
                this.createReportHistorySnapshotEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.OnEndCreateReportHistorySnapshot);
            }
            if ((this.createReportHistorySnapshotCompletedDelegate == null)) {
                this.createReportHistorySnapshotCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateReportHistorySnapshotCompleted);
            }
            // Two inputs in fixed order: BatchHeader at 0 and Report at 1.
            base.InvokeAsync(this.createReportHistorySnapshotBeginDelegate, new object[] {
                        BatchHeader,
                        Report}, this.createReportHistorySnapshotEndDelegate, this.createReportHistorySnapshotCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Channel call that sends the history options request message and returns the response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetReportHistoryOptionsResponse ReportingService2005Soap.SetReportHistoryOptions(SetReportHistoryOptionsRequest request) {
            return base.Channel.SetReportHistoryOptions(request);
        }
        
        /// <summary>
        /// Blocking update of a report's history options. The five parameters are copied one to one
        /// onto the request, and only the ServerInfoHeader comes back.
        /// </summary>
        public ServerInfoHeader SetReportHistoryOptions(BatchHeader BatchHeader, string Report, bool EnableManualSnapshotCreation, bool KeepExecutionSnapshots, ScheduleDefinitionOrReference Item) {
            SetReportHistoryOptionsRequest inValue = new SetReportHistoryOptionsRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.EnableManualSnapshotCreation = EnableManualSnapshotCreation;
            inValue.KeepExecutionSnapshots = KeepExecutionSnapshots;
            // Item is sent as given, null included; nothing on this side checks it.
            inValue.Item = Item;
            SetReportHistoryOptionsResponse retVal = ((ReportingService2005Soap)(this)).SetReportHistoryOptions(inValue);
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the options update on the channel without waiting.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginSetReportHistoryOptions(SetReportHistoryOptionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetReportHistoryOptions(request, callback, asyncState);
        }

        /// <summary>
        /// Builds the options request from the five values and starts the call, passing the
        /// callback and asyncState to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetReportHistoryOptions(BatchHeader BatchHeader, string Report, bool EnableManualSnapshotCreation, bool KeepExecutionSnapshots, ScheduleDefinitionOrReference Item, System.AsyncCallback callback, object asyncState) {
            SetReportHistoryOptionsRequest inValue = new SetReportHistoryOptionsRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.EnableManualSnapshotCreation = EnableManualSnapshotCreation;
            inValue.KeepExecutionSnapshots = KeepExecutionSnapshots;
            inValue.Item = Item;
            return ((ReportingService2005Soap)(this)).BeginSetReportHistoryOptions(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the channel call for the options update; an exception raised by the call is thrown
        /// from here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetReportHistoryOptionsResponse ReportingService2005Soap.EndSetReportHistoryOptions(System.IAsyncResult result) {
            return base.Channel.EndSetReportHistoryOptions(result);
        }
        
        /// <summary>
        /// Ends the options update and returns only the header. As with EndSetItemDataSources, the
        /// interface cast avoids binding back to this method, which shares its signature.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndSetReportHistoryOptions(System.IAsyncResult result) {
            return ((ReportingService2005Soap)(this)).EndSetReportHistoryOptions(result).ServerInfoHeader;
        }
        
        /// <summary>
        /// Unpacks five inputs by position. The two bool entries are unboxed, so a null or a
        /// non-bool at index 2 or 3 throws. If the two flags trade places in the array, nothing
        /// throws, but EnableManualSnapshotCreation and KeepExecutionSnapshots arrive exchanged.
        /// </summary>
        private System.IAsyncResult OnBeginSetReportHistoryOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string Report = ((string)(inValues[1]));
            bool EnableManualSnapshotCreation = ((bool)(inValues[2]));
            bool KeepExecutionSnapshots = ((bool)(inValues[3]));
            ScheduleDefinitionOrReference Item = ((ScheduleDefinitionOrReference)(inValues[4]));
            return this.BeginSetReportHistoryOptions(BatchHeader, Report, EnableManualSnapshotCreation, KeepExecutionSnapshots, Item, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the header in a one-element result array for SetReportHistoryOptionsCompleted.
        /// </summary>
        private object[] OnEndSetReportHistoryOptions(System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndSetReportHistoryOptions(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises SetReportHistoryOptionsCompleted if anything is subscribed.
        /// </summary>
        private void OnSetReportHistoryOptionsCompleted(object state) {
            if ((this.SetReportHistoryOptionsCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.SetReportHistoryOptionsCompleted(this, new SetReportHistoryOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that passes a null userState.
        /// </summary>
        public void SetReportHistoryOptionsAsync(BatchHeader BatchHeader, string Report, bool EnableManualSnapshotCreation, bool KeepExecutionSnapshots, ScheduleDefinitionOrReference Item) {
            this.SetReportHistoryOptionsAsync(BatchHeader, Report, EnableManualSnapshotCreation, KeepExecutionSnapshots, Item, null);
        }
        
        /// <summary>
        /// Event-based options update; the delegate fields are filled lazily and reused.
        /// </summary>
        public void SetReportHistoryOptionsAsync(BatchHeader BatchHeader, string Report, bool EnableManualSnapshotCreation, bool KeepExecutionSnapshots, ScheduleDefinitionOrReference Item, object userState) {
            if ((this.setReportHistoryOptionsBeginDelegate == null)) {
                this.setReportHistoryOptionsBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.OnBeginSetReportHistoryOptions);
            }
            if ((this.setReportHistoryOptionsEndDelegate == null)) {
                this.setReportHistoryOptionsEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.OnEndSetReportHistoryOptions);
            }
            if ((this.setReportHistoryOptionsCompletedDelegate == null)) {
                this.setReportHistoryOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetReportHistoryOptionsCompleted);
            }
            // Five inputs in the order OnBeginSetReportHistoryOptions reads them. The two bools
            // are boxed here.
            base.InvokeAsync(this.setReportHistoryOptionsBeginDelegate, new object[] {
                        BatchHeader,
                        Report,
                        EnableManualSnapshotCreation,
                        KeepExecutionSnapshots,
                        Item}, this.setReportHistoryOptionsEndDelegate, this.setReportHistoryOptionsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Channel call that reads a report's history options and returns the whole response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetReportHistoryOptionsResponse ReportingService2005Soap.GetReportHistoryOptions(GetReportHistoryOptionsRequest request) {
            return base.Channel.GetReportHistoryOptions(request);
        }
        
        /// <summary>
        /// Blocking read of the history options. Only Report is sent. The two flags and the
        /// schedule value come back through out parameters, and the header is returned.
        /// </summary>
        public ServerInfoHeader GetReportHistoryOptions(string Report, out bool EnableManualSnapshotCreation, out bool KeepExecutionSnapshots, out ScheduleDefinitionOrReference Item) {
            GetReportHistoryOptionsRequest inValue = new GetReportHistoryOptionsRequest();
            inValue.Report = Report;
            GetReportHistoryOptionsResponse retVal = ((ReportingService2005Soap)(this)).GetReportHistoryOptions(inValue);
            EnableManualSnapshotCreation = retVal.EnableManualSnapshotCreation;
            KeepExecutionSnapshots = retVal.KeepExecutionSnapshots;
            Item = retVal.Item;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the options query on the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginGetReportHistoryOptions(GetReportHistoryOptionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReportHistoryOptions(request, callback, asyncState);
        }

        /// <summary>
        /// Wraps Report into a request message and starts the options query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetReportHistoryOptions(string Report, System.AsyncCallback callback, object asyncState) {
            GetReportHistoryOptionsRequest inValue = new GetReportHistoryOptionsRequest();
            inValue.Report = Report;
            return ((ReportingService2005Soap)(this)).BeginGetReportHistoryOptions(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the channel call for the options query; an exception raised by the call is thrown
        /// from here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetReportHistoryOptionsResponse ReportingService2005Soap.EndGetReportHistoryOptions(System.IAsyncResult result) {
            return base.Channel.EndGetReportHistoryOptions(result);
        }
        
        /// <summary>
        /// Ends the options query and copies the three response values into the out parameters
        /// before returning the header.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetReportHistoryOptions(System.IAsyncResult result, out bool EnableManualSnapshotCreation, out bool KeepExecutionSnapshots, out ScheduleDefinitionOrReference Item) {
            GetReportHistoryOptionsResponse retVal = ((ReportingService2005Soap)(this)).EndGetReportHistoryOptions(result);
            EnableManualSnapshotCreation = retVal.EnableManualSnapshotCreation;
            KeepExecutionSnapshots = retVal.KeepExecutionSnapshots;
            Item = retVal.Item;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Index 0 of the input array is the Report string.
        /// </summary>
        private System.IAsyncResult OnBeginGetReportHistoryOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Report = ((string)(inValues[0]));
            return this.BeginGetReportHistoryOptions(Report, callback, asyncState);
        }
        
        /// <summary>
        /// Result layout: index 0 holds EnableManualSnapshotCreation, 1 KeepExecutionSnapshots, 2
        /// Item and 3 the ServerInfoHeader. The bools are boxed into the array.
        /// </summary>
        private object[] OnEndGetReportHistoryOptions(System.IAsyncResult result) {
            // default(bool) is false, and the End call overwrites it.
            bool EnableManualSnapshotCreation = this.GetDefaultValueForInitialization<bool>();
            bool KeepExecutionSnapshots = this.GetDefaultValueForInitialization<bool>();
            // Starts as null, the default for this reference type, until the End call assigns the
            // response value.
            C1.Win.ImportServices.ReportingService4.ScheduleDefinitionOrReference Item = this.GetDefaultValueForInitialization<ScheduleDefinitionOrReference>();
            ServerInfoHeader retVal = this.EndGetReportHistoryOptions(result, out EnableManualSnapshotCreation, out KeepExecutionSnapshots, out Item);
            return new object[] {
                    EnableManualSnapshotCreation,
                    KeepExecutionSnapshots,
                    Item,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetReportHistoryOptionsCompleted with the four-element Results array when a
        /// handler is attached.
        /// </summary>
        private void OnGetReportHistoryOptionsCompleted(object state) {
            if ((this.GetReportHistoryOptionsCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetReportHistoryOptionsCompleted(this, new GetReportHistoryOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that passes a null userState.
        /// </summary>
        public void GetReportHistoryOptionsAsync(string Report) {
            this.GetReportHistoryOptionsAsync(Report, null);
        }
        
        /// <summary>
        /// Event-based options query. The three delegates are created once and then reused by later
        /// calls.
        /// </summary>
        public void GetReportHistoryOptionsAsync(string Report, object userState) {
            if ((this.getReportHistoryOptionsBeginDelegate == null)) {
                this.getReportHistoryOptionsBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.OnBeginGetReportHistoryOptions);
            }
            if ((this.getReportHistoryOptionsEndDelegate == null)) {
                this.getReportHistoryOptionsEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.OnEndGetReportHistoryOptions);
            }
            if ((this.getReportHistoryOptionsCompletedDelegate == null)) {
                this.getReportHistoryOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReportHistoryOptionsCompleted);
            }
            // One input, read back at index 0 in OnBeginGetReportHistoryOptions.
            base.InvokeAsync(this.getReportHistoryOptionsBeginDelegate, new object[] {
                        Report}, this.getReportHistoryOptionsEndDelegate, this.getReportHistoryOptionsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Channel call that sends the history limit update and returns the response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetReportHistoryLimitResponse ReportingService2005Soap.SetReportHistoryLimit(SetReportHistoryLimitRequest request) {
            return base.Channel.SetReportHistoryLimit(request);
        }
        
        /// <summary>
        /// Blocking update of a report's history limit. UseSystem and HistoryLimit are sent as
        /// given, and no range check is made on this side, whether for zero or for a negative
        /// limit.
        /// </summary>
        public ServerInfoHeader SetReportHistoryLimit(BatchHeader BatchHeader, string Report, bool UseSystem, int HistoryLimit) {
            SetReportHistoryLimitRequest inValue = new SetReportHistoryLimitRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.UseSystem = UseSystem;
            inValue.HistoryLimit = HistoryLimit;
            SetReportHistoryLimitResponse retVal = ((ReportingService2005Soap)(this)).SetReportHistoryLimit(inValue);
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the limit update on the channel without waiting.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginSetReportHistoryLimit(SetReportHistoryLimitRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetReportHistoryLimit(request, callback, asyncState);
        }

        /// <summary>
        /// Builds the limit request from the four values and starts the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetReportHistoryLimit(BatchHeader BatchHeader, string Report, bool UseSystem, int HistoryLimit, System.AsyncCallback callback, object asyncState) {
            SetReportHistoryLimitRequest inValue = new SetReportHistoryLimitRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.UseSystem = UseSystem;
            inValue.HistoryLimit = HistoryLimit;
            return ((ReportingService2005Soap)(this)).BeginSetReportHistoryLimit(inValue, callback, asyncState);
        }

        /// <summary>
        /// Ends the channel call for the limit update; an exception raised by the call is thrown
        /// from here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetReportHistoryLimitResponse ReportingService2005Soap.EndSetReportHistoryLimit(System.IAsyncResult result) {
            return base.Channel.EndSetReportHistoryLimit(result);
        }
        
        /// <summary>
        /// Ends the limit update and returns only the header. The interface cast prevents recursion
        /// into this method, which shares its signature with the explicit member.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndSetReportHistoryLimit(System.IAsyncResult result) {
            return ((ReportingService2005Soap)(this)).EndSetReportHistoryLimit(result).ServerInfoHeader;
        }
        
        /// <summary>
        /// Example: SetReportHistoryLimitAsync(header, "/Sales", false, 10) packs {header,
        /// "/Sales", false, 10}. Here index 2 unboxes to UseSystem = false and index 3 to
        /// HistoryLimit = 10. The (int) unbox needs a boxed int exactly, so a boxed long or short
        /// at index 3 throws InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginSetReportHistoryLimit(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string Report = ((string)(inValues[1]));
            bool UseSystem = ((bool)(inValues[2]));
            int HistoryLimit = ((int)(inValues[3]));
            return this.BeginSetReportHistoryLimit(BatchHeader, Report, UseSystem, HistoryLimit, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the header in a one-element result array for SetReportHistoryLimitCompleted.
        /// </summary>
        private object[] OnEndSetReportHistoryLimit(System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndSetReportHistoryLimit(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises SetReportHistoryLimitCompleted only when a handler is attached.
        /// </summary>
        private void OnSetReportHistoryLimitCompleted(object state) {
            if ((this.SetReportHistoryLimitCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.SetReportHistoryLimitCompleted(this, new SetReportHistoryLimitCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that passes a null userState.
        /// </summary>
        public void SetReportHistoryLimitAsync(BatchHeader BatchHeader, string Report, bool UseSystem, int HistoryLimit) {
            this.SetReportHistoryLimitAsync(BatchHeader, Report, UseSystem, HistoryLimit, null);
        }
        
        /// <summary>
        /// Event-based limit update; the delegate fields are filled on first use.
        /// </summary>
        public void SetReportHistoryLimitAsync(BatchHeader BatchHeader, string Report, bool UseSystem, int HistoryLimit, object userState) {
            if ((this.setReportHistoryLimitBeginDelegate == null)) {
                this.setReportHistoryLimitBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.OnBeginSetReportHistoryLimit);
            }
            if ((this.setReportHistoryLimitEndDelegate == null)) {
                this.setReportHistoryLimitEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.OnEndSetReportHistoryLimit);
            }
            if ((this.setReportHistoryLimitCompletedDelegate == null)) {
                this.setReportHistoryLimitCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetReportHistoryLimitCompleted);
            }
            // Four inputs in fixed order: BatchHeader, Report, UseSystem and HistoryLimit, at
            // indexes 0 to 3.
            base.InvokeAsync(this.setReportHistoryLimitBeginDelegate, new object[] {
                        BatchHeader,
                        Report,
                        UseSystem,
                        HistoryLimit}, this.setReportHistoryLimitEndDelegate, this.setReportHistoryLimitCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Channel call that reads a report's history limit and returns the full response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetReportHistoryLimitResponse ReportingService2005Soap.GetReportHistoryLimit(GetReportHistoryLimitRequest request) {
            return base.Channel.GetReportHistoryLimit(request);
        }
        
        /// <summary>
        /// Blocking read of the limit. Only Report is sent. HistoryLimit, IsSystem and SystemLimit
        /// come back through out parameters, and the header is returned.
        /// </summary>
        public ServerInfoHeader GetReportHistoryLimit(string Report, out int HistoryLimit, out bool IsSystem, out int SystemLimit) {
            GetReportHistoryLimitRequest inValue = new GetReportHistoryLimitRequest();
            inValue.Report = Report;
            GetReportHistoryLimitResponse retVal = ((ReportingService2005Soap)(this)).GetReportHistoryLimit(inValue);
            HistoryLimit = retVal.HistoryLimit;
            IsSystem = retVal.IsSystem;
            SystemLimit = retVal.SystemLimit;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the limit query on the channel without waiting.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginGetReportHistoryLimit(GetReportHistoryLimitRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReportHistoryLimit(request, callback, asyncState);
        }

        /// <summary>
        /// Wraps Report into a request message and starts the limit query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetReportHistoryLimit(string Report, System.AsyncCallback callback, object asyncState) {
            GetReportHistoryLimitRequest inValue = new GetReportHistoryLimitRequest();
            inValue.Report = Report;
            return ((ReportingService2005Soap)(this)).BeginGetReportHistoryLimit(inValue, callback, asyncState);
        }

        /// <summary>
        /// Ends the channel call for the limit query; an exception raised by the call is thrown
        /// from here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetReportHistoryLimitResponse ReportingService2005Soap.EndGetReportHistoryLimit(System.IAsyncResult result) {
            return base.Channel.EndGetReportHistoryLimit(result);
        }
        
        /// <summary>
        /// Ends the limit query and copies the three response values into the out parameters.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetReportHistoryLimit(System.IAsyncResult result, out int HistoryLimit, out bool IsSystem, out int SystemLimit) {
            GetReportHistoryLimitResponse retVal = ((ReportingService2005Soap)(this)).EndGetReportHistoryLimit(result);
            HistoryLimit = retVal.HistoryLimit;
            IsSystem = retVal.IsSystem;
            SystemLimit = retVal.SystemLimit;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Index 0 of the input array for the limit query is the Report string.
        /// </summary>
        private System.IAsyncResult OnBeginGetReportHistoryLimit(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Report = ((string)(inValues[0]));
            return this.BeginGetReportHistoryLimit(Report, callback, asyncState);
        }
    }
}
