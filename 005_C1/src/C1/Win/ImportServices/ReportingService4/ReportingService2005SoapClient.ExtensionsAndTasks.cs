/*
 * Wraps a SOAP reporting service contract and offers each operation in three forms: a blocking
 * call, a Begin/End pair, and an event-based Async call that raises a Completed event. Each public
 * method builds the request message from plain arguments and sends it through an interface cast to
 * an explicit member. That member forwards the message to the WCF channel held by ClientBase, and
 * the response is split into a returned ServerInfoHeader plus any out array. For the event-based
 * path, each operation lazily caches three delegates in fields and hands them to
 * ClientBase.InvokeAsync, which calls the InvokeBegin method, then the Pack method, then the Raise
 * method. Positions in the object arrays link these steps, so they must agree across all three.
 */
namespace C1.Win.ImportServices.ReportingService4 {
	using System.ServiceModel;

	public partial class ReportingService2005SoapClient : System.ServiceModel.ClientBase<ReportingService2005Soap>, ReportingService2005Soap {

		/// <summary>
		/// End step of the event-based ValidateExtensionSettings call: InvokeAsync hands it the
		/// IAsyncResult, and the array it returns becomes Results in the completed event args, with
		/// the parameters at index 0 and the header at index 1.
		/// </summary>
		private object[] PackValidateExtensionSettingsResult(System.IAsyncResult result) {
			// Starts from the base class's default value for the array type; the End call below
			// assigns the out argument, replacing that value before it is returned.
			ExtensionParameter[]                     parameters = this.GetDefaultValueForInitialization<ExtensionParameter[]>();
			ServerInfoHeader                         serverInfoHeader = EndValidateExtensionSettings(result, out parameters);
			return new object[] {parameters, serverInfoHeader};
		}

		/// <summary>
		/// Completion callback given to InvokeAsync as a SendOrPostCallback; its state is the
		/// InvokeAsyncCompletedEventArgs that ClientBase builds once the end step has run or
		/// failed.
		/// </summary>
		private void RaiseValidateExtensionSettingsCompleted(object state) {
			// With no subscriber the method ends here, so the results and any Error are dropped
			// rather than thrown to anyone.
			if ((this.ValidateExtensionSettingsCompleted != null)) {
				System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs args = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
				// Copies Results, Error, Cancelled and UserState into the operation's own args
				// type, so a handler reads exactly the array the Pack method produced.
				ValidateExtensionSettingsCompleted(this, new ValidateExtensionSettingsCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
			}
		}

		/// <remarks/>
		public void ValidateExtensionSettingsAsync(string Extension, ParameterValueOrFieldReference[] ParameterValues) {
			// Passes a null user state; callers who need to tell overlapping calls apart in the
			// Completed handler use the overload that takes userState.
			this.ValidateExtensionSettingsAsync(Extension, ParameterValues, null);
		}

		/// <remarks/>
		public void ValidateExtensionSettingsAsync(string Extension, ParameterValueOrFieldReference[] ParameterValues, object userState) {
			// The three delegates are created on the first call and kept in fields, so later calls
			// on the same client reuse the same instances instead of allocating new ones.
			if ((this.validateExtensionSettingsBeginDelegate == null)) {
				this.validateExtensionSettingsBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeValidateExtensionSettingsBegin);
			}

			if ((this.validateExtensionSettingsEndDelegate == null)) {
				this.validateExtensionSettingsEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.PackValidateExtensionSettingsResult);
			}

			if ((this.validateExtensionSettingsCompletedDelegate == null)) {
				this.validateExtensionSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseValidateExtensionSettingsCompleted);
			}

