/*
 * Opens a report on a report server through two SOAP services and keeps the resulting server-side
 * execution so that later calls can render, page, sort, navigate and change parameters on it.
 * SetConnectionOptions builds one WCF channel factory for the execution service and one for the
 * report-management service. Each operation takes a fresh channel from a factory, starts the Begin
 * call, and then blocks until either the call finishes or the cancellation token fires. Open must
 * succeed before the other instance operations can work, because they send the execution ID and
 * report path it stores. The nested format classes build the DeviceInfo XML that goes with each
 * render request.
 */
namespace C1.Win.SolteVex
{
using C1.Win.ImportServices.ReportExecution4;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.ServiceModel;
using System.Globalization;

    public partial class ReportSession : ConnectionBase
    {
        /// <summary>
        /// Address given to the last Open that succeeded; it is assigned last, after ResetState has
        /// cleared it, so a failed Open leaves it null.
        /// </summary>
        ReportAddressBase _reportAddress;
        /// <summary>
        /// Server-side path taken from the execution info; RefreshParameters sends it to the report
        /// service, and every SecurityException message joins it to the server.
        /// </summary>
        string _reportPath;
        /// <summary>
        /// Execution ID returned by the server; each render, navigation, toggle, sort and parameter
        /// call sends it in an ExecutionHeader so they all act on the same execution.
        /// </summary>
        string _executionID;
        /// <summary>
        /// Parameters of the current execution; ApplyParameterValues replaces the whole list, while
        /// RefreshParameters edits the existing items in place.
        /// </summary>
        IList<ReportParameter> _parameters;
        /// <summary>
        /// Layout built from the report's own page settings; GetContent and GetPageCount fall back
        /// to it when the caller passes no layout.
        /// </summary>
        PageLayout _defaultPageLayout;
        /// <summary>
        /// Both factories are created together in SetConnectionOptions and aborted together in
        /// Dispose, and they are read or replaced only under lock(this). A null factory makes the
        /// matching Create method return a scope with no channel.
        /// </summary>
        ChannelFactory<C1.Win.ImportServices.ReportingService4.ReportingService2005SoapChannel> _reportingServiceChannelFactory;
        ChannelFactory<ReportExecutionServiceSoapChannel> _reportExecutionServiceChannelFactory;

        /// <summary>
        /// Clears only the per-report state and leaves the factories alone, so Open starts from a
        /// blank report while the connection settings stay.
        /// </summary>
        private void ResetState()
        {
            _reportAddress = null;
            _reportPath = null;
            _executionID = null;
            _parameters = null;
            _defaultPageLayout = null;
        }

        /// <summary>
        /// Takes the same lock as SetConnectionOptions and Dispose, so a channel is never created
        /// from a factory that is being swapped or aborted. With no factory the scope holds a null
        /// channel, and callers report that as cancellation.
        /// </summary>
        private ChannelScope<ReportExecutionServiceSoapChannel> CreateReportExecutionServiceChannel()
        {
            //extra lock
            lock (this)
            {
                if (_reportExecutionServiceChannelFactory == null)
                    return new ChannelScope<ReportExecutionServiceSoapChannel>(null);
                return new ChannelScope<ReportExecutionServiceSoapChannel>(_reportExecutionServiceChannelFactory.CreateChannel());
            }
        }

        /// <summary>
        /// Same pattern as CreateReportExecutionServiceChannel, but for the report-management
        /// service that RefreshParameters uses.
        /// </summary>
        private ChannelScope<C1.Win.ImportServices.ReportingService4.ReportingService2005SoapChannel> CreateReportServiceChannel()
        {
            //extra lock
            lock (this)
            {
                if (_reportingServiceChannelFactory == null)
                    return new ChannelScope<C1.Win.ImportServices.ReportingService4.ReportingService2005SoapChannel>(null);
                return new ChannelScope<C1.Win.ImportServices.ReportingService4.ReportingService2005SoapChannel>(_reportingServiceChannelFactory.CreateChannel());
            }
        }

        /// <summary>
        /// Copies the server's execution info into the session fields; Open calls it only after the
        /// service call has succeeded.
        /// </summary>
        private void SetExecutionInfo(ExecutionInfo executionInfo)
        {
            _reportPath = executionInfo.ReportPath;
            _executionID = executionInfo.ExecutionID;

            // The parameters go into a new list, so adding or removing items does not touch the
            // response array; the ReportParameter objects themselves are shared.
            var parameters = new List<ReportParameter>();
            foreach (var parameter in executionInfo.Parameters)
                parameters.Add(parameter);
            _parameters = parameters;

            // The default layout always has one column and no column spacing; margins and paper
            // size are copied as given, and the format classes later treat them as millimetres
            // (ToInchesString divides by 25.4).
            _defaultPageLayout = new PageLayout
            {
                Columns = 1,
                ColumnSpacing = 0d,
                MarginLeft = executionInfo.ReportPageSettings.Margins.Left,
                MarginTop = executionInfo.ReportPageSettings.Margins.Top,
                MarginRight = executionInfo.ReportPageSettings.Margins.Right,
                MarginBottom = executionInfo.ReportPageSettings.Margins.Bottom,
                PageWidth = executionInfo.ReportPageSettings.PaperSize.Width,
                PageHeight = executionInfo.ReportPageSettings.PaperSize.Height
            };
        }

#pragma warning disable SA1204 // Static elements should appear before instance elements
        /// <summary>
        /// Maps a parameter value from the execution-service proxy type to the report-service proxy
        /// type by copying Label, Name and Value; null maps to null.
        /// </summary>
        public static C1.Win.ImportServices.ReportingService4.ParameterValue FromExecutionParameter(C1.Win.ImportServices.ReportExecution4.ParameterValue value)
        {
            if (value == null)
                return null;

            return new C1.Win.ImportServices.ReportingService4.ParameterValue
            {
                Label = value.Label,
                Name = value.Name,
                Value = value.Value
            };
        }

