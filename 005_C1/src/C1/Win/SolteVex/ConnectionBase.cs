using System;
using System.Globalization;
using System.Net;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using C1.Win.ImportServices.ReportExecution4;

namespace C1.Win.SolteVex
{
	/// <summary>
	/// Represents security exceptions in the C1.Win.SolteVex namespace.
	/// </summary>
	public class SecurityException : Exception
	{
        private string _path;

		/// <summary>
		/// Initializes a new instance of the <see cref="SecurityException"/> class 
		/// with the report path and a reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="path">Report path or name that caused the error. </param>
		/// <param name="ex">The <see cref="Exception"/> instance that caused the current exception. </param>
        public SecurityException(string path, Exception ex)
            : base(null, ex)
		{
			_path = path;
		}

		/// <summary>
		/// Report path or name that indicates SecurityException.
		/// </summary>
        public string Path
		{
			get { return _path; }
		}
	}

	/// <summary>
	/// Represents the base connection to the SSRS service.
	/// </summary>
	public abstract class ConnectionBase : IDisposable
	{
		/********************************************* Common constants ***************************************/

		/// <summary>
		/// Symbol used to separate directories in a path.
		/// </summary>
        public static readonly string AltDirectorySeparator = new string(System.IO.Path.AltDirectorySeparatorChar, 1);

		/// <summary>
		/// URL of the web service for report management.
		/// </summary>
        internal const string ReportServicePath = "ReportService2005.asmx";
		/// <summary>
		/// URL of the web service for report execution.
		/// </summary>
        internal const string ReportExecutionPath = "ReportExecution2005.asmx";

        /********************************************* Common methods ***************************************/

		public ConnectionBase()
		{
		}

		/// <summary>
		/// The finalizer calls the public Dispose, so an override runs from the finalizer thread
		/// too and must tolerate being called more than once.
		/// </summary>
		~ConnectionBase()
		{
			Dispose();
		}

		internal Binding CreateBinding(string url)
		{
			BasicHttpBinding basicHttpBinding = new BasicHttpBinding();
			// Plain http cannot carry transport security, so only https gets full Transport mode;
			// TransportCredentialOnly still sends credentials at the HTTP level without
			// encryption.
			if (url.StartsWith("https:", StringComparison.OrdinalIgnoreCase))
			{
				basicHttpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
			}
			else
			{
				basicHttpBinding.Security.Mode = BasicHttpSecurityMode.TransportCredentialOnly;
			}

			// Any authentication type other than NTLM and Basic falls through to Windows
			// (negotiated) credentials.
			switch (_connectionOptions.AuthenticationType)
			{
				case AuthenticationType.NTLM:
					basicHttpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Ntlm;
					break;

				case AuthenticationType.Basic:
					// Basic with no user name and no password sends no credentials at all instead
					// of an empty Basic header.
					if (_connectionOptions.IsAnonymous())
					{
						basicHttpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
					}
					else
					{
						basicHttpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
					}
					break;

				default:
					basicHttpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
					break;
			}
			// Rendered report output can be large, so both buffer limits are raised to the maximum
			// a single message allows.
			basicHttpBinding.MaxBufferSize = int.MaxValue;
			basicHttpBinding.MaxReceivedMessageSize = int.MaxValue;
			// Keeping cookies lets the server tie later calls to the same report session.
			basicHttpBinding.AllowCookies = true; // is used for session management
			// Timeout is in milliseconds and is applied to every phase; the default 600000 gives
			// 10 minutes each for open, send, receive and close.
			basicHttpBinding.CloseTimeout = new TimeSpan(0, 0, 0, 0, _connectionOptions.Timeout);
			basicHttpBinding.OpenTimeout = basicHttpBinding.CloseTimeout;
			basicHttpBinding.SendTimeout = basicHttpBinding.CloseTimeout;
			basicHttpBinding.ReceiveTimeout = basicHttpBinding.CloseTimeout;
			return basicHttpBinding;
		}

		internal void ApplyCredentials(ClientCredentials clientCredentials)
		{
			if (_connectionOptions.AuthenticationType == AuthenticationType.Basic)
			{
				if (!_connectionOptions.IsAnonymous())
				{
					if (string.IsNullOrEmpty(_connectionOptions.Credential.Domain))
					{
						clientCredentials.UserName.UserName = _connectionOptions.Credential.UserName;
					}
					else
					{
						clientCredentials.UserName.UserName = _connectionOptions.Credential.Domain + @"\" + _connectionOptions.Credential.UserName;
					}
					clientCredentials.UserName.Password = _connectionOptions.Credential.Password;
				}
			}
			else if (_connectionOptions.Credential != null)
			{
				// Non-Basic modes pass the whole credential through; a null credential leaves the
				// default Windows identity in place.
				clientCredentials.Windows.ClientCredential = (NetworkCredential)_connectionOptions.Credential;
			}
			// Impersonation is allowed for every authentication type so the server can act as the
			// caller.
			clientCredentials.Windows.AllowedImpersonationLevel = System.Security.Principal.TokenImpersonationLevel.Impersonation;
		}