			// This array, Extension at index 0 and ParameterValues at index 1, is the inValues
			// that InvokeAsync passes to the begin delegate, so its positions fix what each index
			// means there.
			this.InvokeAsync(this.validateExtensionSettingsBeginDelegate, new object[] {
				Extension,
				ParameterValues}, this.validateExtensionSettingsEndDelegate, this.validateExtensionSettingsCompletedDelegate, userState);
		}

		/// <summary>
		/// Explicit interface member, reachable only through a ReportingService2005Soap reference:
		/// it sends the request message unchanged over the channel held by ClientBase and returns
		/// the raw response message.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		ListSubscriptionsResponse ReportingService2005Soap.ListSubscriptions(ListSubscriptionsRequest request) {
			return base.Channel.ListSubscriptions(request);
		}

		/// <remarks/>
		public ServerInfoHeader ListSubscriptions(string Report, string Owner, out Subscription[] SubscriptionItems) {
			// Packs the two plain arguments into the request message that the contract method
			// takes.
			ListSubscriptionsRequest                 request = new ListSubscriptionsRequest();
			request.Report = Report;
			request.Owner = Owner;
			// The cast is required because the message-taking overload is implemented explicitly;
			// without it the call cannot reach that member, since the public ListSubscriptions has
			// a different signature.
			ListSubscriptionsResponse                response = ((ReportingService2005Soap)(this)).ListSubscriptions(request);
			// The response carries the list and the header separately; the list leaves through the
			// out parameter and the header is the return value.
			SubscriptionItems = response.SubscriptionItems;
			return response.ServerInfoHeader;
		}

		/// <summary>
		/// Starts the channel call; the IAsyncResult it returns must later be passed to
		/// EndListSubscriptions to get the response.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult ReportingService2005Soap.BeginListSubscriptions(ListSubscriptionsRequest request, System.AsyncCallback callback, object asyncState) {
			return base.Channel.BeginListSubscriptions(request, callback, asyncState);
		}

		/// <remarks/>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginListSubscriptions(string Report, string Owner, System.AsyncCallback callback, object asyncState) {
			// Builds the same request as the blocking ListSubscriptions, so both paths send
			// identical messages for the same arguments.
			ListSubscriptionsRequest request = new ListSubscriptionsRequest();
			request.Report = Report;
			request.Owner = Owner;
			return ((ReportingService2005Soap)(this)).BeginListSubscriptions(request, callback, asyncState);
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		ListSubscriptionsResponse ReportingService2005Soap.EndListSubscriptions(System.IAsyncResult result) {
			return base.Channel.EndListSubscriptions(result);
		}

		/// <remarks/>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public ServerInfoHeader EndListSubscriptions(System.IAsyncResult result, out Subscription[] SubscriptionItems) {
			// Must receive the IAsyncResult from the matching Begin call; the response is then
			// split into out array and returned header just as in the blocking call.
			ListSubscriptionsResponse                response = ((ReportingService2005Soap)(this)).EndListSubscriptions(result);
			SubscriptionItems = response.SubscriptionItems;
			return response.ServerInfoHeader;
		}

		/// <summary>
		/// Begin delegate for ListSubscriptionsAsync: InvokeAsync passes the array built there, so
		/// ListSubscriptionsAsync("r", "o") arrives here as {"r", "o"}, with index 0 the report and
		/// index 1 the owner.
		/// </summary>
		private System.IAsyncResult InvokeBeginListSubscriptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
			string                                   report = ((string)(inValues[0]));
			string                                   owner = ((string)(inValues[1]));
			return this.BeginListSubscriptions(report, owner, callback, asyncState);
		}

		/// <summary>
		/// End delegate: calls EndListSubscriptions and returns the items at index 0 and the header
		/// at index 1, the layout ListSubscriptionsCompletedEventArgs receives as Results.
		/// </summary>
		private object[] PackListSubscriptionsResult(System.IAsyncResult result) {
			// Initial value only; the out argument of the End call replaces it.
			Subscription[]                           subscriptionItems = this.GetDefaultValueForInitialization<Subscription[]>();
			ServerInfoHeader                         serverInfoHeader = EndListSubscriptions(result, out subscriptionItems);
			return new object[] {subscriptionItems, serverInfoHeader};
		}

		/// <summary>
		/// Runs when InvokeAsync has finished the operation; it does nothing unless a handler is
		/// attached to ListSubscriptionsCompleted.
		/// </summary>
		private void RaiseListSubscriptionsCompleted(object state) {
			if ((this.ListSubscriptionsCompleted != null)) {
				System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs args = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
				ListSubscriptionsCompleted(this, new ListSubscriptionsCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
			}
		}

		/// <remarks/>
		public void ListSubscriptionsAsync(string Report, string Owner) {
			// Convenience overload that passes a null user state.
			this.ListSubscriptionsAsync(Report, Owner, null);
		}

		/// <remarks/>
		public void ListSubscriptionsAsync(string Report, string Owner, object userState) {
			// Caches the begin, end and completed delegates for this operation on first use; every
			// later call reuses them.
			if ((this.listSubscriptionsBeginDelegate == null)) {
				this.listSubscriptionsBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginListSubscriptions);
			}

			if ((this.listSubscriptionsEndDelegate == null)) {
				this.listSubscriptionsEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.PackListSubscriptionsResult);
			}

			if ((this.listSubscriptionsCompletedDelegate == null)) {
				this.listSubscriptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseListSubscriptionsCompleted);
			}

			// Report and Owner go in at indexes 0 and 1; changing this order without changing
			// InvokeBeginListSubscriptions would send the owner as the report.
			this.InvokeAsync(this.listSubscriptionsBeginDelegate, new object[] {
				Report,
				Owner}, this.listSubscriptionsEndDelegate, this.listSubscriptionsCompletedDelegate, userState);
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		ListSubscriptionsUsingDataSourceResponse ReportingService2005Soap.ListSubscriptionsUsingDataSource(ListSubscriptionsUsingDataSourceRequest request) {
			return base.Channel.ListSubscriptionsUsingDataSource(request);
		}

		/// <remarks/>
		public ServerInfoHeader ListSubscriptionsUsingDataSource(string DataSource, out Subscription[] SubscriptionItems) {
			// Only the data source is sent; the response yields a subscription list and a header,
			// just as ListSubscriptions does.
			ListSubscriptionsUsingDataSourceRequest  request = new ListSubscriptionsUsingDataSourceRequest();
			request.DataSource = DataSource;
			ListSubscriptionsUsingDataSourceResponse response = ((ReportingService2005Soap)(this)).ListSubscriptionsUsingDataSource(request);
			SubscriptionItems = response.SubscriptionItems;
			return response.ServerInfoHeader;
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult ReportingService2005Soap.BeginListSubscriptionsUsingDataSource(ListSubscriptionsUsingDataSourceRequest request, System.AsyncCallback callback, object asyncState) {
			return base.Channel.BeginListSubscriptionsUsingDataSource(request, callback, asyncState);
		}

		/// <remarks/>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginListSubscriptionsUsingDataSource(string DataSource, System.AsyncCallback callback, object asyncState) {
			ListSubscriptionsUsingDataSourceRequest  request = new ListSubscriptionsUsingDataSourceRequest();
			request.DataSource = DataSource;
			// The interface cast reaches the explicit Begin member, which starts the channel call;
			// the matching End must receive the returned IAsyncResult.
			return ((ReportingService2005Soap)(this)).BeginListSubscriptionsUsingDataSource(request, callback, asyncState);
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		ListSubscriptionsUsingDataSourceResponse ReportingService2005Soap.EndListSubscriptionsUsingDataSource(System.IAsyncResult result) {
			return base.Channel.EndListSubscriptionsUsingDataSource(result);
		}

		/// <remarks/>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public ServerInfoHeader EndListSubscriptionsUsingDataSource(System.IAsyncResult result, out Subscription[] SubscriptionItems) {
			// Splits the completed response into the out list and the returned header.
			ListSubscriptionsUsingDataSourceResponse response = ((ReportingService2005Soap)(this)).EndListSubscriptionsUsingDataSource(result);
			SubscriptionItems = response.SubscriptionItems;
			return response.ServerInfoHeader;
		}

		/// <summary>
		/// Reads the single data source string from index 0 of the array built in
		/// ListSubscriptionsUsingDataSourceAsync.
		/// </summary>
		private System.IAsyncResult InvokeBeginListSubscriptionsUsingDataSource(object[] inValues, System.AsyncCallback callback, object asyncState) {
			string                                   dataSource = ((string)(inValues[0]));
			return this.BeginListSubscriptionsUsingDataSource(dataSource, callback, asyncState);
		}

		/// <summary>
		/// Results layout for the completed event: subscriptions at index 0, header at index 1.
		/// </summary>
		private object[] PackListSubscriptionsUsingDataSourceResult(System.IAsyncResult result) {
			Subscription[]                           subscriptionItems = this.GetDefaultValueForInitialization<Subscription[]>();
			ServerInfoHeader                         serverInfoHeader = EndListSubscriptionsUsingDataSource(result, out subscriptionItems);
			return new object[] {subscriptionItems, serverInfoHeader};
		}

		private void RaiseListSubscriptionsUsingDataSourceCompleted(object state) {
			// The event is read only when completion runs, so a handler attached after the call
			// started still receives the result.
			if ((this.ListSubscriptionsUsingDataSourceCompleted != null)) {
				System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs args = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
				ListSubscriptionsUsingDataSourceCompleted(this, new ListSubscriptionsUsingDataSourceCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
			}
		}

		/// <remarks/>
		public void ListSubscriptionsUsingDataSourceAsync(string DataSource) {
			this.ListSubscriptionsUsingDataSourceAsync(DataSource, null);
		}

		/// <remarks/>
		public void ListSubscriptionsUsingDataSourceAsync(string DataSource, object userState) {
			// Delegates are created once per client instance and then reused.
			if ((this.listSubscriptionsUsingDataSourceBeginDelegate == null)) {
				this.listSubscriptionsUsingDataSourceBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginListSubscriptionsUsingDataSource);
			}

			if ((this.listSubscriptionsUsingDataSourceEndDelegate == null)) {
				this.listSubscriptionsUsingDataSourceEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.PackListSubscriptionsUsingDataSourceResult);
			}

			if ((this.listSubscriptionsUsingDataSourceCompletedDelegate == null)) {
				this.listSubscriptionsUsingDataSourceCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseListSubscriptionsUsingDataSourceCompleted);
			}

			// One-element inValues array holding only the data source.
			this.InvokeAsync(this.listSubscriptionsUsingDataSourceBeginDelegate, new object[] {
				DataSource}, this.listSubscriptionsUsingDataSourceEndDelegate, this.listSubscriptionsUsingDataSourceCompletedDelegate, userState);
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		ListExtensionsResponse ReportingService2005Soap.ListExtensions(ListExtensionsRequest request) {
			return base.Channel.ListExtensions(request);
		}

		/// <remarks/>
		public ServerInfoHeader ListExtensions(ExtensionTypeEnum ExtensionType, out Extension[] Extensions) {
			// The extension type enum is the only request field set.
			ListExtensionsRequest                    request = new ListExtensionsRequest();
			request.ExtensionType = ExtensionType;
			// Goes through the explicit interface member, which forwards the message to the
			// channel.
			ListExtensionsResponse                   response = ((ReportingService2005Soap)(this)).ListExtensions(request);
			Extensions = response.Extensions;
			return response.ServerInfoHeader;
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult ReportingService2005Soap.BeginListExtensions(ListExtensionsRequest request, System.AsyncCallback callback, object asyncState) {
			return base.Channel.BeginListExtensions(request, callback, asyncState);
		}

		/// <remarks/>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginListExtensions(ExtensionTypeEnum ExtensionType, System.AsyncCallback callback, object asyncState) {
			ListExtensionsRequest                    request = new ListExtensionsRequest();
			request.ExtensionType = ExtensionType;
			return ((ReportingService2005Soap)(this)).BeginListExtensions(request, callback, asyncState);
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		ListExtensionsResponse ReportingService2005Soap.EndListExtensions(System.IAsyncResult result) {
			return base.Channel.EndListExtensions(result);
		}

		/// <remarks/>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public ServerInfoHeader EndListExtensions(System.IAsyncResult result, out Extension[] Extensions) {
			// Must be given the IAsyncResult from BeginListExtensions; it splits the response into
			// the out extensions and the returned header.
			ListExtensionsResponse response = ((ReportingService2005Soap)(this)).EndListExtensions(result);
			Extensions = response.Extensions;
			return response.ServerInfoHeader;
		}

		private System.IAsyncResult InvokeBeginListExtensions(object[] inValues, System.AsyncCallback callback, object asyncState) {
			// Unboxes the enum that ListExtensionsAsync placed at index 0; the cast throws if that
			// slot holds a value of another type.
			ExtensionTypeEnum                        extensionType = ((ExtensionTypeEnum)(inValues[0]));
			return this.BeginListExtensions(extensionType, callback, asyncState);
		}

		/// <summary>
		/// Returns extensions at index 0 and the header at index 1 as the event args' Results.
		/// </summary>
		private object[] PackListExtensionsResult(System.IAsyncResult result) {
			Extension[]                              extensions = this.GetDefaultValueForInitialization<Extension[]>();
			ServerInfoHeader                         serverInfoHeader = EndListExtensions(result, out extensions);
			return new object[] {extensions, serverInfoHeader};
		}

		private void RaiseListExtensionsCompleted(object state) {
			// Skips raising when ListExtensionsCompleted has no handler.
			if ((this.ListExtensionsCompleted != null)) {
				System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs args = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
				ListExtensionsCompleted(this, new ListExtensionsCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
			}
		}

		/// <remarks/>
		public void ListExtensionsAsync(ExtensionTypeEnum ExtensionType) {
			// Null user state overload.
			this.ListExtensionsAsync(ExtensionType, null);
		}

		/// <remarks/>
		public void ListExtensionsAsync(ExtensionTypeEnum ExtensionType, object userState) {
			if ((this.listExtensionsBeginDelegate == null)) {
				this.listExtensionsBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginListExtensions);
			}

			if ((this.listExtensionsEndDelegate == null)) {
				this.listExtensionsEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.PackListExtensionsResult);
			}

			if ((this.listExtensionsCompletedDelegate == null)) {
				this.listExtensionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseListExtensionsCompleted);
			}

			// The enum is boxed into the object array at index 0 for InvokeBeginListExtensions.
			this.InvokeAsync(this.listExtensionsBeginDelegate, new object[] {
				ExtensionType}, this.listExtensionsEndDelegate, this.listExtensionsCompletedDelegate, userState);
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		ListEventsResponse ReportingService2005Soap.ListEvents(ListEventsRequest request) {
			return base.Channel.ListEvents(request);
		}

		/// <remarks/>
		public ServerInfoHeader ListEvents(out Event[] Events) {
			// No request fields are set; the empty request message is still sent and the response
			// supplies events and header.
			ListEventsRequest                        request = new ListEventsRequest();
			ListEventsResponse                       response = ((ReportingService2005Soap)(this)).ListEvents(request);
			Events = response.Events;
			return response.ServerInfoHeader;
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult ReportingService2005Soap.BeginListEvents(ListEventsRequest request, System.AsyncCallback callback, object asyncState) {
			return base.Channel.BeginListEvents(request, callback, asyncState);
		}

		/// <remarks/>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginListEvents(System.AsyncCallback callback, object asyncState) {
			// Same empty request as the blocking ListEvents.
			ListEventsRequest request = new ListEventsRequest();
			return ((ReportingService2005Soap)(this)).BeginListEvents(request, callback, asyncState);
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		ListEventsResponse ReportingService2005Soap.EndListEvents(System.IAsyncResult result) {
			return base.Channel.EndListEvents(result);
		}

		/// <remarks/>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public ServerInfoHeader EndListEvents(System.IAsyncResult result, out Event[] Events) {
			// Unpacks events into the out parameter and returns the header.
			ListEventsResponse response = ((ReportingService2005Soap)(this)).EndListEvents(result);
			Events = response.Events;
			return response.ServerInfoHeader;
		}

		/// <summary>
		/// ListEventsAsync passes null instead of an array, so this method must not index inValues.
		/// </summary>
		private System.IAsyncResult InvokeBeginListEvents(object[] inValues, System.AsyncCallback callback, object asyncState) {
			return this.BeginListEvents(callback, asyncState);
		}

		/// <summary>
		/// Events at index 0 and the header at index 1 form the Results array.
		/// </summary>
		private object[] PackListEventsResult(System.IAsyncResult result) {
			Event[]                                  events = this.GetDefaultValueForInitialization<Event[]>();
			ServerInfoHeader                         serverInfoHeader = EndListEvents(result, out events);
			return new object[] {events, serverInfoHeader};
		}

		private void RaiseListEventsCompleted(object state) {
			// No handler on ListEventsCompleted means the outcome is discarded.
			if ((this.ListEventsCompleted != null)) {
				System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs args = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
				ListEventsCompleted(this, new ListEventsCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
			}
		}

		/// <remarks/>
		public void ListEventsAsync() {
			// Null user state overload.
			this.ListEventsAsync(null);
		}

		/// <remarks/>
		public void ListEventsAsync(object userState) {
			if ((this.listEventsBeginDelegate == null)) {
				this.listEventsBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginListEvents);
			}

			if ((this.listEventsEndDelegate == null)) {
				this.listEventsEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.PackListEventsResult);
			}

			if ((this.listEventsCompletedDelegate == null)) {
				this.listEventsCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseListEventsCompleted);
			}

			// No arguments are needed, so inValues is null here and InvokeBeginListEvents ignores
			// it.
			this.InvokeAsync(this.listEventsBeginDelegate, null, this.listEventsEndDelegate, this.listEventsCompletedDelegate, userState);
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		FireEventResponse ReportingService2005Soap.FireEvent(FireEventRequest request) {
			return base.Channel.FireEvent(request);
		}

		/// <remarks/>
		public ServerInfoHeader FireEvent(BatchHeader BatchHeader, string EventType, string EventData) {
			// Batch header, event type and event data fill the request.
			FireEventRequest request = new FireEventRequest();
			request.BatchHeader = BatchHeader;
			request.EventType = EventType;
			request.EventData = EventData;
			// The response yields only a header, so that is all this method returns.
			return ((ReportingService2005Soap)(this)).FireEvent(request).ServerInfoHeader;
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult ReportingService2005Soap.BeginFireEvent(FireEventRequest request, System.AsyncCallback callback, object asyncState) {
			return base.Channel.BeginFireEvent(request, callback, asyncState);
		}

		/// <remarks/>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginFireEvent(BatchHeader BatchHeader, string EventType, string EventData, System.AsyncCallback callback, object asyncState) {
			// Builds the same three-field request as the blocking FireEvent.
			FireEventRequest request = new FireEventRequest();
			request.BatchHeader = BatchHeader;
			request.EventType = EventType;
			request.EventData = EventData;
			return ((ReportingService2005Soap)(this)).BeginFireEvent(request, callback, asyncState);
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		FireEventResponse ReportingService2005Soap.EndFireEvent(System.IAsyncResult result) {
			return base.Channel.EndFireEvent(result);
		}

		/// <remarks/>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public ServerInfoHeader EndFireEvent(System.IAsyncResult result) {
			// Only the header is taken from the completed response.
			return ((ReportingService2005Soap)(this)).EndFireEvent(result).ServerInfoHeader;
		}

		/// <summary>
		/// Reads batch header, event type and event data from indexes 0, 1 and 2, the order
		/// FireEventAsync builds.
		/// </summary>
		private System.IAsyncResult InvokeBeginFireEvent(object[] inValues, System.AsyncCallback callback, object asyncState) {
			BatchHeader batchHeader = ((BatchHeader)(inValues[0]));
			string                                   eventType = ((string)(inValues[1]));
			string                                   eventData = ((string)(inValues[2]));
			return this.BeginFireEvent(batchHeader, eventType, eventData, callback, asyncState);
		}

		/// <summary>
		/// The operation yields only a header, so Results has one element, the header at index 0.
		/// </summary>
		private object[] PackFireEventResult(System.IAsyncResult result) {
			ServerInfoHeader                         serverInfoHeader = EndFireEvent(result);
			return new object[] {serverInfoHeader};
		}

		private void RaiseFireEventCompleted(object state) {
			// Nothing is raised when FireEventCompleted has no handler.
			if ((this.FireEventCompleted != null)) {
				System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs args = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
				FireEventCompleted(this, new FireEventCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
			}
		}

		/// <remarks/>
		public void FireEventAsync(BatchHeader BatchHeader, string EventType, string EventData) {
			this.FireEventAsync(BatchHeader, EventType, EventData, null);
		}

		/// <remarks/>
		public void FireEventAsync(BatchHeader BatchHeader, string EventType, string EventData, object userState) {
			if ((this.fireEventBeginDelegate == null)) {
				this.fireEventBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginFireEvent);
			}

			if ((this.fireEventEndDelegate == null)) {
				this.fireEventEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.PackFireEventResult);
			}

			if ((this.fireEventCompletedDelegate == null)) {
				this.fireEventCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseFireEventCompleted);
			}

			// Three arguments at indexes 0 to 2, in the order InvokeBeginFireEvent reads them.
			this.InvokeAsync(this.fireEventBeginDelegate, new object[] {
				BatchHeader,
				EventType,
				EventData}, this.fireEventEndDelegate, this.fireEventCompletedDelegate, userState);
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		ListTasksResponse ReportingService2005Soap.ListTasks(ListTasksRequest request) {
			return base.Channel.ListTasks(request);
		}

		/// <remarks/>
		public ServerInfoHeader ListTasks(SecurityScopeEnum SecurityScope, out Task[] Tasks) {
			// The security scope enum is the only request field.
			ListTasksRequest request = new ListTasksRequest();
			request.SecurityScope = SecurityScope;
			ListTasksResponse response = ((ReportingService2005Soap)(this)).ListTasks(request);
			// Tasks leave through the out parameter; the header is the return value.
			Tasks = response.Tasks;
			return response.ServerInfoHeader;
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult ReportingService2005Soap.BeginListTasks(ListTasksRequest request, System.AsyncCallback callback, object asyncState) {
			return base.Channel.BeginListTasks(request, callback, asyncState);
		}

		/// <remarks/>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginListTasks(SecurityScopeEnum SecurityScope, System.AsyncCallback callback, object asyncState) {
			// Same request as the blocking ListTasks.
			ListTasksRequest request = new ListTasksRequest();
			request.SecurityScope = SecurityScope;
			return ((ReportingService2005Soap)(this)).BeginListTasks(request, callback, asyncState);
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		ListTasksResponse ReportingService2005Soap.EndListTasks(System.IAsyncResult result) {
			return base.Channel.EndListTasks(result);
		}

		/// <remarks/>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public ServerInfoHeader EndListTasks(System.IAsyncResult result, out Task[] Tasks) {
			// Needs the IAsyncResult from BeginListTasks; splits the response as the blocking call
			// does.
			ListTasksResponse response = ((ReportingService2005Soap)(this)).EndListTasks(result);
			Tasks = response.Tasks;
			return response.ServerInfoHeader;
		}

		private System.IAsyncResult InvokeBeginListTasks(object[] inValues, System.AsyncCallback callback, object asyncState) {
			// Unboxes the scope placed at index 0 by ListTasksAsync.
			SecurityScopeEnum securityScope = ((SecurityScopeEnum)(inValues[0]));
			return this.BeginListTasks(securityScope, callback, asyncState);
		}

		/// <summary>
		/// Tasks at index 0 and header at index 1 become the Results array.
		/// </summary>
		private object[] PackListTasksResult(System.IAsyncResult result) {
			Task[] tasks = this.GetDefaultValueForInitialization<Task[]>();
			ServerInfoHeader serverInfoHeader = EndListTasks(result, out tasks);
			return new object[] {tasks, serverInfoHeader};
		}

		private void RaiseListTasksCompleted(object state) {
			// Skips raising when ListTasksCompleted has no handler.
			if ((this.ListTasksCompleted != null)) {
				System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs args = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
				ListTasksCompleted(this, new ListTasksCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
			}
		}

		/// <remarks/>
		public void ListTasksAsync(SecurityScopeEnum SecurityScope) {
			this.ListTasksAsync(SecurityScope, null);
		}

		/// <remarks/>
		public void ListTasksAsync(SecurityScopeEnum SecurityScope, object userState) {
			// Delegates are cached on first use and reused afterwards.
			if ((this.listTasksBeginDelegate == null)) {
				this.listTasksBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginListTasks);
			}

			if ((this.listTasksEndDelegate == null)) {
				this.listTasksEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.PackListTasksResult);
			}

			if ((this.listTasksCompletedDelegate == null)) {
				this.listTasksCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseListTasksCompleted);
			}

			// The scope is boxed into index 0 of the inValues array.
			this.InvokeAsync(this.listTasksBeginDelegate, new object[] {
				SecurityScope}, this.listTasksEndDelegate, this.listTasksCompletedDelegate, userState);
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		ListRolesResponse ReportingService2005Soap.ListRoles(ListRolesRequest request) {
			return base.Channel.ListRoles(request);
		}

		/// <remarks/>
		public ServerInfoHeader ListRoles(SecurityScopeEnum SecurityScope, out Role[] Roles) {
			// Sends the scope and returns roles through the out parameter with the header as the
			// result.
			ListRolesRequest request = new ListRolesRequest();
			request.SecurityScope = SecurityScope;
			ListRolesResponse response = ((ReportingService2005Soap)(this)).ListRoles(request);
			Roles = response.Roles;
			return response.ServerInfoHeader;
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult ReportingService2005Soap.BeginListRoles(ListRolesRequest request, System.AsyncCallback callback, object asyncState) {
			return base.Channel.BeginListRoles(request, callback, asyncState);
		}

		/// <remarks/>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginListRoles(SecurityScopeEnum SecurityScope, System.AsyncCallback callback, object asyncState) {
			// Same request as the blocking ListRoles.
			ListRolesRequest request = new ListRolesRequest();
			request.SecurityScope = SecurityScope;
			return ((ReportingService2005Soap)(this)).BeginListRoles(request, callback, asyncState);
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		ListRolesResponse ReportingService2005Soap.EndListRoles(System.IAsyncResult result) {
			return base.Channel.EndListRoles(result);
		}

		/// <remarks/>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public ServerInfoHeader EndListRoles(System.IAsyncResult result, out Role[] Roles) {
			// Splits the completed response into out roles and returned header.
			ListRolesResponse response = ((ReportingService2005Soap)(this)).EndListRoles(result);
			Roles = response.Roles;
			return response.ServerInfoHeader;
		}

		private System.IAsyncResult InvokeBeginListRoles(object[] inValues, System.AsyncCallback callback, object asyncState) {
			// Unboxes the scope from index 0, as placed by ListRolesAsync.
			SecurityScopeEnum securityScope = ((SecurityScopeEnum)(inValues[0]));
			return this.BeginListRoles(securityScope, callback, asyncState);
		}

		/// <summary>
		/// Roles at index 0 and header at index 1 form Results.
		/// </summary>
		private object[] PackListRolesResult(System.IAsyncResult result) {
			Role[] roles = this.GetDefaultValueForInitialization<Role[]>();
			ServerInfoHeader serverInfoHeader = EndListRoles(result, out roles);
			return new object[] {roles, serverInfoHeader};
		}

		private void RaiseListRolesCompleted(object state) {
			// Nothing is raised without a ListRolesCompleted handler.
			if ((this.ListRolesCompleted != null)) {
				System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs args = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
				ListRolesCompleted(this, new ListRolesCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
			}
		}

		/// <remarks/>
		public void ListRolesAsync(SecurityScopeEnum SecurityScope) {
			this.ListRolesAsync(SecurityScope, null);
		}

		/// <remarks/>
		public void ListRolesAsync(SecurityScopeEnum SecurityScope, object userState) {
			// Delegates are created once per client and reused.
			if ((this.listRolesBeginDelegate == null)) {
				this.listRolesBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginListRoles);
			}

			if ((this.listRolesEndDelegate == null)) {
				this.listRolesEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.PackListRolesResult);
			}

			if ((this.listRolesCompletedDelegate == null)) {
				this.listRolesCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseListRolesCompleted);
			}

			// One-element array with the scope at index 0.
			this.InvokeAsync(this.listRolesBeginDelegate, new object[] {
				SecurityScope}, this.listRolesEndDelegate, this.listRolesCompletedDelegate, userState);
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		CreateRoleResponse ReportingService2005Soap.CreateRole(CreateRoleRequest request) {
			return base.Channel.CreateRole(request);
		}

		/// <remarks/>
		public ServerInfoHeader CreateRole(BatchHeader BatchHeader, string Name, string Description, Task[] Tasks) {
			// Four arguments fill the request, including the task array passed as given.
			CreateRoleRequest request = new CreateRoleRequest();
			request.BatchHeader = BatchHeader;
			request.Name = Name;
			request.Description = Description;
			request.Tasks = Tasks;
			// The response yields only a header, which is returned.
			return ((ReportingService2005Soap)(this)).CreateRole(request).ServerInfoHeader;
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		System.IAsyncResult ReportingService2005Soap.BeginCreateRole(CreateRoleRequest request, System.AsyncCallback callback, object asyncState) {
			return base.Channel.BeginCreateRole(request, callback, asyncState);
		}

		/// <remarks/>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginCreateRole(BatchHeader BatchHeader, string Name, string Description, Task[] Tasks, System.AsyncCallback callback, object asyncState) {
			// Builds the same request as the blocking CreateRole.
			CreateRoleRequest request = new CreateRoleRequest();
			request.BatchHeader = BatchHeader;
			request.Name = Name;
			request.Description = Description;
			request.Tasks = Tasks;
			return ((ReportingService2005Soap)(this)).BeginCreateRole(request, callback, asyncState);
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		CreateRoleResponse ReportingService2005Soap.EndCreateRole(System.IAsyncResult result) {
			return base.Channel.EndCreateRole(result);
		}

		/// <remarks/>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public ServerInfoHeader EndCreateRole(System.IAsyncResult result) {
			// Only the header is taken from the completed response.
			return ((ReportingService2005Soap)(this)).EndCreateRole(result).ServerInfoHeader;
		}

		/// <summary>
		/// Reads four values in the order CreateRoleAsync builds them; index 3 is cast to Task[],
		/// so a different type there makes the cast throw.
		/// </summary>
		private System.IAsyncResult InvokeBeginCreateRole(object[] inValues, System.AsyncCallback callback, object asyncState) {
			BatchHeader batchHeader = ((BatchHeader)(inValues[0]));
			string name = ((string)(inValues[1]));
			string description = ((string)(inValues[2]));
			Task[] tasks = ((Task[])(inValues[3]));
			return this.BeginCreateRole(batchHeader, name, description, tasks, callback, asyncState);
		}

		/// <summary>
		/// Results holds one element, the header at index 0.
		/// </summary>
		private object[] PackCreateRoleResult(System.IAsyncResult result) {
			ServerInfoHeader serverInfoHeader = EndCreateRole(result);
			return new object[] {serverInfoHeader};
		}

		private void RaiseCreateRoleCompleted(object state) {
			// Skips raising when CreateRoleCompleted has no handler.
			if ((this.CreateRoleCompleted != null)) {
				System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs args = ((System.ServiceModel.ClientBase<ReportingService2005Soap>.InvokeAsyncCompletedEventArgs)(state));
				CreateRoleCompleted(this, new CreateRoleCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
			}
		}

		/// <remarks/>
		public void CreateRoleAsync(BatchHeader BatchHeader, string Name, string Description, Task[] Tasks) {
			this.CreateRoleAsync(BatchHeader, Name, Description, Tasks, null);
		}

		/// <remarks/>
		public void CreateRoleAsync(BatchHeader BatchHeader, string Name, string Description, Task[] Tasks, object userState) {
			// Delegates are cached on first use and reused afterwards.
			if ((this.createRoleBeginDelegate == null)) {
				this.createRoleBeginDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.BeginOperationDelegate(this.InvokeBeginCreateRole);
			}

			if ((this.createRoleEndDelegate == null)) {
				this.createRoleEndDelegate = new System.ServiceModel.ClientBase<ReportingService2005Soap>.EndOperationDelegate(this.PackCreateRoleResult);
			}

			if ((this.createRoleCompletedDelegate == null)) {
				this.createRoleCompletedDelegate = new System.Threading.SendOrPostCallback(this.RaiseCreateRoleCompleted);
			}

			// Batch header, name, description and tasks occupy indexes 0 to 3, matching
			// InvokeBeginCreateRole.
			this.InvokeAsync(this.createRoleBeginDelegate, new object[] {
				BatchHeader,
				Name,
				Description,
				Tasks}, this.createRoleEndDelegate, this.createRoleCompletedDelegate, userState);
		}

		/// <summary>
		/// Same forwarding as the other explicit members: the request message goes to the channel
		/// unchanged and the raw response comes back.
		/// </summary>
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		DeleteRoleResponse ReportingService2005Soap.DeleteRole(DeleteRoleRequest request) {
			return base.Channel.DeleteRole(request);
		}
	}
}
