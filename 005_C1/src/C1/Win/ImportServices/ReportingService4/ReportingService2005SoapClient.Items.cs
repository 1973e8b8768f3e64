/*
 * Wraps a reporting-service SOAP contract so callers can move, list, inspect, create and update
 * catalog items using plain arguments instead of request and response message objects. Operations
 * here come in up to three shapes: a blocking call, a Begin/End pair built on IAsyncResult, and an
 * event-based ...Async method whose outcome arrives through a ...Completed event. The public
 * methods build a request object and pass it through a cast to the explicit interface member,
 * which forwards it to the WCF channel. They then split the response into a ServerInfoHeader
 * return value plus out parameters. The event-based path goes through ClientBase.InvokeAsync,
 * which takes a begin adapter, an end adapter and a completion callback per operation, cached in
 * per-operation delegate fields.
 */
namespace C1.Win.ImportServices.ReportingService4 {
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;

    public partial class ReportingService2005SoapClient : System.ServiceModel.ClientBase<ReportingService2005Soap>, ReportingService2005Soap {
        /// <summary>
        /// Packs the three arguments into a MoveItemRequest and starts the call through a cast to
        /// the interface. The cast makes dispatch go to the contract member taking the request
        /// object, not back into this overload with its different parameter list. The returned
        /// IAsyncResult must later be passed to EndMoveItem on this same client. The callback and
        /// asyncState values reach the channel unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginMoveItem(BatchHeader BatchHeader, string Item, string Target, System.AsyncCallback callback, object asyncState) {
            MoveItemRequest inValue = new MoveItemRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Item = Item;
            inValue.Target = Target;
            return ((ReportingService2005Soap)(this)).BeginMoveItem(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the channel-level call and returns the whole MoveItemResponse. Only a
        /// ReportingService2005Soap reference can reach this member, which is how the public
        /// EndMoveItem below calls it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        MoveItemResponse ReportingService2005Soap.EndMoveItem(System.IAsyncResult result) {
            return base.Channel.EndMoveItem(result);
        }
        
        /// <summary>
        /// MoveItem carries no payload back besides the server header, so this overload reduces the
        /// response to its ServerInfoHeader. An exception thrown by the channel's End call
        /// propagates from here, at completion time, rather than from BeginMoveItem.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndMoveItem(System.IAsyncResult result) {
            return ((ReportingService2005Soap)(this)).EndMoveItem(result).ServerInfoHeader;
        }
        
