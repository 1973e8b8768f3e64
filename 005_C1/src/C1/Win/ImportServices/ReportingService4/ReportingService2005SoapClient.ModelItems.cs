/*
 * Client-side operations on model items: listing an item's children, reading its permissions and
 * policies, writing or clearing policies, making an item inherit parent security, and setting or
 * listing drillthrough reports. Each operation is offered three ways, all of which end on the WCF
 * channel: a blocking call, a Begin/End pair, and an event-based XxxAsync method. The public
 * methods with plain parameters pack their arguments into a request message and call the explicit
 * ReportingService2005Soap member, which forwards to base.Channel. The response is then split into
 * out parameters plus a returned ServerInfoHeader. The event-based path gives
 * ClientBase.InvokeAsync three cached delegates: one unpacks an object array into a Begin call,
 * one packs End results into an array, and one raises the matching Completed event.
 */
namespace C1.Win.ImportServices.ReportingService4
{

	public partial class ReportingService2005SoapClient : System.ServiceModel.ClientBase<ReportingService2005Soap>, ReportingService2005Soap {

        /// <remarks/>
        public ServerInfoHeader ListModelItemChildren(string Model, string ModelItemID, bool Recursive, out ModelItem[] ModelItems) {
            // Blocking call. It copies the three arguments into a request, sends it through the
            // interface member, and splits the response. The item array comes back through the out
            // parameter and the ServerInfoHeader is the return value. Recursive is passed to the
            // service unchanged; this method does not walk any tree itself.
            ListModelItemChildrenRequest inValue = new ListModelItemChildrenRequest();
            inValue.Model = Model;
            inValue.ModelItemID = ModelItemID;
            inValue.Recursive = Recursive;
            // The cast is needed because the request-taking overload is an explicit interface
            // implementation, reachable only through a ReportingService2005Soap reference. Any
            // exception from the exchange propagates from here to the caller before ModelItems is
            // assigned.
            ListModelItemChildrenResponse retVal = ((ReportingService2005Soap)(this)).ListModelItemChildren(inValue);
            ModelItems = retVal.ModelItems;
            return retVal.ServerInfoHeader;
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.IAsyncResult ReportingService2005Soap.BeginListModelItemChildren(ListModelItemChildrenRequest request, System.AsyncCallback callback, object asyncState) {
            // Explicit interface member that passes the request straight to base.Channel, the
            // channel object owned by ClientBase. The returned IAsyncResult belongs to the channel
            // and must later be passed to the matching End member.
            return base.Channel.BeginListModelItemChildren(request, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.IAsyncResult BeginListModelItemChildren(string Model, string ModelItemID, bool Recursive, System.AsyncCallback callback, object asyncState) {
            // Begin half of the flattened pair. It builds the same request as the blocking call
            // and starts it through the interface member. callback and asyncState pass through
            // untouched, and the returned IAsyncResult is what EndListModelItemChildren needs.
            ListModelItemChildrenRequest inValue = new ListModelItemChildrenRequest();
            inValue.Model = Model;
            inValue.ModelItemID = ModelItemID;
            inValue.Recursive = Recursive;
            return ((ReportingService2005Soap)(this)).BeginListModelItemChildren(inValue, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ListModelItemChildrenResponse ReportingService2005Soap.EndListModelItemChildren(global::System.IAsyncResult result) {
            // Completes the channel call started by the explicit Begin member and returns the raw
            // response. Following the IAsyncResult convention, it waits if the call has not
            // finished and rethrows any exception from the exchange.
            return base.Channel.EndListModelItemChildren(result);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndListModelItemChildren(global::System.IAsyncResult result, out ModelItem[] ModelItems) {
            // Unpacks the raw response the same way the blocking call does, so both paths give the
            // same out array and return value for the same reply.
            ListModelItemChildrenResponse retVal = ((ReportingService2005Soap)(this)).EndListModelItemChildren(result);
            ModelItems = retVal.ModelItems;
            return retVal.ServerInfoHeader;
        }

        /// <summary>
        /// Begin delegate for InvokeAsync. It reads the arguments back out of the object array by
        /// position, so indices 0, 1 and 2 must match the order ListModelItemChildrenAsync packs
        /// them in. For example {"m", "root", true} gives Model "m", ModelItemID "root" and
        /// Recursive true. With a different order, unboxing a string as bool would throw
        /// InvalidCastException.
        /// </summary>
        private global::System.IAsyncResult ListModelItemChildrenBeginInvoke(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Model = ((string)(inValues[0]));
            string ModelItemID = ((string)(inValues[1]));
            bool Recursive = ((bool)(inValues[2]));
            return this.BeginListModelItemChildren(Model, ModelItemID, Recursive, callback, asyncState);
        }

        private object[] ListModelItemChildrenEndInvoke(global::System.IAsyncResult result) {
            // The local starts at default(ModelItem[]), which is null, and is then set through the
            // out parameter of the End call.
            ModelItem[] ModelItems = this.GetDefaultValueForInitialization<ModelItem[]>();
            ServerInfoHeader retVal = this.EndListModelItemChildren(result, out ModelItems);
            // The results array holds the out value at index 0 and the ServerInfoHeader at index
            // 1. ClientBase carries this array to the completion callback as e.Results.
            return new object[] {
                    ModelItems,
                    retVal};
        }

        /// <summary>
        /// Completion callback that ClientBase posts after the end delegate has run, through the
        /// synchronization context captured when InvokeAsync was called. state is the
        /// InvokeAsyncCompletedEventArgs holding Results, Error, Cancelled and UserState. If no
        /// handler is attached, nothing is raised and the outcome, including any error, is dropped.
        /// </summary>
        private void ListModelItemChildrenCompletedInvoke(object state) {
            if ((this.ListModelItemChildrenCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                // The four values are copied into the operation-specific event args. When the End
                // call threw, Error holds that exception, so handlers should check it before
                // reading results.
                this.ListModelItemChildrenCompleted(this, new ListModelItemChildrenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void ListModelItemChildrenAsync(string Model, string ModelItemID, bool Recursive) {
            // Overload without user state. It forwards null as userState, so handlers of
            // overlapping calls cannot tell them apart by UserState.
            this.ListModelItemChildrenAsync(Model, ModelItemID, Recursive, null);
        }

        /// <remarks/>
        public void ListModelItemChildrenAsync(string Model, string ModelItemID, bool Recursive, object userState) {
            // The begin, end and completion delegates are created on first use and stored in
            // fields, so later calls reuse the same instances instead of allocating new ones.
            if ((this.listModelItemChildrenBeginDelegate == null)) {
                this.listModelItemChildrenBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.ListModelItemChildrenBeginInvoke);
            }
            if ((this.listModelItemChildrenEndDelegate == null)) {
                this.listModelItemChildrenEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.ListModelItemChildrenEndInvoke);
            }
            if ((this.listModelItemChildrenCompletedDelegate == null)) {
                this.listModelItemChildrenCompletedDelegate = new System.Threading.SendOrPostCallback(this.ListModelItemChildrenCompletedInvoke);
            }
            // InvokeAsync returns at once. It calls the begin delegate with this array and the end
            // delegate when the channel finishes, then posts the completion delegate with
            // userState attached. The array order here is the contract that
            // ListModelItemChildrenBeginInvoke relies on.
            base.InvokeAsync(this.listModelItemChildrenBeginDelegate, new object[] {
                        Model,
                        ModelItemID,
                        Recursive}, this.listModelItemChildrenEndDelegate, this.listModelItemChildrenCompletedDelegate, userState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetModelItemPermissionsResponse ReportingService2005Soap.GetModelItemPermissions(GetModelItemPermissionsRequest request) {
            // Explicit interface member that forwards the permissions request to base.Channel and
            // returns the whole response message.
            return base.Channel.GetModelItemPermissions(request);
        }

        /// <remarks/>
        public ServerInfoHeader GetModelItemPermissions(string Model, string ModelItemID, out string[] Permissions) {
            // Blocking call. It packs the model and item identifiers into a request and sends it
            // through the interface member. It returns the header, while Permissions receives the
            // response's string array as it arrived.
            GetModelItemPermissionsRequest inValue = new GetModelItemPermissionsRequest();
            inValue.Model = Model;
            inValue.ModelItemID = ModelItemID;
            GetModelItemPermissionsResponse retVal = ((ReportingService2005Soap)(this)).GetModelItemPermissions(inValue);
            Permissions = retVal.Permissions;
            return retVal.ServerInfoHeader;
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.IAsyncResult ReportingService2005Soap.BeginGetModelItemPermissions(GetModelItemPermissionsRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts the permissions request on the channel without blocking. The returned
            // IAsyncResult is to be passed to the explicit End member.
            return base.Channel.BeginGetModelItemPermissions(request, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.IAsyncResult BeginGetModelItemPermissions(string Model, string ModelItemID, System.AsyncCallback callback, object asyncState) {
            // Flattened Begin that builds the same two-field request as the blocking call and
            // starts it through the interface member. callback and asyncState reach the channel
            // untouched.
            GetModelItemPermissionsRequest inValue = new GetModelItemPermissionsRequest();
            inValue.Model = Model;
            inValue.ModelItemID = ModelItemID;
            return ((ReportingService2005Soap)(this)).BeginGetModelItemPermissions(inValue, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetModelItemPermissionsResponse ReportingService2005Soap.EndGetModelItemPermissions(global::System.IAsyncResult result) {
            // Finishes the channel call begun by the explicit Begin member and returns the raw
            // response.
            return base.Channel.EndGetModelItemPermissions(result);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetModelItemPermissions(global::System.IAsyncResult result, out string[] Permissions) {
            // Splits the response into the out array and the returned header, mirroring the
            // blocking overload.
            GetModelItemPermissionsResponse retVal = ((ReportingService2005Soap)(this)).EndGetModelItemPermissions(result);
            Permissions = retVal.Permissions;
            return retVal.ServerInfoHeader;
        }

        /// <summary>
        /// Begin delegate. inValues[0] is Model and inValues[1] is ModelItemID, matching the
        /// two-element array built by GetModelItemPermissionsAsync.
        /// </summary>
        private global::System.IAsyncResult GetModelItemPermissionsBeginInvoke(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Model = ((string)(inValues[0]));
            string ModelItemID = ((string)(inValues[1]));
            return this.BeginGetModelItemPermissions(Model, ModelItemID, callback, asyncState);
        }

        private object[] GetModelItemPermissionsEndInvoke(global::System.IAsyncResult result) {
            // Permissions starts as null, the default for string[], and is filled through the End
            // call's out parameter.
            string[] Permissions = this.GetDefaultValueForInitialization<string[]>();
            ServerInfoHeader retVal = this.EndGetModelItemPermissions(result, out Permissions);
            // Two results: index 0 holds the permission names and index 1 the ServerInfoHeader.
            return new object[] {
                    Permissions,
                    retVal};
        }

        /// <summary>
        /// Raises GetModelItemPermissionsCompleted with what ClientBase collected. Without a
        /// handler, nothing is raised.
        /// </summary>
        private void GetModelItemPermissionsCompletedInvoke(object state) {
            if ((this.GetModelItemPermissionsCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetModelItemPermissionsCompleted(this, new GetModelItemPermissionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetModelItemPermissionsAsync(string Model, string ModelItemID) {
            // Convenience overload that passes null as user state.
            this.GetModelItemPermissionsAsync(Model, ModelItemID, null);
        }

        /// <remarks/>
        public void GetModelItemPermissionsAsync(string Model, string ModelItemID, object userState) {
            // Creates the three delegates for this operation once and caches them, so repeated
            // calls reuse them.
            if ((this.getModelItemPermissionsBeginDelegate == null)) {
                this.getModelItemPermissionsBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.GetModelItemPermissionsBeginInvoke);
            }
            if ((this.getModelItemPermissionsEndDelegate == null)) {
                this.getModelItemPermissionsEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.GetModelItemPermissionsEndInvoke);
            }
            if ((this.getModelItemPermissionsCompletedDelegate == null)) {
                this.getModelItemPermissionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.GetModelItemPermissionsCompletedInvoke);
            }
            // Queues the operation with ClientBase and returns immediately. The result arrives
            // only through GetModelItemPermissionsCompleted.
            base.InvokeAsync(this.getModelItemPermissionsBeginDelegate, new object[] {
                        Model,
                        ModelItemID}, this.getModelItemPermissionsEndDelegate, this.getModelItemPermissionsCompletedDelegate, userState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetModelItemPoliciesResponse ReportingService2005Soap.GetModelItemPolicies(GetModelItemPoliciesRequest request) {
            // Explicit interface member that forwards the policies request to the channel. It
            // returns the whole response, which carries both the policy list and the InheritParent
            // flag.
            return base.Channel.GetModelItemPolicies(request);
        }

        /// <remarks/>
        public ServerInfoHeader GetModelItemPolicies(string Model, string ModelItemID, out Policy[] Policies, out bool InheritParent) {
            // Blocking call with two outputs besides the header: Policies gets the policy array
            // and InheritParent the flag. Both are read from the same response object, so they
            // describe the same reply.
            GetModelItemPoliciesRequest inValue = new GetModelItemPoliciesRequest();
            inValue.Model = Model;
            inValue.ModelItemID = ModelItemID;
            GetModelItemPoliciesResponse retVal = ((ReportingService2005Soap)(this)).GetModelItemPolicies(inValue);
            Policies = retVal.Policies;
            InheritParent = retVal.InheritParent;
            return retVal.ServerInfoHeader;
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.IAsyncResult ReportingService2005Soap.BeginGetModelItemPolicies(GetModelItemPoliciesRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts the policies request on the channel. The outputs are collected later by the
            // End member.
            return base.Channel.BeginGetModelItemPolicies(request, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.IAsyncResult BeginGetModelItemPolicies(string Model, string ModelItemID, System.AsyncCallback callback, object asyncState) {
            // Flattened Begin for policies. It sets the same two fields as the blocking call, and
            // EndGetModelItemPolicies unpacks the results.
            GetModelItemPoliciesRequest inValue = new GetModelItemPoliciesRequest();
            inValue.Model = Model;
            inValue.ModelItemID = ModelItemID;
            return ((ReportingService2005Soap)(this)).BeginGetModelItemPolicies(inValue, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetModelItemPoliciesResponse ReportingService2005Soap.EndGetModelItemPolicies(global::System.IAsyncResult result) {
            // Returns the raw policies response once the channel call completes.
            return base.Channel.EndGetModelItemPolicies(result);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetModelItemPolicies(global::System.IAsyncResult result, out Policy[] Policies, out bool InheritParent) {
            // Same unpacking as the blocking call: Policies first, then InheritParent, then the
            // header as the return value.
            GetModelItemPoliciesResponse retVal = ((ReportingService2005Soap)(this)).EndGetModelItemPolicies(result);
            Policies = retVal.Policies;
            InheritParent = retVal.InheritParent;
            return retVal.ServerInfoHeader;
        }

        /// <summary>
        /// Begin delegate. Positions 0 and 1 hold Model and ModelItemID, in the order
        /// GetModelItemPoliciesAsync packs them.
        /// </summary>
        private global::System.IAsyncResult GetModelItemPoliciesBeginInvoke(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Model = ((string)(inValues[0]));
            string ModelItemID = ((string)(inValues[1]));
            return this.BeginGetModelItemPolicies(Model, ModelItemID, callback, asyncState);
        }

        private object[] GetModelItemPoliciesEndInvoke(global::System.IAsyncResult result) {
            // Both outputs start at their defaults, null for the array and false for the bool, and
            // are replaced by the End call.
            Policy[] Policies = this.GetDefaultValueForInitialization<Policy[]>();
            bool InheritParent = this.GetDefaultValueForInitialization<bool>();
            ServerInfoHeader retVal = this.EndGetModelItemPolicies(result, out Policies, out InheritParent);
            // Three results in a fixed order: index 0 Policies, index 1 InheritParent boxed as a
            // bool, index 2 the header. For example, a reply with two policies and the flag set
            // yields {Policy[2], true, header}.
            return new object[] {
                    Policies,
                    InheritParent,
                    retVal};
        }

        /// <summary>
        /// Raises GetModelItemPoliciesCompleted only when a handler is attached. It wraps the
        /// results, error, cancel flag and user state from ClientBase.
        /// </summary>
        private void GetModelItemPoliciesCompletedInvoke(object state) {
            if ((this.GetModelItemPoliciesCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetModelItemPoliciesCompleted(this, new GetModelItemPoliciesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetModelItemPoliciesAsync(string Model, string ModelItemID) {
            // Forwards with a null user state.
            this.GetModelItemPoliciesAsync(Model, ModelItemID, null);
        }

        /// <remarks/>
        public void GetModelItemPoliciesAsync(string Model, string ModelItemID, object userState) {
            // Each of the three delegates is built once and reused on later calls.
            if ((this.getModelItemPoliciesBeginDelegate == null)) {
                this.getModelItemPoliciesBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.GetModelItemPoliciesBeginInvoke);
            }
            if ((this.getModelItemPoliciesEndDelegate == null)) {
                this.getModelItemPoliciesEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.GetModelItemPoliciesEndInvoke);
            }
            if ((this.getModelItemPoliciesCompletedDelegate == null)) {
                this.getModelItemPoliciesCompletedDelegate = new System.Threading.SendOrPostCallback(this.GetModelItemPoliciesCompletedInvoke);
            }
            // Hands the two arguments to ClientBase. ClientBase runs the begin and end delegates
            // and posts the completion callback back to the captured context.
            base.InvokeAsync(this.getModelItemPoliciesBeginDelegate, new object[] {
                        Model,
                        ModelItemID}, this.getModelItemPoliciesEndDelegate, this.getModelItemPoliciesCompletedDelegate, userState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetModelItemPoliciesResponse ReportingService2005Soap.SetModelItemPolicies(SetModelItemPoliciesRequest request) {
            // Explicit interface member that sends the policy write request through the channel.
            return base.Channel.SetModelItemPolicies(request);
        }

        /// <remarks/>
        public ServerInfoHeader SetModelItemPolicies(BatchHeader BatchHeader, string Model, string ModelItemID, Policy[] Policies) {
            // Blocking write. It packs the BatchHeader with the model, the item and the new policy
            // array into one request. The response has no payload besides the ServerInfoHeader,
            // which is returned directly. BatchHeader is copied into the request as given and is
            // not inspected here.
            SetModelItemPoliciesRequest inValue = new SetModelItemPoliciesRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Model = Model;
            inValue.ModelItemID = ModelItemID;
            inValue.Policies = Policies;
            return ((ReportingService2005Soap)(this)).SetModelItemPolicies(inValue).ServerInfoHeader;
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.IAsyncResult ReportingService2005Soap.BeginSetModelItemPolicies(SetModelItemPoliciesRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts the policy write on the channel without blocking.
            return base.Channel.BeginSetModelItemPolicies(request, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.IAsyncResult BeginSetModelItemPolicies(BatchHeader BatchHeader, string Model, string ModelItemID, Policy[] Policies, System.AsyncCallback callback, object asyncState) {
            // Flattened Begin for the write. It sets the same four fields as the blocking call
            // before starting it through the interface member.
            SetModelItemPoliciesRequest inValue = new SetModelItemPoliciesRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Model = Model;
            inValue.ModelItemID = ModelItemID;
            inValue.Policies = Policies;
            return ((ReportingService2005Soap)(this)).BeginSetModelItemPolicies(inValue, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetModelItemPoliciesResponse ReportingService2005Soap.EndSetModelItemPolicies(global::System.IAsyncResult result) {
            // Returns the raw write response when the channel call is done.
            return base.Channel.EndSetModelItemPolicies(result);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndSetModelItemPolicies(global::System.IAsyncResult result) {
            // Only the header is taken from the response, because the write returns nothing else.
            return ((ReportingService2005Soap)(this)).EndSetModelItemPolicies(result).ServerInfoHeader;
        }

        /// <summary>
        /// Begin delegate that reads four positions: BatchHeader at 0, Model at 1, ModelItemID at 2
        /// and Policies at 3. For example {batch, "m", "item", policies} maps one to one. If the
        /// order in SetModelItemPoliciesAsync changed, the casts would fail, or the two strings
        /// would silently swap.
        /// </summary>
        private global::System.IAsyncResult SetModelItemPoliciesBeginInvoke(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string Model = ((string)(inValues[1]));
            string ModelItemID = ((string)(inValues[2]));
            Policy[] Policies = ((Policy[])(inValues[3]));
            return this.BeginSetModelItemPolicies(BatchHeader, Model, ModelItemID, Policies, callback, asyncState);
        }

        /// <summary>
        /// Single result: the header at index 0, because the write has no out values.
        /// </summary>
        private object[] SetModelItemPoliciesEndInvoke(global::System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndSetModelItemPolicies(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises SetModelItemPoliciesCompleted when a handler is attached; otherwise the outcome
        /// is discarded.
        /// </summary>
        private void SetModelItemPoliciesCompletedInvoke(object state) {
            if ((this.SetModelItemPoliciesCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.SetModelItemPoliciesCompleted(this, new SetModelItemPoliciesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void SetModelItemPoliciesAsync(BatchHeader BatchHeader, string Model, string ModelItemID, Policy[] Policies) {
            // Forwards with a null user state.
            this.SetModelItemPoliciesAsync(BatchHeader, Model, ModelItemID, Policies, null);
        }

        /// <remarks/>
        public void SetModelItemPoliciesAsync(BatchHeader BatchHeader, string Model, string ModelItemID, Policy[] Policies, object userState) {
            // Delegates are built on first use and cached in fields.
            if ((this.setModelItemPoliciesBeginDelegate == null)) {
                this.setModelItemPoliciesBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.SetModelItemPoliciesBeginInvoke);
            }
            if ((this.setModelItemPoliciesEndDelegate == null)) {
                this.setModelItemPoliciesEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.SetModelItemPoliciesEndInvoke);
            }
            if ((this.setModelItemPoliciesCompletedDelegate == null)) {
                this.setModelItemPoliciesCompletedDelegate = new System.Threading.SendOrPostCallback(this.SetModelItemPoliciesCompletedInvoke);
            }
            // The array order BatchHeader, Model, ModelItemID, Policies must stay aligned with
            // SetModelItemPoliciesBeginInvoke.
            base.InvokeAsync(this.setModelItemPoliciesBeginDelegate, new object[] {
                        BatchHeader,
                        Model,
                        ModelItemID,
                        Policies}, this.setModelItemPoliciesEndDelegate, this.setModelItemPoliciesCompletedDelegate, userState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InheritModelItemParentSecurityResponse ReportingService2005Soap.InheritModelItemParentSecurity(InheritModelItemParentSecurityRequest request) {
            // Explicit interface member that sends the inherit request to the channel.
            return base.Channel.InheritModelItemParentSecurity(request);
        }

        /// <remarks/>
        public ServerInfoHeader InheritModelItemParentSecurity(BatchHeader BatchHeader, string Model, string ModelItemID) {
            // Blocking call. It builds the request from the batch header, model and item, and
            // returns only the header from the response.
            InheritModelItemParentSecurityRequest inValue = new InheritModelItemParentSecurityRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Model = Model;
            inValue.ModelItemID = ModelItemID;
            return ((ReportingService2005Soap)(this)).InheritModelItemParentSecurity(inValue).ServerInfoHeader;
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.IAsyncResult ReportingService2005Soap.BeginInheritModelItemParentSecurity(InheritModelItemParentSecurityRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts the inherit request on the channel.
            return base.Channel.BeginInheritModelItemParentSecurity(request, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.IAsyncResult BeginInheritModelItemParentSecurity(BatchHeader BatchHeader, string Model, string ModelItemID, System.AsyncCallback callback, object asyncState) {
            // Flattened Begin that sets the same three fields as the blocking call.
            InheritModelItemParentSecurityRequest inValue = new InheritModelItemParentSecurityRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Model = Model;
            inValue.ModelItemID = ModelItemID;
            return ((ReportingService2005Soap)(this)).BeginInheritModelItemParentSecurity(inValue, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InheritModelItemParentSecurityResponse ReportingService2005Soap.EndInheritModelItemParentSecurity(global::System.IAsyncResult result) {
            // Returns the raw response when the channel finishes.
            return base.Channel.EndInheritModelItemParentSecurity(result);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndInheritModelItemParentSecurity(global::System.IAsyncResult result) {
            // Returns just the header, since the response has nothing else to unpack.
            return ((ReportingService2005Soap)(this)).EndInheritModelItemParentSecurity(result).ServerInfoHeader;
        }

        /// <summary>
        /// Begin delegate that reads BatchHeader, Model and ModelItemID from positions 0 to 2, the
        /// order InheritModelItemParentSecurityAsync uses.
        /// </summary>
        private global::System.IAsyncResult InheritModelItemParentSecurityBeginInvoke(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string Model = ((string)(inValues[1]));
            string ModelItemID = ((string)(inValues[2]));
            return this.BeginInheritModelItemParentSecurity(BatchHeader, Model, ModelItemID, callback, asyncState);
        }

        /// <summary>
        /// One-element results array holding the header.
        /// </summary>
        private object[] InheritModelItemParentSecurityEndInvoke(global::System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndInheritModelItemParentSecurity(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises InheritModelItemParentSecurityCompleted only if a handler is attached.
        /// </summary>
        private void InheritModelItemParentSecurityCompletedInvoke(object state) {
            if ((this.InheritModelItemParentSecurityCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.InheritModelItemParentSecurityCompleted(this, new InheritModelItemParentSecurityCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void InheritModelItemParentSecurityAsync(BatchHeader BatchHeader, string Model, string ModelItemID) {
            // Overload that supplies a null user state.
            this.InheritModelItemParentSecurityAsync(BatchHeader, Model, ModelItemID, null);
        }

        /// <remarks/>
        public void InheritModelItemParentSecurityAsync(BatchHeader BatchHeader, string Model, string ModelItemID, object userState) {
            // The three delegates are created lazily and then kept for reuse.
            if ((this.inheritModelItemParentSecurityBeginDelegate == null)) {
                this.inheritModelItemParentSecurityBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InheritModelItemParentSecurityBeginInvoke);
            }
            if ((this.inheritModelItemParentSecurityEndDelegate == null)) {
                this.inheritModelItemParentSecurityEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.InheritModelItemParentSecurityEndInvoke);
            }
            if ((this.inheritModelItemParentSecurityCompletedDelegate == null)) {
                this.inheritModelItemParentSecurityCompletedDelegate = new System.Threading.SendOrPostCallback(this.InheritModelItemParentSecurityCompletedInvoke);
            }
            // Starts the call through ClientBase and returns at once. Completion is reported
            // through the event.
            base.InvokeAsync(this.inheritModelItemParentSecurityBeginDelegate, new object[] {
                        BatchHeader,
                        Model,
                        ModelItemID}, this.inheritModelItemParentSecurityEndDelegate, this.inheritModelItemParentSecurityCompletedDelegate, userState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RemoveAllModelItemPoliciesResponse ReportingService2005Soap.RemoveAllModelItemPolicies(RemoveAllModelItemPoliciesRequest request) {
            // Explicit interface member that sends the remove-all request to the channel.
            return base.Channel.RemoveAllModelItemPolicies(request);
        }

        /// <remarks/>
        public ServerInfoHeader RemoveAllModelItemPolicies(BatchHeader BatchHeader, string Model) {
            // Blocking call scoped to a whole model. Unlike the other operations here, it takes no
            // ModelItemID, so the request carries only the batch header and the model.
            RemoveAllModelItemPoliciesRequest inValue = new RemoveAllModelItemPoliciesRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Model = Model;
            return ((ReportingService2005Soap)(this)).RemoveAllModelItemPolicies(inValue).ServerInfoHeader;
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.IAsyncResult ReportingService2005Soap.BeginRemoveAllModelItemPolicies(RemoveAllModelItemPoliciesRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts the remove-all request on the channel.
            return base.Channel.BeginRemoveAllModelItemPolicies(request, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.IAsyncResult BeginRemoveAllModelItemPolicies(BatchHeader BatchHeader, string Model, System.AsyncCallback callback, object asyncState) {
            // Flattened Begin with the same two fields as the blocking call.
            RemoveAllModelItemPoliciesRequest inValue = new RemoveAllModelItemPoliciesRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Model = Model;
            return ((ReportingService2005Soap)(this)).BeginRemoveAllModelItemPolicies(inValue, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RemoveAllModelItemPoliciesResponse ReportingService2005Soap.EndRemoveAllModelItemPolicies(global::System.IAsyncResult result) {
            // Returns the raw response once the channel call completes.
            return base.Channel.EndRemoveAllModelItemPolicies(result);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndRemoveAllModelItemPolicies(global::System.IAsyncResult result) {
            // Only the header is returned, since the response carries nothing else.
            return ((ReportingService2005Soap)(this)).EndRemoveAllModelItemPolicies(result).ServerInfoHeader;
        }

        /// <summary>
        /// Begin delegate: BatchHeader at index 0 and Model at index 1, matching
        /// RemoveAllModelItemPoliciesAsync.
        /// </summary>
        private global::System.IAsyncResult RemoveAllModelItemPoliciesBeginInvoke(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string Model = ((string)(inValues[1]));
            return this.BeginRemoveAllModelItemPolicies(BatchHeader, Model, callback, asyncState);
        }

        /// <summary>
        /// Results hold only the header, at index 0.
        /// </summary>
        private object[] RemoveAllModelItemPoliciesEndInvoke(global::System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndRemoveAllModelItemPolicies(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises RemoveAllModelItemPoliciesCompleted when a handler is attached.
        /// </summary>
        private void RemoveAllModelItemPoliciesCompletedInvoke(object state) {
            if ((this.RemoveAllModelItemPoliciesCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.RemoveAllModelItemPoliciesCompleted(this, new RemoveAllModelItemPoliciesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void RemoveAllModelItemPoliciesAsync(BatchHeader BatchHeader, string Model) {
            // Forwards with a null user state.
            this.RemoveAllModelItemPoliciesAsync(BatchHeader, Model, null);
        }

        /// <remarks/>
        public void RemoveAllModelItemPoliciesAsync(BatchHeader BatchHeader, string Model, object userState) {
            // Caches the three delegates on first use.
            if ((this.removeAllModelItemPoliciesBeginDelegate == null)) {
                this.removeAllModelItemPoliciesBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.RemoveAllModelItemPoliciesBeginInvoke);
            }
            if ((this.removeAllModelItemPoliciesEndDelegate == null)) {
                this.removeAllModelItemPoliciesEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.RemoveAllModelItemPoliciesEndInvoke);
            }
            if ((this.removeAllModelItemPoliciesCompletedDelegate == null)) {
                this.removeAllModelItemPoliciesCompletedDelegate = new System.Threading.SendOrPostCallback(this.RemoveAllModelItemPoliciesCompletedInvoke);
            }
            // Two-element argument array in the order the begin delegate reads it.
            base.InvokeAsync(this.removeAllModelItemPoliciesBeginDelegate, new object[] {
                        BatchHeader,
                        Model}, this.removeAllModelItemPoliciesEndDelegate, this.removeAllModelItemPoliciesCompletedDelegate, userState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetModelDrillthroughReportsResponse ReportingService2005Soap.SetModelDrillthroughReports(SetModelDrillthroughReportsRequest request) {
            // Explicit interface member that sends the drillthrough write request to the channel.
            return base.Channel.SetModelDrillthroughReports(request);
        }

        /// <remarks/>
        public ServerInfoHeader SetModelDrillthroughReports(BatchHeader BatchHeader, string Model, string ModelItemID, ModelDrillthroughReport[] Reports) {
            // Blocking write that mirrors SetModelItemPolicies, except that the fourth field is a
            // ModelDrillthroughReport array stored as Reports. Only the header is returned.
            SetModelDrillthroughReportsRequest inValue = new SetModelDrillthroughReportsRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Model = Model;
            inValue.ModelItemID = ModelItemID;
            inValue.Reports = Reports;
            return ((ReportingService2005Soap)(this)).SetModelDrillthroughReports(inValue).ServerInfoHeader;
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.IAsyncResult ReportingService2005Soap.BeginSetModelDrillthroughReports(SetModelDrillthroughReportsRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts the drillthrough write on the channel.
            return base.Channel.BeginSetModelDrillthroughReports(request, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.IAsyncResult BeginSetModelDrillthroughReports(BatchHeader BatchHeader, string Model, string ModelItemID, ModelDrillthroughReport[] Reports, System.AsyncCallback callback, object asyncState) {
            // Flattened Begin that sets the same four fields as the blocking call.
            SetModelDrillthroughReportsRequest inValue = new SetModelDrillthroughReportsRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Model = Model;
            inValue.ModelItemID = ModelItemID;
            inValue.Reports = Reports;
            return ((ReportingService2005Soap)(this)).BeginSetModelDrillthroughReports(inValue, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetModelDrillthroughReportsResponse ReportingService2005Soap.EndSetModelDrillthroughReports(global::System.IAsyncResult result) {
            // Returns the raw response when the channel call is done.
            return base.Channel.EndSetModelDrillthroughReports(result);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndSetModelDrillthroughReports(global::System.IAsyncResult result) {
            // Takes only the header from the response.
            return ((ReportingService2005Soap)(this)).EndSetModelDrillthroughReports(result).ServerInfoHeader;
        }

        /// <summary>
        /// Begin delegate reading four positions: BatchHeader at 0, Model at 1, ModelItemID at 2,
        /// Reports at 3. For example {batch, "m", "item", reports} maps directly onto the four
        /// parameters.
        /// </summary>
        private global::System.IAsyncResult SetModelDrillthroughReportsBeginInvoke(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string Model = ((string)(inValues[1]));
            string ModelItemID = ((string)(inValues[2]));
            ModelDrillthroughReport[] Reports = ((ModelDrillthroughReport[])(inValues[3]));
            return this.BeginSetModelDrillthroughReports(BatchHeader, Model, ModelItemID, Reports, callback, asyncState);
        }

        /// <summary>
        /// Single result holding the header, because the write has no outputs.
        /// </summary>
        private object[] SetModelDrillthroughReportsEndInvoke(global::System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndSetModelDrillthroughReports(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises SetModelDrillthroughReportsCompleted when a handler is attached; otherwise the
        /// outcome is dropped.
        /// </summary>
        private void SetModelDrillthroughReportsCompletedInvoke(object state) {
            if ((this.SetModelDrillthroughReportsCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.SetModelDrillthroughReportsCompleted(this, new SetModelDrillthroughReportsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void SetModelDrillthroughReportsAsync(BatchHeader BatchHeader, string Model, string ModelItemID, ModelDrillthroughReport[] Reports) {
            // Forwards with a null user state.
            this.SetModelDrillthroughReportsAsync(BatchHeader, Model, ModelItemID, Reports, null);
        }

        /// <remarks/>
        public void SetModelDrillthroughReportsAsync(BatchHeader BatchHeader, string Model, string ModelItemID, ModelDrillthroughReport[] Reports, object userState) {
            // The three delegates are built once and reused on later calls.
            if ((this.setModelDrillthroughReportsBeginDelegate == null)) {
                this.setModelDrillthroughReportsBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.SetModelDrillthroughReportsBeginInvoke);
            }
            if ((this.setModelDrillthroughReportsEndDelegate == null)) {
                this.setModelDrillthroughReportsEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.SetModelDrillthroughReportsEndInvoke);
            }
            if ((this.setModelDrillthroughReportsCompletedDelegate == null)) {
                this.setModelDrillthroughReportsCompletedDelegate = new System.Threading.SendOrPostCallback(this.SetModelDrillthroughReportsCompletedInvoke);
            }
            // The argument order must match SetModelDrillthroughReportsBeginInvoke, which unpacks
            // by index.
            base.InvokeAsync(this.setModelDrillthroughReportsBeginDelegate, new object[] {
                        BatchHeader,
                        Model,
                        ModelItemID,
                        Reports}, this.setModelDrillthroughReportsEndDelegate, this.setModelDrillthroughReportsCompletedDelegate, userState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ListModelDrillthroughReportsResponse ReportingService2005Soap.ListModelDrillthroughReports(ListModelDrillthroughReportsRequest request) {
            // Explicit interface member that forwards the drillthrough listing request to the
            // channel.
            return base.Channel.ListModelDrillthroughReports(request);
        }

        /// <remarks/>
        public ServerInfoHeader ListModelDrillthroughReports(string Model, string ModelItemID, out ModelDrillthroughReport[] Reports) {
            // Blocking call. The Reports out parameter receives the response's report array and
            // the header is returned.
            ListModelDrillthroughReportsRequest inValue = new ListModelDrillthroughReportsRequest();
            inValue.Model = Model;
            inValue.ModelItemID = ModelItemID;
            ListModelDrillthroughReportsResponse retVal = ((ReportingService2005Soap)(this)).ListModelDrillthroughReports(inValue);
            Reports = retVal.Reports;
            return retVal.ServerInfoHeader;
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::System.IAsyncResult ReportingService2005Soap.BeginListModelDrillthroughReports(ListModelDrillthroughReportsRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts the drillthrough listing request on the channel.
            return base.Channel.BeginListModelDrillthroughReports(request, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::System.IAsyncResult BeginListModelDrillthroughReports(string Model, string ModelItemID, System.AsyncCallback callback, object asyncState) {
            // Flattened Begin with the same two fields as the blocking call.
            ListModelDrillthroughReportsRequest inValue = new ListModelDrillthroughReportsRequest();
            inValue.Model = Model;
            inValue.ModelItemID = ModelItemID;
            return ((ReportingService2005Soap)(this)).BeginListModelDrillthroughReports(inValue, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ListModelDrillthroughReportsResponse ReportingService2005Soap.EndListModelDrillthroughReports(global::System.IAsyncResult result) {
            // Completes the channel call for the listing and returns the raw response, from which
            // Reports and the header can be read.
            return base.Channel.EndListModelDrillthroughReports(result);
        }
  }
}
