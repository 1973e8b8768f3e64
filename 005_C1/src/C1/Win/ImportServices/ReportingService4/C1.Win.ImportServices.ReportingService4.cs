/*
 * Client-side calls to a SOAP reporting service for permissions, logon and logoff, and report
 * model creation, definition, perspective and user-model retrieval, each offered three ways: a
 * blocking method, a Begin/End pair, and an event-based Async method with a Completed event. The
 * blocking and Begin methods copy their arguments into a request object and send it through the
 * explicit interface member, which forwards it to the base class Channel. The End and blocking
 * methods unpack the response into out parameters and return its ServerInfoHeader. For the Async
 * form, ClientBase.InvokeAsync runs three cached delegates in order: InvokeBegin unpacks an object
 * array and starts the call, Complete ends it and repacks the results, and Raise fires the
 * Completed event.
 */
namespace C1.Win.ImportServices.ReportingService4 {
public partial class ReportingService2005SoapClient : System.ServiceModel.ClientBase<ReportingService2005Soap>, ReportingService2005Soap {
    
    /// <summary>
    /// Ends a call started by BeginGetSystemPermissions; the IAsyncResult must be the one that
    /// Begin returned. Permissions comes from the response message, and its ServerInfoHeader is the
    /// return value.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public ServerInfoHeader EndGetSystemPermissions(System.IAsyncResult result, out string[] Permissions) {
        // The cast is required because the single-argument EndGetSystemPermissions exists only as
        // an explicit interface member, so it cannot be reached through this.
        GetSystemPermissionsResponse retVal = ((ReportingService2005Soap)(this)).EndGetSystemPermissions(result);
        Permissions = retVal.Permissions;
        return retVal.ServerInfoHeader;
    }
    
    /// <summary>
    /// GetSystemPermissionsAsync passes null as inValues because the operation takes no arguments,
    /// so the array is never read here.
    /// </summary>
    private System.IAsyncResult InvokeBeginGetSystemPermissions(object[] inValues, System.AsyncCallback callback, object asyncState) {
        return this.BeginGetSystemPermissions(callback, asyncState);
    }
    
    /// <summary>
    /// The results array puts the Permissions out value at index 0 and the header at index 1. Any
    /// code that reads the completed event's Results must use that same order.
    /// </summary>
    private object[] CompleteGetSystemPermissions(System.IAsyncResult result) {
        // This gives the out variable a definite starting value (the type's default) so it can be
        // passed as out; the End call then overwrites it with the response's Permissions.
        string[] Permissions1 = this.GetDefaultValueForInitialization<string[]>();
        ServerInfoHeader retVal = this.EndGetSystemPermissions(result, out Permissions1);
        return new object[] {
                Permissions1,
                retVal};
    }
    
    /// <summary>
    /// ClientBase posts this back through the SendOrPostCallback when the asynchronous operation
    /// finishes, with the state being its InvokeAsyncCompletedEventArgs.
    /// </summary>
    private void RaiseGetSystemPermissionsCompleted(object state) {
        // When nobody has subscribed, the results, and any error, are dropped without notice.
        if ((this.GetSystemPermissionsCompleted != null)) {
            // The cast holds because InvokeAsync is the only caller that passes state to this
            // callback, and it passes an InvokeAsyncCompletedEventArgs.
            System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
            // The untyped Results, Error, Cancelled flag and caller's UserState are copied into
            // the operation-specific event args that handlers receive.
            this.GetSystemPermissionsCompleted(this, new GetSystemPermissionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// With a null userState, handlers cannot tell overlapping GetSystemPermissions calls apart by
    /// UserState.
    /// </summary>
    public void GetSystemPermissionsAsync() {
        this.GetSystemPermissionsAsync(null);
    }
    
    /// <summary>
    /// Each of the three delegates is created on first use and stored in a field, so later calls on
    /// the same client reuse the same instances rather than allocating new ones.
    /// </summary>
    public void GetSystemPermissionsAsync(object userState) {
        if ((this.onBeginGetSystemPermissionsDelegate == null)) {
            this.onBeginGetSystemPermissionsDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginGetSystemPermissions);
        }
        if ((this.onEndGetSystemPermissionsDelegate == null)) {
            this.onEndGetSystemPermissionsDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.CompleteGetSystemPermissions);
        }
        if ((this.onGetSystemPermissionsCompletedDelegate == null)) {
            this.onGetSystemPermissionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseGetSystemPermissionsCompleted);
        }
        // The null second argument becomes the inValues given to InvokeBeginGetSystemPermissions.
        // userState comes back unchanged as the event's UserState.
        base.InvokeAsync(this.onBeginGetSystemPermissionsDelegate, null, this.onEndGetSystemPermissionsDelegate, this.onGetSystemPermissionsCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Explicit interface members like this one hand the request message straight to the channel;
    /// EditorBrowsable Advanced hides them from default IntelliSense listings.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    GetPermissionsResponse ReportingService2005Soap.GetPermissions(GetPermissionsRequest request) {
        return base.Channel.GetPermissions(request);
    }
    
    /// <summary>
    /// Blocks until the service replies. The Item path is wrapped in a request message, and the
    /// reply's Permissions array is handed back through the out parameter.
    /// </summary>
    public ServerInfoHeader GetPermissions(string Item, out string[] Permissions) {
        GetPermissionsRequest inValue = new GetPermissionsRequest();
        inValue.Item = Item;
        // The call goes through the interface so that it reaches the explicit member and then the
        // channel, not this public overload.
        GetPermissionsResponse retVal = ((ReportingService2005Soap)(this)).GetPermissions(inValue);
        Permissions = retVal.Permissions;
        return retVal.ServerInfoHeader;
    }
    
    /// <summary>
    /// Starts the channel's asynchronous send of a prepared request. The callback and asyncState
    /// pass straight through to the channel.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult ReportingService2005Soap.BeginGetPermissions(GetPermissionsRequest request, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginGetPermissions(request, callback, asyncState);
    }
    