		/// <summary>
		/// This needs a current OperationContext, so it must run inside an OperationContextScope;
		/// otherwise OperationContext.Current is null.
		/// </summary>
		internal void AddLanguageHeader()
		{
			HttpRequestMessageProperty httpRequestMessageProperty = new HttpRequestMessageProperty();
			httpRequestMessageProperty.Headers.Add(HttpRequestHeader.AcceptLanguage, EffectiveUICulture.Name);
			// Setting the HTTP property replaces any request property already present for this
			// call.
			OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = httpRequestMessageProperty;
		}

        /// <summary>
        /// The caller owns the returned scope and must dispose it to restore the previous operation
        /// context.
        /// </summary>
        internal OperationContextScope CreateOperationScope(IClientChannel channel)
		{
			OperationContextScope result = new OperationContextScope(channel);
			AddLanguageHeader();
			return result;
		}

		internal CultureInfo EffectiveUICulture
		{
			get
			{
				// An unset Language follows the thread's UI culture at the time of each call, not
				// at connection time.
				return Language ?? CultureInfo.CurrentUICulture;
			}
		}

		internal static bool IsCommunicationAborted(Exception ex)
		{
			return ex is CommunicationObjectAbortedException;
		}

		internal static bool IsMessageSecurityException(Exception ex)
		{
			return ex is MessageSecurityException;
		}

		/// <summary>
		/// The factory is aborted rather than closed so no pending call can block, and the caller's
		/// reference is cleared to prevent reuse.
		/// </summary>
		internal static void AbortFactory<T>(ref ChannelFactory<T> channelFactory)
		{
			if (channelFactory != null)
			{
				channelFactory.Abort();
				channelFactory = null;
			}
		}

		/// <summary>
		/// Returns a string representation of the given object. Respects the SSRS conventions about parameter values.
		/// </summary>
		/// <param name="value">Value to convert to string</param>
		/// <returns>Returns a string representation of the given object.</returns>
		public string ParameterValueToString(object value)
		{
			// Null stays null so an unset parameter is not sent as an empty string.
			if (value == null)
			{
				return null;
			}

			// Numbers and dates use the connection's culture; with a culture like de-DE, 1.5
			// becomes "1,5", which the server is expected to parse with the same Accept-Language.
			if (value is double)
			{
				return ((double)value).ToString(EffectiveUICulture);
			}

			if (value is float)
			{
				return ((float)value).ToString(EffectiveUICulture);
			}

			if (value is decimal)
			{
				return ((decimal)value).ToString(EffectiveUICulture);
			}

			if (value is sbyte)
			{
				return ((sbyte)value).ToString(EffectiveUICulture);
			}

			if (value is byte)
			{
				return ((byte)value).ToString(EffectiveUICulture);
			}

			if (value is short)
			{
				return ((short)value).ToString(EffectiveUICulture);
			}

			if (value is int)
			{
				return ((int)value).ToString(EffectiveUICulture);
			}

			if (value is long)
			{
				return ((long)value).ToString(EffectiveUICulture);
			}

			if (value is ushort)
			{
				return ((ushort)value).ToString(EffectiveUICulture);
			}

			if (value is uint)
			{
				return ((uint)value).ToString(EffectiveUICulture);
			}

			if (value is ulong)
			{
				return ((ulong)value).ToString(EffectiveUICulture);
			}

			if (value is DateTime)
			{
				return ((DateTime)value).ToString(EffectiveUICulture);
			}

			// Booleans are culture-free lowercase "true"/"false", matching what
			// TryParameterValueFromString accepts.
			if (value is bool)
			{
				return (bool)value == false ? "false" : "true";
			}

			// Any other type, including strings, uses its own ToString.
			return value.ToString();
		}

