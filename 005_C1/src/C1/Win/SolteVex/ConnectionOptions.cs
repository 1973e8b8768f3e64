using System;
using System.Net;
using System.ComponentModel;

namespace C1.Win.SolteVex
{
	/// <summary>
	/// Represents options that are specified before opening a connection to the SSRS service.
	/// </summary>
	public class ConnectionOptions
	{
		/// <summary>
		/// Default value of authentication type.
		/// </summary>
		private const AuthenticationType AuthenticationTypeDefaultValue = AuthenticationType.NTLM;

		/// <summary>
		/// Default timeout.
		/// </summary>
		private const int TimeoutDefaultValue = 600000;

		/// <summary>
		/// Null means no explicit credential, which IsAnonymous treats as anonymous.
		/// </summary>
		private System.Net.NetworkCredential _nwc;

		private AuthenticationType _AuthenticationType = AuthenticationType.NTLM;
		private int _Timeout = TimeoutDefaultValue;

		/// <summary>
		/// Initializes a new instance of the <see cref="ConnectionOptions"/> class.
		/// </summary>
		public ConnectionOptions()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ConnectionOptions"/> class.
		/// </summary>
		/// <param name="credential">Contains a set of valid credentials that is used for authentication.</param>
		public ConnectionOptions(NetworkCredential credential)
		{
			_nwc = credential;
		}

		/// <summary>
		/// Reset <see cref="ConnectInfo"/> property value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetConnectInfo()
		{
			_nwc = null;
		}

		/// <summary>
		/// Returns whether the <see cref="ConnectInfo"/> property value alredy initialized.
		/// </summary>
		/// <returns>If <see cref="ConnectInfo"/> has default value, return <b>false</b>; or <b>true</b></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeConnectInfo()
		{
			// A credential with all three parts empty counts as unset and is not serialized.
			return _nwc != null && (!string.IsNullOrEmpty(_nwc.UserName) || !string.IsNullOrEmpty(_nwc.Password)
				|| !string.IsNullOrEmpty(_nwc.Domain));
		}



		/// <summary>
		/// Serialized and Base64-encoded <see cref="Credential"/> property.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string ConnectInfo
		{
			get
			{
				if (_nwc == null)
				{
					return null;
				}

				// Fields are tab-joined in the order user, password, domain, then UTF-16 encoded
				// and Base64'd; this is encoding, not encryption, and a tab inside any field would
				// break the round trip.
				string str = string.Format("{0}\t{1}\t{2}", _nwc.UserName, _nwc.Password, _nwc.Domain);
				return Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(str));
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					_nwc = null;
					return;
				}

				// Malformed Base64 or fewer than three tab-separated parts fall into the catch and
				// leave no credential.
				try
				{
					byte[] decoded = Convert.FromBase64String(value);
					string[] strArr = System.Text.Encoding.Unicode.GetString(decoded).Split('\t');
					_nwc = new NetworkCredential(strArr[0], strArr[1], strArr[2]);
				}
				catch
				{
					_nwc = null;
				}
			}
		}

		/// <summary>
		/// Returns a value indicating whether attempt should be made to authenticate with default logon credentials.
		/// </summary>
		internal bool IsAnonymous()
		{
			// A domain alone without user name or password still counts as anonymous.
			return _nwc == null || (string.IsNullOrEmpty(_nwc.UserName) && string.IsNullOrEmpty(_nwc.Password));
		}

		/// <summary>
		/// Returns whether the properties of the current instance should be serialized.
		/// </summary>
		/// <returns>If properties contains default values, return <b>false</b>; or <b>true</b></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerialize()
		{
			// Persisted only when something differs from the defaults, keeping designer output
			// minimal.
			return _AuthenticationType != AuthenticationTypeDefaultValue ||
				_Timeout != TimeoutDefaultValue || ShouldSerializeConnectInfo();
		}


		/// <summary>
		/// Gets or sets authentication type.
		/// The default value is <see cref="C1.Win.SolteVex.AuthenticationType"/>.<b>NTLM</b>.
		/// </summary>
		[DefaultValue(AuthenticationTypeDefaultValue)]
		[C1Description("ConnectionOptions.AuthenticationType", "Specifies the type of authentication used in SSRS connection.")]
		public AuthenticationType AuthenticationType
		{
			get
			{
				return _AuthenticationType;
			}
			set
			{
				_AuthenticationType = value;
			}
		}

		/// <summary>
		/// Gets or sets HTTP timeout in milliseconds.
		/// The default value is 600000 ms (10 min).
		/// </summary>
		[DefaultValue(TimeoutDefaultValue)]
		[C1Description("ConnectionOptions.Timeout", "Specifies the number of milliseconds to wait for server communications.")]
		public int Timeout
		{
			get
			{
				return _Timeout;
			}
			set
			{
				_Timeout = value;
			}
		}

		/// <summary>
		/// Gets or sets connection credentials.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[TypeConverter(typeof(NetworkCredentialTypeConverter))]
		[System.ComponentModel.Editor("C1.Win.BeldaTor.Design.NetworkCredentialEditor, C1.Win.BeldaTor.4.Design, Version=4.6.20242.688", typeof(System.Drawing.Design.UITypeEditor))]
		public System.Net.NetworkCredential Credential
		{
			get
			{
				return _nwc;
			}
			set
			{
				_nwc = value;
			}
		}

		/// <summary>
		/// NetworkCredential type convertor
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public class NetworkCredentialTypeConverter : System.ComponentModel.TypeConverter
		{
			/// <summary>
			/// Determines the convertor is whether convert destination type.
			/// </summary>
			/// <param name="context">Context information about a component.</param>
			/// <param name="type">Type to check.</param>
			/// <returns>If not a string type but proceeding the default action, return <b>false</b>; or return <b>true</b>.</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type type)
			{
				if (type == typeof(string))
				{
					return true;
				}
				return base.CanConvertTo(context, type);
			}

			/// <summary>
			/// Convert the instance the specified type.
			/// </summary>
			/// <param name="context">Context information about a component.</param>
			/// <param name="culture">Culture information.</param>
			/// <param name="value">Instance to check.</param>
			/// <param name="type">Type to convert.</param>
			/// <returns>parsed value</returns>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type type)
			{
				if (type == typeof(string))
				{
					System.Net.NetworkCredential dic = (System.Net.NetworkCredential)value;
					// The password is never shown; a credential without a user name displays as
					// empty.
					if (dic == null || string.IsNullOrEmpty(dic.UserName))
					{
						return string.Empty;
					}
					if (!string.IsNullOrEmpty(dic.Domain))
					{
						return dic.Domain + @"\" + dic.UserName;
					}
					return dic.UserName;
				}
				return base.ConvertTo(context, culture, value, type);
			}
		}
	}
}
