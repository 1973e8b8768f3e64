/*
 * Exposes the role and security-policy operations of the ReportingService2005Soap contract (delete
 * role, get and set role properties, get and set system policies, get and set item policies,
 * inherit parent security, get system permissions) as members of the WCF ClientBase proxy. Each
 * operation follows the same pattern. Explicit interface members forward a request message to
 * base.Channel, and public wrappers build that message from plain arguments, then unwrap the
 * ServerInfoHeader and any out values. Begin/End pairs give the IAsyncResult style. The
 * event-based *Async methods go through ClientBase.InvokeAsync, which uses per-operation delegates
 * cached in fields.
 */
#pragma warning disable 1591

namespace C1.Win.ImportServices.ReportingService4 {
    
    
    public partial class ReportingService2005SoapClient : System.ServiceModel.ClientBase<ReportingService2005Soap>, ReportingService2005Soap {
        
        /// <summary>
        /// Blocking call. It packs BatchHeader and Name into a DeleteRoleRequest, sends it through
        /// the contract interface and hands back only the ServerInfoHeader from the response.
        /// </summary>
        public ServerInfoHeader DeleteRole(BatchHeader BatchHeader, string Name) {
            DeleteRoleRequest inValue = new DeleteRoleRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Name = Name;
            // The cast is needed because the request-taking contract members are implemented
            // explicitly, so they are reachable only through the interface type.
            return ((ReportingService2005Soap)(this)).DeleteRole(inValue).ServerInfoHeader;
        }
        
        /// <summary>
        /// EditorBrowsableState.Advanced keeps this member out of default IntelliSense lists. The
        /// method passes the prepared request straight to the channel, which starts the exchange
        /// and later calls callback with asyncState.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService4.ReportingService2005Soap.BeginDeleteRole(DeleteRoleRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteRole(request, callback, asyncState);
        }
        
        /// <summary>
        /// Argument-based entry point for the IAsyncResult pattern. The IAsyncResult it returns
        /// must later be passed to EndDeleteRole to collect the outcome.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteRole(BatchHeader BatchHeader, string Name, System.AsyncCallback callback, object asyncState) {
            DeleteRoleRequest inValue = new DeleteRoleRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Name = Name;
            return ((ReportingService2005Soap)(this)).BeginDeleteRole(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call and returns the whole response message. Any fault from the
        /// service surfaces here rather than in Begin.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteRoleResponse ReportingService4.ReportingService2005Soap.EndDeleteRole(System.IAsyncResult result) {
            return base.Channel.EndDeleteRole(result);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult produced by BeginDeleteRole. It strips the response down
        /// to its ServerInfoHeader, matching what the synchronous DeleteRole returns.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndDeleteRole(System.IAsyncResult result) {
            return ((ReportingService2005Soap)(this)).EndDeleteRole(result).ServerInfoHeader;
        }
        
        /// <summary>
        /// Adapter used by InvokeAsync. The argument array arrives in the order DeleteRoleAsync
        /// built it, so index 0 is the BatchHeader and index 1 is the Name. Reordering either side
        /// makes these casts throw InvalidCastException, or silently swap values of the same type.
        /// </summary>
        private System.IAsyncResult DeleteRoleBeginInvoke(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string Name = ((string)(inValues[1]));
            return this.BeginDeleteRole(BatchHeader, Name, callback, asyncState);
        }
        