        /// <summary>
        /// Null or empty input gives null rather than an empty array, so the GetReportParameters
        /// request then carries no Values at all; null elements stay null.
        /// </summary>
        private static C1.Win.ImportServices.ReportingService4.ParameterValue[] FromExecutionParameters(IList<C1.Win.ImportServices.ReportExecution4.ParameterValue> values)
        {
            if (values == null || values.Count <= 0)
                return null;

            var result = new C1.Win.ImportServices.ReportingService4.ParameterValue[values.Count];
            for (var i = 0; i < values.Count; i++)
                result[i] = FromExecutionParameter(values[i]);

            return result;
        }

        /// <summary>
        /// Converts valid values the other way, from report-service to execution-service types,
        /// copying Label and Value; null or empty input gives null.
        /// </summary>
        public static C1.Win.ImportServices.ReportExecution4.ValidValue[] FromValidValues(C1.Win.ImportServices.ReportingService4.ValidValue[] validValues)
        {
            if (validValues == null || validValues.Length == 0)
                return null;

            var result = new C1.Win.ImportServices.ReportExecution4.ValidValue[validValues.Length];
            for (var i = 0; i < result.Length; i++)
                result[i] = new C1.Win.ImportServices.ReportExecution4.ValidValue
                {
                    Label = validValues[i].Label,
                    Value = validValues[i].Value
                };

            return result;
        }

        /// <summary>
        /// Copies a parameter definition from the report-service type to the execution-service
        /// type. State and Type are converted by casting their numeric value, so they map correctly
        /// only while both enum pairs keep matching values. DefaultValues and Dependencies are
        /// assigned as references, while ValidValues is rebuilt because its element type differs
        /// between the two proxies.
        /// </summary>
        public static C1.Win.ImportServices.ReportExecution4.ReportParameter ToExecutionParameter(C1.Win.ImportServices.ReportingService4.ReportParameter value)
        {
            if (value == null)
                return null;

            return new C1.Win.ImportServices.ReportExecution4.ReportParameter
            {
                AllowBlank = value.AllowBlank,
                AllowBlankSpecified = value.AllowBlankSpecified,
                DefaultValues = value.DefaultValues,
                DefaultValuesQueryBased = value.DefaultValuesQueryBased,
                DefaultValuesQueryBasedSpecified = value.DefaultValuesQueryBasedSpecified,
                Dependencies = value.Dependencies,
                ErrorMessage = value.ErrorMessage,
                MultiValue = value.MultiValue,
                MultiValueSpecified = value.MultiValueSpecified,
                Name = value.Name,
                Nullable = value.Nullable,
                NullableSpecified = value.NullableSpecified,
                Prompt = value.Prompt,
                PromptUser = value.PromptUser,
                PromptUserSpecified = value.PromptUserSpecified,
                QueryParameter = value.QueryParameter,
                QueryParameterSpecified = value.QueryParameterSpecified,
                State = (ParameterStateEnum)value.State,
                StateSpecified = value.StateSpecified,
                Type = (ParameterTypeEnum)value.Type,
                TypeSpecified = value.TypeSpecified,
                ValidValues = FromValidValues(value.ValidValues),
                ValidValuesQueryBased = value.ValidValuesQueryBased,
                ValidValuesQueryBasedSpecified = value.ValidValuesQueryBasedSpecified
            };
        }

        /// <summary>
        /// Array version of ToExecutionParameter: null or empty input gives null, and null elements
        /// stay null.
        /// </summary>
        public static C1.Win.ImportServices.ReportExecution4.ReportParameter[] ToExecutionParameters(C1.Win.ImportServices.ReportingService4.ReportParameter[] values)
        {
            if (values == null || values.Length == 0)
                return null;
            var result = new C1.Win.ImportServices.ReportExecution4.ReportParameter[values.Length];
            for (var i = 0; i < values.Length; i++)
                result[i] = ToExecutionParameter(values[i]);
            return result;
        }
#pragma warning restore SA1204 // Static elements should appear before instance elements

        /// <summary>
        /// Aborts both factories under the lock that channel creation also takes, so no channel is
        /// created from a factory while it is being aborted.
        /// </summary>
        public override void Dispose()
        {
            lock (this)
            {
                AbortFactory(ref _reportingServiceChannelFactory);
                AbortFactory(ref _reportExecutionServiceChannelFactory);
            }
        }

        /// <summary>
        /// The base class stores the server and the options first; then, under the lock, the old
        /// factories are aborted and replaced, so channels created afterwards use the new settings.
        /// </summary>
        public override void SetConnectionOptions(string reportServer, ConnectionOptions connectionOptions)
        {
            base.SetConnectionOptions(reportServer, connectionOptions);

            lock (this)
            {
                AbortFactory(ref _reportingServiceChannelFactory);
                AbortFactory(ref _reportExecutionServiceChannelFactory);

                // One binding object is shared by both factories.
                var binding = CreateBinding(reportServer);

                // Each endpoint is the server address joined by Combine with the service's .asmx
                // file name; credentials are applied to each factory separately.
                _reportingServiceChannelFactory = new ChannelFactory<C1.Win.ImportServices.ReportingService4.ReportingService2005SoapChannel>(binding, new EndpointAddress(Combine(reportServer, "ReportService2005.asmx")));
                ApplyCredentials(_reportingServiceChannelFactory.Credentials);

                _reportExecutionServiceChannelFactory = new ChannelFactory<ReportExecutionServiceSoapChannel>(binding, new EndpointAddress(Combine(reportServer, "ReportExecution2005.asmx")));
                ApplyCredentials(_reportExecutionServiceChannelFactory.Credentials);
            }
        }

