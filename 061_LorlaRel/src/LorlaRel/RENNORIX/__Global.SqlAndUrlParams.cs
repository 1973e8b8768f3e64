using System;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {
			
			
			public static string ReplaceSQLToken(string _command, string _token_src, string _token_dst)
			{
				string result = "";
				var _SqlSupport = new __Global.SqlTokenReplaceState();
				_SqlSupport._command = _command;
				_SqlSupport._token_src = _token_src;
				_SqlSupport._token_dst = _token_dst;

				_SqlSupport.res = new System.Text.StringBuilder();
				try
				{
					_SqlSupport.query_pos = 0;

					// One pass over the command. Each helper reads its whole token
					// from the shared state and writes to res, so the first character alone
					// decides which kind of token is read.
					while (!ReplaceIsEnd(ref _SqlSupport))
					{
						// look at the next character; the helper below reads the whole token

						_SqlSupport.c = ReplacePeek(ref _SqlSupport);

						// check kind of characters in next token
						if (_SqlSupport.c == ' ')
						{
							ReplaceCopyChar(ref _SqlSupport);
						}
						else if (_SqlSupport.c >= 128)
						{
							ReplaceIdentifier(ref _SqlSupport);
						}
						else if (((_SqlSupport.c >= 'A') && (_SqlSupport.c <= 'Z')) ||
							((_SqlSupport.c >= 'a') && (_SqlSupport.c <= 'z')) ||
								_SqlSupport.c == '"' || _SqlSupport.c == '[')
						{
							ReplaceIdentifier(ref _SqlSupport);
						}
						else if (InCharSet(_SqlSupport.c, new string[]{ ":", "." }))
						{
							ReplaceCopyChar(ref _SqlSupport);
						}
						else if (InCharSet(_SqlSupport.c, new string[]{ "'" }))
						{
							ReplaceString(ref _SqlSupport);
						}
						else if (InCharSet(_SqlSupport.c, new string[]{ "<", ">", "=", "+", "-", "*", "/" }))
						{
							ReplaceOperator(ref _SqlSupport);
						}
						else if (InCharSet(_SqlSupport.c, new string[]{ "(", ")" }))
						{
							ReplaceCopySymbol(ref _SqlSupport);
						}
						else
						{
							ReplaceCopyChar(ref _SqlSupport);
						}
					}

					result = _SqlSupport.res.ToString();
				}
				finally
				{
					{
						object __t3 = _SqlSupport.res;
						LorlaRel.RTL.__Global.FreeObject(ref __t3);
						_SqlSupport.res = (System.Text.StringBuilder)(__t3);
					}
				}

				return result;
			}
			
			
			public static string ExpandSQLMacros(string _command, TStringList _lst)
			{
				string result = "";
				var _SqlSupport = new __Global.R8();
				_SqlSupport._command = _command;
				_SqlSupport._lst = _lst;

				_SqlSupport.res = new System.Text.StringBuilder();
				try
				{
					_SqlSupport.query_pos = 0;

					while (!MacroIsEnd(ref _SqlSupport))
					{
						// look at the next character; the helper below reads the whole token

						_SqlSupport.c = MacroPeek(ref _SqlSupport);

						// check kind of characters in next token
						if (_SqlSupport.c == ' ')
						{
							MacroCopyChar(ref _SqlSupport);
						}
						else if (_SqlSupport.c >= 128)
						{
							MacroIdentifier(ref _SqlSupport);
						}
						else if (((_SqlSupport.c >= 'A') && (_SqlSupport.c <= 'Z')) ||
							((_SqlSupport.c >= 'a') && (_SqlSupport.c <= 'z')) ||
								_SqlSupport.c == '"' || _SqlSupport.c == '[')
						{
							MacroIdentifier(ref _SqlSupport);
						}
						else if (InCharSet(_SqlSupport.c, new string[]{ "$" }))
						{
							MacroFunction(ref _SqlSupport);
						}
						else if (InCharSet(_SqlSupport.c, new string[]{ ":", "." }))
						{
							MacroCopyChar(ref _SqlSupport);
						}
						else if (InCharSet(_SqlSupport.c, new string[]{ "'" }))
						{
							MacroString(ref _SqlSupport);
						}
						else if (InCharSet(_SqlSupport.c, new string[]{ "<", ">", "=", "+", "-", "*", "/" }))
						{
							MacroOperator(ref _SqlSupport);
						}
						else if (InCharSet(_SqlSupport.c, new string[]{ "(", ")" }))
						{
							MacroCopySymbol(ref _SqlSupport);
						}
						else
						{
							MacroCopyChar(ref _SqlSupport);
						}
					}

					result = _SqlSupport.res.ToString();
				}
				finally
				{
					{
						object __t4 = _SqlSupport.res;
						LorlaRel.RTL.__Global.FreeObject(ref __t4);
						_SqlSupport.res = (System.Text.StringBuilder)(__t4);
					}
				}

				return result;
			}
			
			public static bool TestSQLTokens(string _command, string _tokens)
			{
				bool result = false;
				var _SqlSupport = new __Global.SqlTokenSearchState();
				_SqlSupport._command = _command;
				{ // var block
					_SqlSupport.res = false;
					_SqlSupport.query_pos = 0;

					_SqlSupport.lst = new TStringList();
					try
					{
						// _tokens is split into lines, one token per line.
						_SqlSupport.lst.Text = _tokens;

						// The loop stops as soon as a parser sets res, so the rest of the command
						// is not read.
						while (!SearchIsEnd(ref _SqlSupport) && !result)
						{
							// look at the next character; the helper below reads the whole token

							_SqlSupport.c = SearchPeek(ref _SqlSupport);

							// check kind of characters in next token
							if (_SqlSupport.c == ' ')
							{
								SearchCopyChar(ref _SqlSupport);
							}
							else if (_SqlSupport.c >= 128)
							{
								SearchIdentifier(ref _SqlSupport);
							}
							else if (((_SqlSupport.c >= 'A') && (_SqlSupport.c <= 'Z')) ||
								((_SqlSupport.c >= 'a') && (_SqlSupport.c <= 'z')) ||
								_SqlSupport.c == '"' || _SqlSupport.c == '[')
							{
								SearchIdentifier(ref _SqlSupport);
							}
							else if (InCharSet(_SqlSupport.c, new string[]{ ":", "." }))
							{
								SearchCopyChar(ref _SqlSupport);
							}
							else if (InCharSet(_SqlSupport.c, new string[]{ "'" }))
							{
								SearchString(ref _SqlSupport);
							}
							else if (InCharSet(_SqlSupport.c, new string[]{ "<", ">", "=", "+", "-", "*", "/" }))
							{
								SearchOperator(ref _SqlSupport);
							}
							else if (InCharSet(_SqlSupport.c, new string[]{ "(", ")" }))
							{
								SearchCopySymbol(ref _SqlSupport);
							}
							else
							{
								SearchCopyChar(ref _SqlSupport);
							}

							if (_SqlSupport.res)
							{
								break;
							}
						}
					}
					finally
					{
						{
							object __t5 = _SqlSupport.lst;
							LorlaRel.RTL.__Global.FreeObject(ref __t5);
							_SqlSupport.lst = (TStringList)(__t5);
						}
						// The result is set in finally, so whatever res holds is returned even
						// when the scan stops early.
						result = _SqlSupport.res;
					}
				} // var

				return result;
			}
			
			
			/// <summary>
			/// Returns a connector id: 1 for ADO or ADO64, 2 DBX, 3 SQLite, 4 ADO.NET, 5 OCI, 6
			/// LIBPQ, 7 JDBC, 8 FireDAC, and also 5 when only a database entry is given. Returns 0
			/// when nothing matches.
			/// </summary>
			public static int ReadSQLParamsFromPath(string _path, TStrings _lst, bool _nofile)
			{
				int result = 0;
				var _Utilities = new __Global.SqlPathExtension();

				string sPath = GisAliasList().Resolve(_path);
				result = 0;


				TStringList sqlxLst = new TStringList();
				try
				{
					// The path is first read as an inline parameter string. A storage entry marks
					// it as one, and then no file is opened.
					sqlxLst.Text = ConvertParamString(sPath, "");

					// The connectors are tested in a fixed order, and the first non-blank one
					// decides the result.
					if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(sqlxLst.get_Values(GIS_INI_LAYERSQL_STORAGE))))
					{
						if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(sqlxLst.get_Values(GIS_INI_LAYERSQL_CONNECTOR_ADO))))
							result = 1;
						else if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(sqlxLst.get_Values(GIS_INI_LAYERSQL_CONNECTOR_ADO64))))
							result = 1;
						else if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(sqlxLst.get_Values(GIS_INI_LAYERSQL_CONNECTOR_DBX))))
							result = 2;
						else if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(sqlxLst.get_Values(GIS_INI_LAYERSQL_CONNECTOR_SQLITE))))
							result = 3;
						else if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(sqlxLst.get_Values(GIS_INI_LAYERSQL_CONNECTOR_ADONET))))
							result = 4;
						else if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(sqlxLst.get_Values(GIS_INI_LAYERSQL_CONNECTOR_OCI))))
							result = 5;
						else if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(sqlxLst.get_Values(GIS_INI_LAYERSQL_CONNECTOR_LIBPQ))))
							result = 6;
						else if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(sqlxLst.get_Values(GIS_INI_LAYERSQL_CONNECTOR_JDBC))))
							result = 7;
                        else if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(sqlxLst.get_Values(GIS_INI_LAYERSQL_CONNECTOR_FIREDAC))))
                            result = 8;
                        else if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(sqlxLst.get_Values(GIS_INI_LAYERSQL_DATABASE))))
                            result = 5;

                    }
					else if (!_nofile)
					{
						_Utilities.ext = GetFileExt(sPath);

						if (IsExtension(ref _Utilities, GIS_TTKLS_EXT) ||
							IsExtension(ref _Utilities, GIS_TTKPS_EXT) ||
							IsExtension(ref _Utilities, GIS_TTKLAYER_EXT)
							)
						{
							sPath = GetPathAbsolute("", sPath);
							if (SafeFileExists(sPath))
							{
								DRAROVEL_Config cfg = DRAROVEL_ConfigFactory.CreateConfig(null, sPath);
								if (cfg != null)
								{
									try
									{
										// INI configs keep the connection in the layer header
										// section, while other formats use the connector section.
										if (cfg.ConfigFormat == DRAROVEL_ConfigFormat.Ini)
											cfg.ReadSectionValues(GIS_INI_LAYER_HEADER, sqlxLst);
										else
											cfg.ReadSectionValues(GIS_INI_LAYERSQL_CONNECTOR, sqlxLst);

									}
									finally
									{
										{
											object __t1 = cfg;
											LorlaRel.RTL.__Global.FreeObject(ref __t1);
											cfg = (DRAROVEL_Config)(__t1);
										}
									}
								}

								if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(sqlxLst.get_Values(GIS_INI_LAYERSQL_CONNECTOR_ADO))))
									result = 1;
								else if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(sqlxLst.get_Values(GIS_INI_LAYERSQL_CONNECTOR_ADO64))))
									result = 1;
								else if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(sqlxLst.get_Values(GIS_INI_LAYERSQL_CONNECTOR_DBX))))
									result = 2;
								else if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(sqlxLst.get_Values(GIS_INI_LAYERSQL_CONNECTOR_SQLITE))))
									result = 3;
								else if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(sqlxLst.get_Values(GIS_INI_LAYERSQL_CONNECTOR_ADONET))))
									result = 4;
								else if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(sqlxLst.get_Values(GIS_INI_LAYERSQL_CONNECTOR_OCI))))
									result = 5;
								else if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(sqlxLst.get_Values(GIS_INI_LAYERSQL_CONNECTOR_LIBPQ))))
									result = 6;
								else if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(sqlxLst.get_Values(GIS_INI_LAYERSQL_CONNECTOR_JDBC))))
									result = 7;
		                        else if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(sqlxLst.get_Values(GIS_INI_LAYERSQL_CONNECTOR_FIREDAC))))
		                            result = 8;
                                else if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(sqlxLst.get_Values(GIS_INI_LAYERSQL_DATABASE))))
									result = 5;
							}
							else
							{
								// A layer file name that does not exist on disk gives 1, the same
								// as ADO.
								result = 1;
							}
						}
					}

					if (_lst != null)
					{
						_lst.Assign(sqlxLst);
						// Each line is resolved through the alias list, so aliases inside values
						// are expanded before the caller sees them.
						for(int stop_ = _lst.Count - 1, for__1 = 0, ovf_ = stop_ + 1; for__1 <= stop_; for__1++)
						{
							_lst[for__1] = GisAliasList().Resolve(_lst[for__1]);
						}
					}

				} // try
				finally
				{
					{
						object __t2 = sqlxLst;
						LorlaRel.RTL.__Global.FreeObject(ref __t2);
						sqlxLst = (TStringList)(__t2);
					}
				} // finally


				return result;
			}
			

			/// <summary>
			///   Read specified ParamValue from SQLX or TTKLS.
			/// </summary>
			/// <param name="_path">
			///   Path of SQLX or TTKLS file.
			/// </param>
			/// <param name="_name">
			///   Name of requested parameter.
			/// </param>
			/// <param name="_value">
			///   Value of specified parameter.
			/// </param>
			/// <returns>
			///   Database connector id.
			/// </returns>
			public static int GetSQLParamFromPath(string _path, string _name, ref string _value)
			{
				int result = 0;

				TStringList lst = new TStringList();
				try
				{
					string sPath = GisAliasList().Resolve(_path);
					result = ReadSQLParamsFromPath(sPath, lst);
					_value = LorlaRel.RTL.__Global.Trim(lst.get_Values(_name));
				} // try
				finally
				{
					{
						object __t1 = lst;
						LorlaRel.RTL.__Global.FreeObject(ref __t1);
						lst = (TStringList)(__t1);
					}
				} // finally
				return result;
			}
			
			
			public static void ReadParamsFromPath(string _path, TStrings _lst)
			{
				string sPath = GisAliasList().Resolve(_path);

				TStringList paramLst = new TStringList();
				try
				{
					paramLst.Text = ConvertParamString(sPath, "");
					// Without a storage entry the path is taken to be a config file. If no such
					// file exists, the method returns and _lst is left unchanged.
					if (LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(paramLst.get_Values(GIS_INI_LAYERSQL_STORAGE))))
					{
							if (SafeFileExists(sPath))
							{
								DRAROVEL_Config cfg = DRAROVEL_ConfigFactory.CreateConfig(null, GetPathAbsolute("", sPath));
								if (cfg != null)
								{
									try
									{
										if (cfg.ConfigFormat == DRAROVEL_ConfigFormat.Ini)
											cfg.ReadSectionValues(GIS_INI_LAYER_HEADER, paramLst);
										else
											cfg.ReadSectionValues(GIS_INI_LAYERSQL_CONNECTOR, paramLst);
									}
									finally
									{
										{
											object __t1 = cfg;
											LorlaRel.RTL.__Global.FreeObject(ref __t1);
											cfg = (DRAROVEL_Config)(__t1);
										}
									}
								}
							}
							else
							{
								return;
							}
					}
						
					if (_lst != null)
					{
						_lst.Assign(paramLst);
					
						for(int stop_ = _lst.Count - 1, for__1 = 0, ovf_ = stop_ + 1; for__1 <= stop_; for__1++)
						{
							_lst[for__1] = GisAliasList().Resolve(_lst[for__1]);
						}
					}
				} // try
				finally
				{
					{
						object __t2 = paramLst;
						LorlaRel.RTL.__Global.FreeObject(ref __t2);
						paramLst = (TStringList)(__t2);
					}
				} // finally
			}
			
			
			/// <summary>
			///   Read specified ParamValue from the configuration file.
			/// </summary>
			/// <param name="_path">
			///   Path of config file or connection string.
			/// </param>
			/// <param name="_name">
			///   Name of requested parameter.
			/// </param>
			/// <returns>
			///   Value of specified parameter.
			/// </returns>
			public static string GetParamFromPath(string _path, string _name)
			{
				string sPath = GisAliasList().Resolve(_path);

				TStringList lst = new TStringList();
				try
				{
					__Global.ReadParamsFromPath(sPath, lst);
					return LorlaRel.RTL.__Global.Trim(lst.get_Values(_name));
				}
				finally
				{
					{
						object __t1 = lst;
						LorlaRel.RTL.__Global.FreeObject(ref __t1);
						lst = (TStringList)(__t1);
					}
				} // finally
			}
			
			
			public static string GetSQLDialect(string _dialect)
			{
				string result = "";
				
				var _Env = new __Global.T9();
				_Env._dialect = _dialect;

				// A dialect file in the common files directory overrides the built-in template
				// with the same name.
				result = GetCommonFilesItem(GIS_COMMONFILES_SQLDIALECT, _Env._dialect);
				if (!LorlaRel.RTL.__Global.IsStringEmpty(result))
					return result;

				if (IsDialect(ref _Env, GIS_SQL_DIALECT_NAME_MSJET))
					result = GIS_SQL_DIALECT_MSJET;
				else if (IsDialect(ref _Env, GIS_SQL_DIALECT_NAME_MSSQL))
					result = GIS_SQL_DIALECT_MSSQL;
				else if (IsDialect(ref _Env, GIS_SQL_DIALECT_NAME_MSSQLCE))
					result = GIS_SQL_DIALECT_MSSQLCE;
				else if (IsDialect(ref _Env, GIS_SQL_DIALECT_NAME_INTERBASE))
					result = GIS_SQL_DIALECT_INTERBASE;
				else if (IsDialect(ref _Env, GIS_SQL_DIALECT_NAME_MYSQL))
					result = GIS_SQL_DIALECT_MYSQL;
				else if (IsDialect(ref _Env, GIS_SQL_DIALECT_NAME_DB2))
					result = GIS_SQL_DIALECT_DB2;
				else if (IsDialect(ref _Env, GIS_SQL_DIALECT_NAME_ORACLE))
					result = GIS_SQL_DIALECT_ORACLE;
				else if (IsDialect(ref _Env, GIS_SQL_DIALECT_NAME_INFORMIX))
					result = GIS_SQL_DIALECT_INFORMIX;
				else if (IsDialect(ref _Env, GIS_SQL_DIALECT_NAME_ADVANTAGE))
					result = GIS_SQL_DIALECT_ADVANTAGE;
				else if (IsDialect(ref _Env, GIS_SQL_DIALECT_NAME_SAPDB))
					result = GIS_SQL_DIALECT_SAPDB;
				else if (IsDialect(ref _Env, GIS_SQL_DIALECT_NAME_POSTGRESQL))
					result = GIS_SQL_DIALECT_POSTGRESQL;
				else if (IsDialect(ref _Env, GIS_SQL_DIALECT_NAME_BLACKFISHSQL))
					result = GIS_SQL_DIALECT_BLACKFISHSQL;
				else if (IsDialect(ref _Env, GIS_SQL_DIALECT_NAME_SQLITE))
					result = GIS_SQL_DIALECT_SQLITE;
				else if (IsDialect(ref _Env, GIS_SQL_DIALECT_NAME_SYBASE))
					result = GIS_SQL_DIALECT_SYBASE;
				else if (IsDialect(ref _Env, GIS_SQL_DIALECT_NAME_INTERSYSTEMS))
					result = GIS_SQL_DIALECT_INTERSYSTEMS;
				else
					throw new EGIS_Exception(_rsrc(GIS_RS_ERR_UNSUPPORTEDDIALECT), _Env._dialect, 0);

				return result;
			}

			
			public static string CreateMSJET(string _path)
			{
				string sPath = GisAliasList().Resolve(_path);
				// An existing file is left as it is; only a missing one gets a new empty database.
				if (!SafeFileExists(sPath))
				{
					ADOX.Catalog catalog = new ADOX.CatalogClass();

					try
					{
						catalog.Create(LorlaRel.RTL.__Global.Format(FILE_JET_PROVIDER_CREATE, new object[]{ sPath }));
					}
					finally
					{
						catalog = null;
					}
				}
				// The returned connection string holds only the file name, not the full path.
				string Result = LorlaRel.RTL.__Global.Format(FILE_JET_PROVIDER, new object[]{ GetFileName(sPath) });
				return Result;
			}

			

			public static string ToJoinFieldName(string _name)
			{
				string Result = GIS_FIELD_JOINPREFIX + _name;
				return Result;
			}
			

			
			public static string FromJoinFieldName(string _name)
			{
				string Result;
				// The prefix must stand at the start of the name, compared case-insensitively.
				// Copy starts at index 3, so this assumes the prefix is three characters long.
				if (LorlaRel.RTL.__Global.Pos(LorlaRel.RTL.__Global.UpperCase(GIS_FIELD_JOINPREFIX),
					LorlaRel.RTL.__Global.UpperCase(_name)) == 0)
					Result = LorlaRel.RTL.__Global.Copy(_name, 3, 1024)
						;
				else
					Result = _name;
				return Result;
			}
			

						public static TStringList URLGetParameters(string _url)
			{
				TStringList Result = new TStringList();
				DRAROVEL_Tokenizer tok = new DRAROVEL_Tokenizer();

				try
				{
					tok.Execute(URLGetQuery(_url), new char[]{ '&' }, false);
					Result.Assign(tok.Result);
				}
				finally
				{
					{
						object __t1 = tok;
						LorlaRel.RTL.__Global.FreeObject(ref __t1);
						tok = (DRAROVEL_Tokenizer)(__t1);
					}
				}
				return Result;
			}
			
			
			/// <summary>
			///   Read text from given common files (user) subdirectory
			/// </summary>
			/// <param name="_subdir">
			///   subdir name
			/// </param>
			/// <param name="_filename">
			///   configuration file
			/// </param>
			/// <returns>
			///   content of configuration file
			/// </returns>
			public static string GetCommonFilesItem(string _subdir, string _filename)
			{
				string result = "";
				TStringList lst = null;
				string sPath = "";
				string sPathUser = "";

				lst = new TStringList();
				try
				{
					try
					{
						// check in exe dir first
						sPath = GetPathAbsolute(LorlaRel.RTL.__Global.ExtractFileDir(LorlaRel.RTL.__Global.ParamStr(0)), _filename);

						// check in common files dir second
						sPathUser = __Global.GetPathCommonFiles() + @"\" + _subdir + @"\" + GetFileName(_filename);

						// A file in the exe directory takes priority over the copy in the common
						// files directory.
						if (SafeFileExists(sPath))
							lst.LoadFromFile(sPath);
						else if (SafeFileExists(sPathUser))
							lst.LoadFromFile(sPathUser);
					}
					catch (Exception)
					{
					}
					result = lst.Text;


				} // try
				finally
				{
					{
						object __t1 = lst;
						LorlaRel.RTL.__Global.FreeObject(ref __t1);
						lst = (TStringList)(__t1);
					}
				} // finally

				return result;

			}
			
			
			/// <summary>
			///   Write values to given common files subdirectory
			/// </summary>
			/// <param name="_subdir">
			///   subdir name
			/// </param>
			/// <param name="_filename">
			///   configuration file
			/// </param>
			/// <param name="_content">
			///   file content
			/// </param>
			public static void SetCommonFilesItem(string _subdir, string _filename, string _content)
			{
				string sPaths = null;
				TStringList lst = null;

				sPaths = __Global.GetPathCommonFiles() + @"\" +
					_subdir + @"\" + _filename;
				// Empty content deletes the file instead of saving an empty one.
				if (!LorlaRel.RTL.__Global.IsStringEmpty(_content))
				{ // save closest configuration file
					lst = new TStringList();
					try
					{
						lst.Text = _content;
						lst.SaveToFile(sPaths);
					}
					finally
					{
						{
							object __t1 = lst;
							LorlaRel.RTL.__Global.FreeObject(ref __t1);
							lst = (TStringList)(__t1);
						}
					} // finally
				}
				else
				{ // delete file if already exists
					LorlaRel.RTL.__Global.DeleteFile(sPaths);
				}

			}
			
			
			public static int ReadSQLParamsFromPath(string _path, TStrings _lst)
			{
				int result = ReadSQLParamsFromPath(_path, _lst, false);
				return result;
			}
			

			
			public static string URLDeleteParameter(string _url, string _param)
			{
				TStringList oTokList = null;
				try
				{
					string sPath = URLGetPath(_url);
					oTokList = URLGetParameters(_url);
					// Only the first parameter with that name is removed.
					var i = oTokList.IndexOfName(_param);
					if (i >= 0)
						oTokList.Delete(i);

					var Result = sPath;
					for(int stop_ = oTokList.Count - 1, for__1 = 0, ovf_ = stop_ + 1; for__1 <= stop_; for__1++)
					{
						i = for__1;
						if (i == 0)
							Result += oTokList[i];
						else
							Result += "&" + oTokList[i];
					}
					return Result;
				}
				finally
				{
					{
						object __t1 = oTokList;
						LorlaRel.RTL.__Global.FreeObject(ref __t1);
						oTokList = (TStringList)(__t1);
					}
				}
			}
			
			
			
						public static bool URLTestParameter(string _url, string _param)
			{
				TStringList tokens = null;

				try
				{
					tokens = __Global.URLGetParameters(_url);
					// This compares the whole "name=value" entry, not just the name.
					return (tokens.IndexOf(_param) >= 0);
				}
				finally
				{
					{
						object __t1 = tokens;
						LorlaRel.RTL.__Global.FreeObject(ref __t1);
						tokens = (TStringList)(__t1);
					}
				}
			}
			

			
			public static string URLGetParameterValue(string _url, string _param)
			{
				TStringList lst = null;

				try
				{
					lst = URLGetParameters(_url);
					return __Global.URLDecode(lst.get_Values(_param));
				}
				finally
				{
					{
						object __t1 = lst;
						LorlaRel.RTL.__Global.FreeObject(ref __t1);
						lst = (TStringList)(__t1);
					}
				}
			}

						public static string URLGetAndDeleteParameterValue(ref string _url, string _param)
			{
				// The value is read before the parameter is removed from _url.
				string result = __Global.URLGetParameterValue(_url, _param);
				_url = URLDeleteParameter(_url, _param);
				return result;
			}
    }
}