    /// <summary>
    /// Wraps Item in a request message and starts the call without waiting. The caller must later
    /// pass the returned IAsyncResult to EndGetPermissions.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginGetPermissions(string Item, System.AsyncCallback callback, object asyncState) {
        GetPermissionsRequest inValue = new GetPermissionsRequest();
        inValue.Item = Item;
        return ((ReportingService2005Soap)(this)).BeginGetPermissions(inValue, callback, asyncState);
    }
    
    /// <summary>
    /// Returns the whole response message. Any failure of the asynchronous call surfaces when this
    /// End is called.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    GetPermissionsResponse ReportingService2005Soap.EndGetPermissions(System.IAsyncResult result) {
        return base.Channel.EndGetPermissions(result);
    }
    
    /// <summary>
    /// Splits the response into the Permissions out value and the returned header, matching the
    /// shape of the blocking GetPermissions.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public ServerInfoHeader EndGetPermissions(System.IAsyncResult result, out string[] Permissions) {
        GetPermissionsResponse retVal = ((ReportingService2005Soap)(this)).EndGetPermissions(result);
        Permissions = retVal.Permissions;
        return retVal.ServerInfoHeader;
    }
    
    /// <summary>
    /// inValues[0] is the Item that GetPermissionsAsync packed as the array's only element.
    /// </summary>
    private System.IAsyncResult InvokeBeginGetPermissions(object[] inValues, System.AsyncCallback callback, object asyncState) {
        string Item = ((string)(inValues[0]));
        return this.BeginGetPermissions(Item, callback, asyncState);
    }
    
    /// <summary>
    /// The same two-slot layout as the other permission queries: the Permissions array first, then
    /// the header.
    /// </summary>
    private object[] CompleteGetPermissions(System.IAsyncResult result) {
        string[] Permissions1 = this.GetDefaultValueForInitialization<string[]>();
        ServerInfoHeader retVal = this.EndGetPermissions(result, out Permissions1);
        return new object[] {
                Permissions1,
                retVal};
    }
    
    /// <summary>
    /// Handlers receive a GetPermissionsCompletedEventArgs built from ClientBase's untyped
    /// completion data.
    /// </summary>
    private void RaiseGetPermissionsCompleted(object state) {
        if ((this.GetPermissionsCompleted != null)) {
            System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
            this.GetPermissionsCompleted(this, new GetPermissionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Convenience overload with no userState.
    /// </summary>
    public void GetPermissionsAsync(string Item) {
        this.GetPermissionsAsync(Item, null);
    }
    
    /// <summary>
    /// Delegates are cached in per-operation fields, so GetPermissions keeps its own three and
    /// shares none with GetSystemPermissions.
    /// </summary>
    public void GetPermissionsAsync(string Item, object userState) {
        if ((this.onBeginGetPermissionsDelegate == null)) {
            this.onBeginGetPermissionsDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginGetPermissions);
        }
        if ((this.onEndGetPermissionsDelegate == null)) {
            this.onEndGetPermissionsDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.CompleteGetPermissions);
        }
        if ((this.onGetPermissionsCompletedDelegate == null)) {
            this.onGetPermissionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseGetPermissionsCompleted);
        }
        // Item is packed as a one-element array, and InvokeBeginGetPermissions unpacks it from
        // index 0.
        base.InvokeAsync(this.onBeginGetPermissionsDelegate, new object[] {
                    Item}, this.onEndGetPermissionsDelegate, this.onGetPermissionsCompletedDelegate, userState);
    }
    
    /// <summary>
    /// The logon request is handed to the channel unchanged.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    LogonUserResponse ReportingService2005Soap.LogonUser(LogonUserRequest request) {
        return base.Channel.LogonUser(request);
    }
    
    /// <summary>
    /// Sends userName, password and authority in one request message. The response carries no out
    /// values, so only its ServerInfoHeader is returned.
    /// </summary>
    public ServerInfoHeader LogonUser(string userName, string password, string authority) {
        LogonUserRequest inValue = new LogonUserRequest();
        inValue.userName = userName;
        inValue.password = password;
        inValue.authority = authority;
        // Goes through the interface cast to reach the explicit member that uses the channel.
        LogonUserResponse retVal = ((ReportingService2005Soap)(this)).LogonUser(inValue);
        return retVal.ServerInfoHeader;
    }
    
    /// <summary>
    /// Starts the channel's asynchronous logon with an already built request.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult ReportingService2005Soap.BeginLogonUser(LogonUserRequest request, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginLogonUser(request, callback, asyncState);
    }
    
    /// <summary>
    /// Builds the same three-field request as LogonUser, but returns immediately with an
    /// IAsyncResult for EndLogonUser.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginLogonUser(string userName, string password, string authority, System.AsyncCallback callback, object asyncState) {
        LogonUserRequest inValue = new LogonUserRequest();
        inValue.userName = userName;
        inValue.password = password;
        inValue.authority = authority;
        return ((ReportingService2005Soap)(this)).BeginLogonUser(inValue, callback, asyncState);
    }
    
    /// <summary>
    /// Completes the channel call and returns the raw response message.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    LogonUserResponse ReportingService2005Soap.EndLogonUser(System.IAsyncResult result) {
        return base.Channel.EndLogonUser(result);
    }
    
    /// <summary>
    /// Because the logon response has no out values, the header is the only thing taken from it.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public ServerInfoHeader EndLogonUser(System.IAsyncResult result) {
        LogonUserResponse retVal = ((ReportingService2005Soap)(this)).EndLogonUser(result);
        return retVal.ServerInfoHeader;
    }
    
    /// <summary>
    /// All three values are strings, so if the packing order in LogonUserAsync and this unpacking
    /// order ever differed, no cast would fail. For example, a user name and password swapped
    /// between index 0 and 1 would still be sent, just in the wrong fields.
    /// </summary>
    private System.IAsyncResult InvokeBeginLogonUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
        string userName = ((string)(inValues[0]));
        string password = ((string)(inValues[1]));
        string authority = ((string)(inValues[2]));
        return this.BeginLogonUser(userName, password, authority, callback, asyncState);
    }
    
    /// <summary>
    /// The array has a single element because logon has no out values, so the header sits at index
    /// 0 rather than 1 as it does for the permission queries.
    /// </summary>
    private object[] CompleteLogonUser(System.IAsyncResult result) {
        ServerInfoHeader retVal = this.EndLogonUser(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Raises LogonUserCompleted. Any exception from the logon arrives in Error instead of being
    /// thrown on the caller's thread.
    /// </summary>
    private void RaiseLogonUserCompleted(object state) {
        if ((this.LogonUserCompleted != null)) {
            System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
            this.LogonUserCompleted(this, new LogonUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Overload that passes a null userState.
    /// </summary>
    public void LogonUserAsync(string userName, string password, string authority) {
        this.LogonUserAsync(userName, password, authority, null);
    }
    
    /// <summary>
    /// The first call creates and caches the begin, end and completion delegates for logon. Later
    /// calls only call InvokeAsync.
    /// </summary>
    public void LogonUserAsync(string userName, string password, string authority, object userState) {
        if ((this.onBeginLogonUserDelegate == null)) {
            this.onBeginLogonUserDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginLogonUser);
        }
        if ((this.onEndLogonUserDelegate == null)) {
            this.onEndLogonUserDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.CompleteLogonUser);
        }
        if ((this.onLogonUserCompletedDelegate == null)) {
            this.onLogonUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseLogonUserCompleted);
        }
        // The order userName, password, authority here must match indexes 0, 1 and 2 in
        // InvokeBeginLogonUser.
        base.InvokeAsync(this.onBeginLogonUserDelegate, new object[] {
                    userName,
                    password,
                    authority}, this.onEndLogonUserDelegate, this.onLogonUserCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Forwards the logoff request to the channel.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    LogoffResponse ReportingService2005Soap.Logoff(LogoffRequest request) {
        return base.Channel.Logoff(request);
    }
    
    /// <summary>
    /// Logoff takes no arguments, but an empty request object is still built because the interface
    /// operation takes a request message.
    /// </summary>
    public ServerInfoHeader Logoff() {
        LogoffRequest inValue = new LogoffRequest();
        LogoffResponse retVal = ((ReportingService2005Soap)(this)).Logoff(inValue);
        return retVal.ServerInfoHeader;
    }
    
    /// <summary>
    /// Starts the channel's asynchronous logoff.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult ReportingService2005Soap.BeginLogoff(LogoffRequest request, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginLogoff(request, callback, asyncState);
    }
    
    /// <summary>
    /// Sends an empty request and returns the IAsyncResult that EndLogoff needs.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginLogoff(System.AsyncCallback callback, object asyncState) {
        LogoffRequest inValue = new LogoffRequest();
        return ((ReportingService2005Soap)(this)).BeginLogoff(inValue, callback, asyncState);
    }
    
    /// <summary>
    /// Returns the raw logoff response from the channel.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    LogoffResponse ReportingService2005Soap.EndLogoff(System.IAsyncResult result) {
        return base.Channel.EndLogoff(result);
    }
    
    /// <summary>
    /// Only the ServerInfoHeader is taken, since the logoff response has no out values.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public ServerInfoHeader EndLogoff(System.IAsyncResult result) {
        LogoffResponse retVal = ((ReportingService2005Soap)(this)).EndLogoff(result);
        return retVal.ServerInfoHeader;
    }
    
    /// <summary>
    /// Ignores inValues, which LogoffAsync passes as null.
    /// </summary>
    private System.IAsyncResult InvokeBeginLogoff(object[] inValues, System.AsyncCallback callback, object asyncState) {
        return this.BeginLogoff(callback, asyncState);
    }
    
    /// <summary>
    /// One-element results array holding the header at index 0.
    /// </summary>
    private object[] CompleteLogoff(System.IAsyncResult result) {
        ServerInfoHeader retVal = this.EndLogoff(result);
        return new object[] {
                retVal};
    }
    
    /// <summary>
    /// Raises LogoffCompleted with the typed event args, only when there is at least one
    /// subscriber.
    /// </summary>
    private void RaiseLogoffCompleted(object state) {
        if ((this.LogoffCompleted != null)) {
            System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
            this.LogoffCompleted(this, new LogoffCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Overload that passes a null userState.
    /// </summary>
    public void LogoffAsync() {
        this.LogoffAsync(null);
    }
    
    /// <summary>
    /// Uses the same lazy delegate caching as the other operations, with fields kept only for
    /// logoff.
    /// </summary>
    public void LogoffAsync(object userState) {
        if ((this.onBeginLogoffDelegate == null)) {
            this.onBeginLogoffDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginLogoff);
        }
        if ((this.onEndLogoffDelegate == null)) {
            this.onEndLogoffDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.CompleteLogoff);
        }
        if ((this.onLogoffCompletedDelegate == null)) {
            this.onLogoffCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseLogoffCompleted);
        }
        // There is no argument array, so null goes in as inValues.
        base.InvokeAsync(this.onBeginLogoffDelegate, null, this.onEndLogoffDelegate, this.onLogoffCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Hands the model creation request to the channel.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    CreateModelResponse ReportingService2005Soap.CreateModel(CreateModelRequest request) {
        return base.Channel.CreateModel(request);
    }
    
    /// <summary>
    /// Copies all five inputs into one request and blocks for the reply. Any Warning entries the
    /// service returns come back through the out parameter, and the header is returned.
    /// </summary>
    public ServerInfoHeader CreateModel(BatchHeader BatchHeader, string Model, string Parent, byte[] Definition, Property[] Properties, out Warning[] Warnings) {
        CreateModelRequest inValue = new CreateModelRequest();
        inValue.BatchHeader = BatchHeader;
        inValue.Model = Model;
        inValue.Parent = Parent;
        inValue.Definition = Definition;
        inValue.Properties = Properties;
        // The cast sends the request through the explicit interface member to the channel.
        CreateModelResponse retVal = ((ReportingService2005Soap)(this)).CreateModel(inValue);
        // The warnings are copied as the response holds them; this code makes no check for null or
        // empty.
        Warnings = retVal.Warnings;
        return retVal.ServerInfoHeader;
    }
    
    /// <summary>
    /// Starts the channel's asynchronous model creation.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult ReportingService2005Soap.BeginCreateModel(CreateModelRequest request, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginCreateModel(request, callback, asyncState);
    }
    
    /// <summary>
    /// Builds the same five-field request as CreateModel and returns at once. EndCreateModel must
    /// be called with the result to get the warnings.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginCreateModel(BatchHeader BatchHeader, string Model, string Parent, byte[] Definition, Property[] Properties, System.AsyncCallback callback, object asyncState) {
        CreateModelRequest inValue = new CreateModelRequest();
        inValue.BatchHeader = BatchHeader;
        inValue.Model = Model;
        inValue.Parent = Parent;
        inValue.Definition = Definition;
        inValue.Properties = Properties;
        return ((ReportingService2005Soap)(this)).BeginCreateModel(inValue, callback, asyncState);
    }
    
    /// <summary>
    /// Completes the channel call and returns the whole response.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    CreateModelResponse ReportingService2005Soap.EndCreateModel(System.IAsyncResult result) {
        return base.Channel.EndCreateModel(result);
    }
    
    /// <summary>
    /// Unpacks Warnings into the out parameter and returns the header, matching the blocking form.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public ServerInfoHeader EndCreateModel(System.IAsyncResult result, out Warning[] Warnings) {
        CreateModelResponse retVal = ((ReportingService2005Soap)(this)).EndCreateModel(result);
        Warnings = retVal.Warnings;
        return retVal.ServerInfoHeader;
    }
    
    /// <summary>
    /// The five values sit at fixed indexes set by CreateModelAsync. Model at index 1 and Parent at
    /// index 2 are both strings, so a mismatch in order would swap them silently instead of failing
    /// a cast.
    /// </summary>
    private System.IAsyncResult InvokeBeginCreateModel(object[] inValues, System.AsyncCallback callback, object asyncState) {
        BatchHeader BatchHeader1 = ((BatchHeader)(inValues[0]));
        string Model = ((string)(inValues[1]));
        string Parent1 = ((string)(inValues[2]));
        byte[] Definition1 = ((byte[])(inValues[3]));
        Property[] Properties1 = ((Property[])(inValues[4]));
        return this.BeginCreateModel(BatchHeader1, Model, Parent1, Definition1, Properties1, callback, asyncState);
    }
    
    /// <summary>
    /// Warnings goes at index 0 and the header at index 1.
    /// </summary>
    private object[] CompleteCreateModel(System.IAsyncResult result) {
        Warning[] Warnings1 = this.GetDefaultValueForInitialization<Warning[]>();
        ServerInfoHeader retVal = this.EndCreateModel(result, out Warnings1);
        return new object[] {
                Warnings1,
                retVal};
    }
    
    /// <summary>
    /// Raises CreateModelCompleted for subscribers, passing the untyped completion data through a
    /// typed wrapper.
    /// </summary>
    private void RaiseCreateModelCompleted(object state) {
        if ((this.CreateModelCompleted != null)) {
            System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
            this.CreateModelCompleted(this, new CreateModelCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Overload that passes a null userState.
    /// </summary>
    public void CreateModelAsync(BatchHeader BatchHeader, string Model, string Parent, byte[] Definition, Property[] Properties) {
        this.CreateModelAsync(BatchHeader, Model, Parent, Definition, Properties, null);
    }
    
    /// <summary>
    /// The creation delegates are built once per client and then reused.
    /// </summary>
    public void CreateModelAsync(BatchHeader BatchHeader, string Model, string Parent, byte[] Definition, Property[] Properties, object userState) {
        if ((this.onBeginCreateModelDelegate == null)) {
            this.onBeginCreateModelDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginCreateModel);
        }
        if ((this.onEndCreateModelDelegate == null)) {
            this.onEndCreateModelDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.CompleteCreateModel);
        }
        if ((this.onCreateModelCompletedDelegate == null)) {
            this.onCreateModelCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseCreateModelCompleted);
        }
        // The packing order BatchHeader, Model, Parent, Definition, Properties defines indexes 0
        // through 4 for InvokeBeginCreateModel.
        base.InvokeAsync(this.onBeginCreateModelDelegate, new object[] {
                    BatchHeader,
                    Model,
                    Parent,
                    Definition,
                    Properties}, this.onEndCreateModelDelegate, this.onCreateModelCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Hands the definition request to the channel.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    GetModelDefinitionResponse ReportingService2005Soap.GetModelDefinition(GetModelDefinitionRequest request) {
        return base.Channel.GetModelDefinition(request);
    }
    
    /// <summary>
    /// Blocks, then returns the model's definition bytes through the out parameter along with the
    /// header.
    /// </summary>
    public ServerInfoHeader GetModelDefinition(string Model, out byte[] Definition) {
        GetModelDefinitionRequest inValue = new GetModelDefinitionRequest();
        inValue.Model = Model;
        GetModelDefinitionResponse retVal = ((ReportingService2005Soap)(this)).GetModelDefinition(inValue);
        // The byte array is taken directly from the response message.
        Definition = retVal.Definition;
        return retVal.ServerInfoHeader;
    }
    
    /// <summary>
    /// Starts the asynchronous definition fetch on the channel.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult ReportingService2005Soap.BeginGetModelDefinition(GetModelDefinitionRequest request, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginGetModelDefinition(request, callback, asyncState);
    }
    
    /// <summary>
    /// Wraps Model in a request and returns an IAsyncResult to pass to EndGetModelDefinition.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginGetModelDefinition(string Model, System.AsyncCallback callback, object asyncState) {
        GetModelDefinitionRequest inValue = new GetModelDefinitionRequest();
        inValue.Model = Model;
        return ((ReportingService2005Soap)(this)).BeginGetModelDefinition(inValue, callback, asyncState);
    }
    
    /// <summary>
    /// Returns the full response from the channel.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    GetModelDefinitionResponse ReportingService2005Soap.EndGetModelDefinition(System.IAsyncResult result) {
        return base.Channel.EndGetModelDefinition(result);
    }
    
    /// <summary>
    /// Splits the response into the Definition bytes and the header.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public ServerInfoHeader EndGetModelDefinition(System.IAsyncResult result, out byte[] Definition) {
        GetModelDefinitionResponse retVal = ((ReportingService2005Soap)(this)).EndGetModelDefinition(result);
        Definition = retVal.Definition;
        return retVal.ServerInfoHeader;
    }
    
    /// <summary>
    /// inValues[0] is the Model string packed by GetModelDefinitionAsync.
    /// </summary>
    private System.IAsyncResult InvokeBeginGetModelDefinition(object[] inValues, System.AsyncCallback callback, object asyncState) {
        string Model = ((string)(inValues[0]));
        return this.BeginGetModelDefinition(Model, callback, asyncState);
    }
    
    /// <summary>
    /// The Definition bytes go at index 0 and the header at index 1. The default starting value is
    /// replaced by whatever the End call produces.
    /// </summary>
    private object[] CompleteGetModelDefinition(System.IAsyncResult result) {
        byte[] Definition1 = this.GetDefaultValueForInitialization<byte[]>();
        ServerInfoHeader retVal = this.EndGetModelDefinition(result, out Definition1);
        return new object[] {
                Definition1,
                retVal};
    }
    
    /// <summary>
    /// Raises GetModelDefinitionCompleted with the results, error, cancellation flag and userState.
    /// </summary>
    private void RaiseGetModelDefinitionCompleted(object state) {
        if ((this.GetModelDefinitionCompleted != null)) {
            System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
            this.GetModelDefinitionCompleted(this, new GetModelDefinitionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Overload that passes a null userState.
    /// </summary>
    public void GetModelDefinitionAsync(string Model) {
        this.GetModelDefinitionAsync(Model, null);
    }
    
    /// <summary>
    /// Creates the three definition-fetch delegates on first use.
    /// </summary>
    public void GetModelDefinitionAsync(string Model, object userState) {
        if ((this.onBeginGetModelDefinitionDelegate == null)) {
            this.onBeginGetModelDefinitionDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginGetModelDefinition);
        }
        if ((this.onEndGetModelDefinitionDelegate == null)) {
            this.onEndGetModelDefinitionDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.CompleteGetModelDefinition);
        }
        if ((this.onGetModelDefinitionCompletedDelegate == null)) {
            this.onGetModelDefinitionCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseGetModelDefinitionCompleted);
        }
        // Packs Model as the only element of the argument array.
        base.InvokeAsync(this.onBeginGetModelDefinitionDelegate, new object[] {
                    Model}, this.onEndGetModelDefinitionDelegate, this.onGetModelDefinitionCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Hands the update request to the channel.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    SetModelDefinitionResponse ReportingService2005Soap.SetModelDefinition(SetModelDefinitionRequest request) {
        return base.Channel.SetModelDefinition(request);
    }
    
    /// <summary>
    /// Sends BatchHeader, Model and new Definition bytes in one request, blocks, and returns any
    /// warnings through the out parameter.
    /// </summary>
    public ServerInfoHeader SetModelDefinition(BatchHeader BatchHeader, string Model, byte[] Definition, out Warning[] Warnings) {
        SetModelDefinitionRequest inValue = new SetModelDefinitionRequest();
        inValue.BatchHeader = BatchHeader;
        inValue.Model = Model;
        inValue.Definition = Definition;
        // The cast routes the request through the explicit member to the channel.
        SetModelDefinitionResponse retVal = ((ReportingService2005Soap)(this)).SetModelDefinition(inValue);
        Warnings = retVal.Warnings;
        return retVal.ServerInfoHeader;
    }
    
    /// <summary>
    /// Starts the channel's asynchronous definition update.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult ReportingService2005Soap.BeginSetModelDefinition(SetModelDefinitionRequest request, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginSetModelDefinition(request, callback, asyncState);
    }
    
    /// <summary>
    /// Asynchronous counterpart of SetModelDefinition. Its IAsyncResult must later be passed to
    /// EndSetModelDefinition.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginSetModelDefinition(BatchHeader BatchHeader, string Model, byte[] Definition, System.AsyncCallback callback, object asyncState) {
        SetModelDefinitionRequest inValue = new SetModelDefinitionRequest();
        inValue.BatchHeader = BatchHeader;
        inValue.Model = Model;
        inValue.Definition = Definition;
        return ((ReportingService2005Soap)(this)).BeginSetModelDefinition(inValue, callback, asyncState);
    }
    
    /// <summary>
    /// Returns the raw update response.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    SetModelDefinitionResponse ReportingService2005Soap.EndSetModelDefinition(System.IAsyncResult result) {
        return base.Channel.EndSetModelDefinition(result);
    }
    
    /// <summary>
    /// Pulls Warnings out of the response and returns the header.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public ServerInfoHeader EndSetModelDefinition(System.IAsyncResult result, out Warning[] Warnings) {
        SetModelDefinitionResponse retVal = ((ReportingService2005Soap)(this)).EndSetModelDefinition(result);
        Warnings = retVal.Warnings;
        return retVal.ServerInfoHeader;
    }
    
    /// <summary>
    /// Indexes 0, 1 and 2 carry a BatchHeader, a string and a byte array. Each has a different
    /// type, so a change of order in SetModelDefinitionAsync would fail a cast here rather than
    /// pass silently.
    /// </summary>
    private System.IAsyncResult InvokeBeginSetModelDefinition(object[] inValues, System.AsyncCallback callback, object asyncState) {
        BatchHeader BatchHeader1 = ((BatchHeader)(inValues[0]));
        string Model = ((string)(inValues[1]));
        byte[] Definition1 = ((byte[])(inValues[2]));
        return this.BeginSetModelDefinition(BatchHeader1, Model, Definition1, callback, asyncState);
    }
    
    /// <summary>
    /// Warnings first, header second, the same layout as CompleteCreateModel.
    /// </summary>
    private object[] CompleteSetModelDefinition(System.IAsyncResult result) {
        Warning[] Warnings1 = this.GetDefaultValueForInitialization<Warning[]>();
        ServerInfoHeader retVal = this.EndSetModelDefinition(result, out Warnings1);
        return new object[] {
                Warnings1,
                retVal};
    }
    
    /// <summary>
    /// Raises SetModelDefinitionCompleted when a handler is attached.
    /// </summary>
    private void RaiseSetModelDefinitionCompleted(object state) {
        if ((this.SetModelDefinitionCompleted != null)) {
            System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
            this.SetModelDefinitionCompleted(this, new SetModelDefinitionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Overload that passes a null userState.
    /// </summary>
    public void SetModelDefinitionAsync(BatchHeader BatchHeader, string Model, byte[] Definition) {
        this.SetModelDefinitionAsync(BatchHeader, Model, Definition, null);
    }
    
    /// <summary>
    /// Lazily creates and caches this operation's begin, end and completion delegates.
    /// </summary>
    public void SetModelDefinitionAsync(BatchHeader BatchHeader, string Model, byte[] Definition, object userState) {
        if ((this.onBeginSetModelDefinitionDelegate == null)) {
            this.onBeginSetModelDefinitionDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginSetModelDefinition);
        }
        if ((this.onEndSetModelDefinitionDelegate == null)) {
            this.onEndSetModelDefinitionDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.CompleteSetModelDefinition);
        }
        if ((this.onSetModelDefinitionCompletedDelegate == null)) {
            this.onSetModelDefinitionCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseSetModelDefinitionCompleted);
        }
        // The order BatchHeader, Model, Definition must match the indexes read in
        // InvokeBeginSetModelDefinition.
        base.InvokeAsync(this.onBeginSetModelDefinitionDelegate, new object[] {
                    BatchHeader,
                    Model,
                    Definition}, this.onEndSetModelDefinitionDelegate, this.onSetModelDefinitionCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Hands the perspective listing request to the channel.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    ListModelPerspectivesResponse ReportingService2005Soap.ListModelPerspectives(ListModelPerspectivesRequest request) {
        return base.Channel.ListModelPerspectives(request);
    }
    
    /// <summary>
    /// Blocks and returns the perspectives as ModelCatalogItem entries through the out parameter,
    /// plus the header.
    /// </summary>
    public ServerInfoHeader ListModelPerspectives(string Model, out ModelCatalogItem[] ModelCatalogItems) {
        ListModelPerspectivesRequest inValue = new ListModelPerspectivesRequest();
        inValue.Model = Model;
        ListModelPerspectivesResponse retVal = ((ReportingService2005Soap)(this)).ListModelPerspectives(inValue);
        ModelCatalogItems = retVal.ModelCatalogItems;
        return retVal.ServerInfoHeader;
    }
    
    /// <summary>
    /// Starts the asynchronous listing on the channel.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult ReportingService2005Soap.BeginListModelPerspectives(ListModelPerspectivesRequest request, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginListModelPerspectives(request, callback, asyncState);
    }
    
    /// <summary>
    /// Wraps Model in a request and returns at once.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginListModelPerspectives(string Model, System.AsyncCallback callback, object asyncState) {
        ListModelPerspectivesRequest inValue = new ListModelPerspectivesRequest();
        inValue.Model = Model;
        return ((ReportingService2005Soap)(this)).BeginListModelPerspectives(inValue, callback, asyncState);
    }
    
    /// <summary>
    /// Returns the raw listing response from the channel.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    ListModelPerspectivesResponse ReportingService2005Soap.EndListModelPerspectives(System.IAsyncResult result) {
        return base.Channel.EndListModelPerspectives(result);
    }
    
    /// <summary>
    /// Unpacks ModelCatalogItems and returns the header, matching the blocking
    /// ListModelPerspectives.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public ServerInfoHeader EndListModelPerspectives(System.IAsyncResult result, out ModelCatalogItem[] ModelCatalogItems) {
        ListModelPerspectivesResponse retVal = ((ReportingService2005Soap)(this)).EndListModelPerspectives(result);
        ModelCatalogItems = retVal.ModelCatalogItems;
        return retVal.ServerInfoHeader;
    }
    
    /// <summary>
    /// Reads the single Model argument from index 0.
    /// </summary>
    private System.IAsyncResult InvokeBeginListModelPerspectives(object[] inValues, System.AsyncCallback callback, object asyncState) {
        string Model = ((string)(inValues[0]));
        return this.BeginListModelPerspectives(Model, callback, asyncState);
    }
    
    /// <summary>
    /// The item array goes at index 0 and the header at index 1.
    /// </summary>
    private object[] CompleteListModelPerspectives(System.IAsyncResult result) {
        ModelCatalogItem[] ModelCatalogItems1 = this.GetDefaultValueForInitialization<ModelCatalogItem[]>();
        ServerInfoHeader retVal = this.EndListModelPerspectives(result, out ModelCatalogItems1);
        return new object[] {
                ModelCatalogItems1,
                retVal};
    }
    
    /// <summary>
    /// Raises ListModelPerspectivesCompleted for any subscribers.
    /// </summary>
    private void RaiseListModelPerspectivesCompleted(object state) {
        if ((this.ListModelPerspectivesCompleted != null)) {
            System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
            this.ListModelPerspectivesCompleted(this, new ListModelPerspectivesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Overload that passes a null userState.
    /// </summary>
    public void ListModelPerspectivesAsync(string Model) {
        this.ListModelPerspectivesAsync(Model, null);
    }
    
    /// <summary>
    /// Builds this operation's delegates the first time and reuses them afterwards.
    /// </summary>
    public void ListModelPerspectivesAsync(string Model, object userState) {
        if ((this.onBeginListModelPerspectivesDelegate == null)) {
            this.onBeginListModelPerspectivesDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginListModelPerspectives);
        }
        if ((this.onEndListModelPerspectivesDelegate == null)) {
            this.onEndListModelPerspectivesDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.CompleteListModelPerspectives);
        }
        if ((this.onListModelPerspectivesCompletedDelegate == null)) {
            this.onListModelPerspectivesCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseListModelPerspectivesCompleted);
        }
        // Model becomes the one-element argument array.
        base.InvokeAsync(this.onBeginListModelPerspectivesDelegate, new object[] {
                    Model}, this.onEndListModelPerspectivesDelegate, this.onListModelPerspectivesCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Hands the user-model request to the channel.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    GetUserModelResponse ReportingService2005Soap.GetUserModel(GetUserModelRequest request) {
        return base.Channel.GetUserModel(request);
    }
    
    /// <summary>
    /// Sends Model and Perspective together and returns the resulting definition bytes through the
    /// out parameter.
    /// </summary>
    public ServerInfoHeader GetUserModel(string Model, string Perspective, out byte[] Definition) {
        GetUserModelRequest inValue = new GetUserModelRequest();
        inValue.Model = Model;
        inValue.Perspective = Perspective;
        GetUserModelResponse retVal = ((ReportingService2005Soap)(this)).GetUserModel(inValue);
        Definition = retVal.Definition;
        return retVal.ServerInfoHeader;
    }
    
    /// <summary>
    /// Starts the asynchronous user-model request on the channel.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.IAsyncResult ReportingService2005Soap.BeginGetUserModel(GetUserModelRequest request, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginGetUserModel(request, callback, asyncState);
    }
    
    /// <summary>
    /// Builds the two-field request and returns an IAsyncResult for EndGetUserModel.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginGetUserModel(string Model, string Perspective, System.AsyncCallback callback, object asyncState) {
        GetUserModelRequest inValue = new GetUserModelRequest();
        inValue.Model = Model;
        inValue.Perspective = Perspective;
        return ((ReportingService2005Soap)(this)).BeginGetUserModel(inValue, callback, asyncState);
    }
    
    /// <summary>
    /// Returns the full response from the channel.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    GetUserModelResponse ReportingService2005Soap.EndGetUserModel(System.IAsyncResult result) {
        return base.Channel.EndGetUserModel(result);
    }
    
    /// <summary>
    /// Splits the response into Definition and the header.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public ServerInfoHeader EndGetUserModel(System.IAsyncResult result, out byte[] Definition) {
        GetUserModelResponse retVal = ((ReportingService2005Soap)(this)).EndGetUserModel(result);
        Definition = retVal.Definition;
        return retVal.ServerInfoHeader;
    }
    
    /// <summary>
    /// Model at index 0 and Perspective at index 1 are both strings, so their order must stay the
    /// same as in GetUserModelAsync, or the two values are swapped without any error.
    /// </summary>
    private System.IAsyncResult InvokeBeginGetUserModel(object[] inValues, System.AsyncCallback callback, object asyncState) {
        string Model = ((string)(inValues[0]));
        string Perspective = ((string)(inValues[1]));
        return this.BeginGetUserModel(Model, Perspective, callback, asyncState);
    }
    
    /// <summary>
    /// The definition bytes go at index 0 and the header at index 1.
    /// </summary>
    private object[] CompleteGetUserModel(System.IAsyncResult result) {
        byte[] Definition1 = this.GetDefaultValueForInitialization<byte[]>();
        ServerInfoHeader retVal = this.EndGetUserModel(result, out Definition1);
        return new object[] {
                Definition1,
                retVal};
    }
    
    /// <summary>
    /// Raises GetUserModelCompleted with typed event args.
    /// </summary>
    private void RaiseGetUserModelCompleted(object state) {
        if ((this.GetUserModelCompleted != null)) {
            System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
            this.GetUserModelCompleted(this, new GetUserModelCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }
    
    /// <summary>
    /// Overload that passes a null userState.
    /// </summary>
    public void GetUserModelAsync(string Model, string Perspective) {
        this.GetUserModelAsync(Model, Perspective, null);
    }
    
    /// <summary>
    /// The three user-model delegates are cached after the first call.
    /// </summary>
    public void GetUserModelAsync(string Model, string Perspective, object userState) {
        if ((this.onBeginGetUserModelDelegate == null)) {
            this.onBeginGetUserModelDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginGetUserModel);
        }
        if ((this.onEndGetUserModelDelegate == null)) {
            this.onEndGetUserModelDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.CompleteGetUserModel);
        }
        if ((this.onGetUserModelCompletedDelegate == null)) {
            this.onGetUserModelCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseGetUserModelCompleted);
        }
        // Packs Model then Perspective, matching the unpacking order in InvokeBeginGetUserModel.
        base.InvokeAsync(this.onBeginGetUserModelDelegate, new object[] {
                    Model,
                    Perspective}, this.onEndGetUserModelDelegate, this.onGetUserModelCompletedDelegate, userState);
    }
    
    /// <summary>
    /// Hands the child-listing request straight to the channel; like the other explicit members, it
    /// is reached only through an interface-typed reference.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    ListModelItemChildrenResponse ReportingService2005Soap.ListModelItemChildren(ListModelItemChildrenRequest request) {
        return base.Channel.ListModelItemChildren(request);
    }
}
}