        /// <summary>
        /// ResetState runs first, so if any step throws, the session holds no report instead of
        /// stale data. The request depends on the runtime type of the address: a ReportAddress
        /// loads a report by path, a DrillthroughReportAddress loads a drillthrough target inside a
        /// parent execution, and a SessionReportAddress attaches to an existing execution by its
        /// session ID.
        /// </summary>
        public void Open(ReportAddressBase reportAddress, CancellationToken cancellationToken)
        {
            ResetState();

            ExecutionInfo executionInfo = null;
            using (var rsc = CreateReportExecutionServiceChannel())
            {
                // A null channel means no factory exists, because SetConnectionOptions was never
                // called or Dispose has run; this is reported the same way as cancellation.
                if (rsc.Channel == null)
                    throw new OperationCanceledException();

                try
                {
                    if (reportAddress is ReportAddress r)
                    {
                        using (CreateOperationScope(rsc.Channel))
                        {
                            var parameters = new LoadReportRequest
                            {
                                Report = CheckReportPath(r.ReportPath)
                            };
                            // WaitAny waits on the call's handle (index 0) and the token's handle
                            // (index 1) and returns the lowest signaled index, so when both fire
                            // together the finished result wins and only a result of 1 counts as
                            // cancellation.
                            var ar = rsc.Channel.BeginLoadReport(parameters, null, null);
                            // On cancellation the scope is detached and EndLoadReport is never
                            // called for this request; every other operation here follows the same
                            // pattern.
                            if (!ar.CompletedSynchronously && WaitHandle.WaitAny(new WaitHandle[] { ar.AsyncWaitHandle, cancellationToken.WaitHandle }) == 1)
                            {
                                // canceled
                                rsc.Detach();
                                throw new OperationCanceledException();
                            }

                            // The returned execution info carries the new execution ID and is
                            // applied to the session only after the channel scope has been
                            // disposed.
                            executionInfo = rsc.Channel.EndLoadReport(ar).executionInfo;
                        }
                    }
                    else if (reportAddress is DrillthroughReportAddress dr)
                    {
                        using (CreateOperationScope(rsc.Channel))
                        {
                            // The drillthrough target is resolved within the parent execution that
                            // dr.ExecutionID names, using the drillthrough item's ID.
                            var parameters = new LoadDrillthroughTargetRequest
                            {
                                ExecutionHeader = new ExecutionHeader
                                {
                                    ExecutionID = dr.ExecutionID
                                },
                                DrillthroughID = dr.DrillthroughID
                            };
                            var ar = rsc.Channel.BeginLoadDrillthroughTarget(parameters, null, null);
                            if (!ar.CompletedSynchronously && WaitHandle.WaitAny(new WaitHandle[] { ar.AsyncWaitHandle, cancellationToken.WaitHandle }) == 1)
                            {
                                // canceled
                                rsc.Detach();
                                throw new OperationCanceledException();
                            }

                            executionInfo = rsc.Channel.EndLoadDrillthroughTarget(ar).ExecutionInfo;
                        }
                    }
                    else if (reportAddress is SessionReportAddress sr)
                    {
                        using (CreateOperationScope(rsc.Channel))
                        {
                            // Reattaches to an execution that already exists on the server instead
                            // of loading the report again; an empty TrustedUserHeader is sent with
                            // it.
                            var parameters = new GetExecutionInfoRequest
                            {
                                ExecutionHeader = new ExecutionHeader
                                {
                                    ExecutionID = sr.SessionID
                                },
                                TrustedUserHeader = new TrustedUserHeader()
                            };
                            var ar = rsc.Channel.BeginGetExecutionInfo(parameters, null, null);
                            if (!ar.CompletedSynchronously && WaitHandle.WaitAny(new WaitHandle[] { ar.AsyncWaitHandle, cancellationToken.WaitHandle }) == 1)
                            {
                                // canceled
                                rsc.Detach();
                                throw new OperationCanceledException();
                            }

                            executionInfo = rsc.Channel.EndGetExecutionInfo(ar).executionInfo;
                        }
                    }
                }
                catch (Exception x)
                {
                    // Message-security failures are wrapped in a SecurityException whose message
                    // joins the server and the address's string form; any other exception is
                    // rethrown unchanged by the bare throw, with its stack trace kept.
                    if (IsMessageSecurityException(x))
                        throw new SecurityException(Combine(ReportServer, reportAddress.ToString()), x);
                    throw;
                }
            }

            // The address is assigned only after the state has been filled in, so ReportAddress is
            // non-null only when Open fully succeeded.
            SetExecutionInfo(executionInfo);
            _reportAddress = reportAddress;
        }

