/*
 * Holds one export entry as a value: a file name, a table name, an XML payload and an import
 * order, set through a constructor or through properties whose setters store a value only when it
 * differs from the current one.
 */
using System;
using System.Data.Common;
using System.Diagnostics;
using System.Xml.Serialization;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.WinForms;

using VELVATEC.Common.DB.DALUtils;


namespace VELVATEC.Roadsoft.Core
{
	/// <summary>
	/// Being a struct, default(ExportItem) has null strings and ImportOrder 0, and each copy
	/// changes independently of the others.
	/// </summary>
	public struct ExportItem
	{
		private string _FileName;
		public string FileName
		{
			[DebuggerStepThrough]
			get { return _FileName; }
			set
			{
				if (_FileName != value)
				{
					_FileName = value;
				}
			}
		}

		private string _TableName;
		public string TableName
		{
			[DebuggerStepThrough]
			get { return _TableName; }
			set
			{
				if (_TableName != value)
				{
					_TableName = value;
				}
			}
		}

		private string _XMLData;
		public string XMLData
		{
			[DebuggerStepThrough]
			get { return _XMLData; }
			set
			{
				if (_XMLData != value)
				{
					_XMLData = value;
				}
			}
		}

		private int _ImportOrder;
		public int ImportOrder
		{
			[DebuggerStepThrough]
			get { return _ImportOrder; }
			set
			{
				if (_ImportOrder != value)
				{
					_ImportOrder = value;
				}
			}
		}


		/// <summary>
		/// Passes string.Empty on, so items built this way carry an empty, not null, XMLData.
		/// </summary>
		public ExportItem(string fileName, string tableName, int importOrder)
			: this(fileName, tableName, importOrder, string.Empty) { }

		public ExportItem(string fileName, string tableName, int importOrder, string xmlData)
		{
			this._FileName = fileName;
			this._TableName = tableName;
			this._XMLData = xmlData;
			this._ImportOrder = importOrder;
		}

	}
}