        /// <summary>
        /// Adapter for ClientBase.InvokeAsync, which hands over the arguments as an untyped array.
        /// Indexes 0 to 2 must match the order MoveItemAsync uses when it builds that array:
        /// BatchHeader, Item, Target. Moving BatchHeader would fail the cast with
        /// InvalidCastException. Swapping Item and Target would not fail, since both are strings,
        /// and would silently send the source and destination reversed.
        /// </summary>
        private System.IAsyncResult BeginMoveItemOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string Item = ((string)(inValues[1]));
            string Target = ((string)(inValues[2]));
            return BeginMoveItem(BatchHeader, Item, Target, callback, asyncState);
        }
        
        /// <summary>
        /// InvokeAsync calls this once the begin side completes, and the returned array becomes
        /// e.Results in RaiseMoveItemCompleted. It holds a single element, the ServerInfoHeader at
        /// index 0.
        /// </summary>
        private object[] EndMoveItemOperation(System.IAsyncResult result) {
            ServerInfoHeader ServerInfoHeader = this.EndMoveItem(result);
            return new object[] {
                    ServerInfoHeader};
        }
        
        /// <summary>
        /// Completion callback. ClientBase posts it through the AsyncOperation created when
        /// MoveItemAsync started, so it runs on the caller's synchronization context when there is
        /// one, such as a WinForms UI thread. If nothing is subscribed to MoveItemCompleted, the
        /// results and any error are not delivered anywhere.
        /// </summary>
        private void RaiseMoveItemCompleted(object state) {
            if ((this.MoveItemCompleted != null)) {
                // InvokeAsync passes its InvokeAsyncCompletedEventArgs as the callback's state
                // object, which is why this cast matches what arrives here.
                ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                // Results, Error, Cancelled and UserState are copied into the operation-specific
                // args. The userState given to MoveItemAsync comes back as UserState, which lets a
                // handler tell apart several overlapping MoveItem calls that raise the same event.
                this.MoveItemCompleted(this, new MoveItemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState. Completions of concurrent calls
        /// started this way cannot be told apart by UserState.
        /// </summary>
        public void MoveItemAsync(BatchHeader BatchHeader, string Item, string Target) {
            this.MoveItemAsync(BatchHeader, Item, Target, null);
        }
        
        /// <summary>
        /// Event-based entry point: it returns at once and reports through MoveItemCompleted. The
        /// three delegates are created on first use and stored in fields, so later calls on this
        /// client reuse the same instances instead of allocating new ones each time.
        /// </summary>
        public void MoveItemAsync(BatchHeader BatchHeader, string Item, string Target, object userState) {
            if ((this.onBeginMoveItemDelegate == null)) {
                this.onBeginMoveItemDelegate = new BeginOperationDelegate(this.BeginMoveItemOperation);
            }
            if ((this.onEndMoveItemDelegate == null)) {
                this.onEndMoveItemDelegate = new EndOperationDelegate(this.EndMoveItemOperation);
            }
            if ((this.onMoveItemCompletedDelegate == null)) {
                this.onMoveItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseMoveItemCompleted);
            }
            // The order of this array is the contract with BeginMoveItemOperation, which reads
            // BatchHeader from index 0, Item from 1 and Target from 2.
            base.InvokeAsync(this.onBeginMoveItemDelegate, new object[] {
                        BatchHeader,
                        Item,
                        Target}, this.onEndMoveItemDelegate, this.onMoveItemCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Synchronous channel call that blocks until the service replies or the channel throws.
        /// The public ListChildren overload reaches it through an interface cast.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ListChildrenResponse ReportingService2005Soap.ListChildren(ListChildrenRequest request) {
            return base.Channel.ListChildren(request);
        }
        
        /// <summary>
        /// Example: ListChildren(path, true, out items) sends a request with Recursive set to true.
        /// It then splits the response, so items receives the response's CatalogItems array and the
        /// method returns its ServerInfoHeader. The array reference is handed over as it came in
        /// the response, with no extra checks.
        /// </summary>
        public ServerInfoHeader ListChildren(string Item, bool Recursive, out CatalogItem[] CatalogItems) {
            ListChildrenRequest inValue = new ListChildrenRequest();
            inValue.Item = Item;
            inValue.Recursive = Recursive;
            // The cast routes to the explicit member above, which forwards to base.Channel. The
            // response object is then unpacked field by field.
            ListChildrenResponse retVal = ((ReportingService2005Soap)(this)).ListChildren(inValue);
            CatalogItems = retVal.CatalogItems;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Starts the channel's asynchronous ListChildren. The IAsyncResult it returns must be
        /// completed with EndListChildren on the same client.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginListChildren(ListChildrenRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListChildren(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the request from plain arguments the same way the synchronous form does. The
        /// callback and asyncState values are passed through untouched.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginListChildren(string Item, bool Recursive, System.AsyncCallback callback, object asyncState) {
            ListChildrenRequest inValue = new ListChildrenRequest();
            inValue.Item = Item;
            inValue.Recursive = Recursive;
            return ((ReportingService2005Soap)(this)).BeginListChildren(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the raw response. The public EndListChildren below splits it into an out array
        /// and a return value.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ListChildrenResponse ReportingService2005Soap.EndListChildren(System.IAsyncResult result) {
            return base.Channel.EndListChildren(result);
        }
        
        /// <summary>
        /// Splits the response like the synchronous ListChildren: CatalogItems goes through the out
        /// parameter and ServerInfoHeader is the return value.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndListChildren(System.IAsyncResult result, out CatalogItem[] CatalogItems) {
            ListChildrenResponse retVal = ((ReportingService2005Soap)(this)).EndListChildren(result);
            CatalogItems = retVal.CatalogItems;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// inValues[1] is unboxed to bool, so that slot must hold a boxed bool, as
        /// ListChildrenAsync puts it there. A null in that slot would throw NullReferenceException
        /// on unboxing, and any other boxed type would throw InvalidCastException.
        /// </summary>
        private System.IAsyncResult BeginListChildrenOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Item = ((string)(inValues[0]));
            bool Recursive = ((bool)(inValues[1]));
            return BeginListChildren(Item, Recursive, callback, asyncState);
        }
        
        /// <summary>
        /// CatalogItems starts as the default value (null for an array) from
        /// GetDefaultValueForInitialization. EndListChildren replaces it through the out parameter
        /// when it returns normally. If the End call throws, this array is never built. The result
        /// layout is CatalogItems at index 0 and ServerInfoHeader at index 1, and
        /// ListChildrenCompletedEventArgs receives it as e.Results, so reordering changes what the
        /// args see at each index.
        /// </summary>
        private object[] EndListChildrenOperation(System.IAsyncResult result) {
            CatalogItem[] CatalogItems = base.GetDefaultValueForInitialization<CatalogItem[]>();
            ServerInfoHeader ServerInfoHeader = this.EndListChildren(result, out CatalogItems);
            return new object[] {
                    CatalogItems,
                    ServerInfoHeader};
        }
        
        /// <summary>
        /// Same completion pattern as MoveItem, with the same behaviour: with no
        /// ListChildrenCompleted handler, the result is not delivered anywhere.
        /// </summary>
        private void RaiseListChildrenCompleted(object state) {
            if ((this.ListChildrenCompleted != null)) {
                ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.ListChildrenCompleted(this, new ListChildrenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListChildrenAsync(string Item, bool Recursive) {
            this.ListChildrenAsync(Item, Recursive, null);
        }
        
        /// <summary>
        /// Recursive is boxed into the argument array here. After the first call, each ListChildren
        /// call on this client reuses the cached begin, end and completion delegates.
        /// </summary>
        public void ListChildrenAsync(string Item, bool Recursive, object userState) {
            if ((this.onBeginListChildrenDelegate == null)) {
                this.onBeginListChildrenDelegate = new BeginOperationDelegate(this.BeginListChildrenOperation);
            }
            if ((this.onEndListChildrenDelegate == null)) {
                this.onEndListChildrenDelegate = new EndOperationDelegate(this.EndListChildrenOperation);
            }
            if ((this.onListChildrenCompletedDelegate == null)) {
                this.onListChildrenCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseListChildrenCompleted);
            }
            // Item goes in slot 0 and Recursive in slot 1, matching the indexes read in
            // BeginListChildrenOperation.
            base.InvokeAsync(this.onBeginListChildrenDelegate, new object[] {
                        Item,
                        Recursive}, this.onEndListChildrenDelegate, this.onListChildrenCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ListDependentItemsResponse ReportingService2005Soap.ListDependentItems(ListDependentItemsRequest request) {
            return base.Channel.ListDependentItems(request);
        }
        
        /// <summary>
        /// Same request and response split as ListChildren but with only an item path and no
        /// Recursive flag. The response's CatalogItems goes to the out parameter and its
        /// ServerInfoHeader is returned.
        /// </summary>
        public ServerInfoHeader ListDependentItems(string Item, out CatalogItem[] CatalogItems) {
            ListDependentItemsRequest inValue = new ListDependentItemsRequest();
            inValue.Item = Item;
            ListDependentItemsResponse retVal = ((ReportingService2005Soap)(this)).ListDependentItems(inValue);
            CatalogItems = retVal.CatalogItems;
            return retVal.ServerInfoHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginListDependentItems(ListDependentItemsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListDependentItems(request, callback, asyncState);
        }
        
        /// <summary>
        /// Starts the asynchronous form from a single path argument. It must be paired with
        /// EndListDependentItems on this client.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginListDependentItems(string Item, System.AsyncCallback callback, object asyncState) {
            ListDependentItemsRequest inValue = new ListDependentItemsRequest();
            inValue.Item = Item;
            return ((ReportingService2005Soap)(this)).BeginListDependentItems(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ListDependentItemsResponse ReportingService2005Soap.EndListDependentItems(System.IAsyncResult result) {
            return base.Channel.EndListDependentItems(result);
        }
        
        /// <summary>
        /// Completes the call and unpacks it the same way as the synchronous form.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndListDependentItems(System.IAsyncResult result, out CatalogItem[] CatalogItems) {
            ListDependentItemsResponse retVal = ((ReportingService2005Soap)(this)).EndListDependentItems(result);
            CatalogItems = retVal.CatalogItems;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Single-element argument array: index 0 holds Item, exactly as ListDependentItemsAsync
        /// builds it.
        /// </summary>
        private System.IAsyncResult BeginListDependentItemsOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Item = ((string)(inValues[0]));
            return BeginListDependentItems(Item, callback, asyncState);
        }
        
        /// <summary>
        /// Result layout matches ListChildren: CatalogItems at index 0 and ServerInfoHeader at
        /// index 1. The starting null is replaced by the out argument on a normal return.
        /// </summary>
        private object[] EndListDependentItemsOperation(System.IAsyncResult result) {
            CatalogItem[] CatalogItems = base.GetDefaultValueForInitialization<CatalogItem[]>();
            ServerInfoHeader ServerInfoHeader = this.EndListDependentItems(result, out CatalogItems);
            return new object[] {
                    CatalogItems,
                    ServerInfoHeader};
        }
        
        /// <summary>
        /// Delivers the results only when ListDependentItemsCompleted has subscribers.
        /// </summary>
        private void RaiseListDependentItemsCompleted(object state) {
            if ((this.ListDependentItemsCompleted != null)) {
                ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.ListDependentItemsCompleted(this, new ListDependentItemsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListDependentItemsAsync(string Item) {
            this.ListDependentItemsAsync(Item, null);
        }
        
        /// <summary>
        /// Lazily creates and caches the three delegates for this operation, then starts it with a
        /// one-element argument array.
        /// </summary>
        public void ListDependentItemsAsync(string Item, object userState) {
            if ((this.onBeginListDependentItemsDelegate == null)) {
                this.onBeginListDependentItemsDelegate = new BeginOperationDelegate(this.BeginListDependentItemsOperation);
            }
            if ((this.onEndListDependentItemsDelegate == null)) {
                this.onEndListDependentItemsDelegate = new EndOperationDelegate(this.EndListDependentItemsOperation);
            }
            if ((this.onListDependentItemsCompletedDelegate == null)) {
                this.onListDependentItemsCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseListDependentItemsCompleted);
            }
            base.InvokeAsync(this.onBeginListDependentItemsDelegate, new object[] {
                        Item}, this.onEndListDependentItemsDelegate, this.onListDependentItemsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPropertiesResponse ReportingService2005Soap.GetProperties(GetPropertiesRequest request) {
            return base.Channel.GetProperties(request);
        }
        
        /// <summary>
        /// ItemNamespaceHeader, Item and Properties all go into the request message. The response's
        /// Values array comes back through the out parameter and the ServerInfoHeader is the return
        /// value.
        /// </summary>
        public ServerInfoHeader GetProperties(ItemNamespaceHeader ItemNamespaceHeader, string Item, Property[] Properties, out Property[] Values) {
            GetPropertiesRequest inValue = new GetPropertiesRequest();
            inValue.ItemNamespaceHeader = ItemNamespaceHeader;
            inValue.Item = Item;
            inValue.Properties = Properties;
            GetPropertiesResponse retVal = ((ReportingService2005Soap)(this)).GetProperties(inValue);
            Values = retVal.Values;
            return retVal.ServerInfoHeader;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginGetProperties(GetPropertiesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProperties(request, callback, asyncState);
        }
        
        /// <summary>
        /// Starts GetProperties asynchronously with the same three request fields as the
        /// synchronous form. It must be completed with EndGetProperties.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetProperties(ItemNamespaceHeader ItemNamespaceHeader, string Item, Property[] Properties, System.AsyncCallback callback, object asyncState) {
            GetPropertiesRequest inValue = new GetPropertiesRequest();
            inValue.ItemNamespaceHeader = ItemNamespaceHeader;
            inValue.Item = Item;
            inValue.Properties = Properties;
            return ((ReportingService2005Soap)(this)).BeginGetProperties(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPropertiesResponse ReportingService2005Soap.EndGetProperties(System.IAsyncResult result) {
            return base.Channel.EndGetProperties(result);
        }
        
        /// <summary>
        /// Hands the response's Values array to the out parameter and returns the header.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetProperties(System.IAsyncResult result, out Property[] Values) {
            GetPropertiesResponse retVal = ((ReportingService2005Soap)(this)).EndGetProperties(result);
            Values = retVal.Values;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Casting a null array slot to Property[] yields null without error. A null Properties
        /// value given to GetPropertiesAsync therefore reaches the request as null instead of
        /// failing here.
        /// </summary>
        private System.IAsyncResult BeginGetPropertiesOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ItemNamespaceHeader ItemNamespaceHeader = ((ItemNamespaceHeader)(inValues[0]));
            string Item = ((string)(inValues[1]));
            Property[] Properties = ((Property[])(inValues[2]));
            return BeginGetProperties(ItemNamespaceHeader, Item, Properties, callback, asyncState);
        }
        
        /// <summary>
        /// Values starts as null and is set by EndGetProperties. The result layout is Values at
        /// index 0 and ServerInfoHeader at index 1.
        /// </summary>
        private object[] EndGetPropertiesOperation(System.IAsyncResult result) {
            Property[] Values = base.GetDefaultValueForInitialization<Property[]>();
            ServerInfoHeader ServerInfoHeader = this.EndGetProperties(result, out Values);
            return new object[] {
                    Values,
                    ServerInfoHeader};
        }
        
        /// <summary>
        /// Raises GetPropertiesCompleted only when a handler is attached. UserState carries
        /// whatever was passed to GetPropertiesAsync.
        /// </summary>
        private void RaiseGetPropertiesCompleted(object state) {
            if ((this.GetPropertiesCompleted != null)) {
                ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPropertiesCompleted(this, new GetPropertiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetPropertiesAsync(ItemNamespaceHeader ItemNamespaceHeader, string Item, Property[] Properties) {
            this.GetPropertiesAsync(ItemNamespaceHeader, Item, Properties, null);
        }
        
        /// <summary>
        /// The array order ItemNamespaceHeader, Item, Properties must stay in step with slots 0, 1
        /// and 2 in BeginGetPropertiesOperation.
        /// </summary>
        public void GetPropertiesAsync(ItemNamespaceHeader ItemNamespaceHeader, string Item, Property[] Properties, object userState) {
            if ((this.onBeginGetPropertiesDelegate == null)) {
                this.onBeginGetPropertiesDelegate = new BeginOperationDelegate(this.BeginGetPropertiesOperation);
            }
            if ((this.onEndGetPropertiesDelegate == null)) {
                this.onEndGetPropertiesDelegate = new EndOperationDelegate(this.EndGetPropertiesOperation);
            }
            if ((this.onGetPropertiesCompletedDelegate == null)) {
                this.onGetPropertiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseGetPropertiesCompleted);
            }
            base.InvokeAsync(this.onBeginGetPropertiesDelegate, new object[] {
                        ItemNamespaceHeader,
                        Item,
                        Properties}, this.onEndGetPropertiesDelegate, this.onGetPropertiesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetPropertiesResponse ReportingService2005Soap.SetProperties(SetPropertiesRequest request) {
            return base.Channel.SetProperties(request);
        }

        /// <summary>
        /// SetProperties has no out parameters, so the response is reduced to its ServerInfoHeader
        /// in a single expression.
        /// </summary>
        public ServerInfoHeader SetProperties(BatchHeader BatchHeader, string Item, Property[] Properties) {
            SetPropertiesRequest inValue = new SetPropertiesRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Item = Item;
            inValue.Properties = Properties;
            return ((ReportingService2005Soap)(this)).SetProperties(inValue).ServerInfoHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginSetProperties(SetPropertiesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetProperties(request, callback, asyncState);
        }
        
        /// <summary>
        /// Builds the same three-field request as the synchronous form and starts it on the
        /// channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetProperties(BatchHeader BatchHeader, string Item, Property[] Properties, System.AsyncCallback callback, object asyncState) {
            SetPropertiesRequest inValue = new SetPropertiesRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Item = Item;
            inValue.Properties = Properties;
            return ((ReportingService2005Soap)(this)).BeginSetProperties(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetPropertiesResponse ReportingService2005Soap.EndSetProperties(System.IAsyncResult result) {
            return base.Channel.EndSetProperties(result);
        }
        
        /// <summary>
        /// Completes the call and keeps only the ServerInfoHeader.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndSetProperties(System.IAsyncResult result) {
            SetPropertiesResponse retVal = ((ReportingService2005Soap)(this)).EndSetProperties(result);
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Three slots, read in the order SetPropertiesAsync writes them: BatchHeader, Item,
        /// Properties.
        /// </summary>
        private System.IAsyncResult BeginSetPropertiesOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string Item = ((string)(inValues[1]));
            Property[] Properties = ((Property[])(inValues[2]));
            return BeginSetProperties(BatchHeader, Item, Properties, callback, asyncState);
        }
        
        /// <summary>
        /// One-element results array holding the ServerInfoHeader.
        /// </summary>
        private object[] EndSetPropertiesOperation(System.IAsyncResult result) {
            ServerInfoHeader ServerInfoHeader = this.EndSetProperties(result);
            return new object[] {
                    ServerInfoHeader};
        }
        
        private void RaiseSetPropertiesCompleted(object state) {
            if ((this.SetPropertiesCompleted != null)) {
                ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.SetPropertiesCompleted(this, new SetPropertiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void SetPropertiesAsync(BatchHeader BatchHeader, string Item, Property[] Properties) {
            this.SetPropertiesAsync(BatchHeader, Item, Properties, null);
        }
        
        /// <summary>
        /// Same lazy delegate caching as the other ...Async methods. The completion comes back
        /// through SetPropertiesCompleted.
        /// </summary>
        public void SetPropertiesAsync(BatchHeader BatchHeader, string Item, Property[] Properties, object userState) {
            if ((this.onBeginSetPropertiesDelegate == null)) {
                this.onBeginSetPropertiesDelegate = new BeginOperationDelegate(this.BeginSetPropertiesOperation);
            }
            if ((this.onEndSetPropertiesDelegate == null)) {
                this.onEndSetPropertiesDelegate = new EndOperationDelegate(this.EndSetPropertiesOperation);
            }
            if ((this.onSetPropertiesCompletedDelegate == null)) {
                this.onSetPropertiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseSetPropertiesCompleted);
            }
            base.InvokeAsync(this.onBeginSetPropertiesDelegate, new object[] {
                        BatchHeader,
                        Item,
                        Properties}, this.onEndSetPropertiesDelegate, this.onSetPropertiesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetItemTypeResponse ReportingService2005Soap.GetItemType(GetItemTypeRequest request) {
            return base.Channel.GetItemType(request);
        }
        
        /// <summary>
        /// Type is an enum, a value type, so on a normal return the out parameter holds whatever
        /// value the response carried in its Type field.
        /// </summary>
        public ServerInfoHeader GetItemType(string Item, out ItemTypeEnum Type) {
            GetItemTypeRequest inValue = new GetItemTypeRequest();
            inValue.Item = Item;
            GetItemTypeResponse retVal = ((ReportingService2005Soap)(this)).GetItemType(inValue);
            Type = retVal.Type;
            return retVal.ServerInfoHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginGetItemType(GetItemTypeRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetItemType(request, callback, asyncState);
        }
        
        /// <summary>
        /// Starts GetItemType asynchronously. The matching EndGetItemType gives back the enum
        /// through an out parameter.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetItemType(string Item, System.AsyncCallback callback, object asyncState) {
            GetItemTypeRequest inValue = new GetItemTypeRequest();
            inValue.Item = Item;
            return ((ReportingService2005Soap)(this)).BeginGetItemType(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetItemTypeResponse ReportingService2005Soap.EndGetItemType(System.IAsyncResult result) {
            return base.Channel.EndGetItemType(result);
        }
        
        /// <summary>
        /// Copies the response's Type into the out parameter and returns the header.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndGetItemType(System.IAsyncResult result, out ItemTypeEnum Type) {
            GetItemTypeResponse retVal = ((ReportingService2005Soap)(this)).EndGetItemType(result);
            Type = retVal.Type;
            return retVal.ServerInfoHeader;
        }
        
        private System.IAsyncResult BeginGetItemTypeOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Item = ((string)(inValues[0]));
            return BeginGetItemType(Item, callback, asyncState);
        }
        
        /// <summary>
        /// GetDefaultValueForInitialization&lt;ItemTypeEnum&gt; gives default(ItemTypeEnum), the
        /// enum value with underlying number 0, which EndGetItemType then overwrites. The enum is
        /// boxed into the results array at index 0, with ServerInfoHeader at index 1.
        /// </summary>
        private object[] EndGetItemTypeOperation(System.IAsyncResult result) {
            ItemTypeEnum Type = base.GetDefaultValueForInitialization<ItemTypeEnum>();
            ServerInfoHeader ServerInfoHeader = this.EndGetItemType(result, out Type);
            return new object[] {
                    Type,
                    ServerInfoHeader};
        }
        
        /// <summary>
        /// Posts GetItemTypeCompleted only if a handler is attached.
        /// </summary>
        private void RaiseGetItemTypeCompleted(object state) {
            if ((this.GetItemTypeCompleted != null)) {
                ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetItemTypeCompleted(this, new GetItemTypeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetItemTypeAsync(string Item) {
            this.GetItemTypeAsync(Item, null);
        }
        
        /// <summary>
        /// Caches the delegates on first use and starts the call with a one-element argument array.
        /// </summary>
        public void GetItemTypeAsync(string Item, object userState) {
            if ((this.onBeginGetItemTypeDelegate == null)) {
                this.onBeginGetItemTypeDelegate = new BeginOperationDelegate(this.BeginGetItemTypeOperation);
            }
            if ((this.onEndGetItemTypeDelegate == null)) {
                this.onEndGetItemTypeDelegate = new EndOperationDelegate(this.EndGetItemTypeOperation);
            }
            if ((this.onGetItemTypeCompletedDelegate == null)) {
                this.onGetItemTypeCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseGetItemTypeCompleted);
            }
            base.InvokeAsync(this.onBeginGetItemTypeDelegate, new object[] {
                        Item}, this.onEndGetItemTypeDelegate, this.onGetItemTypeCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateFolderResponse ReportingService2005Soap.CreateFolder(CreateFolderRequest request) {
            return base.Channel.CreateFolder(request);
        }
        
        /// <summary>
        /// Folder and Parent are separate string fields in the request, and Properties is sent with
        /// them. The response is reduced to its ServerInfoHeader.
        /// </summary>
        public ServerInfoHeader CreateFolder(BatchHeader BatchHeader, string Folder, string Parent, Property[] Properties) {
            CreateFolderRequest inValue = new CreateFolderRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Folder = Folder;
            inValue.Parent = Parent;
            inValue.Properties = Properties;
            return ((ReportingService2005Soap)(this)).CreateFolder(inValue).ServerInfoHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginCreateFolder(CreateFolderRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateFolder(request, callback, asyncState);
        }
        
        /// <summary>
        /// Starts CreateFolder asynchronously with the same four request fields.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateFolder(BatchHeader BatchHeader, string Folder, string Parent, Property[] Properties, System.AsyncCallback callback, object asyncState) {
            CreateFolderRequest inValue = new CreateFolderRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Folder = Folder;
            inValue.Parent = Parent;
            inValue.Properties = Properties;
            return ((ReportingService2005Soap)(this)).BeginCreateFolder(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateFolderResponse ReportingService2005Soap.EndCreateFolder(System.IAsyncResult result) {
            return base.Channel.EndCreateFolder(result);
        }
        
        /// <summary>
        /// Completes the call and returns only the header from the response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndCreateFolder(System.IAsyncResult result) {
            CreateFolderResponse retVal = ((ReportingService2005Soap)(this)).EndCreateFolder(result);
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Four slots: BatchHeader at 0, Folder at 1, Parent at 2, Properties at 3. Folder and
        /// Parent are both strings, so swapping them in CreateFolderAsync would pass every cast and
        /// still send each value in the other field.
        /// </summary>
        private System.IAsyncResult BeginCreateFolderOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string Folder = ((string)(inValues[1]));
            string Parent = ((string)(inValues[2]));
            Property[] Properties = ((Property[])(inValues[3]));
            return BeginCreateFolder(BatchHeader, Folder, Parent, Properties, callback, asyncState);
        }
        
        /// <summary>
        /// Results array with the ServerInfoHeader alone at index 0.
        /// </summary>
        private object[] EndCreateFolderOperation(System.IAsyncResult result) {
            ServerInfoHeader ServerInfoHeader = this.EndCreateFolder(result);
            return new object[] {
                    ServerInfoHeader};
        }
        
        /// <summary>
        /// Raises CreateFolderCompleted only when a handler is present.
        /// </summary>
        private void RaiseCreateFolderCompleted(object state) {
            if ((this.CreateFolderCompleted != null)) {
                ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateFolderCompleted(this, new CreateFolderCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateFolderAsync(BatchHeader BatchHeader, string Folder, string Parent, Property[] Properties) {
            this.CreateFolderAsync(BatchHeader, Folder, Parent, Properties, null);
        }
        
        public void CreateFolderAsync(BatchHeader BatchHeader, string Folder, string Parent, Property[] Properties, object userState) {
            if ((this.onBeginCreateFolderDelegate == null)) {
                this.onBeginCreateFolderDelegate = new BeginOperationDelegate(this.BeginCreateFolderOperation);
            }
            if ((this.onEndCreateFolderDelegate == null)) {
                this.onEndCreateFolderDelegate = new EndOperationDelegate(this.EndCreateFolderOperation);
            }
            if ((this.onCreateFolderCompletedDelegate == null)) {
                this.onCreateFolderCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseCreateFolderCompleted);
            }
            // The order here must match the indexes in BeginCreateFolderOperation.
            base.InvokeAsync(this.onBeginCreateFolderDelegate, new object[] {
                        BatchHeader,
                        Folder,
                        Parent,
                        Properties}, this.onEndCreateFolderDelegate, this.onCreateFolderCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateReportResponse ReportingService2005Soap.CreateReport(CreateReportRequest request) {
            return base.Channel.CreateReport(request);
        }

        /// <summary>
        /// The widest request in this set: Definition is a byte array, placed in the request as the
        /// reference passed in, and Overwrite is a bool. Warnings returned by the service come back
        /// through the out parameter, alongside the ServerInfoHeader return value.
        /// </summary>
        public ServerInfoHeader CreateReport(BatchHeader BatchHeader, string Report, string Parent, bool Overwrite, byte[] Definition, Property[] Properties, out Warning[] Warnings) {
            CreateReportRequest inValue = new CreateReportRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.Parent = Parent;
            inValue.Overwrite = Overwrite;
            inValue.Definition = Definition;
            inValue.Properties = Properties;
            CreateReportResponse retVal = ((ReportingService2005Soap)(this)).CreateReport(inValue);
            Warnings = retVal.Warnings;
            return retVal.ServerInfoHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginCreateReport(CreateReportRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateReport(request, callback, asyncState);
        }
        
        /// <summary>
        /// Starts CreateReport asynchronously with the same six request fields. It must be
        /// completed with EndCreateReport.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateReport(BatchHeader BatchHeader, string Report, string Parent, bool Overwrite, byte[] Definition, Property[] Properties, System.AsyncCallback callback, object asyncState) {
            CreateReportRequest inValue = new CreateReportRequest();
            inValue.BatchHeader = BatchHeader;
            inValue.Report = Report;
            inValue.Parent = Parent;
            inValue.Overwrite = Overwrite;
            inValue.Definition = Definition;
            inValue.Properties = Properties;
            return ((ReportingService2005Soap)(this)).BeginCreateReport(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateReportResponse ReportingService2005Soap.EndCreateReport(System.IAsyncResult result) {
            return base.Channel.EndCreateReport(result);
        }
        
        /// <summary>
        /// Hands the response's Warnings to the out parameter and returns the header.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ServerInfoHeader EndCreateReport(System.IAsyncResult result, out Warning[] Warnings) {
            CreateReportResponse retVal = ((ReportingService2005Soap)(this)).EndCreateReport(result);
            Warnings = retVal.Warnings;
            return retVal.ServerInfoHeader;
        }
        
        /// <summary>
        /// Six slots: Overwrite at 3 is unboxed to bool and Definition at 4 is cast to byte[].
        /// Report and Parent at 1 and 2 are both strings, so their order in CreateReportAsync must
        /// not drift.
        /// </summary>
        private System.IAsyncResult BeginCreateReportOperation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BatchHeader BatchHeader = ((BatchHeader)(inValues[0]));
            string Report = ((string)(inValues[1]));
            string Parent = ((string)(inValues[2]));
            bool Overwrite = ((bool)(inValues[3]));
            byte[] Definition = ((byte[])(inValues[4]));
            Property[] Properties = ((Property[])(inValues[5]));
            return BeginCreateReport(BatchHeader, Report, Parent, Overwrite, Definition, Properties, callback, asyncState);
        }
        
        /// <summary>
        /// Warnings starts as null and is replaced by EndCreateReport. The result layout is
        /// Warnings at index 0 and ServerInfoHeader at index 1.
        /// </summary>
        private object[] EndCreateReportOperation(System.IAsyncResult result) {
            Warning[] Warnings = base.GetDefaultValueForInitialization<Warning[]>();
            ServerInfoHeader ServerInfoHeader = this.EndCreateReport(result, out Warnings);
            return new object[] {
                    Warnings,
                    ServerInfoHeader};
        }
        
        /// <summary>
        /// With no CreateReportCompleted subscriber, the warnings and any error from the call are
        /// not delivered anywhere.
        /// </summary>
        private void RaiseCreateReportCompleted(object state) {
            if ((this.CreateReportCompleted != null)) {
                ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs e = ((ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateReportCompleted(this, new CreateReportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateReportAsync(BatchHeader BatchHeader, string Report, string Parent, bool Overwrite, byte[] Definition, Property[] Properties) {
            this.CreateReportAsync(BatchHeader, Report, Parent, Overwrite, Definition, Properties, null);
        }
        
        /// <summary>
        /// Boxes Overwrite and packs all six arguments into the order BeginCreateReportOperation
        /// expects, after creating any missing cached delegates.
        /// </summary>
        public void CreateReportAsync(BatchHeader BatchHeader, string Report, string Parent, bool Overwrite, byte[] Definition, Property[] Properties, object userState) {
            if ((this.onBeginCreateReportDelegate == null)) {
                this.onBeginCreateReportDelegate = new BeginOperationDelegate(this.BeginCreateReportOperation);
            }
            if ((this.onEndCreateReportDelegate == null)) {
                this.onEndCreateReportDelegate = new EndOperationDelegate(this.EndCreateReportOperation);
            }
            if ((this.onCreateReportCompletedDelegate == null)) {
                this.onCreateReportCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseCreateReportCompleted);
            }
            base.InvokeAsync(this.onBeginCreateReportDelegate, new object[] {
                        BatchHeader,
                        Report,
                        Parent,
                        Overwrite,
                        Definition,
                        Properties}, this.onEndCreateReportDelegate, this.onCreateReportCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetReportDefinitionResponse ReportingService2005Soap.GetReportDefinition(GetReportDefinitionRequest request) {
            return base.Channel.GetReportDefinition(request);
        }
        
        /// <summary>
        /// Only the report path is sent. The definition bytes come back through the out parameter
        /// and the ServerInfoHeader is returned.
        /// </summary>
        public ServerInfoHeader GetReportDefinition(string Report, out byte[] Definition) {
            GetReportDefinitionRequest inValue = new GetReportDefinitionRequest();
            inValue.Report = Report;
            GetReportDefinitionResponse retVal = ((ReportingService2005Soap)(this)).GetReportDefinition(inValue);
            Definition = retVal.Definition;
            return retVal.ServerInfoHeader;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportingService2005Soap.BeginGetReportDefinition(GetReportDefinitionRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReportDefinition(request, callback, asyncState);
        }
        
        /// <summary>
        /// Starts the asynchronous GetReportDefinition with a request holding just the report path.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetReportDefinition(string Report, System.AsyncCallback callback, object asyncState) {
            GetReportDefinitionRequest inValue = new GetReportDefinitionRequest();
            inValue.Report = Report;
            return ((ReportingService2005Soap)(this)).BeginGetReportDefinition(inValue, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call and returns the whole GetReportDefinitionResponse, including
        /// its Definition bytes and ServerInfoHeader.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetReportDefinitionResponse ReportingService2005Soap.EndGetReportDefinition(System.IAsyncResult result) {
            return base.Channel.EndGetReportDefinition(result);
        }
    }
}