        /// <summary>
        /// Asks the report-management service, not the execution service, for the parameter
        /// definitions with ForRendering set and with the given values, so the server evaluates
        /// defaults and valid values against those values. The result is merged into the cached
        /// parameters and does not change which parameters the list contains.
        /// </summary>
        public void RefreshParameters(IList<C1.Win.ImportServices.ReportExecution4.ParameterValue> values, CancellationToken cancellationToken)
        {
            C1.Win.ImportServices.ReportingService4.ReportParameter[] parameters;
            using (var rsc = CreateReportServiceChannel())
            {
                if (rsc.Channel == null)
                    throw new OperationCanceledException();

                try
                {
                    using (CreateOperationScope(rsc.Channel))
                    {
                        var req = new C1.Win.ImportServices.ReportingService4.GetReportParametersRequest
                        {
                            Report = CheckReportPath(_reportPath),
                            ForRendering = true,
                            Values = FromExecutionParameters(values)
                        };
                        var ar = rsc.Channel.BeginGetReportParameters(req, null, null);
                        if (!ar.CompletedSynchronously && WaitHandle.WaitAny(new WaitHandle[] { ar.AsyncWaitHandle, cancellationToken.WaitHandle }) == 1)
                        {
                            // canceled
                            rsc.Detach();
                            throw new OperationCanceledException();
                        }
                        parameters = rsc.Channel.EndGetReportParameters(ar).Parameters;
                    }
                }
                catch (Exception x)
                {
                    if (IsMessageSecurityException(x))
                        throw new SecurityException(Combine(ReportServer, _reportPath), x);
                    throw;
                }
            }

            // Each returned definition is matched to a cached parameter by name, ordinal and
            // case-insensitive, and FirstOrDefault takes the first match. Returned definitions
            // with no match are ignored, cached parameters that were not returned keep their old
            // values, and Name itself is never overwritten.
            for (var i = 0; i < parameters.Length; i++)
            {
                var src = parameters[i];
                var dest = _parameters.FirstOrDefault(p => string.Compare(p.Name, src.Name, StringComparison.OrdinalIgnoreCase) == 0);
                if (dest != null)
                {
                    dest.AllowBlank = src.AllowBlank;
                    dest.AllowBlankSpecified = src.AllowBlankSpecified;
                    dest.DefaultValues = src.DefaultValues;
                    dest.DefaultValuesQueryBased = src.DefaultValuesQueryBased;
                    dest.DefaultValuesQueryBasedSpecified = src.DefaultValuesQueryBasedSpecified;
                    dest.Dependencies = src.Dependencies;
                    dest.ErrorMessage = src.ErrorMessage;
                    dest.MultiValue = src.MultiValue;
                    dest.MultiValueSpecified = src.MultiValueSpecified;
                    dest.Nullable = src.Nullable;
                    dest.NullableSpecified = src.NullableSpecified;
                    dest.Prompt = src.Prompt;
                    dest.PromptUser = src.PromptUser;
                    dest.PromptUserSpecified = src.PromptUserSpecified;
                    dest.QueryParameter = src.QueryParameter;
                    dest.QueryParameterSpecified = src.QueryParameterSpecified;
                    // Enums are cast by their numeric value, as in ToExecutionParameter.
                    dest.State = (ParameterStateEnum)src.State;
                    dest.StateSpecified = src.StateSpecified;
                    dest.Type = (ParameterTypeEnum)src.Type;
                    dest.TypeSpecified = src.TypeSpecified;
                    // An empty ValidValues array from the server arrives here as null, because
                    // FromValidValues maps empty to null.
                    dest.ValidValues = FromValidValues(src.ValidValues);
                    dest.ValidValuesQueryBased = src.ValidValuesQueryBased;
                    dest.ValidValuesQueryBasedSpecified = src.ValidValuesQueryBasedSpecified;
                }
            }
        }

        /// <summary>
        /// Sends the values to the current execution and labels them with the effective UI culture
        /// name, such as "en-US", as the parameter language for the server to read them in. Unlike
        /// RefreshParameters, the cached list is replaced outright by the parameter array from the
        /// response; the other execution fields, such as the default layout, are not updated.
        /// </summary>
        public void ApplyParameterValues(C1.Win.ImportServices.ReportExecution4.ParameterValue[] values, CancellationToken cancellationToken)
        {
            C1.Win.ImportServices.ReportExecution4.ReportParameter[] parameters;
            using (var rsc = CreateReportExecutionServiceChannel())
            {
                if (rsc.Channel == null)
                    throw new OperationCanceledException();

                try
                {
                    using (CreateOperationScope(rsc.Channel))
                    {
                        var req = new SetExecutionParametersRequest
                        {
                            ExecutionHeader = new ExecutionHeader
                            {
                                ExecutionID = _executionID
                            },
                            ParameterLanguage = EffectiveUICulture.Name,
                            Parameters = values
                        };
                        var ar = rsc.Channel.BeginSetExecutionParameters(req, null, null);
                        if (!ar.CompletedSynchronously && WaitHandle.WaitAny(new WaitHandle[] { ar.AsyncWaitHandle, cancellationToken.WaitHandle }) == 1)
                        {
                            // canceled
                            rsc.Detach();
                            throw new OperationCanceledException();
                        }

                        parameters = rsc.Channel.EndSetExecutionParameters(ar).executionInfo.Parameters;
                    }
                }
                catch (Exception x)
                {
                    if (IsMessageSecurityException(x))
                        throw new SecurityException(Combine(ReportServer, _reportPath), x);
                    throw;
                }
            }
            // Assigned only after the call returns, so a cancelled or failed call leaves the
            // previous parameters in place.
            _parameters = parameters;
        }

        /// <summary>
        /// Falls back to the default layout, and throws ArgumentException when neither a layout nor
        /// an opened report exists. startPageIndex is zero-based and the server's pages are
        /// one-based: startPageIndex 0 with pageCount 3 asks for pages 1 to 3. A pageCount of zero
        /// or less, or int.MaxValue, means the whole report, which only PdfFormat supports.
        /// </summary>
        public byte[] GetContent(int startPageIndex, int pageCount, ReportFormat format, PageLayout pageLayout, int? dpiX, int? dpiY, CancellationToken cancellationToken)
        {

            if (pageLayout == null)
                pageLayout = _defaultPageLayout;
            if (pageLayout == null)
                throw new ArgumentException();

            using (var rsc = CreateReportExecutionServiceChannel())
            {
                if (rsc.Channel == null)
                    throw new OperationCanceledException();

                try
                {
                    string deviceInfo;
                    // The device info is built inside the try block, so NotSupportedException or
                    // ArgumentException from a format class passes through the catch and is
                    // rethrown unchanged.
                    if (pageCount <= 0 || pageCount == int.MaxValue)
                        deviceInfo = format.GetDeviceInfo(pageLayout, dpiX, dpiY);
                    else
                        deviceInfo = format.GetRangeDeviceInfo(startPageIndex + 1, startPageIndex + pageCount, pageLayout, dpiX, dpiY);

                    using (CreateOperationScope(rsc.Channel))
                    {
                        var req = new RenderRequest
                        {
                            ExecutionHeader = new ExecutionHeader
                            {
                                ExecutionID = _executionID
                            },
                            Format = format.FormatName,
                            DeviceInfo = deviceInfo
                        };
                        var ar = rsc.Channel.BeginRender(req, null, null);
                        if (!ar.CompletedSynchronously && WaitHandle.WaitAny(new WaitHandle[] { ar.AsyncWaitHandle, cancellationToken.WaitHandle }) == 1)
                        {
                            // canceled
                            rsc.Detach();
                            throw new OperationCanceledException();
                        }

                        // Only the rendered bytes in Result are returned; the response's other
                        // fields are dropped.
                        return rsc.Channel.EndRender(ar).Result;
                    }
                }
                catch (Exception x)
                {
                    if (IsMessageSecurityException(x))
                        throw new SecurityException(Combine(ReportServer, _reportPath), x);
                    throw;
                }
            }
        }

