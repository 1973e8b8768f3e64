using System;
using System.Threading;
using System.Threading.Tasks;
using System.ServiceModel;
using C1.Win.ImportServices.ReportingService4;

namespace C1.Win.SolteVex
{
    /// <summary>
    /// Represents connection to the Report Server.
    /// </summary>
    public class ServerConnection : ConnectionBase
    {
        ChannelFactory<ReportingService2005SoapChannel> _channelFactory;

        /// <summary>
        /// Releases resources associated with this <see cref="ServerConnection"/>.
        /// </summary>
        public override void Dispose()
        {
            lock (this)
            {
                // After disposal the factory is gone, so GetChannel yields a null channel and
                // operations throw OperationCanceledException.
                AbortFactory(ref _channelFactory);
            }
        }

        ChannelScope<ReportingService2005SoapChannel> GetChannel()
        {
            lock (this)
            {
                // The channel is null when options were never set or the connection has been
                // disposed.
                if (null == _channelFactory) return new ChannelScope<ReportingService2005SoapChannel>(null);
                else return new ChannelScope<ReportingService2005SoapChannel>(_channelFactory.CreateChannel());
            }
        }

        /// <summary>
        /// Configures the connection.
        /// </summary>
        /// <param name="reportServer">A string that contains the URL of Reporting Service web service, e.g. http://MyServer/SomeFolder/ReportService2005.asmx </param>
        /// <param name="connectionOptions">Connection options.</param>
        public override void SetConnectionOptions(string reportServer, ConnectionOptions connectionOptions)
        {
            base.SetConnectionOptions(reportServer, connectionOptions);

            lock (this)
            {
                // The previous factory is aborted before it is replaced, under the same lock that
                // GetChannel uses.
                AbortFactory(ref _channelFactory);

                var binding = CreateBinding(reportServer);
                _channelFactory = new ChannelFactory<ReportingService2005SoapChannel>(
                    binding, new EndpointAddress(Combine(reportServer, "ReportService2005.asmx")));
                ApplyCredentials(_channelFactory.Credentials);
            }
        }

        /// <summary>
        /// Asynchronously lists all children of the specified item in the report server name space.
        /// </summary>
        /// <param name="path">The logical Report Server path to the item, this path must be valid.</param>
        /// <param name="recursive">True to return all levels, false to return a single level.</param>
        /// <param name="cancellationToken">CancellationToken that can be used to cancel the operation.</param>
        /// <returns>An array of <see cref="CatalogItem"/> objects.</returns>
        public Task<CatalogItem[]> ListChildrenAsync(string path, bool recursive, CancellationToken cancellationToken)
        {
            // The token is not given to the Task itself. Cancellation shows up only as the
            // exception thrown from ListChildren.
            var task = new Task<CatalogItem[]>(() => ListChildren(path, recursive, cancellationToken));
            task.Start();
            return task;
        }

        /// <summary>
        /// Lists all children of the specified item in the report server name space.
        /// </summary>
        /// <param name="path">The logical Report Server path to the item, this path must be valid.</param>
        /// <param name="recursive">True to return all levels, false to return a single level.</param>
        /// <param name="cancellationToken">CancellationToken that can be used to cancel the operation.</param>
        /// <returns>An array of <see cref="CatalogItem"/> objects.</returns>
        public CatalogItem[] ListChildren(string path, bool recursive, CancellationToken cancellationToken)
        {
            using (var holder = GetChannel())
            {
                if (null == holder.Channel) throw new OperationCanceledException();
                try
                {
                    using (CreateOperationScope(holder.Channel))
                    {
                        var request = new ListChildrenRequest {Item = path, Recursive = recursive};
                        var asyncResult = holder.Channel.BeginListChildren(request, null, null);
                        // WaitAny returns 1 when the token is signalled before the call completes.
                        // A call that completed synchronously skips the wait.
                        if (!asyncResult.CompletedSynchronously && 1 == WaitHandle.WaitAny(new[] { asyncResult.AsyncWaitHandle, cancellationToken.WaitHandle}))
                        {
                            // The call is still pending on this channel when cancelled, so the
                            // holder is detached before leaving.
                            holder.Detach();
                            throw new OperationCanceledException();
                        }
                        return holder.Channel.EndListChildren(asyncResult).CatalogItems;
                    }
                }
                catch (Exception e)
                {
                    // Message-security failures are wrapped together with the full item address.
                    // Other errors are rethrown with their original stack.
                    if (IsMessageSecurityException(e)) throw new SecurityException(Combine(ReportServer, path), e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the item type for a given item, such as a report, folder, or resource.
        /// </summary>
        /// <param name="path">The logical Report Server path to the item, this path must be valid.</param>
        /// <param name="cancellationToken">CancellationToken that can be used to cancel the operation.</param>
        /// <returns>One of the <see cref="ItemTypeEnum"/> values.</returns>
        public ItemTypeEnum GetItemType(string path, CancellationToken cancellationToken)
        {
            using (var holder = GetChannel())
            {
                if (null == holder.Channel) throw new OperationCanceledException();
                try
                {
                    using (CreateOperationScope(holder.Channel))
                    {
                        var request = new GetItemTypeRequest { Item = path };
                        var asyncResult = holder.Channel.BeginGetItemType(request, null, null);
                        // Same cancellation handling as ListChildren: index 1 means the token won.
                        if (!asyncResult.CompletedSynchronously && 1 == WaitHandle.WaitAny(new[] { asyncResult.AsyncWaitHandle, cancellationToken.WaitHandle }))
                        {
                            holder.Detach();
                            throw new OperationCanceledException();
                        }
                        return holder.Channel.EndGetItemType(asyncResult).Type;
                    }
                }
                catch (Exception e)
                {
                    if (IsMessageSecurityException(e)) throw new SecurityException(Combine(ReportServer, path), e);
                    throw;
                }
            }
        }
    }
}
