/*
 * Wraps SQL Server stored procedures, plus one inline query, that read and maintain form
 * definitions, form buttons, status, filler, dealers, contacts and per-form settings for a form
 * workflow. Each method creates its own Connection of DatabaseType.Sql and its own SqlParameter
 * array. The class has no fields, so one instance can serve any number of calls in any order.
 * Results come back in three shapes: DataSets; open SqlDataReaders that the caller must close; or
 * strings and ints read from output or return-value parameters once the call has finished.
 * GetActionButton builds a button-menu markup string from GetFormButton rows and CommonResource
 * texts, and GetNewFormKind derives the next form kind id from the existing ones.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Zallaro.Flower.Common;
using Zallaro.Flower.Common.Database;
using Zallaro.Flower.Common.Config;
using Zallaro.Flower.Common.Utility;
using Zallaro.Flower.Common.Language;
using Zallaro.Flower.Common.FormEngine;
using System.Text.RegularExpressions;

namespace Zallaro.Flower.Facade
{
	/// <summary>
	/// FormFacade，负责主表单信使的门面。
	/// </summary>
	public class FormFacade
	{
		/// <summary>
		/// Stored procedure names used by the methods below; SP_GET_NAME is shared by GetFormName
		/// and IsCrossServer.
		/// </summary>
		private const string SP_GET_FORMCONTENT="sp_Facade_QueryContentByFormKind_FormNo";
		private const string SP_GET_FORMACTIONPAGE="sp_Facade_GetFormActionPage";
		private const string SP_GET_FORMBUTTON="sp_Facade_GetFormButton";
		private const string SP_GET_NAME="sp_Common_GetFormDefInfo";		
		private const string SP_COMMON_GETFORMLISTBYFORMTYPE="sp_Common_GetFormListByFormType";
		private const string SP_GET_FORMDEALER="sp_Facade_GetFormDealer";
		private const string SP_GET_FORMCONTACTER="Sp_InfoModel_QueryContact";
		private const string SP_INIT_FORM="sp_Facade_InitForm";
		private const string SP_ISADDCOMMENT="sp_Facade_IsAddComment";
        private const string SP_GETFORMSTATUS = "usp_Common_GetFormStatusByFormKindFormNo";
        private const string SP_GETFORMFILLER = "usp_Facade_GetFormFiller";
        private const string SP_GETFORMCONFIG = "sp_Facade_GetFormConfigByName";

		/// <summary>
		/// Nothing to initialise, because every method builds its connection and parameters
		/// locally.
		/// </summary>
		public FormFacade()
		{
		}
				
        /// <summary>
        /// Shortcut that asks for flow phase "COMMON" with an empty language type.
        /// </summary>
        public SqlDataReader GetFormListByFormType()
        {
            return GetFormListByFormType("COMMON", string.Empty);
        }

        /// <summary>
        /// The reader is returned open and unread, so the caller owns it and must close it.
        /// </summary>
        public SqlDataReader GetFormListByFormType(string p_strFlowPhase, string p_strLanguageType)
        {
            Connection l_connection = new Connection(DatabaseType.Sql);
            SqlParameter[] arParams = new SqlParameter[2];
            arParams[0] = new SqlParameter("@p_strFlowPhase", SqlDbType.NVarChar);
            arParams[0].Direction = ParameterDirection.Input;
            arParams[0].Value = p_strFlowPhase;
            arParams[1] = new SqlParameter("@p_strLanguageType", SqlDbType.NVarChar);
            arParams[1].Direction = ParameterDirection.Input;
            arParams[1].Value = p_strLanguageType;

            // The NVarChar parameters are created without a size, so each value's size is taken
            // from the string that is passed.
            return (SqlDataReader)l_connection.ExecuteStoreProcedureQuery(SP_COMMON_GETFORMLISTBYFORMTYPE, arParams, ReturnValueType.DataReader);
        }

		/// <summary>
		/// Returns the DataSet produced by the content procedure for one form, identified by its
		/// kind and number.
		/// </summary>
		public DataSet GetFormContent(string p_strForm_Kind,int p_intForm_No)
		{
			Connection l_connection = new Connection(DatabaseType.Sql);

			SqlParameter[] arParams = new SqlParameter[2];
			arParams[0] = new SqlParameter("@p_strFormKind",SqlDbType.NVarChar);
			arParams[0].Direction = ParameterDirection.Input;
			arParams[0].Value = p_strForm_Kind;
			arParams[1] = new SqlParameter("@p_intFormNo",SqlDbType.Int);
			arParams[1].Direction = ParameterDirection.Input;
			arParams[1].Value = p_intForm_No;

			return l_connection.ExecuteStoreProcedure(SP_GET_FORMCONTENT, arParams);
		}

        public DataSet GetFormContent(string p_strForm_Kind, int p_intForm_No, ReturnType p_enumReturnValueType)
        {
            Connection l_connection = new Connection(DatabaseType.Sql);

            SqlParameter[] arParams = new SqlParameter[2];
            arParams[0] = new SqlParameter("@p_strFormKind", SqlDbType.NVarChar);
            arParams[0].Direction = ParameterDirection.Input;
            arParams[0].Value = p_strForm_Kind;
            arParams[1] = new SqlParameter("@p_intFormNo", SqlDbType.Int);
            arParams[1].Direction = ParameterDirection.Input;
            arParams[1].Value = p_intForm_No;

            return l_connection.ExecuteStoreProcedure(SP_GET_FORMCONTENT, arParams);
        }

        /// <summary>
        /// Resolves which page a phase transition leads to, returned through a 30-character output
        /// parameter.
        /// </summary>
        public string GetActionPage(string p_strCallerID, string p_strCallPhaseID, string p_strCalledPhaseID, string p_strFormKind, int p_intFormNo)
        {
            Connection l_connection = new Connection(DatabaseType.Sql);
            SqlParameter[] arParams = new SqlParameter[6];
            arParams[0] = new SqlParameter("@p_strCaller_ID", SqlDbType.NVarChar);
            arParams[0].Direction = ParameterDirection.Input;
            arParams[0].Value = p_strCallerID;
            arParams[1] = new SqlParameter("@p_strCall_Phase_ID", SqlDbType.NVarChar);
            arParams[1].Direction = ParameterDirection.Input;
            arParams[1].Value = p_strCallPhaseID;
            arParams[2] = new SqlParameter("@p_strCalled_Phase_ID", SqlDbType.NVarChar);
            arParams[2].Direction = ParameterDirection.Input;
            arParams[2].Value = p_strCalledPhaseID;
            arParams[3] = new SqlParameter("@p_strForm_Kind", SqlDbType.NVarChar);
            arParams[3].Direction = ParameterDirection.Input;
            arParams[3].Value = p_strFormKind;
            arParams[4] = new SqlParameter("@p_intForm_No", SqlDbType.Int);
            arParams[4].Direction = ParameterDirection.Input;
            arParams[4].Value = p_intFormNo;
            // The output parameter has no Value set here; it is filled in by the procedure.
            arParams[5] = new SqlParameter("@p_strReturnPage", SqlDbType.NVarChar, 30);
            arParams[5].Direction = ParameterDirection.Output;
            SqlDataReader l_myreader = (SqlDataReader)l_connection.ExecuteStoreProcedureQuery(
                                                                                                SP_GET_FORMACTIONPAGE,
                                                                                                arParams,
                                                                                                ReturnValueType.DataReader);
            // SqlClient fills output parameters only after the reader is closed, so this Close
            // must come before arParams[5] is read.
            l_myreader.Close();
            // If the procedure leaves @p_strReturnPage NULL, Value holds DBNull and this string
            // cast throws InvalidCastException.
            return (string)arParams[5].Value;
        }

        /// <summary>
        /// Same five inputs as GetActionPage but no output parameter; the open reader goes back to
        /// the caller, and GetActionButton is one caller that reads and closes it.
        /// </summary>
        public SqlDataReader GetFormButton(string p_strCallerID, string p_strCallPhaseID, string p_strCalledPhaseID, string p_strFormKind, int p_intFormNo)
        {
            Connection l_connection = new Connection(DatabaseType.Sql);
            SqlParameter[] arParams = new SqlParameter[5];
            arParams[0] = new SqlParameter("@p_strCaller_ID", SqlDbType.NVarChar);
            arParams[0].Direction = ParameterDirection.Input;
            arParams[0].Value = p_strCallerID;
            arParams[1] = new SqlParameter("@p_strCall_Phase_ID", SqlDbType.NVarChar);
            arParams[1].Direction = ParameterDirection.Input;
            arParams[1].Value = p_strCallPhaseID;
            arParams[2] = new SqlParameter("@p_strCalled_Phase_ID", SqlDbType.NVarChar);
            arParams[2].Direction = ParameterDirection.Input;
            arParams[2].Value = p_strCalledPhaseID;
            arParams[3] = new SqlParameter("@p_strForm_Kind", SqlDbType.NVarChar);
            arParams[3].Direction = ParameterDirection.Input;
            arParams[3].Value = p_strFormKind;
            arParams[4] = new SqlParameter("@p_intForm_No", SqlDbType.Int);
            arParams[4].Direction = ParameterDirection.Input;
            arParams[4].Value = p_intFormNo;

            return (SqlDataReader)l_connection.ExecuteStoreProcedureQuery(
                                                                            SP_GET_FORMBUTTON,
                                                                            arParams,
                                                                            ReturnValueType.DataReader);
        }

        ///	<summary>
        ///	申请时设置一个表单的初始状态
        ///	</summary>
        ///	<param name="p_strFormKind">表单代号</param>
        ///	<param name="p_intFormNo">表单号码</param>
        ///	<param name="p_strApplyer">申请人的工号</param>
        public void InitForm(string p_strFormKind, int p_intFormNo, string p_strApplyer)
        {
            // Runs as a non-query; whatever the Connection call reports is not checked, so this
            // method returns nothing.
            Connection l_connection = new Connection(DatabaseType.Sql);
            SqlParameter[] arParams = new SqlParameter[3];
            arParams[0] = new SqlParameter("@p_strFormKind", SqlDbType.NVarChar);
            arParams[0].Direction = ParameterDirection.Input;
            arParams[0].Value = p_strFormKind;
            arParams[1] = new SqlParameter("@p_intFormNo", SqlDbType.Int);
            arParams[1].Direction = ParameterDirection.Input;
            arParams[1].Value = p_intFormNo;
            arParams[2] = new SqlParameter("@p_strApplyer", SqlDbType.NVarChar);
            arParams[2].Direction = ParameterDirection.Input;
            arParams[2].Value = p_strApplyer;
            l_connection.ExecuteStoreProcedureNonQuery(SP_INIT_FORM, arParams);
		}

        /// <summary>
        /// Turns the button rows from GetFormButton into one markup string: a ButtonMenu element
        /// containing ButtonGroup elements, each holding Button elements whose text is a localised
        /// label and optional tip.
        /// </summary>
        public string GetActionButton(string p_strCallerID, string p_strCallPhaseID, string p_strCalledPhaseID, string p_strFormKind, int p_intFormNo, string p_strLogonRegion)
        {
            string l_buttons = "";
            // l_strCurrGrp and l_strPreGrp track the group of the current row and the previous
            // row, so a new group element opens only where the group changes.
            string l_strCurrGrp = "";
            string l_strPreGrp;
            l_strPreGrp = "";

            string l_strButtonName = "";
            string l_strEmpID = "";

            // Rows are consumed in the order the procedure returns them, and grouping depends on
            // that order.
            SqlDataReader l_myreader = GetFormButton(p_strCallerID, p_strCallPhaseID, p_strCalledPhaseID, p_strFormKind, p_intFormNo);

            // A null reader skips everything below, and the method then returns an empty string
            // with no ButtonMenu wrapper.
            if (l_myreader != null)
            {
                while (l_myreader.Read())
                {
                    // The menu name comes from the first row's BUTTON_MENU only. Later rows never
                    // change it, unless the first value was itself empty.
                    if (l_strButtonName == "")
                    {
                        l_strButtonName = l_myreader["BUTTON_MENU"].ToString();
                    }

                    l_strCurrGrp = l_myreader["BUTTON_GROUP"].ToString();

                    // The group changed and an earlier group is open, so close it and open the new
                    // one. Rows with groups A, A, B give "<ButtonGroup name='A' ...>" with two
                    // buttons, then "</ButtonGroup><ButtonGroup name='B' ...>". A group that shows
                    // up again later, out of sequence, opens a second element with the same name.
                    if (!l_strCurrGrp.Equals(l_strPreGrp) && l_strPreGrp != "")
                    {
                        l_buttons = l_buttons + "</ButtonGroup>" + "<ButtonGroup name='" + l_myreader["BUTTON_GROUP"] + "' GroupSequence='" + l_myreader["GROUP_SEQUENCE"] + "'>";
                    }
                    else if (!l_strCurrGrp.Equals(l_strPreGrp))
                    {
                        l_buttons = l_buttons + "<ButtonGroup name='" + l_myreader["BUTTON_GROUP"] + "' GroupSequence='" + l_myreader["GROUP_SEQUENCE"] + "'>";
                    }
                    // Column values are concatenated straight into the attribute text.
                    l_buttons = l_buttons + "<Button Name='" + l_myreader["FUNCTION_BUTTON"] + "' ButtonAction='" + l_myreader["BUTTON_ACTION"] + "' Sequence='" + l_myreader["BUTTON_SEQUENCE"] + "' BackgroundImage='" + l_myreader["BACKGROUND_IMAGE"] + "'>";
                    // The label text is looked up by LANGUAGE_ID for the logon region, then '/' is
                    // appended as the separator before the tip. The int cast needs LANGUAGE_ID to
                    // be non-null.
                    l_buttons = l_buttons + CommonResource.GetValue(p_strLogonRegion, (int)l_myreader["LANGUAGE_ID"]) + "/";
                    // A tip is added only when TIP_LANGUAGE_ID is neither NULL nor 0. Otherwise
                    // the content ends right after the slash, for example "label/" instead of
                    // "label/tip".
                    if (l_myreader["TIP_LANGUAGE_ID"] != DBNull.Value && (int)l_myreader["TIP_LANGUAGE_ID"] != 0)
                    {
                        l_buttons = l_buttons + CommonResource.GetValue(p_strLogonRegion, (int)l_myreader["TIP_LANGUAGE_ID"]) + "</Button>";
                    }
                    else
                    {
                        l_buttons = l_buttons + "</Button>";
                    }

                    // Remembered so the next row can tell whether its group differs.
                    l_strPreGrp = l_myreader["BUTTON_GROUP"].ToString();
                }
                // Builds the ButtonMenu attributes. EmpID carries the caller id, and FormNo is
                // written with the int's default string form.
                l_strEmpID = l_strEmpID + "Name='" + l_strButtonName + "' ";
                l_strEmpID = l_strEmpID + "FormKind='" + p_strFormKind + "' ";
                l_strEmpID = l_strEmpID + "FormNo='" + p_intFormNo + "' ";
                l_strEmpID = l_strEmpID + "EmpID='" + p_strCallerID + "' ";
                l_strEmpID = l_strEmpID + "CallPhaseID='" + p_strCallPhaseID + "' ";
                l_strEmpID = l_strEmpID + "CalledPhaseID='" + p_strCalledPhaseID + "'";

                // This closes the last group opened in the loop, if one was opened. The whole list
                // is then wrapped in a ButtonMenu element whose attributes carry the menu name,
                // form and phase ids.
                if (l_strPreGrp != "")
                {
                    l_buttons = l_buttons + "</ButtonGroup>";
                }
                // When the reader had no rows, the result is still a ButtonMenu with Name='' and
                // the form and phase attributes but no groups inside.
                l_buttons = "<ButtonMenu " + l_strEmpID + ">" + l_buttons + "</ButtonMenu>";
                l_myreader.Close();
                l_myreader = null;
            }
            return l_buttons;
        }

		/// <summary>
		/// 获得当前表单代号所属的经销商名称
		/// </summary>
		/// <param name="p_strFormKind">表单代号</param>
		/// <returns>经销商名称</returns>
		public string GetFormDealer(string p_strFormKind)
		{
			// Fetches the dealer list for a form kind through a 256-character output parameter.
			Connection l_connection = new Connection(DatabaseType.Sql);
			SqlParameter[] arParams = new SqlParameter[2];
			arParams[0] = new SqlParameter("@strFormKind",SqlDbType.NVarChar);
			arParams[0].Direction = ParameterDirection.Input;
			arParams[0].Value = p_strFormKind;
			arParams[1] = new SqlParameter("@strDealerList",SqlDbType.NVarChar,256);
			arParams[1].Direction = ParameterDirection.Output;
			SqlDataReader l_myreader=(SqlDataReader)l_connection.ExecuteStoreProcedureQuery(
				SP_GET_FORMDEALER,
				arParams,
				ReturnValueType.DataReader);
			// Closed first, because the output value in arParams[1] is only available once the
			// reader is closed.
			l_myreader.Close();
			// A NULL output arrives as DBNull, and this cast then throws InvalidCastException.
			return (string)arParams[1].Value;
		}

		/// <summary>
		/// 根据联系人的查询函数组装成联系人
		/// </summary>
		public static SqlDataReader GetFormContacter(string p_strFunctionName,string p_strFormKind)
		{
			// Static; passes a function name and a form kind and returns the open reader.
			// GetFormContacterString is the caller here that formats and closes it.
			Connection l_connection = new Connection(DatabaseType.Sql);
			SqlParameter[] arParams = new SqlParameter[2];
			arParams[0] = new SqlParameter("@STRFUNCTIONNAME",SqlDbType.NVarChar);
			arParams[0].Direction = ParameterDirection.Input;
			arParams[0].Value = p_strFunctionName;
			arParams[1] = new SqlParameter("@STRFORM_KIND",SqlDbType.NVarChar);
			arParams[1].Direction = ParameterDirection.Input;
			arParams[1].Value = p_strFormKind;
			SqlDataReader l_dr=(SqlDataReader)l_connection.ExecuteStoreProcedureQuery(
				FormFacade.SP_GET_FORMCONTACTER,
				arParams,
				ReturnValueType.DataReader);
			return l_dr;
		}


		/// <summary>
		/// Formats every contact row through the configured SystemAdmOutputFormat template,
		/// replacing each "[COLUMN]" placeholder with that column's trimmed value. The formatted
		/// rows are joined with spaces.
		/// </summary>
		public static string GetFormContacterString(string p_strFunctionName,string p_strFormKind)
		{
			SqlDataReader l_dr=null;
			try
			{
				// l_blnInfoExist records whether any column of the current row was found in the
				// template; rows with no match add nothing.
				bool l_blnInfoExist=false;
				string l_ret="",l_strCell="";

				// Read once per call and reused for every row. Each row starts again from this
				// untouched template.
				string l_strContactOutputFormat=new ConfigEntryManager().MiscEntry.SystemAdmOutputFormat;
				l_dr=FormFacade.GetFormContacter(p_strFunctionName,p_strFormKind);
				if(l_dr.HasRows)
				{
					while(l_dr.Read())
					{
						l_blnInfoExist=false;
						l_strCell=l_strContactOutputFormat;
						// Every column of the row is tried against the template, so one row can
						// fill several placeholders.
						for(int i=0;i<l_dr.FieldCount;i++)
						{
							// The test looks for the bare column name, while the replacement needs
							// it in brackets. A name that appears anywhere in the template text
							// counts as a match even if no "[NAME]" placeholder is present.
							if(l_strContactOutputFormat.IndexOf(l_dr.GetName(i))!=-1)
							{
								l_blnInfoExist=true;
								// Replace changes every occurrence of the placeholder. With
								// template "[NAME]([EXT]);" and a row NAME="Lee ", EXT="123", the
								// cell becomes "Lee(123);".
								l_strCell=l_strCell.Replace("["+l_dr.GetName(i)+"]",l_dr.GetValue(i).ToString().Trim());
							}
						}
						if(l_blnInfoExist)
						{
							// The trailing space separates rows. Two rows give "Lee(123);
							// Kim(456); ".
							l_ret=l_ret+l_strCell+" ";
						}
					}
					l_dr.Close();
				}
				// Strips any run of trailing spaces, semicolons and commas, so "Lee(123);
				// Kim(456); " becomes "Lee(123); Kim(456)". An empty result stays empty.
				return l_ret.TrimEnd(new char[]{' ',';',','});
			}
			catch
			{
				return "";
			}
			finally
			{
				// The reader is closed whether rows came back or not.
				if(l_dr!=null) l_dr.Close();
			}
		}

		/// <summary>
		/// The single parameter is built from the value alone, so its SQL type is inferred from
		/// p_strFormKind.
		/// </summary>
		public DataSet ShowFormDealer(string p_strFormKind)
		{
			DataSet ds=null;
			Connection l_connection = new Connection(DatabaseType.Sql);
			SqlParameter[] arParams;
			arParams=new SqlParameter[1]{
											new SqlParameter("@strFormKind",p_strFormKind)
										};
			ds=l_connection.ExecuteStoreProcedure("sp_Facade_ShowFormDealer",arParams);
			return ds;
		}

		/// <summary>
		/// Returns the APP_CONTENT of the approval record with the given id whose APP_VALUE is 'R',
		/// or an empty string.
		/// </summary>
		public string GetReserverContent(string p_strForm_Approve_ID)
		{
			Connection l_objConnection=new Connection(DatabaseType.Sql);
			// A null id becomes empty, and each single quote is doubled so that it stays inside
			// the quoted literal of the query below. For example, a'b becomes a''b.
			string l_strApproveID=(p_strForm_Approve_ID!=null ? p_strForm_Approve_ID : "").Replace("'","''");
			// This is the one inline query in the class; the id is concatenated into the WHERE
			// clause instead of being sent as a parameter.
			SqlDataReader l_objReader=(SqlDataReader)l_objConnection.ExecuteSqlQuery("SELECT APP_CONTENT FROM FM_FORM_APPROVE "
				+"WHERE FORM_APPROVE_ID='"+l_strApproveID
				+"' AND APP_VALUE='R'",ReturnValueType.DataReader);
			// Only the first matching row with APP_VALUE 'R' is read. With no match the result is
			// an empty string. The reader is closed either way.
			try
			{
				// string.Empty is passed to GetStringValue as the fallback value for the column.
				if(l_objReader.Read())
					return TableFields.GetStringValue(l_objReader["APP_CONTENT"],string.Empty);
				else
					return string.Empty;
			}
			finally
			{
				l_objReader.Close();
			}
		}

		/// <summary>
		/// Uses the configured default language as the language type.
		/// </summary>
		public string GetFormName(string p_strFormKind)
		{
			ConfigEntryManager l_objConfigEntryManager=new ConfigEntryManager();
			string l_strRegion=l_objConfigEntryManager.LanguageEntry.DefaultLanguage;
			return GetFormName(p_strFormKind,l_strRegion);
		}


        /// <summary>
        /// 取得表单名称
        /// </summary>
        public string GetFormName(string p_strFormKind, string p_strLanguageType)
        {
            // Stays empty when the reader is null or returns no rows.
            string strFormname = "";
	

            Connection l_objConnection = new Connection(DatabaseType.Sql);

            SqlParameter[] arParams = new SqlParameter[2];
			arParams[0] = new SqlParameter("@p_strFormKind",SqlDbType.NVarChar);
			arParams[0].Direction = ParameterDirection.Input;
			arParams[0].Value = p_strFormKind ;
            arParams[1] = new SqlParameter("@p_strLanguageType", SqlDbType.NVarChar);
            arParams[1].Direction = ParameterDirection.Input;
            arParams[1].Value = p_strLanguageType;
             
            SqlDataReader l_objReader = (SqlDataReader)l_objConnection.ExecuteStoreProcedureQuery(SP_GET_NAME, arParams, ReturnValueType.DataReader);
			
            if (l_objReader != null)
            {
                // Every row is read, so when the procedure returns several rows, the last row's
                // value wins.
                while (l_objReader.Read())
                {
                    // The name is taken from the third column by position (index 2). GetString
                    // throws if that column is NULL in the row.
                    strFormname = l_objReader.GetString(2);                    
                }
                l_objReader.Close();
                l_objReader = null;
            }
            return strFormname;
        }

        /// <summary>
        /// 取得交易是否跨机房
        /// </summary>
        public bool IsCrossServer(string p_strFormKind)
        {
        	
            // Defaults to false. Only an explicit "Y" from the database turns it on.
            bool l_blnIsCrossServer = false;
            string l_strIsCrossServer = "";
            
            Connection l_objConnection = new Connection(DatabaseType.Sql);

            SqlParameter[] arParams = new SqlParameter[1];
			arParams[0] = new SqlParameter("@p_strFormKind",SqlDbType.NVarChar);
			arParams[0].Direction = ParameterDirection.Input;
			arParams[0].Value = p_strFormKind;
			
			// Calls the same procedure as GetFormName, but passes only the form kind parameter.
			SqlDataReader l_objReader = (SqlDataReader)l_objConnection.ExecuteStoreProcedureQuery(SP_GET_NAME, arParams, ReturnValueType.DataReader);
			
			if (l_objReader != null)
			{
				while (l_objReader.Read())
				{  
					// The "as" cast gives null for a DBNull or non-string column, and the last row
					// read wins.
					l_strIsCrossServer= l_objReader["IS_CROSS_SERVER"] as string;
				}
				l_objReader.Close();
				l_objReader = null;
			}			
			// Comparison ignores case, so "y" and "Y" both count. A null or any other value leaves
			// the result false.
			if(string.Compare(l_strIsCrossServer,"Y",true)==0)l_blnIsCrossServer = true; 
			
			return l_blnIsCrossServer;
	    }		
		
		
        /// <summary>
        /// 将审核状态修改为相应的描述
        /// </summary>
		public static string GetApproveValue(string p_strRegion,string p_strApproveValueFlag)
		{				
			// Every "[M]" marker is removed before matching, so "y[M]" is treated as "Y". A null
			// flag throws here.
			p_strApproveValueFlag=p_strApproveValueFlag.Replace("[M]","");			
			// Matching ignores case via ToUpper. Each known flag maps to a resource id that is
			// resolved for the given region.
			switch (p_strApproveValueFlag.ToUpper())
			{
				case "Y":
					return CommonResource.GetValue(p_strRegion,1182);//"审批通过";	
				case "N":
					return CommonResource.GetValue(p_strRegion,1183);//"审批驳回";
				case "P":
					return CommonResource.GetValue(p_strRegion,1184);//"临时保存";
				case "R":	
					return CommonResource.GetValue(p_strRegion,1185);
				case "H":
                    return CommonResource.GetValue(p_strRegion, 1186);//"挂起";
				// "NP" resolves to the same resource id as "N".
				case "NP":
					return CommonResource.GetValue(p_strRegion,1183);//"审批驳回";
				// Unknown flags come back as passed, with "[M]" removed and the original casing
				// kept.
				default:
					return p_strApproveValueFlag;
			}			
		}

        public static bool IsAddComment(string p_strFormkind, string p_strApproveId, string p_strOpinion, string p_strAction)
        {
            // A null approve id is sent as an empty string. The other inputs go to the procedure
            // as given.
            if (p_strApproveId == null)
                p_strApproveId = string.Empty;

            Connection l_connection = new Connection(DatabaseType.Sql);
            int l_intResult = 0;

            SqlParameter[] arParams = new SqlParameter[5];
            arParams[0] = new SqlParameter("@strFormKind", SqlDbType.NVarChar);
            arParams[0].Direction = ParameterDirection.Input;
            arParams[0].Value = p_strFormkind;
            arParams[1] = new SqlParameter("@strOpinion", SqlDbType.NVarChar);
            arParams[1].Direction = ParameterDirection.Input;
            arParams[1].Value = p_strOpinion;
            // Declared as ReturnValue, so it receives the procedure's RETURN code rather than an
            // input or output value.
            arParams[2] = new SqlParameter("@p_blnIsAddComment", SqlDbType.Int);
            arParams[2].Direction = ParameterDirection.ReturnValue;
            arParams[3] = new SqlParameter("@strApproveId", SqlDbType.NVarChar);
            arParams[3].Direction = ParameterDirection.Input;
            arParams[3].Value = p_strApproveId;
            arParams[4] = new SqlParameter("@strAction", SqlDbType.NVarChar);
            arParams[4].Direction = ParameterDirection.Input;
            arParams[4].Value = p_strAction;

            l_connection.ExecuteStoreProcedureNonQuery(SP_ISADDCOMMENT, arParams);
            // Read after the call completes. The method returns true only when the code is exactly
            // 1, and any other value, such as 0 or 2, means false.
            l_intResult = Convert.ToInt32(arParams[2].Value);

            if (l_intResult != 1)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Looks up a form's status text for a region, returning "" on failure or NULL instead of
        /// throwing.
        /// </summary>
        public string GetFormStatus(string p_strFormKind, int p_intFormNo, string p_strRegion)
        {
            Connection l_objConnection = new Connection(DatabaseType.Sql);

            SqlParameter[] arParams = new SqlParameter[4];
            arParams[0] = new SqlParameter("@strFormKind", SqlDbType.NVarChar);
            arParams[0].Direction = ParameterDirection.Input;
            // Null inputs are sent as empty strings, never as NULL.
            arParams[0].Value = (p_strFormKind != null ? p_strFormKind : "");
            arParams[1] = new SqlParameter("@intFormNo", SqlDbType.Int);
            arParams[1].Direction = ParameterDirection.Input;
            arParams[1].Value = p_intFormNo;
            arParams[2] = new SqlParameter("@strRegion", SqlDbType.NVarChar);
            arParams[2].Direction = ParameterDirection.Input;
            arParams[2].Value = (p_strRegion != null ? p_strRegion : "");
            // Output is capped at 50 characters.
            arParams[3] = new SqlParameter("@strStatus", SqlDbType.NVarChar, 50);
            arParams[3].Direction = ParameterDirection.Output;
            // The Connection call reports success as a bool; when it reports false, the output is
            // not read and "" is returned.
            if (l_objConnection.ExecuteStoreProcedureNonQuery(SP_GETFORMSTATUS, arParams))
            {
                // A NULL status from the procedure also becomes "".
                if (arParams[3].Value == null || arParams[3].Value == DBNull.Value) { return ""; }
                return (string)arParams[3].Value;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Same pattern as GetFormStatus: returns the filler id of one form through a 30-character
        /// output parameter, or "".
        /// </summary>
        public string GetFormFiller(string p_strFormKind, int p_intFormNo)
        {
            Connection l_objConnection = new Connection(DatabaseType.Sql);

            SqlParameter[] arParams = new SqlParameter[3];
            arParams[0] = new SqlParameter("@strFormKind", SqlDbType.NVarChar);
            arParams[0].Direction = ParameterDirection.Input;
            arParams[0].Value = (p_strFormKind != null ? p_strFormKind : "");
            arParams[1] = new SqlParameter("@intFormNo", SqlDbType.Int);
            arParams[1].Direction = ParameterDirection.Input;
            arParams[1].Value = p_intFormNo;
            arParams[2] = new SqlParameter("@strFillerID", SqlDbType.NVarChar, 30);
            arParams[2].Direction = ParameterDirection.Output;
            if (l_objConnection.ExecuteStoreProcedureNonQuery(SP_GETFORMFILLER, arParams))
            {
                // A NULL filler id becomes "".
                if (arParams[2].Value == null || arParams[2].Value == DBNull.Value) { return ""; }
                return (string)arParams[2].Value;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Returns one trimmed setting value for a form kind and item name, or "" when nothing is
        /// found.
        /// </summary>
        public string GetFormConfigByName(string p_strFormKind, string p_strItemName)
        {
            Connection l_objConnection = new Connection(DatabaseType.Sql);

            SqlParameter[] arParams = new SqlParameter[2];
            arParams[0] = new SqlParameter("@nvchFormKind", SqlDbType.NVarChar);
            arParams[0].Direction = ParameterDirection.Input;
            arParams[0].Value = (p_strFormKind != null ? p_strFormKind : "");
            arParams[1] = new SqlParameter("@nvchItemName", SqlDbType.NVarChar);
            arParams[1].Direction = ParameterDirection.Input;
            arParams[1].Value = (p_strItemName != null ? p_strItemName : "");
            // The new DataSet is replaced at once by the procedure result; only that result is
            // used.
            DataSet ds = new DataSet();
            ds = l_objConnection.ExecuteStoreProcedure(SP_GETFORMCONFIG, arParams);

            // A null DataSet or an empty first table yields "". Tables[0] is indexed directly, so
            // the first table must exist for this check to pass.
            if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count == 0)
                return "";

            // When several rows match, only the first row's ITEM_VALUE is used, trimmed of
            // surrounding whitespace.
            return ds.Tables[0].Rows[0]["ITEM_VALUE"].ToString().Trim();
        }

        /// <summary>
        /// 取得css名称
        /// </summary>
        /// <param name="p_strCustomerCode">客户编号(由界面传入)</param>
        /// <returns>css名称</returns>
        public string GetCustomerCss(string p_strCustomerCode)
        {
            // Looks up the stylesheet name for a customer code; a null code is sent as "".
            Connection l_objConnection = new Connection(DatabaseType.Sql);
            SqlParameter[] arParams = new SqlParameter[1];

            arParams[0] = new SqlParameter("@CustomerCode", SqlDbType.NVarChar);
            arParams[0].Direction = ParameterDirection.Input;
            arParams[0].Value = (p_strCustomerCode != null ? p_strCustomerCode : "");

            // The DataSet is used without a null check, and its first table must exist.
            DataSet ds = l_objConnection.ExecuteStoreProcedure("usp_UI_Load", arParams);
            DataTable dtbCss = ds.Tables[0]; 
            // Takes CSS_NAME from the first row. With no rows it returns null, not "" as the other
            // lookups in this class do.
            if (dtbCss.Rows.Count > 0)
                return dtbCss.Rows[0]["CSS_NAME"].ToString();
            return null;
        }
        #region 自动生成FormKind
        /// <summary> 自动生成FormKind
        /// </summary>
        public string GetNewFormKind()
        {
            // Builds the next id in the form "{prefix}.FORM.{n}", where n is one more than the
            // highest number already used.
            string l_strFormKind = "";
            // The prefix comes from configuration and is not compared with the prefixes of
            // existing kinds, so any existing ".FORM.n" id counts toward the maximum.
            string l_strSystemIdPrefix = new ConfigEntryManager().MiscEntry.SystemIdPrefix;
            Connection l_objConnection = new Connection(DatabaseType.Sql);
            // Called with a null parameter array, since the procedure takes no inputs.
            DataSet ds = l_objConnection.ExecuteStoreProcedure("usp_WebAdmin_GetNewFormKind", null);
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                // With no existing kinds, numbering starts at 1, for example "{prefix}.FORM.1".
                l_strFormKind = string.Format("{0}.FORM.{1}", l_strSystemIdPrefix,1);
            }
            else
            {
                int l_intCurrent = 0;
                // Anchored at the end: only ids that end in ".FORM." followed by digits take part.
                // Values are upper-cased first, so ".form.7" also matches.
                string pattern = @"\.FORM\.\d+$";
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    string l_strSourceString = dr["FORM_KIND"].ToString().Trim().ToUpper();
                    Match m = Regex.Match(l_strSourceString, pattern);

                    if (m.Success)
                    {
                        // Strips ".FORM." and parses the remaining digits. A run of digits too
                        // large for int makes Convert.ToInt32 throw OverflowException.
                        int l_intTemp = Convert.ToInt32(m.ToString().Replace(".FORM.", ""));
                        //取得最大
                        l_intCurrent = l_intTemp > l_intCurrent ? l_intTemp : l_intCurrent;
                    }
                }
                // Rows "X.FORM.3", "y.form.12" and "X.OTHER" give a maximum of 12, so the new kind
                // ends in ".FORM.13". If rows exist but none match, the maximum stays 0 and the id
                // ends in ".FORM.1".
                l_intCurrent++;
                l_strFormKind = string.Format("{0}.FORM.{1}", l_strSystemIdPrefix, l_intCurrent);
            }

            return l_strFormKind;

        }
        #endregion

        #region 表单关闭交易定义

        /// <summary>
        /// 添加资料到External_FormActive_Task表
        /// </summary>
        /// <param name="formKind">form_kind</param>
        /// <param name="system">系统</param>
        /// <param name="moduleNameList">模块名</param>
        public DataSet AddFormCloseModule(string formKind, string system, string moduleNameList)
        {
            // Sends the form kind, system and module name list as three NVarChar inputs, and
            // returns the DataSet from the add procedure.
            Connection l_objConnection = new Connection(DatabaseType.Sql);
            SqlParameter[] arParams = new SqlParameter[3];
            arParams[0] = new SqlParameter("@form_kind", SqlDbType.NVarChar);
            arParams[0].Direction = ParameterDirection.Input;
            arParams[0].Value = formKind;
            arParams[1] = new SqlParameter("@system", SqlDbType.NVarChar);
            arParams[1].Direction = ParameterDirection.Input;
            arParams[1].Value = system;
            arParams[2] = new SqlParameter("@module_name_list", SqlDbType.NVarChar);
            arParams[2].Direction = ParameterDirection.Input;
            arParams[2].Value = moduleNameList;
            return l_objConnection.ExecuteStoreProcedure("usp_WebAdmin_AddFormActiveType", arParams);
        }

        /// <summary>
        /// 获取已有的表单关闭交易
        /// </summary>
        /// <param name="formKind">form_kind</param>
        /// <param name="system">系统</param>
        public DataSet GetFormCloseModule(string formKind, string system)
        {
            // Reads the close-module entries for one form kind and system as a DataSet.
            Connection l_objConnection = new Connection(DatabaseType.Sql);
            SqlParameter[] arParams = new SqlParameter[2];
            arParams[0] = new SqlParameter("@form_kind", SqlDbType.NVarChar);
            arParams[0].Direction = ParameterDirection.Input;
            arParams[0].Value = formKind;
            arParams[1] = new SqlParameter("@system", SqlDbType.NVarChar);
            arParams[1].Direction = ParameterDirection.Input;
            arParams[1].Value = system;
            return l_objConnection.ExecuteStoreProcedure("usp_WebAdmin_GetFormActiveType", arParams);
        }

        #endregion

        #region 表单定义交易

        /// <summary>
        /// 按条件检索FormList表的值
        /// </summary>
        /// <param name="formKind">formKind</param>
        /// <param name="languageType">languageType</param>
        public DataSet GetFormByFormKind(string formKind, string languageType)
        {
            // A null or empty form kind returns null without touching the database, so callers
            // must handle a null DataSet.
            if (formKind == null || formKind == "") return null;
            SqlParameter[] arParams;
            // Both parameters are built from values alone, so their SQL types are inferred from
            // the strings.
            arParams = new SqlParameter[2]{
											new SqlParameter("@strFormKind",formKind),
                                            new SqlParameter("@strLanguageType",languageType)
										};
            return (new Connection(DatabaseType.Sql)).ExecuteStoreProcedure("usp_WebAdmin_GetFormList", arParams);
        }

        /// <summary>
        /// 添加新表单
        /// </summary>
        public int AddNewForm(string strFormKind, string strFormNameLangId, string strFormName, string strFormType, int intLimitTime, int intAlterInterval,
            int intAutoApproveDays, int intValidDate, string strFormDesc, string strFormDescLangId, string strLaunchMode, string strCulture,
            string strIsActive, string strIsAgent, string strFormAdmin, int intAgentType, string strSaveForm, int intCloseForm, string strPreviewApproveList,
            string strPreviewContent, string strBatchProcess, string strNeedApprover, string strIsCrossServer, string strIsCustomForm, string strInquirer)
        {
            // Twenty-five inputs in the same order as the method arguments, plus a RETURN code
            // slot at index 25.
            SqlParameter[] arParams = new SqlParameter[26];

            arParams[0] = new SqlParameter("@strFormKind", SqlDbType.NVarChar);
            arParams[0].Direction = ParameterDirection.Input;
            arParams[0].Value = strFormKind;

            arParams[1] = new SqlParameter("@strFormNameLangId", SqlDbType.NVarChar);
            arParams[1].Direction = ParameterDirection.Input;
            arParams[1].Value = strFormNameLangId;

            arParams[2] = new SqlParameter("@strFormName", SqlDbType.NVarChar);
            arParams[2].Direction = ParameterDirection.Input;
            arParams[2].Value = strFormName;

            arParams[3] = new SqlParameter("@strFormType", SqlDbType.NVarChar);
            arParams[3].Direction = ParameterDirection.Input;
            arParams[3].Value = strFormType;

            arParams[4] = new SqlParameter("@intLimitTime", SqlDbType.Int);
            arParams[4].Direction = ParameterDirection.Input;
            // int.MinValue works as a "no value" marker: it becomes SQL NULL for limit time, alter
            // interval, auto-approve days and valid date. intAgentType and intCloseForm are always
            // sent as given.
            if (intLimitTime == int.MinValue) arParams[4].Value = DBNull.Value;
            else arParams[4].Value = intLimitTime;

            arParams[5] = new SqlParameter("@intAlterInterval", SqlDbType.Int);
            arParams[5].Direction = ParameterDirection.Input;
            if (intAlterInterval == int.MinValue) arParams[5].Value = DBNull.Value;
            else arParams[5].Value = intAlterInterval;

            arParams[6] = new SqlParameter("@intAutoApproveDays", SqlDbType.Int);
            arParams[6].Direction = ParameterDirection.Input;
            if (intAutoApproveDays == int.MinValue) arParams[6].Value = DBNull.Value;
            else arParams[6].Value = intAutoApproveDays;

            arParams[7] = new SqlParameter("@intValidDate", SqlDbType.Int);
            arParams[7].Direction = ParameterDirection.Input;
            arParams[7].Value = intValidDate;
            // This if/else is the final assignment, so int.MinValue still ends up as NULL here.
            if (intValidDate == int.MinValue) arParams[7].Value = DBNull.Value;
            else arParams[7].Value = intValidDate;

            arParams[8] = new SqlParameter("@strFormDesc", SqlDbType.NVarChar);
            arParams[8].Direction = ParameterDirection.Input;
            arParams[8].Value = strFormDesc;

            arParams[9] = new SqlParameter("@strFormDescLangId", SqlDbType.NVarChar);
            arParams[9].Direction = ParameterDirection.Input;
            arParams[9].Value = strFormDescLangId;

            arParams[10] = new SqlParameter("@strLaunchMode", SqlDbType.NVarChar);
            arParams[10].Direction = ParameterDirection.Input;
            arParams[10].Value = strLaunchMode;

            arParams[11] = new SqlParameter("@strCulture", SqlDbType.NVarChar);
            arParams[11].Direction = ParameterDirection.Input;
            arParams[11].Value = strCulture;

            arParams[12] = new SqlParameter("@strIsActive", SqlDbType.NVarChar);
            arParams[12].Direction = ParameterDirection.Input;
            arParams[12].Value = strIsActive;

            arParams[13] = new SqlParameter("@strIsAgent", SqlDbType.NVarChar);
            arParams[13].Direction = ParameterDirection.Input;
            arParams[13].Value = strIsAgent;

            arParams[14] = new SqlParameter("@strFormAdmin", SqlDbType.NVarChar);
            arParams[14].Direction = ParameterDirection.Input;
            arParams[14].Value = strFormAdmin;

            arParams[15] = new SqlParameter("@intAgentType", SqlDbType.Int);
            arParams[15].Direction = ParameterDirection.Input;
            arParams[15].Value = intAgentType;

            arParams[16] = new SqlParameter("@strSaveForm", SqlDbType.NVarChar);
            arParams[16].Direction = ParameterDirection.Input;
            arParams[16].Value = strSaveForm;

            arParams[17] = new SqlParameter("@intCloseForm", SqlDbType.Int);
            arParams[17].Direction = ParameterDirection.Input;
            arParams[17].Value = intCloseForm;

            arParams[18] = new SqlParameter("@strPreviewApproveList", SqlDbType.NVarChar);
            arParams[18].Direction = ParameterDirection.Input;
            arParams[18].Value = strPreviewApproveList;

            arParams[19] = new SqlParameter("@strPreviewContent", SqlDbType.NVarChar);
            arParams[19].Direction = ParameterDirection.Input;
            arParams[19].Value = strPreviewContent;

            arParams[20] = new SqlParameter("@strBatchProcess", SqlDbType.NVarChar);
            arParams[20].Direction = ParameterDirection.Input;
            arParams[20].Value = strBatchProcess;

            arParams[21] = new SqlParameter("@strNeedApprover", SqlDbType.NVarChar);
            arParams[21].Direction = ParameterDirection.Input;
            arParams[21].Value = strNeedApprover;

            arParams[22] = new SqlParameter("@strIsCrossServer", SqlDbType.NVarChar);
            arParams[22].Direction = ParameterDirection.Input;
            arParams[22].Value = strIsCrossServer;

            arParams[23] = new SqlParameter("@strIsCustomForm", SqlDbType.NVarChar);
            arParams[23].Direction = ParameterDirection.Input;
            arParams[23].Value = strIsCustomForm;

            arParams[24] = new SqlParameter("@strInquirer", SqlDbType.NVarChar);
            arParams[24].Direction = ParameterDirection.Input;
            arParams[24].Value = strInquirer;

            // Receives the procedure's RETURN code, which the method hands back to its caller.
            arParams[25] = new SqlParameter("@RETURN_VALUE", SqlDbType.Int);
            arParams[25].Direction = ParameterDirection.ReturnValue;

            (new Connection(DatabaseType.Sql)).ExecuteStoreProcedureNonQuery("usp_WebAdmin_AddFormList", arParams);

            // Read through ToString and parsed back to int after the non-query finishes.
            return Convert.ToInt32(arParams[25].Value.ToString());
        }

        /// <summary>
        /// 更新FORM 	
        /// </summary>
        public int UpdateFormList(string strFormKind, string strFormNameLangId, string strFormName, string strFormType, int intLimitTime, int intAlterInterval,
            int intAutoApproveDays, int intValidDate, string strFormDesc, string strFormDescLangId, string strLaunchMode, string strCulture,
            string strIsActive, string strIsAgent, string strFormAdmin, int intAgentType, string strSaveForm, int intCloseForm, string strPreviewApproveList,
            string strPreviewContent, string strBatchProcess, string strNeedApprover, string strIsCrossServer, string strIsCustomForm, string strInquirer)
        {
            // Same 26-parameter layout and sentinel handling as AddNewForm, but sent to the update
            // procedure. The two methods must keep the same order and names if either changes.
            SqlParameter[] arParams = new SqlParameter[26];

            arParams[0] = new SqlParameter("@strFormKind", SqlDbType.NVarChar);
            arParams[0].Direction = ParameterDirection.Input;
            arParams[0].Value = strFormKind;

            arParams[1] = new SqlParameter("@strFormNameLangId", SqlDbType.NVarChar);
            arParams[1].Direction = ParameterDirection.Input;
            arParams[1].Value = strFormNameLangId;

            arParams[2] = new SqlParameter("@strFormName", SqlDbType.NVarChar);
            arParams[2].Direction = ParameterDirection.Input;
            arParams[2].Value = strFormName;

            arParams[3] = new SqlParameter("@strFormType", SqlDbType.NVarChar);
            arParams[3].Direction = ParameterDirection.Input;
            arParams[3].Value = strFormType;

            arParams[4] = new SqlParameter("@intLimitTime", SqlDbType.Int);
            arParams[4].Direction = ParameterDirection.Input;
            // int.MinValue again stands for SQL NULL in the four nullable int fields.
            if (intLimitTime == int.MinValue) arParams[4].Value = DBNull.Value;
            else arParams[4].Value = intLimitTime;

            arParams[5] = new SqlParameter("@intAlterInterval", SqlDbType.Int);
            arParams[5].Direction = ParameterDirection.Input;
            if (intAlterInterval == int.MinValue) arParams[5].Value = DBNull.Value;
            else arParams[5].Value = intAlterInterval;

            arParams[6] = new SqlParameter("@intAutoApproveDays", SqlDbType.Int);
            arParams[6].Direction = ParameterDirection.Input;
            if (intAutoApproveDays == int.MinValue) arParams[6].Value = DBNull.Value;
            else arParams[6].Value = intAutoApproveDays;

            arParams[7] = new SqlParameter("@intValidDate", SqlDbType.Int);
            arParams[7].Direction = ParameterDirection.Input;
            arParams[7].Value = intValidDate;
            // This if/else is the final assignment, so int.MinValue still ends up as NULL here.
            if (intValidDate == int.MinValue) arParams[7].Value = DBNull.Value;
            else arParams[7].Value = intValidDate;

            arParams[8] = new SqlParameter("@strFormDesc", SqlDbType.NVarChar);
            arParams[8].Direction = ParameterDirection.Input;
            arParams[8].Value = strFormDesc;

            arParams[9] = new SqlParameter("@strFormDescLangId", SqlDbType.NVarChar);
            arParams[9].Direction = ParameterDirection.Input;
            arParams[9].Value = strFormDescLangId;

            arParams[10] = new SqlParameter("@strLaunchMode", SqlDbType.NVarChar);
            arParams[10].Direction = ParameterDirection.Input;
            arParams[10].Value = strLaunchMode;

            arParams[11] = new SqlParameter("@strCulture", SqlDbType.NVarChar);
            arParams[11].Direction = ParameterDirection.Input;
            arParams[11].Value = strCulture;

            arParams[12] = new SqlParameter("@strIsActive", SqlDbType.NVarChar);
            arParams[12].Direction = ParameterDirection.Input;
            arParams[12].Value = strIsActive;

            arParams[13] = new SqlParameter("@strIsAgent", SqlDbType.NVarChar);
            arParams[13].Direction = ParameterDirection.Input;
            arParams[13].Value = strIsAgent;

            arParams[14] = new SqlParameter("@strFormAdmin", SqlDbType.NVarChar);
            arParams[14].Direction = ParameterDirection.Input;
            arParams[14].Value = strFormAdmin;

            arParams[15] = new SqlParameter("@intAgentType", SqlDbType.Int);
            arParams[15].Direction = ParameterDirection.Input;
            arParams[15].Value = intAgentType;

            arParams[16] = new SqlParameter("@strSaveForm", SqlDbType.NVarChar);
            arParams[16].Direction = ParameterDirection.Input;
            arParams[16].Value = strSaveForm;

            arParams[17] = new SqlParameter("@intCloseForm", SqlDbType.Int);
            arParams[17].Direction = ParameterDirection.Input;
            arParams[17].Value = intCloseForm;

            arParams[18] = new SqlParameter("@strPreviewApproveList", SqlDbType.NVarChar);
            arParams[18].Direction = ParameterDirection.Input;
            arParams[18].Value = strPreviewApproveList;

            arParams[19] = new SqlParameter("@strPreviewContent", SqlDbType.NVarChar);
            arParams[19].Direction = ParameterDirection.Input;
            arParams[19].Value = strPreviewContent;

            arParams[20] = new SqlParameter("@strBatchProcess", SqlDbType.NVarChar);
            arParams[20].Direction = ParameterDirection.Input;
            arParams[20].Value = strBatchProcess;

            arParams[21] = new SqlParameter("@strNeedApprover", SqlDbType.NVarChar);
            arParams[21].Direction = ParameterDirection.Input;
            arParams[21].Value = strNeedApprover;

            arParams[22] = new SqlParameter("@strIsCrossServer", SqlDbType.NVarChar);
            arParams[22].Direction = ParameterDirection.Input;
            arParams[22].Value = strIsCrossServer;

            arParams[23] = new SqlParameter("@strIsCustomForm", SqlDbType.NVarChar);
            arParams[23].Direction = ParameterDirection.Input;
            arParams[23].Value = strIsCustomForm;

            arParams[24] = new SqlParameter("@strInquirer", SqlDbType.NVarChar);
            arParams[24].Direction = ParameterDirection.Input;
            arParams[24].Value = strInquirer;

            arParams[25] = new SqlParameter("@RETURN_VALUE", SqlDbType.Int);
            arParams[25].Direction = ParameterDirection.ReturnValue;

            (new Connection(DatabaseType.Sql)).ExecuteStoreProcedureNonQuery("usp_WebAdmin_UpdateFormList", arParams);

            // Returns the update procedure's RETURN code.
            return Convert.ToInt32(arParams[25].Value.ToString());
        }

        /// <summary>
        /// 重设FORMKIND为还没有配置
        /// </summary>
        public void RestoreFormList(string formKind)
        {
            // Passes only the form kind; the DataSet returned by ExecuteStoreProcedure is
            // discarded.
            SqlParameter[] arParams;
            arParams = new SqlParameter[1]{
											new SqlParameter("@strFormKind",formKind)
										};
            (new Connection(DatabaseType.Sql)).ExecuteStoreProcedure("usp_WebAdmin_RestoreFormList", arParams);
        }
        #endregion
	}
}