        /// <summary>
        /// Passes the format name and device-info XML through unchanged, with no layout fallback
        /// and no page-number conversion.
        /// </summary>
        public byte[] GetContent(string format, string deviceInfo, CancellationToken cancellationToken)
        {
            using (var rsc = CreateReportExecutionServiceChannel())
            {
                if (rsc.Channel == null)
                    throw new OperationCanceledException();

                try
                {
                    using (CreateOperationScope(rsc.Channel))
                    {
                        var req = new RenderRequest
                        {
                            ExecutionHeader = new ExecutionHeader
                            {
                                ExecutionID = _executionID
                            },
                            Format = format,
                            DeviceInfo = deviceInfo
                        };
                        var ar = rsc.Channel.BeginRender(req, null, null);
                        if (!ar.CompletedSynchronously && WaitHandle.WaitAny(new WaitHandle[] { ar.AsyncWaitHandle, cancellationToken.WaitHandle }) == 1)
                        {
                            // canceled
                            rsc.Detach();
                            throw new OperationCanceledException();
                        }

                        return rsc.Channel.EndRender(ar).Result;
                    }
                }
                catch (Exception x)
                {
                    if (IsMessageSecurityException(x))
                        throw new SecurityException(Combine(ReportServer, _reportPath), x);
                    throw;
                }
            }
        }

        /// <summary>
        /// Works only for formats that support page counting, which here means RPL and RGDI. It
        /// first renders with StartPage and EndPage set to 0 in the streaming device info, which
        /// also asks for the Estimate page-count mode, and then reads NumPages from the execution
        /// info. Both calls use the same channel and can each be cancelled.
        /// </summary>
        public int GetPageCount(ReportFormat format, PageLayout pageLayout, CancellationToken cancellationToken)
        {
            if (!format.SupportsPageCount)
                throw new NotSupportedException();

            if (pageLayout == null)
                pageLayout = _defaultPageLayout;
            // The layout is checked even though the streaming formats that reach this point do not
            // use it in their device info.
            if (pageLayout == null)
                throw new ArgumentException();

            using (var rsc = CreateReportExecutionServiceChannel())
            {
                if (rsc.Channel == null)
                    throw new OperationCanceledException();

                try
                {
                    using (CreateOperationScope(rsc.Channel))
                    {
                        // do a render
                        var req = new RenderRequest
                        {
                            ExecutionHeader = new ExecutionHeader
                            {
                                ExecutionID = _executionID
                            },
                            Format = format.FormatName,
                            DeviceInfo = format.GetPageCountDeviceInfo(pageLayout)
                        };
                        var ar = rsc.Channel.BeginRender(req, null, null);
                        if (!ar.CompletedSynchronously && WaitHandle.WaitAny(new WaitHandle[] { ar.AsyncWaitHandle, cancellationToken.WaitHandle }) == 1)
                        {
                            // canceled
                            rsc.Detach();
                            throw new OperationCanceledException();
                        }

                        // The render result is discarded; the call is made only so the execution
                        // has a page count that GetExecutionInfo can then return.
                        rsc.Channel.EndRender(ar);

                        // get the execution info to get the number of pages
                        var infoReq = new GetExecutionInfoRequest
                        {
                            ExecutionHeader = new ExecutionHeader
                            {
                                ExecutionID = _executionID
                            }
                        };
                        var infoAr = rsc.Channel.BeginGetExecutionInfo(infoReq, null, null);
                        if (!infoAr.CompletedSynchronously && WaitHandle.WaitAny(new WaitHandle[] { infoAr.AsyncWaitHandle, cancellationToken.WaitHandle }) == 1)
                        {
                            // canceled
                            rsc.Detach();
                            throw new OperationCanceledException();
                        }

                        // NumPages is returned as the server reports it, as a count and not a
                        // zero-based index.
                        return rsc.Channel.EndGetExecutionInfo(infoAr).executionInfo.NumPages;
                    }
                }
                catch (Exception x)
                {
                    if (IsMessageSecurityException(x))
                        throw new SecurityException(Combine(ReportServer, _reportPath), x);
                    throw;
                }
            }
        }

        /// <summary>
        /// Unlike the other operations, a missing channel, cancellation or an aborted communication
        /// give null instead of an exception; message-security failures still throw.
        /// </summary>
        public DocumentMapNode GetDocumentMap(CancellationToken cancellationToken)
        {
            using (var rsc = CreateReportExecutionServiceChannel())
            {
                if (rsc.Channel == null)
                    return null;

                try
                {
                    using (CreateOperationScope(rsc.Channel))
                    {
                        var req = new GetDocumentMapRequest
                        {
                            ExecutionHeader = new ExecutionHeader
                            {
                                ExecutionID = _executionID
                            }
                        };
                        var ar = rsc.Channel.BeginGetDocumentMap(req, null, null);
                        if (!ar.CompletedSynchronously && WaitHandle.WaitAny(new WaitHandle[] { ar.AsyncWaitHandle, cancellationToken.WaitHandle }) == 1)
                        {
                            // canceled
                            rsc.Detach();
                            return null;
                        }

                        return rsc.Channel.EndGetDocumentMap(ar).result;
                    }
                }
                catch (Exception x)
                {
                    if (IsMessageSecurityException(x))
                        throw new SecurityException(Combine(ReportServer, _reportPath), x);

                    // An aborted channel, which can follow Dispose or SetConnectionOptions
                    // aborting the factories during a call, is treated like cancellation and gives
                    // null.
                    if (IsCommunicationAborted(x))
                        return null;

                    throw;
                }
            }
        }