		/// <summary>
		/// Trying to convert string to object with given type. Respects the SSRS conventions about parameter values.
		/// </summary>
		/// <param name="str">String to convert</param>
		/// <param name="parameterType">type of value</param>
		/// <param name="v">If convertion completed, contains result, otherwise - null.</param>
		/// <returns>Returns <b>true</b> if string <paramref name="str"/> was converted to type <paramref name="parameterType"/> successfully, otherwise - <b>false</b>.</returns>
		public bool TryParameterValueFromString(string str, ParameterTypeEnum parameterType, out object v)
		{
			// v stays null on every failure path so callers can ignore it when false is returned.
			v = null;
			switch (parameterType)
			{
				case ParameterTypeEnum.Boolean:
					{
						// A null str compares unequal to both literals and yields false.
						if (string.Compare(str, "true", StringComparison.CurrentCultureIgnoreCase) == 0)
						{
							v = true;
							return true;
						}

						if (string.Compare(str, "false", StringComparison.CurrentCultureIgnoreCase) == 0)
						{
							v = false;
							return true;
						}

						return false;
					}

				case ParameterTypeEnum.DateTime:
					{
						DateTime dt;
						// try  parse using connection's CultureInfo
						if (DateTime.TryParse(str, EffectiveUICulture, DateTimeStyles.None, out dt))
						{
							v = dt;
							return true;
						}

						// try to parse using the standard culture for the same language tag
						var ci = CultureInfo.GetCultureInfoByIetfLanguageTag(EffectiveUICulture.IetfLanguageTag);
						if (DateTime.TryParse(str, ci, DateTimeStyles.None, out dt))
						{
							v = dt;
							return true;
						}
						return false;
					}

				case ParameterTypeEnum.Float:
					{
						double d;
						// NumberStyles.Any accepts currency symbols, thousands separators and
						// exponents, so "1,000" parses as 1000 under en-US.
						if (double.TryParse(str, NumberStyles.Any, EffectiveUICulture, out d))
						{
							v = d;
							return true;
						}
						return false;
					}

				case ParameterTypeEnum.Integer:
					{
						int i;
						// Values outside the int range fail rather than wrap.
						if (int.TryParse(str, NumberStyles.Any, EffectiveUICulture, out i))
						{
							v = i;
							return true;
						}
						return false;
					}
			}

			// String and any other parameter type pass through unchanged, so those always report
			// success, even for null.
			v = str;
			return true;
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="SolteVexConnection"/> and releases all used resources.
		/// </summary>
		public virtual void Dispose()
		{
		}

		/// <summary>
		/// Sets connection options.
		/// </summary>
		/// <param name="reportServer">URL of the ReportServer web service. This value is generally assigned with the address of the /ReportServer virtual folder on a report server system, for example, “http://<i>MyServer</i>/ReportServer”.</param>
		/// <param name="connectionOptions">Specified <see cref="ConnectionOptions"/>.</param>
		public virtual void SetConnectionOptions(string reportServer, ConnectionOptions connectionOptions)
		{
			_reportServer = reportServer;
			_connectionOptions = connectionOptions;
		}

		/// <summary>
		/// Gets or sets the language of SSRS messages and parameter values.
		/// </summary>
		public CultureInfo Language
		{
			get
			{
				return _language;
			}
			set
			{
				_language = value;
			}
		}

		/// <summary>
		/// URL of the ReportServer web service. This value is generally assigned with the address of the /ReportServer virtual folder on a report server system, for example, “http://<i>MyServer</i>/ReportServer”.
		/// </summary>
		public string ReportServer
		{
			get
			{
				return _reportServer;
			}
		}

		/// <summary>
		/// Gets the <see cref="C1.Win.SolteVex.ConnectionOptions"/>.
		/// </summary>
		public ConnectionOptions ConnectionOptions
		{
			get
			{
				return _connectionOptions;
			}
		}

		/// <summary>
		/// Combines two parts of an address, placing exactly one separator between them.
		/// </summary>
		/// <param name="addr1">The first part of the address.</param>
		/// <param name="addr2">The second part of the address.</param>
		/// <returns>The combined address.</returns>
		public static string Combine(string addr1, string addr2)
		{
			if (string.IsNullOrEmpty(addr1))
			{
				return addr2;
			}

			if (string.IsNullOrEmpty(addr2))
			{
				return addr1;
			}

			// Exactly one separator is kept between the parts; "a/" and "/b" give "a/b", and "a"
			// and "b" also give "a/b".
			string head = addr1.EndsWith(AltDirectorySeparator) ? addr1 : addr1 + AltDirectorySeparator;
			// Only a single leading separator is stripped, so "a" and "//b" give "a//b".
			string tail = addr2.StartsWith(AltDirectorySeparator) ? addr2.Substring(1) : addr2;
			return head + tail;
		}

        /********************************************* Common variables ***************************************/

		//fields
		private string _reportServer;
		private ConnectionOptions _connectionOptions;
		private CultureInfo _language;

		//nested types
		internal struct ChannelScope<T> : IDisposable
			where T : class, IClientChannel
		{
			public T Channel;
			private OperationContextScope _prevScope;

			/// <summary>
			/// Creating the scope makes it current for this thread; the Accept-Language header here
			/// uses CurrentCulture, not the connection's UI culture.
			/// </summary>
			public ChannelScope(T channel)
			{
				Channel = channel;

				if (Channel != null)
				{
					_prevScope = new OperationContextScope(Channel);
					HttpRequestMessageProperty httpRequestMessageProperty = new HttpRequestMessageProperty();
					httpRequestMessageProperty.Headers[HttpRequestHeader.AcceptLanguage] = CultureInfo.CurrentCulture.Name;
					OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = httpRequestMessageProperty;
				}
				else
				{
					_prevScope = null;
				}
			}

			/// <summary>
			/// Detach skips disposing the scope, for when the current context no longer belongs to
			/// this thread; the channel is aborted either way.
			/// </summary>
			private void Dispose(bool abort)
			{
				if (Channel != null)
				{
					if (_prevScope != null)
					{
						if (!abort)
						{
							_prevScope.Dispose();
						}
						_prevScope = null;
					}
					Channel.Abort();
					// Clearing Channel makes a second Dispose or Detach do nothing.
					Channel = default(T);
				}
			}

			public void Dispose()
			{
				Dispose(false);
			}

			public void Detach()
			{
				Dispose(true);
			}
		}
	}
}
