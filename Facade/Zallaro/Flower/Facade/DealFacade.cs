/*
 * Runs stored procedures for a deal and approval workflow: paged approve and closed lists with a
 * total count, report rows, form kinds, field layouts and field edits, and a maintain-forms flag.
 * Each list method creates a new Connection, resets its DataSet field to null, builds its
 * SqlParameters in order and returns that field, so the field holds the latest call's result. A
 * second path works on one XML file per employee. GetDealFileName builds the path,
 * GenerateXmlDealFile fills the file from GetContinueDealList, GetDealRow steps through it
 * previous, current or next with wrap-around and can delete the handled row, and IsLastWork
 * reports when one row or none is left. Dispose and the finalizer dispose only the approve-list
 * DataSet.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using Zallaro.Flower.Common;
using Zallaro.Flower.Common.Database;
using Zallaro.Flower.Common.Helper;
using Zallaro.Flower.Facade;
using Zallaro.Flower.Common.Framework;

namespace Zallaro.Flower.Facade
{
	/// <summary>
	/// DealFacade ©˙API.
	/// </summary>
	public class DealFacade
	{
		/// <summary>
		/// Names of the stored procedures the methods below run; changing one here changes which
		/// procedure every call to that method reaches.
		/// </summary>
		const string SP_APPROVELIST     = "sp_Facade_QueryDealListByEmpID";
		const string SP_CLOSELIST       = "sp_Facade_QueryCloseList";
		const string SP_FORMINFO        = "sp_rl_getFormReportContent";
		const string SP_HAVEFORMS       = "sp_Facade_QueryMainID";
		const string SP_FORMKIND        = "sp_rl_getFormKindByDealerID";
		const string SP_FIELDLIST       = "sp_rl_getFormFieldByFormKind";
		const string SP_FIELDINFO       = "sp_RL_getFormFieldInfo";
		const string SP_UPDATEFIELD     = "sp_rl_updateFormReportFieldOrder";
		const string SP_DELETEFIELD     = "sp_rl_deleteFormReportField";
		const string SP_ADDFIELD        = "sp_rl_addFormFieldToView";
		const string SP_CONTINUE_DEAL_LIST = "usp_Facade_GetContinueDealList";

		/// <summary>
		/// Subfolder under Deal\Popup in the application base directory, where GetDealFileName
		/// places one XML file per employee.
		/// </summary>
		const string DEAL_LIST_FOLDER_NAME = "XML_Deal_Source";

		/// <summary>
		/// Each of these fields holds the DataSet from the latest call of one list method. The
		/// methods set the field to null before querying, so a field is the last result and not a
		/// cache. Only m_datasetApproveList is disposed by Dispose.
		/// </summary>
		DataSet m_datasetApproveList =null;
		DataSet m_datasetCloseList =null;
		DataSet m_datasetFormInfo =null;
		DataSet m_datasetFormKind =null;
		DataSet m_datasetFormFieldDesc =null;
		DataSet m_datasetFormFieldInfo =null;
        /// <summary>
        /// Holds the last GetContinueDealList result. GenerateXmlDealFile disposes the DataSet it
        /// gets back, which is this same object.
        /// </summary>
        DataSet m_dsContinueDealList = null;

        #region °r¤åaÀ˙¤Í
        public System.Data.DataSet Deal_List(string p_strEmp_ID, int p_intPage, int p_CountOfPage, out int p_intTotalCount, 
            string p_strApplicantDept, string p_strApplicant, string p_strFormKind, string p_strFormNo,
            string p_strApplyDateFrom, string p_strApplyDateTo, string p_strLanguageType)
        {
            // An out parameter must be assigned before the method returns. If the query throws,
            // the caller never observes this value.
            p_intTotalCount = 0;
            // The previous call's rows are dropped, so each call queries with its own employee,
            // page and filters and reads back its own total count.
            m_datasetApproveList = null;
            if(m_datasetApproveList == null)
            {
                // A Connection is created per call and not kept on the instance.
                Connection objConnection = new Connection(DatabaseType.SqlServer);
                // Eleven parameters. Index 3 is the output total count and is read back by index
                // after the call, so inserting a parameter ahead of it means changing that read
                // too.
                SqlParameter[] parameters = new SqlParameter[11];
                parameters[0] = new SqlParameter();
                parameters[0].ParameterName = "@p_strEmp_ID";
                parameters[0].Direction = ParameterDirection.Input;      
                parameters[0].SqlDbType = SqlDbType.NVarChar;
                parameters[0].Value = p_strEmp_ID;
                parameters[1] = new SqlParameter();
                parameters[1].ParameterName = "@p_intPage";
                parameters[1].Direction = ParameterDirection.Input;
                parameters[1].SqlDbType = SqlDbType.Int;
                parameters[1].Value = p_intPage;
                parameters[2] = new SqlParameter();
                parameters[2].ParameterName = "@p_intPageCount";
                parameters[2].Direction = ParameterDirection.Input;
                parameters[2].SqlDbType = SqlDbType.Int;
                parameters[2].Value = p_CountOfPage;
                parameters[3] = new SqlParameter();
                parameters[3].ParameterName = "@p_intTotalCount";
                // Output only, so no Value is set here; the procedure fills it.
                parameters[3].Direction = ParameterDirection.Output;
                parameters[3].SqlDbType = SqlDbType.Int;

                // Every filter, the dates included, is sent as NVarChar text. The date format and
                // how an empty string is treated are left to the procedure.
                parameters[4] = new SqlParameter();
                parameters[4].ParameterName = "@p_strApplicantDept";
                parameters[4].Direction = ParameterDirection.Input;
                parameters[4].SqlDbType = SqlDbType.NVarChar;
                parameters[4].Value = p_strApplicantDept;
                parameters[5] = new SqlParameter();
                parameters[5].ParameterName = "@p_strApplicant";
                parameters[5].Direction = ParameterDirection.Input;
                parameters[5].SqlDbType = SqlDbType.NVarChar;
                parameters[5].Value = p_strApplicant;
                parameters[6] = new SqlParameter();
                parameters[6].ParameterName = "@p_strFormKind";
                parameters[6].Direction = ParameterDirection.Input;
                parameters[6].SqlDbType = SqlDbType.NVarChar;
                parameters[6].Value = p_strFormKind;
                parameters[7] = new SqlParameter();
                parameters[7].ParameterName = "@p_strFormNo";
                parameters[7].Direction = ParameterDirection.Input;
                parameters[7].SqlDbType = SqlDbType.NVarChar;
                parameters[7].Value = p_strFormNo;
                parameters[8] = new SqlParameter();
                parameters[8].ParameterName = "@p_strApplyDateFrom";
                parameters[8].Direction = ParameterDirection.Input;
                parameters[8].SqlDbType = SqlDbType.NVarChar;
                parameters[8].Value = p_strApplyDateFrom;
                parameters[9] = new SqlParameter();
                parameters[9].ParameterName = "@p_strApplyDateTo";
                parameters[9].Direction = ParameterDirection.Input;
                parameters[9].SqlDbType = SqlDbType.NVarChar;
                parameters[9].Value = p_strApplyDateTo;
                parameters[10] = new SqlParameter();
                parameters[10].ParameterName = "@p_strLanguageType";
                parameters[10].Direction = ParameterDirection.Input;
                parameters[10].SqlDbType = SqlDbType.NVarChar;
                parameters[10].Value = p_strLanguageType;

                // Output parameter values are only filled once the procedure has run, so the count
                // is read after this call and not before.
                m_datasetApproveList = objConnection.ExecuteStoreProcedure(SP_APPROVELIST,parameters);
                // The unboxing cast throws if the procedure leaves the output as DBNull.
                p_intTotalCount = (int)parameters[3].Value;
            }
            return m_datasetApproveList;
        }
		/// <summary>
		/// Same shape and parameters as Deal_List, but against the closed-list procedure and with
		/// its own field.
		/// </summary>
		public System.Data.DataSet CloseList(string p_strEmp_ID, int p_intPage, int p_CountOfPage, out int p_intTotalCount, 
            string p_strApplicantDept, string p_strApplicant, string p_strFormKind, string p_strFormNo,
            string p_strApplyDateFrom, string p_strApplyDateTo, string p_strLanguageType)
		{
			p_intTotalCount = 0;
			// Queried again on every call, like the approve list.
			m_datasetCloseList = null;
			if(m_datasetCloseList == null)
			{
				Connection objConnection = new Connection(DatabaseType.SqlServer);
				// Same eleven-parameter layout as Deal_List; index 3 is again the output count,
				// read by index after execution.
				SqlParameter[] parameters = new SqlParameter[11];
				parameters[0] = new SqlParameter();
				parameters[0].ParameterName = "@p_strEmp_ID";
				parameters[0].Direction = ParameterDirection.Input;      
				parameters[0].SqlDbType = SqlDbType.NVarChar;
				parameters[0].Value = p_strEmp_ID;
				parameters[1] = new SqlParameter();
				parameters[1].ParameterName = "@p_intPage";
				parameters[1].Direction = ParameterDirection.Input;
				parameters[1].SqlDbType = SqlDbType.Int;
				parameters[1].Value = p_intPage;
				parameters[2] = new SqlParameter();
				parameters[2].ParameterName = "@p_intPageCount";
				parameters[2].Direction = ParameterDirection.Input;
				parameters[2].SqlDbType = SqlDbType.Int;
				parameters[2].Value = p_CountOfPage;
				parameters[3] = new SqlParameter();
				parameters[3].ParameterName = "@p_intTotalCount";
				parameters[3].Direction = ParameterDirection.Output;
				parameters[3].SqlDbType = SqlDbType.Int;
                parameters[4] = new SqlParameter();
                parameters[4].ParameterName = "@p_strApplicantDept";
                parameters[4].Direction = ParameterDirection.Input;
                parameters[4].SqlDbType = SqlDbType.NVarChar;
                parameters[4].Value = p_strApplicantDept;
                parameters[5] = new SqlParameter();
                parameters[5].ParameterName = "@p_strApplicant";
                parameters[5].Direction = ParameterDirection.Input;
                parameters[5].SqlDbType = SqlDbType.NVarChar;
                parameters[5].Value = p_strApplicant;
                parameters[6] = new SqlParameter();
                parameters[6].ParameterName = "@p_strFormKind";
                parameters[6].Direction = ParameterDirection.Input;
                parameters[6].SqlDbType = SqlDbType.NVarChar;
                parameters[6].Value = p_strFormKind;
                parameters[7] = new SqlParameter();
                parameters[7].ParameterName = "@p_strFormNo";
                parameters[7].Direction = ParameterDirection.Input;
                parameters[7].SqlDbType = SqlDbType.NVarChar;
                parameters[7].Value = p_strFormNo;
                parameters[8] = new SqlParameter();
                parameters[8].ParameterName = "@p_strApplyDateFrom";
                parameters[8].Direction = ParameterDirection.Input;
                parameters[8].SqlDbType = SqlDbType.NVarChar;
                parameters[8].Value = p_strApplyDateFrom;
                parameters[9] = new SqlParameter();
                parameters[9].ParameterName = "@p_strApplyDateTo";
                parameters[9].Direction = ParameterDirection.Input;
                parameters[9].SqlDbType = SqlDbType.NVarChar;
                parameters[9].Value = p_strApplyDateTo;
                parameters[10] = new SqlParameter();
                parameters[10].ParameterName = "@p_strLanguageType";
                parameters[10].Direction = ParameterDirection.Input;
                parameters[10].SqlDbType = SqlDbType.NVarChar;
                parameters[10].Value = p_strLanguageType;

				m_datasetCloseList = objConnection.ExecuteStoreProcedure(SP_CLOSELIST,parameters);
				p_intTotalCount = (int)parameters[3].Value;
			}
			return m_datasetCloseList;
		}
		/// <summary>
		/// Returns report rows for a form kind, date range and status; p_strIsNoShow carries the
		/// procedure's one-character output flag, "" when it is NULL. A failure is rethrown.
		/// </summary>
		public System.Data.DataSet FormInfoList(string p_strFormKind,string p_strApplyDateFrom,string p_strApplyDateTo,string p_strFormStatus,out string p_strIsNoShow)
		{
			// Cleared first so the out value is defined on every path. The catch below clears it
			// again before rethrowing.
			p_strIsNoShow = "";
			Connection objConnection = new Connection(DatabaseType.SqlServer);
			// Every call queries, so the rows and p_strIsNoShow belong to this call's arguments.
			m_datasetFormInfo = null;
			if(m_datasetFormInfo == null)
			{
				// Five parameters: four NVarChar inputs, then the output flag at index 4.
				SqlParameter[] parameters = new SqlParameter[5];

				parameters[0] = new SqlParameter();
				parameters[0].ParameterName = "@Form_Kind";
				parameters[0].Direction = ParameterDirection.Input;      
				parameters[0].SqlDbType = SqlDbType.NVarChar;
				parameters[0].Value = p_strFormKind;

				parameters[1] = new SqlParameter();
				parameters[1].ParameterName = "@Start_date";
				parameters[1].Direction = ParameterDirection.Input;      
				parameters[1].SqlDbType = SqlDbType.NVarChar;
				parameters[1].Value = p_strApplyDateFrom;

				parameters[2] = new SqlParameter();
				parameters[2].ParameterName = "@End_date";
				parameters[2].Direction = ParameterDirection.Input;      
				parameters[2].SqlDbType = SqlDbType.NVarChar;
				parameters[2].Value = p_strApplyDateTo;

				parameters[3] = new SqlParameter();
				parameters[3].ParameterName = "@Status";
				parameters[3].Direction = ParameterDirection.Input;      
				parameters[3].SqlDbType = SqlDbType.NVarChar;
				parameters[3].Value = p_strFormStatus;

				parameters[4] = new SqlParameter();
				parameters[4].ParameterName = "@Is_No_Show";
				parameters[4].Direction = ParameterDirection.Output;      
				parameters[4].SqlDbType = SqlDbType.NVarChar;
				// A variable-length output parameter needs a Size. Without one, SqlClient rejects
				// the command when it runs.
				parameters[4].Size = 1;

				try
				{
					m_datasetFormInfo = objConnection.ExecuteStoreProcedure(SP_FORMINFO,parameters);
					// Convert.ToString maps DBNull.Value to an empty string, which is how a NULL
					// flag reaches the caller as "".
					p_strIsNoShow = Convert.ToString(parameters[4].Value);
				}
				catch
				{
					// Clearing the field and the out value keeps a failed call from leaving
					// earlier rows or an earlier flag behind. The bare throw keeps the original
					// stack trace.
					m_datasetFormInfo = null;
					p_strIsNoShow = "";
					throw;
				}
			}
			return m_datasetFormInfo;
		}

        /// <summary>
        /// Returns the form kinds for one employee in one language, both sent as NVarChar inputs.
        /// </summary>
        public DataSet GetFormKindList(string p_Emp_ID, string p_Language_Type)
        {
            Connection objConnection = new Connection(DatabaseType.SqlServer);
            // The form-kind list is queried again on every call, for this call's employee and
            // language.
            m_datasetFormKind = null;
            if (m_datasetFormKind == null)
            {
                SqlParameter[] parameters = new SqlParameter[2];

                parameters[0] = new SqlParameter();
                parameters[0].ParameterName = "@Emp_ID";
                parameters[0].Direction = ParameterDirection.Input;
                parameters[0].SqlDbType = SqlDbType.NVarChar;
                parameters[0].Value = p_Emp_ID;
                parameters[1] = new SqlParameter();
                parameters[1].ParameterName = "@Language_Type";
                parameters[1].Direction = ParameterDirection.Input;
                parameters[1].SqlDbType = SqlDbType.NVarChar;
                parameters[1].Value = p_Language_Type;

                m_datasetFormKind = objConnection.ExecuteStoreProcedure(SP_FORMKIND, parameters);
            }
            return m_datasetFormKind;
        }
		
		/// <summary>
		/// Returns the field list for one form kind. GetFormFieldInfo takes the same single
		/// argument but runs a different procedure and keeps its result in its own field, so the
		/// two results do not overwrite each other.
		/// </summary>
		public DataSet GetFormFieldList(string p_Form_Kind)
		{
			Connection objConnection = new Connection(DatabaseType.SqlServer);
			// Queried again on every call, so a second form kind gets its own fields.
			m_datasetFormFieldDesc = null;
			if(m_datasetFormFieldDesc == null)
			{
				SqlParameter[] parameters = new SqlParameter[1];

				parameters[0] = new SqlParameter();
				parameters[0].ParameterName = "@Form_Kind";
				parameters[0].Direction = ParameterDirection.Input;      
				parameters[0].SqlDbType = SqlDbType.NVarChar;
				parameters[0].Value = p_Form_Kind;

				m_datasetFormFieldDesc = objConnection.ExecuteStoreProcedure(SP_FIELDLIST, parameters);
			}
			return m_datasetFormFieldDesc;
		}
		public DataSet GetFormFieldInfo(string p_Form_Kind)
		{
			Connection objConnection = new Connection(DatabaseType.SqlServer);
			// Queried again on every call, like GetFormFieldList, in a separate field.
			m_datasetFormFieldInfo = null;
			if(m_datasetFormFieldInfo == null)
			{
				SqlParameter[] parameters = new SqlParameter[1];

				parameters[0] = new SqlParameter();
				parameters[0].ParameterName = "@Form_Kind";
				parameters[0].Direction = ParameterDirection.Input;      
				parameters[0].SqlDbType = SqlDbType.NVarChar;
				parameters[0].Value = p_Form_Kind;

				m_datasetFormFieldInfo = objConnection.ExecuteStoreProcedure(SP_FIELDINFO, parameters);
			}
			return m_datasetFormFieldInfo;
		}
		
		/// <summary>
		/// Writes straight through; the next field list call on this instance reads the change.
		/// </summary>
		public void UpdateField(string p_FormKind, string p_FieldName, int p_FieldOrder)
		{
			// Sets the order of one field of a form kind; p_FieldOrder is sent as an Int.
			Connection objConnection = new Connection(DatabaseType.SqlServer);
			
			SqlParameter[] parameters = new SqlParameter[3];

			parameters[0] = new SqlParameter();
			parameters[0].ParameterName = "@Form_Kind";
			parameters[0].Direction = ParameterDirection.Input;      
			parameters[0].SqlDbType = SqlDbType.NVarChar;
			parameters[0].Value = p_FormKind;

			parameters[1] = new SqlParameter();
			parameters[1].ParameterName = "@Field_Name";
			parameters[1].Direction = ParameterDirection.Input;      
			parameters[1].SqlDbType = SqlDbType.NVarChar;
			parameters[1].Value = p_FieldName;

			parameters[2] = new SqlParameter();
			parameters[2].ParameterName = "@Field_Order";
			parameters[2].Direction = ParameterDirection.Input;      
			parameters[2].SqlDbType = SqlDbType.Int;
			parameters[2].Value = p_FieldOrder;

			// The write goes through the query-style call, and the DataSet it returns is not kept.
			objConnection.ExecuteStoreProcedure(SP_UPDATEFIELD, parameters);
			return;
		}
		
		/// <summary>
		/// Removes one field from a form kind's view. It sends the same three parameters as
		/// UpdateField, so the procedure receives both the field name and its order.
		/// </summary>
		public void DeleteField(string p_FormKind, string p_FieldName, int p_FieldOrder)
		{
			Connection objConnection = new Connection(DatabaseType.SqlServer);
			
			SqlParameter[] parameters = new SqlParameter[3];

			parameters[0] = new SqlParameter();
			parameters[0].ParameterName = "@Form_Kind";
			parameters[0].Direction = ParameterDirection.Input;      
			parameters[0].SqlDbType = SqlDbType.NVarChar;
			parameters[0].Value = p_FormKind;

			parameters[1] = new SqlParameter();
			parameters[1].ParameterName = "@Field_Name";
			parameters[1].Direction = ParameterDirection.Input;      
			parameters[1].SqlDbType = SqlDbType.NVarChar;
			parameters[1].Value = p_FieldName;

			parameters[2] = new SqlParameter();
			parameters[2].ParameterName = "@Field_Order";
			parameters[2].Direction = ParameterDirection.Input;      
			parameters[2].SqlDbType = SqlDbType.Int;
			parameters[2].Value = p_FieldOrder;

			objConnection.ExecuteStoreProcedure(SP_DELETEFIELD, parameters);
			return;
		}
		/// <summary>
		/// Adds a table's field to a form kind's view. It sends a table name where UpdateField and
		/// DeleteField send an order.
		/// </summary>
		public void AddField(string p_FormKind, string p_TableName, string p_FieldName)
		{
			Connection objConnection = new Connection(DatabaseType.SqlServer);
			
			SqlParameter[] parameters = new SqlParameter[3];

			parameters[0] = new SqlParameter();
			parameters[0].ParameterName = "@Form_Kind";
			parameters[0].Direction = ParameterDirection.Input;      
			parameters[0].SqlDbType = SqlDbType.NVarChar;
			parameters[0].Value = p_FormKind;

			parameters[1] = new SqlParameter();
			parameters[1].ParameterName = "@Table_Name";
			parameters[1].Direction = ParameterDirection.Input;      
			parameters[1].SqlDbType = SqlDbType.NVarChar;
			parameters[1].Value = p_TableName;

			parameters[2] = new SqlParameter();
			parameters[2].ParameterName = "@Field_Name";
			parameters[2].Direction = ParameterDirection.Input;      
			parameters[2].SqlDbType = SqlDbType.NVarChar;
			parameters[2].Value = p_FieldName;

			objConnection.ExecuteStoreProcedure(SP_ADDFIELD, parameters);
			return;
		}
		public int isHaveMaintainForms(string p_strEmp_ID)
		{
			// An empty ID returns 0 without touching the database. A null ID throws
			// NullReferenceException here, since Equals is called on it.
			if (p_strEmp_ID.Equals(""))
			{
				return 0;
			}

			Connection objConnection = new Connection(DatabaseType.SqlServer);
			SqlParameter[] parameters = new SqlParameter[2];
			parameters[0] = new SqlParameter();
			parameters[0].ParameterName = "@nvchEmpID";
			parameters[0].Direction = ParameterDirection.Input;      
			parameters[0].SqlDbType = SqlDbType.NVarChar;
			parameters[0].Value = p_strEmp_ID;
			
			parameters[1] = new SqlParameter();
			parameters[1].ParameterName = "@intFlag";
			parameters[1].Direction = ParameterDirection.Output;      
			parameters[1].SqlDbType = SqlDbType.Int;
			
			objConnection.ExecuteStoreProcedureNonQuery(SP_HAVEFORMS, parameters);
			// The cast throws if the procedure leaves @intFlag as DBNull.
			return (int)parameters[1].Value;
		}
		#endregion
		#region ¬ˆ§ı¶≥µ≤¶®ß@¿¿ßÛ
		/// <summary>
		/// ªs™¨DATASET
		/// </summary>
		public void Dispose()
		{
			// Only the approve-list DataSet is disposed; the DataSets in the other fields are not
			// touched here.
			if (m_datasetApproveList != null)
				m_datasetApproveList.Dispose();
		}
		#endregion

        public DealFacade()
        {
        }

        /// <summary>
        /// Finalization runs the same Dispose. That reaches the DataSet last returned by Deal_List,
        /// an object the caller may still hold.
        /// </summary>
        ~DealFacade()
        {
            this.Dispose();
        }

        #region generate Xml Deal File
        /// <summary>
        /// Get the xml deal source file full path.
        /// </summary>
        public string GetDealFileName(string empID)
        {
            // The folder path is built by string concatenation, so BaseDirectory is expected to
            // end with a backslash.
            string emp_filein1 = AppDomain.CurrentDomain.BaseDirectory + @"Deal\Popup\" + DEAL_LIST_FOLDER_NAME + @"\";
            // Dots are removed to form the file name. Example: empID "a.b" gives "ab.xml", so IDs
            // that differ only by dots share one file.
            string new_empid = empID.Replace(".", "");
            string empIDFile = new_empid + ".xml";

            // The folder is created on first use. The file itself is not created here; only its
            // full path is returned.
            if (!Directory.Exists(emp_filein1))
            {
                Directory.CreateDirectory(emp_filein1);

            }
            emp_filein1 += empIDFile;

            return emp_filein1;
        }

        /// <summary>
        /// °’•ÕApprove Frame§UAQ^XML,Ï∏ DealList.xml IF °’•Õ¨OæÁØÓ UIF^XML Development fØ°””•
        /// </summary>
        public void GenerateXmlDealFile(string empID, string queryApplicant, string queryApplicantDept,
            string queryFormKind, string queryFormNo, string queryApplyDateFrom, string queryApplyDateTo, string xmlDealFile)
        {
            DataSet dsDealList = new DataSet("ContinueDealList");

            // The argument order differs from this method's own: department, form kind and dates
            // come first, and applicant and form number come last, matching GetContinueDealList's
            // parameters.
            dsDealList = GetContinueDealList(empID, queryApplicantDept, queryFormKind, queryApplyDateFrom, queryApplyDateTo, queryApplicant, queryFormNo);
            // WriteXml with a path overwrites the employee's file and writes data without an
            // inline schema. GetDealRow and IsLastWork read the first table of this file, and
            // GetDealRow indexes a FORM_APPROVE_ID column.
            dsDealList.WriteXml(xmlDealFile);

            dsDealList.Dispose();
            dsDealList = null;
        }
        /// <summary>
        /// Get continue Deal List dataset 
        /// 1:¸ÙØ ID Parameter
        /// 2:Table[0]•˙ ID ©·Table[1]•˙ Facade/ApproveInfo.cs private void Query_Datail() Of Query_Detail_Single £Ë°Ê
        /// </summary>
        /// <param name="p_strEmp_ID">p_strEmp_ID</param>
        /// <param name="p_strApplicantDept">p_strApplicantDept</param>
        /// <param name="p_strFormKind">p_strFormKind</param>
        /// <param name="p_strApplyDateFrom">p_strApplyDateFrom</param>
        /// <param name="p_strApplyDateTo">p_strApplyDateTo</param>
        /// <param name="p_strApplicant">p_strApplicant</param>
        /// <param name="p_strFormNo">p_strFormNo</param>
        public DataSet GetContinueDealList(string p_strEmp_ID, string p_strApplicantDept, string p_strFormKind, string p_strApplyDateFrom,
           string p_strApplyDateTo, string p_strApplicant, string p_strFormNo)
        {
            // Queried again on every call like the other lists, so a second call with other
            // filters gets its own result.
            m_dsContinueDealList = null;
            if (m_dsContinueDealList == null)
            {
                Connection objConnection = new Connection(DatabaseType.SqlServer);
                // Seven input parameters and no output. The form number goes out as
                // @p_strQueryFormNo, where the other lists use @p_strFormNo.
                SqlParameter[] parameters = new SqlParameter[7];
                parameters[0] = new SqlParameter();
                parameters[0].ParameterName = "@p_strEmp_ID";
                parameters[0].Direction = ParameterDirection.Input;
                parameters[0].SqlDbType = SqlDbType.NVarChar;
                parameters[0].Value = p_strEmp_ID;
                parameters[1] = new SqlParameter();
                parameters[1].ParameterName = "@p_strApplicantDept";
                parameters[1].Direction = ParameterDirection.Input;
                parameters[1].SqlDbType = SqlDbType.NVarChar;
                parameters[1].Value = p_strApplicantDept;
                parameters[2] = new SqlParameter();
                parameters[2].ParameterName = "@p_strFormKind";
                parameters[2].Direction = ParameterDirection.Input;
                parameters[2].SqlDbType = SqlDbType.NVarChar;
                parameters[2].Value = p_strFormKind;
                parameters[3] = new SqlParameter();
                parameters[3].ParameterName = "@p_strApplyDateFrom";
                parameters[3].Direction = ParameterDirection.Input;
                parameters[3].SqlDbType = SqlDbType.NVarChar;
                parameters[3].Value = p_strApplyDateFrom;
                parameters[4] = new SqlParameter();
                parameters[4].ParameterName = "@p_strApplyDateTo";
                parameters[4].Direction = ParameterDirection.Input;
                parameters[4].SqlDbType = SqlDbType.NVarChar;
                parameters[4].Value = p_strApplyDateTo;
                parameters[5] = new SqlParameter();
                parameters[5].ParameterName = "@p_strApplicant";
                parameters[5].Direction = ParameterDirection.Input;
                parameters[5].SqlDbType = SqlDbType.NVarChar;
                parameters[5].Value = p_strApplicant;
                parameters[6] = new SqlParameter();
                parameters[6].ParameterName = "@p_strQueryFormNo";
                parameters[6].Direction = ParameterDirection.Input;
                parameters[6].SqlDbType = SqlDbType.NVarChar;
                parameters[6].Value = p_strFormNo;

                m_dsContinueDealList = objConnection.ExecuteStoreProcedure(SP_CONTINUE_DEAL_LIST, parameters);
            }
            return m_dsContinueDealList;
        }
        /// <summary>
        /// get the specificed direction DataRow.
        /// </summary>
        public DataRow GetDealRow(string formApproveID, string direction, string xmlDealFile, bool isDelApprovedRow)
        {
            // A missing file returns null, the same as an empty list, so a caller cannot tell the
            // two cases apart.
            if (!File.Exists(xmlDealFile))
            {
                return null;
            }

            // The schema is loaded from the fixed xsl\ContinueApprove.xsd before the data;
            // ReadXmlSchema throws if that file is missing.
            string xsdFile = AppDomain.CurrentDomain.BaseDirectory + @"xsl\ContinueApprove.xsd";
            DataSet dsDealList = new DataSet("ContinueDealList");
            dsDealList.ReadXmlSchema(xsdFile);
            // InferSchema extends the loaded schema with any tables or columns in the file that it
            // lacks.
            dsDealList.ReadXml(xmlDealFile, XmlReadMode.InferSchema);

            // No table or an empty first table returns null before any indexing. That keeps
            // Rows[0] and rndCount - 1 below in range.
            if (dsDealList == null || dsDealList.Tables.Count == 0 || dsDealList.Tables[0].Rows.Count == 0)
            {
                return null;
            }

            DataRow dr = null;
            int rndCount = dsDealList.Tables[0].Rows.Count;
            int currentPosition = 0;


            // An empty ID starts at row 0. An ID not found in the loop also leaves the position at
            // 0, so an unknown ID acts like the first row.
            if (formApproveID == "")
            {
                currentPosition = 0;
            }
            else
            {
                for (int i = 0; i < dsDealList.Tables[0].Rows.Count; i++)
                {
                    // Matches on the string value of FORM_APPROVE_ID; if an ID repeats, the first
                    // match wins.
                    if (dsDealList.Tables[0].Rows[i]["FORM_APPROVE_ID"].ToString() == formApproveID)
                    {
                        currentPosition = i;
                        break;
                    }
                }
            }

            // Moves with wrap-around. Example with 3 rows and the ID at index 0: PREVIOUS gives
            // index 2, CURRENT gives 0 and NEXT gives 1. From index 2, NEXT gives 0. Any other
            // direction string, null included, behaves as NEXT.
            switch (direction)
            {
                case "PREVIOUS":
                    if (currentPosition - 1 >= 0)
                    {
                        dr = dsDealList.Tables[0].Rows[currentPosition - 1];
                    }
                    else
                    {
                        dr = dsDealList.Tables[0].Rows[rndCount - 1];
                    }
                    break;
                case "CURRENT":
                    dr = dsDealList.Tables[0].Rows[currentPosition];
                    break;
                case "NEXT":
                    if (currentPosition + 1 < rndCount)
                    {
                        dr = dsDealList.Tables[0].Rows[currentPosition + 1];
                    }
                    else
                    {
                        dr = dsDealList.Tables[0].Rows[0];
                    }
                    break;
                default:
                    if (currentPosition + 1 < rndCount)
                    {
                        dr = dsDealList.Tables[0].Rows[currentPosition + 1];
                    }
                    else
                    {
                        dr = dsDealList.Tables[0].Rows[0];
                    }

                    break;
            }

            // The handled row is removed from the file after the target row is chosen. If
            // navigation lands back on the same ID, as with one row where NEXT wraps to itself,
            // null is returned instead of that row.
            if (isDelApprovedRow && formApproveID != "")
            {
                //¶p™G§@ÆpfÎ≥o¶”Row¨O≥ÁæÍ Row¶P…Æ…ıΩËæÙÆæÎ©§… IÆ···◊Ø™Row
                if (dr != null)
                {
                    string x = dr["FORM_APPROVE_ID"].ToString();

                    if (formApproveID == x)
                    {
                        dr = null;
                    }
                }

                // The ID is quoted, and its single quotes are doubled, for the Select filter
                // expression. Only the first matching row is deleted.
                DataRow[] drAll = dsDealList.Tables[0].Select(string.Format("FORM_APPROVE_ID='{0}'", (formApproveID ?? "").Replace("'", "''")));

                if (drAll != null && drAll.Length > 0)
                {
                    // Delete followed by AcceptChanges removes the row outright. The file is then
                    // rewritten with an inline schema, unlike the schema-less file
                    // GenerateXmlDealFile writes.
                    drAll[0].Delete();
                    dsDealList.Tables[0].AcceptChanges();
                    dsDealList.WriteXml(xmlDealFile, XmlWriteMode.WriteSchema);
                }
            }

            return dr;
        }
        /// <summary>
        /// ß_§∞¨ÁæÍ my loacal work
        /// </summary>
        public bool IsLastWork(string xmlDealFile)
        {
            // A missing file counts as the last work and returns true.
            if (!File.Exists(xmlDealFile))
            {
                return true;
            }

            // Loaded the same way as in GetDealRow: the fixed XSD first, then the data, with any
            // missing columns inferred.
            string xsdFile = AppDomain.CurrentDomain.BaseDirectory + @"xsl\ContinueApprove.xsd";
            DataSet dsDealList = new DataSet("ContinueDealList");
            dsDealList.ReadXmlSchema(xsdFile);
            dsDealList.ReadXml(xmlDealFile, XmlReadMode.InferSchema);

            if (dsDealList == null || dsDealList.Tables.Count == 0)
            {
                return true;
            }

            // One row left, or none, is the last work.
            if (dsDealList != null && dsDealList.Tables.Count > 0 && dsDealList.Tables[0].Rows.Count <= 1)
            {
                return true;
            }

            return false;
        }
        #endregion
	}
}