        /// <summary>
        /// Toggles the show or hide state of the item with that ID in the current execution and
        /// returns the server's Found flag.
        /// </summary>
        public bool ToggleItem(string toggleID, CancellationToken cancellationToken)
        {
            using (var rsc = CreateReportExecutionServiceChannel())
            {
                if (rsc.Channel == null)
                    throw new OperationCanceledException();

                try
                {
                    using (CreateOperationScope(rsc.Channel))
                    {
                        var req = new ToggleItemRequest
                        {
                            ExecutionHeader = new ExecutionHeader
                            {
                                ExecutionID = _executionID
                            },
                            ToggleID = toggleID
                        };
                        var ar = rsc.Channel.BeginToggleItem(req, null, null);
                        if (!ar.CompletedSynchronously && WaitHandle.WaitAny(new WaitHandle[] { ar.AsyncWaitHandle, cancellationToken.WaitHandle }) == 1)
                        {
                            // canceled
                            rsc.Detach();
                            throw new OperationCanceledException();
                        }

                        return rsc.Channel.EndToggleItem(ar).Found;
                    }
                }
                catch (Exception x)
                {
                    if (IsMessageSecurityException(x))
                        throw new SecurityException(Combine(ReportServer, _reportPath), x);
                    throw;
                }
            }
        }

        /// <summary>
        /// The server's one-based page number becomes a zero-based index in ReportPosition: a
        /// PageNumber of 3 gives 2, matching the startPageIndex that GetContent expects. The clear
        /// flag is passed through unchanged.
        /// </summary>
        public ReportPosition Sort(string sortID, SortDirectionEnum direction, bool clear, CancellationToken cancellationToken)
        {
            using (var rsc = CreateReportExecutionServiceChannel())
            {
                if (rsc.Channel == null)
                    throw new OperationCanceledException();

                try
                {
                    using (CreateOperationScope(rsc.Channel))
                    {
                        var req = new SortRequest
                        {
                            ExecutionHeader = new ExecutionHeader
                            {
                                ExecutionID = _executionID
                            },
                            Clear = clear,
                            Direction = direction,
                            SortItem = sortID
                        };
                        var ar = rsc.Channel.BeginSort(req, null, null);
                        if (!ar.CompletedSynchronously && WaitHandle.WaitAny(new WaitHandle[] { ar.AsyncWaitHandle, cancellationToken.WaitHandle }) == 1)
                        {
                            // canceled
                            rsc.Detach();
                            throw new OperationCanceledException();
                        }

                        var resp = rsc.Channel.EndSort(ar);
                        return new ReportPosition(resp.ReportItem, resp.PageNumber - 1);
                    }
                }
                catch (Exception x)
                {
                    if (IsMessageSecurityException(x))
                        throw new SecurityException(Combine(ReportServer, _reportPath), x);
                    throw;
                }
            }
        }

        /// <summary>
        /// Same page conversion as Sort; the position names the target item by the UniqueName that
        /// the server returns.
        /// </summary>
        public ReportPosition NavigateBookmark(string bookmarkID, CancellationToken cancellationToken)
        {
            using (var rsc = CreateReportExecutionServiceChannel())
            {
                if (rsc.Channel == null)
                    throw new OperationCanceledException();

                try
                {
                    using (CreateOperationScope(rsc.Channel))
                    {
                        var req = new NavigateBookmarkRequest
                        {
                            ExecutionHeader = new ExecutionHeader
                            {
                                ExecutionID = _executionID
                            },
                            BookmarkID = bookmarkID
                        };
                        var ar = rsc.Channel.BeginNavigateBookmark(req, null, null);
                        if (!ar.CompletedSynchronously && WaitHandle.WaitAny(new WaitHandle[] { ar.AsyncWaitHandle, cancellationToken.WaitHandle }) == 1)
                        {
                            // canceled
                            rsc.Detach();
                            throw new OperationCanceledException();
                        }

                        var resp = rsc.Channel.EndNavigateBookmark(ar);
                        return new ReportPosition(resp.UniqueName, resp.PageNumber - 1);
                    }
                }
                catch (Exception x)
                {
                    if (IsMessageSecurityException(x))
                        throw new SecurityException(Combine(ReportServer, _reportPath), x);
                    throw;
                }
            }
        }

        /// <summary>
        /// The response carries only a page number, so the position reuses the docMapID passed in
        /// as the item name.
        /// </summary>
        public ReportPosition NavigateDocumentMap(string docMapID, CancellationToken cancellationToken)
        {
            using (var rsc = CreateReportExecutionServiceChannel())
            {
                if (rsc.Channel == null)
                    throw new OperationCanceledException();

                try
                {
                    using (CreateOperationScope(rsc.Channel))
                    {
                        var req = new NavigateDocumentMapRequest
                        {
                            ExecutionHeader = new ExecutionHeader
                            {
                                ExecutionID = _executionID
                            },
                            DocMapID = docMapID
                        };
                        var ar = rsc.Channel.BeginNavigateDocumentMap(req, null, null);
                        if (!ar.CompletedSynchronously && WaitHandle.WaitAny(new WaitHandle[] { ar.AsyncWaitHandle, cancellationToken.WaitHandle }) == 1)
                        {
                            // canceled
                            rsc.Detach();
                            throw new OperationCanceledException();
                        }

                        var resp = rsc.Channel.EndNavigateDocumentMap(ar);
                        // PageNumber 1 from the server gives index 0.
                        return new ReportPosition(docMapID, resp.PageNumber - 1);
                    }
                }
                catch (Exception x)
                {
                    if (IsMessageSecurityException(x))
                        throw new SecurityException(Combine(ReportServer, _reportPath), x);
                    throw;
                }
            }
        }

        /// <summary>
        /// Adds AltDirectorySeparator at the front unless the path already starts with it, so a
        /// path that already has the prefix comes back unchanged; the path must not be null.
        /// </summary>
        public static string CheckReportPath(string reportPath)
        {
            if (reportPath.StartsWith(AltDirectorySeparator))
                return reportPath;
            return AltDirectorySeparator + reportPath;
        }

        public ReportAddressBase ReportAddress => _reportAddress;

        public string ReportPath => _reportPath;

        public string ExecutionID => _executionID;

        /// <summary>
        /// Returns the live list itself, so callers see the in-place edits made by
        /// RefreshParameters, and after ApplyParameterValues they get a different object.
        /// </summary>
        public IList<ReportParameter> Parameters => _parameters;