        /// <summary>
        /// Adapter used by InvokeAsync to finish the call. The one-element array it returns becomes
        /// e.Results, so completed handlers find the ServerInfoHeader at index 0.
        /// </summary>
        private object[] DeleteRoleEndInvoke(System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndDeleteRole(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs as the SendOrPostCallback that InvokeAsync posts once the call ends. The state
        /// object is ClientBase's InvokeAsyncCompletedEventArgs, which is rewrapped into the
        /// operation-specific event args with results, error, cancel flag and user state passed
        /// through unchanged.
        /// </summary>
        private void DeleteRoleCompletedInvoke(object state) {
            // With no subscriber attached, the completion is dropped, and so are its result and
            // any error carried in e.Error.
            if ((this.DeleteRoleCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteRoleCompleted(this, new DeleteRoleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that starts the event-based call with a null userState.
        /// </summary>
        public void DeleteRoleAsync(BatchHeader BatchHeader, string Name) {
            this.DeleteRoleAsync(BatchHeader, Name, null);
        }
        
        /// <summary>
        /// Event-based asynchronous delete. The call returns at once and the outcome arrives
        /// through the DeleteRoleCompleted event. userState is handed back in the event args, so
        /// callers can tell apart several calls that are in flight together.
        /// </summary>
        public void DeleteRoleAsync(BatchHeader BatchHeader, string Name, object userState) {
            // The three adapter delegates are created on first use and then reused from instance
            // fields, so repeated calls do not allocate new delegates.
            if ((this.deleteRoleBeginDelegate == null)) {
                this.deleteRoleBeginDelegate = new BeginOperationDelegate(this.DeleteRoleBeginInvoke);
            }
            if ((this.deleteRoleEndDelegate == null)) {
                this.deleteRoleEndDelegate = new EndOperationDelegate(this.DeleteRoleEndInvoke);
            }
            if ((this.deleteRoleCompletedDelegate == null)) {
                this.deleteRoleCompletedDelegate = new System.Threading.SendOrPostCallback(this.DeleteRoleCompletedInvoke);
            }
            // InvokeAsync calls the begin delegate with this argument array, runs the end delegate
            // when the channel finishes, then posts the completed delegate. A fault thrown inside
            // the end step reaches handlers as e.Error instead of propagating to this caller.
            base.InvokeAsync(this.deleteRoleBeginDelegate, new object[] {
                        BatchHeader,
                        Name}, this.deleteRoleEndDelegate, this.deleteRoleCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit contract implementation. It forwards the request unchanged and returns the full
        /// response, which carries Tasks, Description and the ServerInfoHeader.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetRolePropertiesResponse ReportingService4.ReportingService2005Soap.GetRoleProperties(GetRolePropertiesRequest request) {
            return base.Channel.GetRoleProperties(request);
        }
        
        /// <summary>
        /// Blocking lookup of one role by Name. The role's tasks and description come back through
        /// out parameters, and the ServerInfoHeader is the return value.
        /// </summary>
        public ServerInfoHeader GetRoleProperties(string Name, out Task[] Tasks, out string Description) {
            GetRolePropertiesRequest inValue = new GetRolePropertiesRequest();
            inValue.Name = Name;
            GetRolePropertiesResponse retVal = ((ReportingService2005Soap)(this)).GetRoleProperties(inValue);
            // The out values are copied from the response as they are, so they are null whenever
            // the response fields are null.
            Tasks = retVal.Tasks;
            Description = retVal.Description;
            return retVal.ServerInfoHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService4.ReportingService2005Soap.BeginGetRoleProperties(GetRolePropertiesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRoleProperties(request, callback, asyncState);
        }
        
        /// <summary>
        /// Starts an asynchronous role lookup. Only the Name is sent; no BatchHeader is part of
        /// this request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRoleProperties(string Name, System.AsyncCallback callback, object asyncState) {
            GetRolePropertiesRequest inValue = new GetRolePropertiesRequest();
            inValue.Name = Name;
            return ((ReportingService2005Soap)(this)).BeginGetRoleProperties(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetRolePropertiesResponse ReportingService4.ReportingService2005Soap.EndGetRoleProperties(System.IAsyncResult result) {
            return base.Channel.EndGetRoleProperties(result);
        }
        
        /// <summary>
        /// Finishes a BeginGetRoleProperties call and unpacks it the same way the synchronous
        /// GetRoleProperties does.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetRoleProperties(System.IAsyncResult result, out Task[] Tasks, out string Description) {
            GetRolePropertiesResponse retVal = ((ReportingService2005Soap)(this)).EndGetRoleProperties(result);
            Tasks = retVal.Tasks;
            Description = retVal.Description;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Index 0 of the InvokeAsync argument array is the role Name placed there by
        /// GetRolePropertiesAsync.
        /// </summary>
        private System.IAsyncResult GetRolePropertiesBeginInvoke(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Name = ((string)(inValues[0]));
            return this.BeginGetRoleProperties(Name, callback, asyncState);
        }
        
        /// <summary>
        /// Collects the out values and the header into a single object array, because InvokeAsync
        /// carries results only as object[].
        /// </summary>
        private object[] GetRolePropertiesEndInvoke(System.IAsyncResult result) {
            // GetDefaultValueForInitialization returns default(T), here null. That gives the
            // locals a definite value before they are passed as out arguments.
            Task[] Tasks = this.GetDefaultValueForInitialization<Task[]>();
            string Description = this.GetDefaultValueForInitialization<string>();
            ServerInfoHeader retVal = this.EndGetRoleProperties(result, out Tasks, out Description);
            // Result order is Tasks at 0, Description at 1, header at 2. Handlers that read
            // e.Results by position depend on this order.
            return new object[] {
                    Tasks,
                    Description,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetRolePropertiesCompleted on the posted callback when at least one handler is
        /// attached.
        /// </summary>
        private void GetRolePropertiesCompletedInvoke(object state) {
            if ((this.GetRolePropertiesCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRolePropertiesCompleted(this, new GetRolePropertiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetRolePropertiesAsync(string Name) {
            this.GetRolePropertiesAsync(Name, null);
        }
        
        /// <summary>
        /// Event-based role lookup. The Name goes in a one-element argument array that
        /// GetRolePropertiesBeginInvoke unpacks.
        /// </summary>
        public void GetRolePropertiesAsync(string Name, object userState) {
            if ((this.getRolePropertiesBeginDelegate == null)) {
                this.getRolePropertiesBeginDelegate = new BeginOperationDelegate(this.GetRolePropertiesBeginInvoke);
            }
            if ((this.getRolePropertiesEndDelegate == null)) {
                this.getRolePropertiesEndDelegate = new EndOperationDelegate(this.GetRolePropertiesEndInvoke);
            }
            if ((this.getRolePropertiesCompletedDelegate == null)) {
                this.getRolePropertiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.GetRolePropertiesCompletedInvoke);
            }
            // Results are delivered later through GetRolePropertiesCompleted, not through this
            // method, which has no return value.
            base.InvokeAsync(this.getRolePropertiesBeginDelegate, new object[] {
                        Name}, this.getRolePropertiesEndDelegate, this.getRolePropertiesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards a SetRolePropertiesRequest to the channel. The response is returned whole even
        /// though the public wrapper keeps only its header.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetRolePropertiesResponse ReportingService4.ReportingService2005Soap.SetRoleProperties(SetRolePropertiesRequest request) {
            return base.Channel.SetRoleProperties(request);
        }
        
        /// <summary>
        /// Blocking update of a role. It packs the four arguments into the request in the same
        /// field order the asynchronous paths use, and returns the ServerInfoHeader.
        /// </summary>
        public ServerInfoHeader SetRoleProperties(BatchHeader BatchHeader, string Name, string Description, Task[] Tasks) {
            SetRolePropertiesRequest inValue = new SetRolePropertiesRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Name = Name;
            inValue.Description = Description;
            inValue.Tasks = Tasks;
            return ((ReportingService2005Soap)(this)).SetRoleProperties(inValue).ServerInfoHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService4.ReportingService2005Soap.BeginSetRoleProperties(SetRolePropertiesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetRoleProperties(request, callback, asyncState);
        }
        
        /// <summary>
        /// Asynchronous form of SetRoleProperties. It fills the request exactly like the
        /// synchronous wrapper before handing it to the explicit Begin member.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetRoleProperties(BatchHeader BatchHeader, string Name, string Description, Task[] Tasks, System.AsyncCallback callback, object asyncState) {
            SetRolePropertiesRequest inValue = new SetRolePropertiesRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Name = Name;
            inValue.Description = Description;
            inValue.Tasks = Tasks;
            return ((ReportingService2005Soap)(this)).BeginSetRoleProperties(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetRolePropertiesResponse ReportingService4.ReportingService2005Soap.EndSetRoleProperties(System.IAsyncResult result) {
            return base.Channel.EndSetRoleProperties(result);
        }
        
        /// <summary>
        /// Must get the IAsyncResult from BeginSetRoleProperties and returns only the
        /// ServerInfoHeader.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndSetRoleProperties(System.IAsyncResult result) {
            return ((ReportingService2005Soap)(this)).EndSetRoleProperties(result).ServerInfoHeader;
        }
        
        /// <summary>
        /// Four positional arguments arrive. For example, SetRolePropertiesAsync(batch, "Browser",
        /// "desc", tasks) yields inValues = {batch, "Browser", "desc", tasks}, so index 1 is the
        /// Name and index 2 the Description, both strings. Swapping those two in either place is
        /// not caught by any cast.
        /// </summary>
        private System.IAsyncResult SetRolePropertiesBeginInvoke(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string Name = ((string)(inValues[1]));
            string Description = ((string)(inValues[2]));
            Task[] Tasks = ((Task[])(inValues[3]));
            return this.BeginSetRoleProperties(BatchHeader, Name, Description, Tasks, callback, asyncState);
        }
        
        /// <summary>
        /// Only the ServerInfoHeader is produced, so e.Results has a single entry.
        /// </summary>
        private object[] SetRolePropertiesEndInvoke(System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndSetRoleProperties(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Turns the posted completion state into SetRolePropertiesCompletedEventArgs for
        /// subscribers.
        /// </summary>
        private void SetRolePropertiesCompletedInvoke(object state) {
            if ((this.SetRolePropertiesCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.SetRolePropertiesCompleted(this, new SetRolePropertiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetRolePropertiesAsync(BatchHeader BatchHeader, string Name, string Description, Task[] Tasks) {
            this.SetRolePropertiesAsync(BatchHeader, Name, Description, Tasks, null);
        }
        
        /// <summary>
        /// Event-based role update. The delegates are cached on first use, and the argument array
        /// order below must match the indices read in SetRolePropertiesBeginInvoke.
        /// </summary>
        public void SetRolePropertiesAsync(BatchHeader BatchHeader, string Name, string Description, Task[] Tasks, object userState) {
            if ((this.setRolePropertiesBeginDelegate == null)) {
                this.setRolePropertiesBeginDelegate = new BeginOperationDelegate(this.SetRolePropertiesBeginInvoke);
            }
            if ((this.setRolePropertiesEndDelegate == null)) {
                this.setRolePropertiesEndDelegate = new EndOperationDelegate(this.SetRolePropertiesEndInvoke);
            }
            if ((this.setRolePropertiesCompletedDelegate == null)) {
                this.setRolePropertiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.SetRolePropertiesCompletedInvoke);
            }
            // Argument order is BatchHeader, Name, Description, Tasks, matching indices 0 to 3 in
            // the begin adapter.
            base.InvokeAsync(this.setRolePropertiesBeginDelegate, new object[] {
                        BatchHeader,
                        Name,
                        Description,
                        Tasks}, this.setRolePropertiesEndDelegate, this.setRolePropertiesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit contract member for reading the policies that apply at system level.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSystemPoliciesResponse ReportingService4.ReportingService2005Soap.GetSystemPolicies(GetSystemPoliciesRequest request) {
            return base.Channel.GetSystemPolicies(request);
        }
        
        /// <summary>
        /// Takes no input. An empty GetSystemPoliciesRequest is sent, and the policy array returned
        /// by the service comes back through the out parameter.
        /// </summary>
        public ServerInfoHeader GetSystemPolicies(out Policy[] Policies) {
            GetSystemPoliciesRequest inValue = new GetSystemPoliciesRequest();
            GetSystemPoliciesResponse retVal = ((ReportingService2005Soap)(this)).GetSystemPolicies(inValue);
            Policies = retVal.Policies;
            return retVal.ServerInfoHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService4.ReportingService2005Soap.BeginGetSystemPolicies(GetSystemPoliciesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSystemPolicies(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSystemPolicies(System.AsyncCallback callback, object asyncState) {
            GetSystemPoliciesRequest inValue = new GetSystemPoliciesRequest();
            return ((ReportingService2005Soap)(this)).BeginGetSystemPolicies(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSystemPoliciesResponse ReportingService4.ReportingService2005Soap.EndGetSystemPolicies(System.IAsyncResult result) {
            return base.Channel.EndGetSystemPolicies(result);
        }
        
        /// <summary>
        /// Finishes BeginGetSystemPolicies, moving the response's Policies into the out parameter
        /// and returning the header.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetSystemPolicies(System.IAsyncResult result, out Policy[] Policies) {
            GetSystemPoliciesResponse retVal = ((ReportingService2005Soap)(this)).EndGetSystemPolicies(result);
            Policies = retVal.Policies;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// The operation has no inputs, so inValues is ignored. This matters because
        /// GetSystemPoliciesAsync passes null for it.
        /// </summary>
        private System.IAsyncResult GetSystemPoliciesBeginInvoke(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetSystemPolicies(callback, asyncState);
        }
        
        /// <summary>
        /// Policies start as default(Policy[]), which is null, before the End call assigns them.
        /// Results are ordered Policies at 0 and header at 1.
        /// </summary>
        private object[] GetSystemPoliciesEndInvoke(System.IAsyncResult result) {
            Policy[] Policies = this.GetDefaultValueForInitialization<Policy[]>();
            ServerInfoHeader retVal = this.EndGetSystemPolicies(result, out Policies);
            return new object[] {
                    Policies,
                    retVal};
        }
        
        /// <summary>
        /// Raises GetSystemPoliciesCompleted when a handler is attached, passing results and error
        /// along.
        /// </summary>
        private void GetSystemPoliciesCompletedInvoke(object state) {
            if ((this.GetSystemPoliciesCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSystemPoliciesCompleted(this, new GetSystemPoliciesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSystemPoliciesAsync() {
            this.GetSystemPoliciesAsync(null);
        }
        
        /// <summary>
        /// Event-based system-policy read. userState is echoed back in the completed event args.
        /// </summary>
        public void GetSystemPoliciesAsync(object userState) {
            if ((this.getSystemPoliciesBeginDelegate == null)) {
                this.getSystemPoliciesBeginDelegate = new BeginOperationDelegate(this.GetSystemPoliciesBeginInvoke);
            }
            if ((this.getSystemPoliciesEndDelegate == null)) {
                this.getSystemPoliciesEndDelegate = new EndOperationDelegate(this.GetSystemPoliciesEndInvoke);
            }
            if ((this.getSystemPoliciesCompletedDelegate == null)) {
                this.getSystemPoliciesCompletedDelegate = new System.Threading.SendOrPostCallback(this.GetSystemPoliciesCompletedInvoke);
            }
            // The argument array is null here rather than empty; the begin adapter never reads it.
            base.InvokeAsync(this.getSystemPoliciesBeginDelegate, null, this.getSystemPoliciesEndDelegate, this.getSystemPoliciesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards a SetSystemPoliciesRequest to the channel and returns its response unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetSystemPoliciesResponse ReportingService4.ReportingService2005Soap.SetSystemPolicies(SetSystemPoliciesRequest request) {
            return base.Channel.SetSystemPolicies(request);
        }
        
        /// <summary>
        /// Blocking write of system-level policies. The Policies array is placed in the request as
        /// given, and only the ServerInfoHeader is returned.
        /// </summary>
        public ServerInfoHeader SetSystemPolicies(BatchHeader BatchHeader, Policy[] Policies) {
            SetSystemPoliciesRequest inValue = new SetSystemPoliciesRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Policies = Policies;
            return ((ReportingService2005Soap)(this)).SetSystemPolicies(inValue).ServerInfoHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService4.ReportingService2005Soap.BeginSetSystemPolicies(SetSystemPoliciesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSystemPolicies(request, callback, asyncState);
        }
        
        /// <summary>
        /// Asynchronous form of SetSystemPolicies. It builds the same request fields and must be
        /// paired with EndSetSystemPolicies.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSystemPolicies(BatchHeader BatchHeader, Policy[] Policies, System.AsyncCallback callback, object asyncState) {
            SetSystemPoliciesRequest inValue = new SetSystemPoliciesRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Policies = Policies;
            return ((ReportingService2005Soap)(this)).BeginSetSystemPolicies(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetSystemPoliciesResponse ReportingService4.ReportingService2005Soap.EndSetSystemPolicies(System.IAsyncResult result) {
            return base.Channel.EndSetSystemPolicies(result);
        }
        
        /// <summary>
        /// Completes BeginSetSystemPolicies and reduces the response to its header.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndSetSystemPolicies(System.IAsyncResult result) {
            return ((ReportingService2005Soap)(this)).EndSetSystemPolicies(result).ServerInfoHeader;
        }
        
        /// <summary>
        /// Index 0 holds the BatchHeader and index 1 the Policy[], in the order
        /// SetSystemPoliciesAsync packed them. A swap would throw InvalidCastException on the first
        /// cast.
        /// </summary>
        private System.IAsyncResult SetSystemPoliciesBeginInvoke(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            Policy[] Policies = ((Policy[])(inValues[1]));
            return this.BeginSetSystemPolicies(BatchHeader, Policies, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single header result for InvokeAsync, so e.Results[0] is the ServerInfoHeader.
        /// </summary>
        private object[] SetSystemPoliciesEndInvoke(System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndSetSystemPolicies(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion callback. Without a SetSystemPoliciesCompleted subscriber the outcome is
        /// discarded.
        /// </summary>
        private void SetSystemPoliciesCompletedInvoke(object state) {
            if ((this.SetSystemPoliciesCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.SetSystemPoliciesCompleted(this, new SetSystemPoliciesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetSystemPoliciesAsync(BatchHeader BatchHeader, Policy[] Policies) {
            this.SetSystemPoliciesAsync(BatchHeader, Policies, null);
        }
        
        /// <summary>
        /// Event-based system-policy write. It lazily builds and caches its three delegates, then
        /// hands the two arguments to InvokeAsync.
        /// </summary>
        public void SetSystemPoliciesAsync(BatchHeader BatchHeader, Policy[] Policies, object userState) {
            if ((this.setSystemPoliciesBeginDelegate == null)) {
                this.setSystemPoliciesBeginDelegate = new BeginOperationDelegate(this.SetSystemPoliciesBeginInvoke);
            }
            if ((this.setSystemPoliciesEndDelegate == null)) {
                this.setSystemPoliciesEndDelegate = new EndOperationDelegate(this.SetSystemPoliciesEndInvoke);
            }
            if ((this.setSystemPoliciesCompletedDelegate == null)) {
                this.setSystemPoliciesCompletedDelegate = new System.Threading.SendOrPostCallback(this.SetSystemPoliciesCompletedInvoke);
            }
            base.InvokeAsync(this.setSystemPoliciesBeginDelegate, new object[] {
                        BatchHeader,
                        Policies}, this.setSystemPoliciesEndDelegate, this.setSystemPoliciesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit contract member that fetches the policies of a single catalog item.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPoliciesResponse ReportingService4.ReportingService2005Soap.GetPolicies(GetPoliciesRequest request) {
            return base.Channel.GetPolicies(request);
        }
        
        /// <summary>
        /// Blocking policy read for the item path in Item. It returns the policy array and the
        /// InheritParent flag through out parameters, plus the ServerInfoHeader.
        /// </summary>
        public ServerInfoHeader GetPolicies(string Item, out Policy[] Policies, out bool InheritParent) {
            GetPoliciesRequest inValue = new GetPoliciesRequest();
            inValue.Item = Item;
            GetPoliciesResponse retVal = ((ReportingService2005Soap)(this)).GetPolicies(inValue);
            Policies = retVal.Policies;
            // InheritParent is a bool, so it always has a value, false by default, even when
            // Policies is null.
            InheritParent = retVal.InheritParent;
            return retVal.ServerInfoHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService4.ReportingService2005Soap.BeginGetPolicies(GetPoliciesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPolicies(request, callback, asyncState);
        }
        
        /// <summary>
        /// Starts an asynchronous policy read. Only the Item is sent.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPolicies(string Item, System.AsyncCallback callback, object asyncState) {
            GetPoliciesRequest inValue = new GetPoliciesRequest();
            inValue.Item = Item;
            return ((ReportingService2005Soap)(this)).BeginGetPolicies(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPoliciesResponse ReportingService4.ReportingService2005Soap.EndGetPolicies(System.IAsyncResult result) {
            return base.Channel.EndGetPolicies(result);
        }
        
        /// <summary>
        /// Finishes BeginGetPolicies and unpacks Policies and InheritParent the same way the
        /// synchronous GetPolicies does.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetPolicies(System.IAsyncResult result, out Policy[] Policies, out bool InheritParent) {
            GetPoliciesResponse retVal = ((ReportingService2005Soap)(this)).EndGetPolicies(result);
            Policies = retVal.Policies;
            InheritParent = retVal.InheritParent;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Index 0 carries the Item string that GetPoliciesAsync placed in its one-element argument
        /// array.
        /// </summary>
        private System.IAsyncResult GetPoliciesBeginInvoke(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Item = ((string)(inValues[0]));
            return this.BeginGetPolicies(Item, callback, asyncState);
        }
        
        /// <summary>
        /// Results are ordered Policies at 0, InheritParent at 1 and header at 2. The bool is boxed
        /// into the object array, so readers must unbox it back to bool.
        /// </summary>
        private object[] GetPoliciesEndInvoke(System.IAsyncResult result) {
            Policy[] Policies = this.GetDefaultValueForInitialization<Policy[]>();
            // default(bool) is false. This only satisfies definite assignment and is overwritten
            // by the End call.
            bool InheritParent = this.GetDefaultValueForInitialization<bool>();
            ServerInfoHeader retVal = this.EndGetPolicies(result, out Policies, out InheritParent);
            return new object[] {
                    Policies,
                    InheritParent,
                    retVal};
        }
        
        /// <summary>
        /// Rewraps the posted completion state as GetPoliciesCompletedEventArgs for subscribers.
        /// </summary>
        private void GetPoliciesCompletedInvoke(object state) {
            if ((this.GetPoliciesCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPoliciesCompleted(this, new GetPoliciesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetPoliciesAsync(string Item) {
            this.GetPoliciesAsync(Item, null);
        }
        
        /// <summary>
        /// Event-based per-item policy read. The outcome arrives through GetPoliciesCompleted along
        /// with the userState given here.
        /// </summary>
        public void GetPoliciesAsync(string Item, object userState) {
            if ((this.getPoliciesBeginDelegate == null)) {
                this.getPoliciesBeginDelegate = new BeginOperationDelegate(this.GetPoliciesBeginInvoke);
            }
            if ((this.getPoliciesEndDelegate == null)) {
                this.getPoliciesEndDelegate = new EndOperationDelegate(this.GetPoliciesEndInvoke);
            }
            if ((this.getPoliciesCompletedDelegate == null)) {
                this.getPoliciesCompletedDelegate = new System.Threading.SendOrPostCallback(this.GetPoliciesCompletedInvoke);
            }
            base.InvokeAsync(this.getPoliciesBeginDelegate, new object[] {
                        Item}, this.getPoliciesEndDelegate, this.getPoliciesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards a SetPoliciesRequest for one item to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetPoliciesResponse ReportingService4.ReportingService2005Soap.SetPolicies(SetPoliciesRequest request) {
            return base.Channel.SetPolicies(request);
        }
        
        /// <summary>
        /// Blocking write of the Policies for the item at Item. It returns the ServerInfoHeader and
        /// discards any other part of the response.
        /// </summary>
        public ServerInfoHeader SetPolicies(BatchHeader BatchHeader, string Item, Policy[] Policies) {
            SetPoliciesRequest inValue = new SetPoliciesRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Item = Item;
            inValue.Policies = Policies;
            return ((ReportingService2005Soap)(this)).SetPolicies(inValue).ServerInfoHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService4.ReportingService2005Soap.BeginSetPolicies(SetPoliciesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetPolicies(request, callback, asyncState);
        }
        
        /// <summary>
        /// Asynchronous form of SetPolicies. It fills BatchHeader, Item and Policies before calling
        /// the explicit Begin member.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetPolicies(BatchHeader BatchHeader, string Item, Policy[] Policies, System.AsyncCallback callback, object asyncState) {
            SetPoliciesRequest inValue = new SetPoliciesRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Item = Item;
            inValue.Policies = Policies;
            return ((ReportingService2005Soap)(this)).BeginSetPolicies(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetPoliciesResponse ReportingService4.ReportingService2005Soap.EndSetPolicies(System.IAsyncResult result) {
            return base.Channel.EndSetPolicies(result);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginSetPolicies and returns just the header.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndSetPolicies(System.IAsyncResult result) {
            return ((ReportingService2005Soap)(this)).EndSetPolicies(result).ServerInfoHeader;
        }
        
        /// <summary>
        /// For SetPoliciesAsync(batch, "/Sales", policies), inValues = {batch, "/Sales", policies},
        /// so inValues[1] is read as the Item string and inValues[2] as the Policy[].
        /// </summary>
        private System.IAsyncResult SetPoliciesBeginInvoke(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string Item = ((string)(inValues[1]));
            Policy[] Policies = ((Policy[])(inValues[2]));
            return this.BeginSetPolicies(BatchHeader, Item, Policies, callback, asyncState);
        }
        
        /// <summary>
        /// A single-entry result array carries the ServerInfoHeader into e.Results.
        /// </summary>
        private object[] SetPoliciesEndInvoke(System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndSetPolicies(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Fires SetPoliciesCompleted when a handler is attached; otherwise nothing happens.
        /// </summary>
        private void SetPoliciesCompletedInvoke(object state) {
            if ((this.SetPoliciesCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.SetPoliciesCompleted(this, new SetPoliciesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetPoliciesAsync(BatchHeader BatchHeader, string Item, Policy[] Policies) {
            this.SetPoliciesAsync(BatchHeader, Item, Policies, null);
        }
        
        /// <summary>
        /// Event-based per-item policy write. The argument array below must stay in the order the
        /// begin adapter reads it.
        /// </summary>
        public void SetPoliciesAsync(BatchHeader BatchHeader, string Item, Policy[] Policies, object userState) {
            if ((this.setPoliciesBeginDelegate == null)) {
                this.setPoliciesBeginDelegate = new BeginOperationDelegate(this.SetPoliciesBeginInvoke);
            }
            if ((this.setPoliciesEndDelegate == null)) {
                this.setPoliciesEndDelegate = new EndOperationDelegate(this.SetPoliciesEndInvoke);
            }
            if ((this.setPoliciesCompletedDelegate == null)) {
                this.setPoliciesCompletedDelegate = new System.Threading.SendOrPostCallback(this.SetPoliciesCompletedInvoke);
            }
            base.InvokeAsync(this.setPoliciesBeginDelegate, new object[] {
                        BatchHeader,
                        Item,
                        Policies}, this.setPoliciesEndDelegate, this.setPoliciesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit contract member forwarding an InheritParentSecurityRequest to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InheritParentSecurityResponse ReportingService4.ReportingService2005Soap.InheritParentSecurity(InheritParentSecurityRequest request) {
            return base.Channel.InheritParentSecurity(request);
        }
        
        /// <summary>
        /// Blocking call that sends the item path and BatchHeader and returns the ServerInfoHeader.
        /// No policy data is passed in or read back.
        /// </summary>
        public ServerInfoHeader InheritParentSecurity(BatchHeader BatchHeader, string Item) {
            InheritParentSecurityRequest inValue = new InheritParentSecurityRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Item = Item;
            return ((ReportingService2005Soap)(this)).InheritParentSecurity(inValue).ServerInfoHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService4.ReportingService2005Soap.BeginInheritParentSecurity(InheritParentSecurityRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginInheritParentSecurity(request, callback, asyncState);
        }
        
        /// <summary>
        /// Begins the inherit-parent-security call asynchronously, with the same two request fields
        /// as the synchronous wrapper.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginInheritParentSecurity(BatchHeader BatchHeader, string Item, System.AsyncCallback callback, object asyncState) {
            InheritParentSecurityRequest inValue = new InheritParentSecurityRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Item = Item;
            return ((ReportingService2005Soap)(this)).BeginInheritParentSecurity(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        InheritParentSecurityResponse ReportingService4.ReportingService2005Soap.EndInheritParentSecurity(System.IAsyncResult result) {
            return base.Channel.EndInheritParentSecurity(result);
        }
        
        /// <summary>
        /// Completes BeginInheritParentSecurity and returns only the ServerInfoHeader.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndInheritParentSecurity(System.IAsyncResult result) {
            return ((ReportingService2005Soap)(this)).EndInheritParentSecurity(result).ServerInfoHeader;
        }
        
        /// <summary>
        /// Index 0 is the BatchHeader and index 1 the Item path, as packed by
        /// InheritParentSecurityAsync.
        /// </summary>
        private System.IAsyncResult InheritParentSecurityBeginInvoke(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string Item = ((string)(inValues[1]));
            return this.BeginInheritParentSecurity(BatchHeader, Item, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the header so completed handlers find it at e.Results[0].
        /// </summary>
        private object[] InheritParentSecurityEndInvoke(System.IAsyncResult result) {
            ServerInfoHeader retVal = this.EndInheritParentSecurity(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises InheritParentSecurityCompleted on the posted callback when a subscriber exists.
        /// </summary>
        private void InheritParentSecurityCompletedInvoke(object state) {
            if ((this.InheritParentSecurityCompleted != null)) {
                System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.InheritParentSecurityCompleted(this, new InheritParentSecurityCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void InheritParentSecurityAsync(BatchHeader BatchHeader, string Item) {
            this.InheritParentSecurityAsync(BatchHeader, Item, null);
        }
        
        /// <summary>
        /// Event-based form. It reuses cached delegates after the first call and returns without
        /// waiting for the service.
        /// </summary>
        public void InheritParentSecurityAsync(BatchHeader BatchHeader, string Item, object userState) {
            if ((this.inheritParentSecurityBeginDelegate == null)) {
                this.inheritParentSecurityBeginDelegate = new BeginOperationDelegate(this.InheritParentSecurityBeginInvoke);
            }
            if ((this.inheritParentSecurityEndDelegate == null)) {
                this.inheritParentSecurityEndDelegate = new EndOperationDelegate(this.InheritParentSecurityEndInvoke);
            }
            if ((this.inheritParentSecurityCompletedDelegate == null)) {
                this.inheritParentSecurityCompletedDelegate = new System.Threading.SendOrPostCallback(this.InheritParentSecurityCompletedInvoke);
            }
            base.InvokeAsync(this.inheritParentSecurityBeginDelegate, new object[] {
                        BatchHeader,
                        Item}, this.inheritParentSecurityEndDelegate, this.inheritParentSecurityCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit contract member for reading the permission names that apply at system level.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSystemPermissionsResponse ReportingService4.ReportingService2005Soap.GetSystemPermissions(GetSystemPermissionsRequest request) {
            return base.Channel.GetSystemPermissions(request);
        }
        
        /// <summary>
        /// Takes no input and sends an empty request. The string array of permissions comes back
        /// through the out parameter, and the header is the return value.
        /// </summary>
        public ServerInfoHeader GetSystemPermissions(out string[] Permissions) {
            GetSystemPermissionsRequest inValue = new GetSystemPermissionsRequest();
            GetSystemPermissionsResponse retVal = ((ReportingService2005Soap)(this)).GetSystemPermissions(inValue);
            // The array is passed on as the response holds it, so the caller receives null if the
            // response field is null.
            Permissions = retVal.Permissions;
            return retVal.ServerInfoHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService4.ReportingService2005Soap.BeginGetSystemPermissions(GetSystemPermissionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSystemPermissions(request, callback, asyncState);
        }
        
        /// <summary>
        /// Begins the system-permission read with a new empty request. The IAsyncResult is meant
        /// for the matching End member of the contract.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSystemPermissions(System.AsyncCallback callback, object asyncState) {
            GetSystemPermissionsRequest inValue = new GetSystemPermissionsRequest();
            return ((ReportingService2005Soap)(this)).BeginGetSystemPermissions(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the channel call started by BeginGetSystemPermissions and returns the full
        /// response, whose Permissions and ServerInfoHeader the caller reads directly.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSystemPermissionsResponse ReportingService4.ReportingService2005Soap.EndGetSystemPermissions(System.IAsyncResult result) {
            return base.Channel.EndGetSystemPermissions(result);
        }
    }
}

#pragma warning restore 1591