        public PageLayout DefaultPageLayout => _defaultPageLayout;

        public abstract partial class ReportFormat
        {
            /// <summary>
            /// Factor that ToInchesString divides by, so PageLayout lengths are read as millimetres
            /// and written as inches.
            /// </summary>
            internal const double MillimetersPerInch = 25.4; // mm/inch
            /// <summary>
            /// Four shared instances created once in the static constructor; GetContent and
            /// GetPageCount use them to choose the render format and its device info.
            /// </summary>
            public static readonly ReportFormat Rpl;

            public static readonly ReportFormat Emf;

            public static readonly ReportFormat Pdf;

            public static readonly ReportFormat Rgdi;

            static ReportFormat()
            {
                Rpl = new RplFormat();
                Emf = new EmfFormat();
                Pdf = new PdfFormat();
                Rgdi = new RgdiFormat();
            }

            /// <summary>
            /// Device info for the render that GetPageCount performs before it asks for the page
            /// count.
            /// </summary>
            internal abstract string GetPageCountDeviceInfo(PageLayout pageLayout);

            /// <summary>
            /// Device info for the whole report, used when GetContent gets a pageCount of zero or
            /// less, or int.MaxValue.
            /// </summary>
            internal abstract string GetDeviceInfo(PageLayout pageLayout, int? dpiX, int? dpiY);

            /// <summary>
            /// Device info for an inclusive one-based page range; GetContent passes startPageIndex
            /// + 1 and startPageIndex + pageCount.
            /// </summary>
            internal abstract string GetRangeDeviceInfo(int startPage, int endPage, PageLayout pageLayout, int? dpiX, int? dpiY);

            internal abstract string FormatName { get; }

            internal abstract bool SupportsPageCount { get; }

            /// <summary>
            /// The internal constructor keeps subclasses within this assembly.
            /// </summary>
            internal ReportFormat() { }

            /// <summary>
            /// Example: 215.9 mm / 25.4 = 8.5, written as "8.50"; the invariant culture makes the
            /// decimal separator a period whatever the current culture is.
            /// </summary>
            internal static string ToInchesString(double mm) => (mm / MillimetersPerInch).ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Streaming RPL output: only single-page ranges are accepted, whole-report rendering is
        /// not supported, and page counting is. The layout and DPI arguments are ignored because
        /// its template has no fields for them.
        /// </summary>
        internal class RplFormat : ReportFormat
        {
            /// <summary>
            /// {0} and {1} receive the start and end page.
            /// </summary>
            private const string streamingDeviceInfo = "<DeviceInfo><Toolbar>False</Toolbar>" +
                "<SecondaryStreams>Embedded</SecondaryStreams>" +
                "<StreamNames>False</StreamNames>" +
                "<PageCountMode>Estimate</PageCountMode>" +
                "<StartPage>{0}</StartPage>" +
                "<EndPage>{1}</EndPage>" +
                "<ErrorResponsiveAsXml>true</ErrorResponsiveAsXml>" +
                "<AllowNewSessions>false</AllowNewSessions>" +
                "<MeasureItems>True</MeasureItems>" +
                "</DeviceInfo>";

            /// <summary>
            /// Start and end page 0 are used for the render that only prepares the page count.
            /// </summary>
            internal override string GetPageCountDeviceInfo(PageLayout pageLayout) => string.Format(streamingDeviceInfo, 0, 0);

            internal override string GetDeviceInfo(PageLayout pageLayout, int? dpiX, int? dpiY) => throw new NotSupportedException();

            internal override string GetRangeDeviceInfo(int startPage, int endPage, PageLayout pageLayout, int? dpiX, int? dpiY)
            {
                // GetContent(4, 1, ...) gives pages 5 to 5 and is accepted; GetContent(4, 2, ...)
                // gives 5 to 6 and throws.
                if (startPage != endPage)
                    throw new ArgumentException(); // streaming can only return one page
                return string.Format(streamingDeviceInfo, startPage, endPage);
            }

            internal override string FormatName => "RPL";

            internal override bool SupportsPageCount => true;
        }

        internal abstract partial class ImageFormat : ReportFormat
        {
            /// <summary>
            /// {2} takes the subclass's OutputFormat, {3} to {8} the page size and margins in
            /// inches, {9} the column count, {10} the column spacing, and {11} the optional DPI
            /// elements or nothing.
            /// </summary>
            private const string pageableDeviceInfo = "<DeviceInfo>" +
                "<StartPage>{0}</StartPage>" +
                "<EndPage>{1}</EndPage>" +
                "<OutputFormat>{2}</OutputFormat>" +
                "<PageWidth>{3}in</PageWidth>" +
                "<PageHeight>{4}in</PageHeight>" +
                "<MarginLeft>{5}in</MarginLeft>" +
                "<MarginTop>{6}in</MarginTop>" +
                "<MarginRight>{7}in</MarginRight>" +
                "<MarginBottom>{8}in</MarginBottom>" +
                "<Columns>{9}</Columns>" +
                "<ColumnSpacing>{10}</ColumnSpacing>" +
                "<Toolbar>False</Toolbar>" +
                "{11}" +
                "<ErrorResponsiveAsXml>true</ErrorResponsiveAsXml>" +
                "<AllowNewSessions>false</AllowNewSessions>" +
                "<PageCountMode>Actual</PageCountMode>" +
                "<PersistStreams>True</PersistStreams>" +
                "</DeviceInfo>";
            internal override string GetDeviceInfo(PageLayout pageLayout, int? dpiX, int? dpiY) => throw new NotSupportedException();

            /// <summary>
            /// Like RPL, only one page per call is accepted; the page size, margins and columns
            /// come from the layout and are converted to inches.
            /// </summary>
            internal override string GetRangeDeviceInfo(int startPage, int endPage, PageLayout pageLayout, int? dpiX, int? dpiY)
            {
                if (startPage != endPage)
                    throw new ArgumentException(); // images only render a single page

                var printDpiInfo = string.Empty;
                // The DPI elements are added only when both values are present; one value alone is
                // dropped. For 300 and 300 the text is
                // "<PrintDpiX>300</PrintDpiX><PrintDpiY>300</PrintDpiY>".
                if (dpiX != null && dpiY != null)
                    printDpiInfo = $"<PrintDpiX>{dpiX.Value}</PrintDpiX><PrintDpiY>{dpiY.Value}</PrintDpiY>";

                return string.Format(
                    pageableDeviceInfo,
                    startPage, endPage,
                    this.OutputFormat,
                    ToInchesString(pageLayout.PageWidth), ToInchesString(pageLayout.PageHeight),
                    ToInchesString(pageLayout.MarginLeft), ToInchesString(pageLayout.MarginTop), ToInchesString(pageLayout.MarginRight), ToInchesString(pageLayout.MarginBottom),
                    pageLayout.Columns, ToInchesString(pageLayout.ColumnSpacing),
                    printDpiInfo);
            }

            internal override string GetPageCountDeviceInfo(PageLayout pageLayout) => throw new NotSupportedException();

            /// <summary>
            /// Every image output shares the render format name IMAGE; the OutputFormat element
            /// inside the device info chooses the actual image type.
            /// </summary>
            internal override string FormatName => "IMAGE";

            internal override bool SupportsPageCount => false;

            internal abstract string OutputFormat { get; }
        }

        /// <summary>
        /// Image format whose device info asks for EMF output.
        /// </summary>
        internal class EmfFormat : ImageFormat
        {
            internal override string OutputFormat => "EMF";
        }

        /// <summary>
        /// PDF output: the only format here that renders the whole report, and it also accepts page
        /// ranges of any length. DPI is ignored and page counting is not supported.
        /// </summary>
        internal class PdfFormat : ReportFormat
        {
            private const string pageableDeviceInfo = "<DeviceInfo>" +
                "<StartPage>{0}</StartPage>" +
                "<EndPage>{1}</EndPage>" +
                "<PageWidth>{2}in</PageWidth>" +
                "<PageHeight>{3}in</PageHeight>" +
                "<MarginLeft>{4}in</MarginLeft>" +
                "<MarginTop>{5}in</MarginTop>" +
                "<MarginRight>{6}in</MarginRight>" +
                "<MarginBottom>{7}in</MarginBottom>" +
                "<Columns>{8}</Columns>" +
                "<ColumnSpacing>{9}in</ColumnSpacing>" +
                "<Toolbar>False</Toolbar>" +
                "<ErrorResponsiveAsXml>true</ErrorResponsiveAsXml>" +
                "<AllowNewSessions>false</AllowNewSessions>" +
                "<PageCountMode>Actual</PageCountMode>" +
                "<PersistStreams>True</PersistStreams>" +
                "</DeviceInfo>";

            internal override string GetDeviceInfo(PageLayout pageLayout, int? dpiX, int? dpiY)
            {
                // Start and end page 0 stand for the whole document, as in GetDeviceInfo's call
                // from GetContent for a pageCount of zero or less.
                return string.Format(
                    pageableDeviceInfo,
                    0, 0,
                    ToInchesString(pageLayout.PageWidth), ToInchesString(pageLayout.PageHeight),
                    ToInchesString(pageLayout.MarginLeft), ToInchesString(pageLayout.MarginTop), ToInchesString(pageLayout.MarginRight), ToInchesString(pageLayout.MarginBottom),
                    pageLayout.Columns, ToInchesString(pageLayout.ColumnSpacing));
            }

            internal override string GetRangeDeviceInfo(int startPage, int endPage, PageLayout pageLayout, int? dpiX, int? dpiY)
            {
                // Unlike the RPL and image formats, nothing checks that the range is a single
                // page, so GetContent(0, 5, ...) asks for pages 1 to 5.
                return string.Format(
                    pageableDeviceInfo,
                    startPage, endPage,
                    ToInchesString(pageLayout.PageWidth), ToInchesString(pageLayout.PageHeight),
                    ToInchesString(pageLayout.MarginLeft), ToInchesString(pageLayout.MarginTop), ToInchesString(pageLayout.MarginRight), ToInchesString(pageLayout.MarginBottom),
                    pageLayout.Columns, ToInchesString(pageLayout.ColumnSpacing));
            }

            internal override string GetPageCountDeviceInfo(PageLayout pageLayout) => throw new NotSupportedException();

            internal override string FormatName => "PDF";

            internal override bool SupportsPageCount => false;
        }

        /// <summary>
        /// Streaming RGDI output with the same device-info template as RPL, but without the
        /// single-page check, so ranges of more than one page are passed to the server.
        /// </summary>
        internal class RgdiFormat : ReportFormat
        {
            private const string streamingDeviceInfo = "<DeviceInfo><Toolbar>False</Toolbar>" +
                "<SecondaryStreams>Embedded</SecondaryStreams>" +
                "<StreamNames>False</StreamNames>" +
                "<PageCountMode>Estimate</PageCountMode>" +
                "<StartPage>{0}</StartPage>" +
                "<EndPage>{1}</EndPage>" +
                "<ErrorResponsiveAsXml>true</ErrorResponsiveAsXml>" +
                "<AllowNewSessions>false</AllowNewSessions>" +
                "<MeasureItems>True</MeasureItems>" +
                "</DeviceInfo>";

            internal override string GetPageCountDeviceInfo(PageLayout pageLayout) => string.Format(streamingDeviceInfo, 0, 0);

            internal override string GetDeviceInfo(PageLayout pageLayout, int? dpiX, int? dpiY) => throw new NotSupportedException();

            internal override string GetRangeDeviceInfo(int startPage, int endPage, PageLayout pageLayout, int? dpiX, int? dpiY)
            {
                // The layout and DPI arguments are ignored; only the page range is written into
                // the template.
                return string.Format(streamingDeviceInfo, startPage, endPage);
            }

            internal override string FormatName => "RGDI";

            internal override bool SupportsPageCount => true;
        }
    }
}
