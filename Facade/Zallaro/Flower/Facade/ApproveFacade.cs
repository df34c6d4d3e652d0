/*
 * Wraps the approval stored procedures and a per-employee XML file that lets a user step through
 * pending approvals one at a time. Each database method opens its own Connection and builds a
 * SqlParameter array. It returns a DataSet, a reader, an output parameter value or an empty
 * string. For continuous approval, GetApproveFileName gives the file path, GenerateXmlApproveFile
 * fills that file from GetContinueApproveList as a DiffGram, and GetApproveRow, IsLastWork and
 * DelApprovedWork read it against ContinueApprove.xsd, move through it, shrink it and write it
 * back. An instance keeps only the last results of the two list queries, and Dispose releases the
 * approve-list one.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Web;
using Zallaro.Flower.Common.Database;
using Zallaro.Flower.Common.Util;
using Zallaro.Flower.Permission.Pattern;

namespace Zallaro.Flower.Facade
{
	/// <summary>
	/// Data access for approval lists. Approve_List and GetContinueApproveList query again on
	/// every call and keep the last result on this instance.
	/// </summary>
	public class ApproveFacade
	{				
		#region Field
		/// <summary>
		/// Stored procedure names for the methods below; GetApproveListColumns and
		/// GetApproverAddPosition name their procedures inline instead.
		/// </summary>
		private const string SP_APPROVELIST = "sp_Facade_Global_QueryApproveListByEmpID";		
		private const string SP_GETCURRENTSERIALBYAPPROVEID = "sp_Facade_GetCurrentSerialByApproveID";
		private const string SP_ALLAPPROVELIST = "sp_Facade_QueryApproveListByFormKind_FormNo";
		private const string SP_CONTINUE_APPROVE_LIST="sp_Facade_GetContinueApproveList";
		private const string SP_GETFORMAPPROVEIDBYFORM = "usp_Facade_GetFormApproveIDByLogonID";
		private const string SP_GETFORMAPPTYPE = "usp_Facade_GetWorkTypeByFormApproveID";
		/// <summary>
		/// Last folder of the per-employee XML path that GetApproveFileName builds under
		/// Approve\Popup in the application base directory.
		/// </summary>
		private const string APPROVE_LIST_FOLDER_NAME="XML_Approve_Source";
		private const string SP_SELECTMARK = "usp_Facade_UpdateSelectMark";	
		private const string SP_GLOBALWORKTIMERECORD="sp_Global_GetSynchronizationTime";	
		/// <summary>
		/// Last result of Approve_List; Dispose releases it, and the finalizer does so through
		/// Dispose.
		/// </summary>
		private DataSet m_datasetApproveList = null;
		/// <summary>
		/// Last result of GetContinueApproveList; GenerateXmlApproveFile disposes the object it
		/// gets back, which is this same DataSet.
		/// </summary>
		private DataSet m_dsContinueApproveList=null;
		#endregion

		#region Constructor
		public ApproveFacade()
		{
		}
		
		/// <summary>
		/// The finalizer calls Dispose, so the kept approve-list DataSet is disposed even when a
		/// caller never calls Dispose.
		/// </summary>
		~ApproveFacade()
		{
			this.Dispose();

		}
		#endregion

		#region Method

		/// <summary>
		/// Runs the paged pending-approval query with this call's arguments.
		/// </summary>
		public DataSet Approve_List(string p_strEmp_ID, int p_intPage, int p_CountOfPage, out int p_intTotalCount, string p_strApplicantDept, string p_strApplicant, string p_strFormKind, string p_strFormNo, string p_strApplyDateFrom, string p_strApplyDateTo, string p_strAgentApprove, string p_strSortField, string p_strFirstSort, string p_strLanguageType)
		{
			// The out parameter is assigned first; the real count from the procedure replaces it
			// once the call has run.
			p_intTotalCount = 0;
			// The previous call's rows are dropped, so the rows and the total count belong to
			// this call's arguments.
			m_datasetApproveList = null;
			if (m_datasetApproveList == null)
			{
				// Each call opens its own Connection; methods share nothing except the two kept
				// DataSets.
				Connection _dbConnection = new Connection(DatabaseType.MSSql);

				SqlParameter[] prams = null;
				// Fourteen parameters follow the procedure's names; only index 3 is an output, and
				// the others pass this call's arguments as given.
				prams = new SqlParameter[14];
				prams[0] = new SqlParameter();
				prams[0].ParameterName = "@p_strEmp_ID";
				prams[0].Direction = System.Data.ParameterDirection.Input;
				prams[0].SqlDbType = SqlDbType.NVarChar;
				prams[0].Value = p_strEmp_ID;

				prams[1] = new SqlParameter();
				prams[1].ParameterName = "@p_intPage";
				prams[1].Direction = System.Data.ParameterDirection.Input;
				prams[1].SqlDbType = System.Data.SqlDbType.Int;
				prams[1].Value = p_intPage;

				prams[2] = new SqlParameter();
				prams[2].ParameterName = "@p_intPageCount";
				prams[2].Direction = System.Data.ParameterDirection.Input;
				prams[2].SqlDbType = System.Data.SqlDbType.Int;
				prams[2].Value = p_CountOfPage;

				// No Value is set because the procedure writes the total count back here; it is
				// read only after ExecuteStoreProcedure returns.
				prams[3] = new SqlParameter();
				prams[3].ParameterName = "@p_intTotalCount";
				prams[3].Direction = System.Data.ParameterDirection.Output;
				prams[3].SqlDbType = System.Data.SqlDbType.Int;

				prams[4] = new SqlParameter();
				prams[4].ParameterName = "@p_strApplicantDept";
				prams[4].Direction = System.Data.ParameterDirection.Input;
				prams[4].SqlDbType = System.Data.SqlDbType.NVarChar;
				prams[4].Value = p_strApplicantDept;

				prams[5] = new SqlParameter();
				prams[5].ParameterName = "@p_strApplicant";
				prams[5].Direction = System.Data.ParameterDirection.Input;
				prams[5].SqlDbType = System.Data.SqlDbType.NVarChar;
				prams[5].Value = p_strApplicant;

				prams[6] = new SqlParameter();
				prams[6].ParameterName = "@p_strFormKind";
				prams[6].Direction = System.Data.ParameterDirection.Input;
				prams[6].SqlDbType = System.Data.SqlDbType.NVarChar;
				prams[6].Value = p_strFormKind;

				prams[7] = new SqlParameter();
				prams[7].ParameterName = "@p_strFormNo";
				prams[7].Direction = System.Data.ParameterDirection.Input;
				prams[7].SqlDbType = System.Data.SqlDbType.NVarChar;
				prams[7].Value = p_strFormNo;

				prams[8] = new SqlParameter();
				prams[8].ParameterName = "@p_strApplyDateFrom";
				prams[8].Direction = System.Data.ParameterDirection.Input;
				prams[8].SqlDbType = System.Data.SqlDbType.NVarChar;
				prams[8].Value = p_strApplyDateFrom;

				prams[9] = new SqlParameter();
				prams[9].ParameterName = "@p_strApplyDateTo";
				prams[9].Direction = System.Data.ParameterDirection.Input;
				prams[9].SqlDbType = System.Data.SqlDbType.NVarChar;
				prams[9].Value = p_strApplyDateTo;

				prams[10] = new SqlParameter();
				prams[10].ParameterName = "@p_strAgentApprove";
				prams[10].Direction = System.Data.ParameterDirection.Input;
				prams[10].SqlDbType = System.Data.SqlDbType.NVarChar;
				prams[10].Value = p_strAgentApprove;

				prams[11] = new SqlParameter();
				prams[11].ParameterName = "@p_strSortField";
				prams[11].Direction = System.Data.ParameterDirection.Input;
				prams[11].SqlDbType = System.Data.SqlDbType.NVarChar;
				prams[11].Value = p_strSortField;

				prams[12] = new SqlParameter();
				prams[12].ParameterName = "@p_strFirstSort";
				prams[12].Direction = System.Data.ParameterDirection.Input;
				prams[12].SqlDbType = System.Data.SqlDbType.NVarChar;
				prams[12].Value = p_strFirstSort;

				prams[13] = new SqlParameter();
				prams[13].ParameterName = "@p_strLanguageType";
				prams[13].Direction = System.Data.ParameterDirection.Input;
				prams[13].SqlDbType = System.Data.SqlDbType.NVarChar;
				prams[13].Value = p_strLanguageType;

				this.m_datasetApproveList = _dbConnection.ExecuteStoreProcedure(SP_APPROVELIST, prams);
				// Output values reach the parameter only after execution, so this read must come
				// after the call.
				p_intTotalCount = (int)prams[3].Value;
			}

			return m_datasetApproveList;
		}

		/// <summary>
		/// Returns every approval row of one form as a live reader in descending order. A null form
		/// kind is sent as an empty string, and this method keeps no reference to the reader it
		/// hands back.
		/// </summary>
		public SqlDataReader GetApprove_ListOnly(string p_strForm_Kind, int p_intForm_No)
		{
			Connection _dbConnection = new Connection(DatabaseType.MSSql);
			
			SqlParameter[] prams = null;
			prams = new SqlParameter[3];
			prams[0] = new SqlParameter();
			prams[0].ParameterName = "@p_strFormKind";
			prams[0].Direction = System.Data.ParameterDirection.Input;
			prams[0].SqlDbType = System.Data.SqlDbType.NVarChar;
			prams[0].Value = (p_strForm_Kind==null)?"":p_strForm_Kind; 

			prams[1] = new SqlParameter();
			prams[1].ParameterName = "@p_intFormNo";
			prams[1].Direction = System.Data.ParameterDirection.Input;
			prams[1].SqlDbType = System.Data.SqlDbType.Int;
			prams[1].Value = p_intForm_No;

			prams[2] = new SqlParameter();
			prams[2].ParameterName = "@p_strOrderType";
			prams[2].Direction = System.Data.ParameterDirection.Input;
			prams[2].SqlDbType = System.Data.SqlDbType.NVarChar;
			prams[2].Value = "Descending";

			return (SqlDataReader)_dbConnection.ExecuteStoreProcedureQuery(SP_ALLAPPROVELIST, prams, ReturnValueType.SqlDataReader);
		}

		/// <summary>
		/// Runs the same query as GetApprove_ListOnly with the order type Ascending; that string is
		/// the only difference.
		/// </summary>
		public SqlDataReader GetApprove_ListOnly_ASC(string p_strForm_Kind, int p_intForm_No)
		{
			Connection _dbConnection = new Connection(DatabaseType.MSSql);
			
			SqlParameter[] prams = null;
			prams = new SqlParameter[3];
			prams[0] = new SqlParameter();
			prams[0].ParameterName = "@p_strFormKind";
			prams[0].Direction = System.Data.ParameterDirection.Input;
			prams[0].SqlDbType = System.Data.SqlDbType.NVarChar;
			prams[0].Value = (p_strForm_Kind==null)?"":p_strForm_Kind; 

			prams[1] = new SqlParameter();
			prams[1].ParameterName = "@p_intFormNo";
			prams[1].Direction = System.Data.ParameterDirection.Input;
			prams[1].SqlDbType = System.Data.SqlDbType.Int;
			prams[1].Value = p_intForm_No;

			prams[2] = new SqlParameter();
			prams[2].ParameterName = "@p_strOrderType";
			prams[2].Direction = System.Data.ParameterDirection.Input;
			prams[2].SqlDbType = System.Data.SqlDbType.NVarChar;
			prams[2].Value = "Ascending";

			return (SqlDataReader)_dbConnection.ExecuteStoreProcedureQuery(SP_ALLAPPROVELIST, prams, ReturnValueType.SqlDataReader);
		}

		/// <summary>
		/// The result kind comes from the ReturnValueType.DataSet passed to Connection below;
		/// otherwise this overload matches the ascending reader version.
		/// </summary>
		public DataSet GetApprove_ListOnly_ASC(string p_strForm_Kind, int p_intForm_No, ReturnType returnType)
		{
			Connection _dbConnection = new Connection(DatabaseType.MSSql);
			
			SqlParameter[] prams = null;
			prams = new SqlParameter[3];
			prams[0] = new SqlParameter();
			prams[0].ParameterName = "@p_strFormKind";
			prams[0].Direction = System.Data.ParameterDirection.Input;
			prams[0].SqlDbType = System.Data.SqlDbType.NVarChar;
			prams[0].Value = (p_strForm_Kind==null)?"":p_strForm_Kind; 

			prams[1] = new SqlParameter();
			prams[1].ParameterName = "@p_intFormNo";
			prams[1].Direction = System.Data.ParameterDirection.Input;
			prams[1].SqlDbType = System.Data.SqlDbType.Int;
			prams[1].Value = p_intForm_No;

			prams[2] = new SqlParameter();
			prams[2].ParameterName = "@p_strOrderType";
			prams[2].Direction = System.Data.ParameterDirection.Input;
			prams[2].SqlDbType = System.Data.SqlDbType.NVarChar;
			prams[2].Value = "Ascending";

			return (DataSet)_dbConnection.ExecuteStoreProcedureQuery(SP_ALLAPPROVELIST, prams, ReturnValueType.DataSet);
		}

		/// <summary>
		/// The queue for continuous approval. Like Approve_List, it queries again with the
		/// filters of each call.
		/// </summary>
		public DataSet GetContinueApproveList(string p_strEmp_ID,string p_strApplicantDept,string p_strFormKind,string p_strApplyDateFrom,string p_strApplyDateTo,string p_strAgentFlag,string p_strApplicant,string p_strFormNo)
		{
			m_dsContinueApproveList=null;
			if(m_dsContinueApproveList==null)
			{
				Connection _dbConnection = new Connection( DatabaseType.MSSql );
				SqlParameter[] prams = null;
				// Eight filters; the form number goes to @p_strQueryFormNo as a string, while the
				// other queries send it as an int.
				prams = new SqlParameter[8];

				prams[0] = new SqlParameter();
				prams[0].ParameterName = "@p_strEmp_ID";
				prams[0].Direction = System.Data.ParameterDirection.Input;
				prams[0].SqlDbType = System.Data.SqlDbType.NVarChar;
				prams[0].Value = p_strEmp_ID;

				prams[1] = new SqlParameter();
				prams[1].ParameterName = "@p_strApplicantDept";
				prams[1].Direction = System.Data.ParameterDirection.Input;
				prams[1].SqlDbType = System.Data.SqlDbType.NVarChar;
				prams[1].Value = p_strApplicantDept;

				prams[2] = new SqlParameter();
				prams[2].ParameterName = "@p_strFormKind";
				prams[2].Direction = System.Data.ParameterDirection.Input;
				prams[2].SqlDbType = System.Data.SqlDbType.NVarChar;
				prams[2].Value = p_strFormKind;

				prams[3] = new SqlParameter();
				prams[3].ParameterName = "@p_strApplyDateFrom";
				prams[3].Direction = System.Data.ParameterDirection.Input;
				prams[3].SqlDbType = System.Data.SqlDbType.NVarChar;
				prams[3].Value = p_strApplyDateFrom;

				prams[4] = new SqlParameter();
				prams[4].ParameterName = "@p_strApplyDateTo";
				prams[4].Direction = System.Data.ParameterDirection.Input;
				prams[4].SqlDbType = System.Data.SqlDbType.NVarChar;
				prams[4].Value = p_strApplyDateTo;

				prams[5] = new SqlParameter();
				prams[5].ParameterName = "@p_strAgentFlag";
				prams[5].Direction = System.Data.ParameterDirection.Input;
				prams[5].SqlDbType = System.Data.SqlDbType.NVarChar;
				prams[5].Value = p_strAgentFlag;

				prams[6] = new SqlParameter();
				prams[6].ParameterName = "@p_strApplicant";
				prams[6].Direction = System.Data.ParameterDirection.Input;
				prams[6].SqlDbType = System.Data.SqlDbType.NVarChar;
				prams[6].Value = p_strApplicant;

				prams[7] = new SqlParameter();
				prams[7].ParameterName = "@p_strQueryFormNo";
				prams[7].Direction = System.Data.ParameterDirection.Input;
				prams[7].SqlDbType = System.Data.SqlDbType.NVarChar;
				prams[7].Value = p_strFormNo;

				// The result is kept on the instance and returned as that same object.
				this.m_dsContinueApproveList = _dbConnection.ExecuteStoreProcedure( SP_CONTINUE_APPROVE_LIST, prams );

			}
			return m_dsContinueApproveList;
		}

		/// <summary>
		/// Looks up the current serial data for one approve ID and returns the procedure's DataSet
		/// as is.
		/// </summary>
		public DataSet GetCurrentSerialParaByApproveID(string p_strApproveID)
		{
			DataSet dataSetResult = null;
			Connection _dbConnection = new Connection(DatabaseType.MSSql);

			SqlParameter[] prams = new SqlParameter[1];
			prams[0] = new SqlParameter();
			prams[0].ParameterName = "@p_strCurrentApproveID";
			prams[0].Value = p_strApproveID;
			prams[0].Direction = System.Data.ParameterDirection.Input;
			prams[0].SqlDbType = System.Data.SqlDbType.NVarChar;
			
			dataSetResult = _dbConnection.ExecuteStoreProcedure(SP_GETCURRENTSERIALBYAPPROVEID, prams);	
			return dataSetResult;
		}

		/// <summary>
		/// Finds the form approve ID for a logon, form kind and form number through an output
		/// parameter; null strings are sent as empty strings.
		/// </summary>
		public string GetCurrentFormApproveID( string p_strLogonID, string p_strFormKind, int p_intFormNo )
		{
			Connection _dbConnection = new Connection(DatabaseType.MSSql);
			SqlParameter[] prams = null;
			prams = new SqlParameter[4];

			prams[0] = new SqlParameter();
			prams[0].ParameterName = "@strLogonID"; 
			prams[0].Value = (p_strLogonID==null)?"":p_strLogonID ; 
			prams[0].Direction = ParameterDirection.Input; 
			prams[0].SqlDbType = SqlDbType.NVarChar; 

			prams[1] = new SqlParameter();
			prams[1].ParameterName = "@strFormKind"; 
			prams[1].Value = (p_strFormKind==null)?"":p_strFormKind ; 
			prams[1].Direction = ParameterDirection.Input; 
			prams[1].SqlDbType = SqlDbType.NVarChar; 

			prams[2] = new SqlParameter();
			prams[2].ParameterName = "@intFormNo";
			prams[2].Value = p_intFormNo;
			prams[2].Direction = ParameterDirection.Input;
			prams[2].SqlDbType = SqlDbType.Int;

			prams[3] = new SqlParameter();
			prams[3].ParameterName = "@strFormApproveID";
			prams[3].Direction = ParameterDirection.Output;
			prams[3].SqlDbType = SqlDbType.NVarChar;
			// An NVarChar output needs a Size so the provider can hold the returned text; values
			// longer than 30 characters come back cut to 30.
			prams[3].Size = 30;
			
			// When ExecuteStoreProcedureNonQuery returns false the result is an empty string, so
			// callers cannot tell a failed call from an empty ID.
			if( _dbConnection.ExecuteStoreProcedureNonQuery( SP_GETFORMAPPROVEIDBYFORM, prams ) )
			{
				return (string)prams[3].Value;
			}
			else
			{
				return "";
			}
			
		}

		/// <summary>
		/// Uses the same output-parameter pattern to get the work type of a form approve ID, capped
		/// at 10 characters.
		/// </summary>
		public string GetWorkTypeByFormApproveID( string p_strFormApproveID )
		{
			Connection _dbConnection = new Connection(DatabaseType.MSSql);
			SqlParameter[] prams = null;
			prams = new SqlParameter[2];

			prams[0] = new SqlParameter();
			prams[0].ParameterName = "@strFormApproveID"; 
			prams[0].Value = (p_strFormApproveID==null)?"":p_strFormApproveID ; 
			prams[0].Direction = ParameterDirection.Input; 
			prams[0].SqlDbType = SqlDbType.NVarChar; 

			prams[1] = new SqlParameter();
			prams[1].ParameterName = "@strAppType";
			prams[1].Direction = ParameterDirection.Output;
			prams[1].SqlDbType = SqlDbType.NVarChar;
			prams[1].Size = 10;
			
			if( _dbConnection.ExecuteStoreProcedureNonQuery( SP_GETFORMAPPTYPE, prams ) )
			{
				return (string)prams[1].Value;
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Maps a logon region to a culture name, ignoring case and surrounding spaces. For
		/// example, ' zh-tw ' gives zh-TW, and null, empty, blank or any other value gives en-US.
		/// </summary>
		public string ConvertLogonRegion(string p_strLogonRegion)
		{
			if (p_strLogonRegion == null || p_strLogonRegion == "")
			{
				return "en-US";
			}
			else if (p_strLogonRegion.ToUpper().Trim() == "ZH-CN")
			{
				return "zh-CN";
			}
			else if (p_strLogonRegion.ToUpper().Trim() == "ZH-TW")
			{
				return "zh-TW";
			}

			return "en-US";
		}

		public string GenerateApprovelistScript(string p_strFormKind, int p_intFormNo, SerialSort p_enumSerialSort, string p_strLogonRegion)
		{
			// Renders the approval list of one form as HTML for the given region and serial order.
			PreviewInfo.ApproveList approveList = new PreviewInfo.ApproveList(p_strFormKind, p_intFormNo,p_strLogonRegion, p_enumSerialSort, RenderType.Html);
            string info = approveList.GetHTML();

            // An empty render returns early, so the CSS file is read only when there is content to
            // style.
            if (info == null || info.Trim().Length == 0)
            {
                return string.Empty;
            }

            //增加簽核表中網址css
            string AppPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            // The stylesheet path is built from the application base with backslashes; a missing
            // file makes StreamReader throw.
            string CssPath = AppPath + "\\Css\\ApproveList.css";		
            StreamReader sr =  new StreamReader(CssPath);
            string sCss = sr.ReadToEnd();
            sr.Close();
            // The file's text is wrapped in a style element and placed before the HTML, so the
            // styles travel with the returned markup.
            sCss  = "<style>" + sCss + "</style>";
            info = sCss  + info;
		
			return info;
		}

		/// <summary>
		/// 取得進階簽核檔案的實體路徑
		/// </summary>
		/// <returns></returns>
		public string GetApproveFileName(String empID)
		{		
			
			// The folder path is made by plain string addition onto BaseDirectory, giving
			// Approve\Popup\XML_Approve_Source\ under the application base.
			string path=AppDomain.CurrentDomain.BaseDirectory;
			path=path+@"Approve\Popup\"+ ApproveFacade.APPROVE_LIST_FOLDER_NAME+@"\";
			// Dots are removed from the employee ID to form the file name, so 'a.lee' gives
			// 'alee.xml' and IDs that differ only by dots share one file; a null ID throws here.
			string filename = empID.Replace(".","") + @".xml";

			// The folder is created on first use, so later writes to the returned path find it.
			if(!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
			
			
			path =path+filename;

			return path;

		}

		/// <summary>
		/// 生成XML檔案
		/// </summary>
		/// <param name="empID"></param>
		/// <param name="queryApplicant"></param>
		/// <param name="queryApplicantDept"></param>
		/// <param name="queryFormKind"></param>
		/// <param name="queryFormNo"></param>
		/// <param name="queryApplyDateFrom"></param>
		/// <param name="queryApplyDateTo"></param>
		/// <param name="agentFlag"></param>
		/// <param name="xmlApproveFile"></param>
		public void GenerateXmlApproveFile(string empID,string queryApplicant,string queryApplicantDept,string queryFormKind,
										string queryFormNo, string queryApplyDateFrom,
										string queryApplyDateTo, string agentFlag, string xmlApproveFile)
		{
			// The queue is written as a DiffGram, the mode in which later readers load it against
			// ContinueApprove.xsd.
			DataSet ds = new DataSet("ContinueApproveList");

			// The empty DataSet created above is replaced by the instance's kept continue-approve
			// list.
			ds = GetContinueApproveList(empID,queryApplicantDept,queryFormKind,queryApplyDateFrom,queryApplyDateTo,agentFlag,queryApplicant,queryFormNo);
			ds.WriteXml(xmlApproveFile, XmlWriteMode.DiffGram);

			// This disposes the same object that m_dsContinueApproveList holds.
			ds.Dispose();
			ds = null;
		}

		/// <summary>
		/// 得到待辦簽核表
		/// </summary>
		/// <param name="formApproveID"></param>
		/// <param name="direction"></param>
		/// <returns></returns>
		public DataRow GetApproveRow(string formApproveID,string direction,string xmlApproveFile,bool isDelApprovedRow)
		{		

			// A missing queue file gives null, and so does a file whose first table has no rows.
			if( !File.Exists(xmlApproveFile) ) return null;
					
			string schemaFile=System.AppDomain.CurrentDomain.BaseDirectory+@"xsl\ContinueApprove.xsd";
			DataSet ds = new DataSet("ContinueApproveList");
			// The schema is loaded before the data, so the columns take their types from
			// ContinueApprove.xsd instead of being inferred from the DiffGram.
			ds.ReadXmlSchema(schemaFile);
			ds.ReadXml(xmlApproveFile, XmlReadMode.DiffGram);

			if(ds==null||ds.Tables.Count==0||ds.Tables[0].Rows.Count==0) return null;
			DataRow drResult=null;

			int rowCount=ds.Tables[0].Rows.Count;
			int currentIndex=0;

			// An empty ID starts from the first row; an ID that is not found also leaves the index
			// at 0.
			if (formApproveID=="") 
			{
				currentIndex=0;
			}
			else
			{
				// The scan stops at the first row whose FORM_APPROVE_ID text equals the ID
				// exactly, with case and spaces significant.
				for(int i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					if(ds.Tables[0].Rows[i]["FORM_APPROVE_ID"].ToString()==formApproveID)
					{
						currentIndex=i;
						break;
					}
				}
			}
			

			// Movement wraps around. With 3 rows, PREVIOUS from index 0 gives index 2 and NEXT
			// from index 2 gives index 0; any direction other than the three named ones acts as
			// NEXT.
			switch(direction) 
			{
				case "PREVIOUS":
					if((currentIndex-1)>=0)
					{
						drResult=ds.Tables[0].Rows[currentIndex-1];
					}
					else
					{
						drResult=ds.Tables[0].Rows[rowCount-1];
					}
					break;
				case "CURRENT":
					drResult=ds.Tables[0].Rows[currentIndex];
					break;
				case "NEXT":
					if((currentIndex+1)<rowCount)
					{
						drResult=ds.Tables[0].Rows[currentIndex+1];
					}
					else
					{
						drResult=ds.Tables[0].Rows[0];
					}
					break;
				default:
					if((currentIndex+1)<rowCount)
					{
						drResult=ds.Tables[0].Rows[currentIndex+1];
					}
					else
					{
						drResult=ds.Tables[0].Rows[0];
					}
					break;
			}
			
			//以下做刪除動作
			//如果是動作"APPROVE"有執行成功，刪除原來的那一筆
			//如果是動作"REJECT"有執行成功，不刪除原來的那一筆
			//AGENTAPPROVE.. 的處理方式如同不代理的，目前沒有撤銷功能，設計上是由對方寄回結果通知單
			if(isDelApprovedRow && formApproveID!="")
			{
				// The neighbour is chosen before the row is deleted, so it is picked relative to
				// the row's old position.
				if(drResult!=null)
				{
					//如果檢查到指標和要刪除的row相同，表達已沒有下一筆了，那麼把drResult觀指標指的DataRow reset
					string tagFormApproveID=drResult["FORM_APPROVE_ID"].ToString();
					// With a single row, NEXT or PREVIOUS wraps back to that same row, which is
					// about to be deleted, so null is returned to mean nothing is left.
					if(formApproveID==tagFormApproveID)
					{
						drResult=null;
					}
				}

				// Single quotes are doubled so the ID stays inside the quoted literal of the
				// DataTable filter expression; only the first match is deleted.
				DataRow[] delRows=ds.Tables[0].Select(string.Format("FORM_APPROVE_ID='{0}'",(formApproveID==null)?null:formApproveID.Replace("'","''")));
				if(delRows!=null && delRows.Length>0)
				{
					delRows[0].Delete();
					// AcceptChanges turns the deleted row into a removal, so the DiffGram written
					// next no longer carries it as a pending deletion.
					ds.Tables[0].AcceptChanges();
					ds.WriteXml(xmlApproveFile, XmlWriteMode.DiffGram);
				}
			}
		
			return drResult;
		}

		/// <summary>
		/// 是否到最後一筆待辦簽核
		/// </summary>
		/// <returns>是，true; 否，false</returns>
		public bool IsLastWork(string xmlApproveFile)
		{
			bool retVal = false;

			// A missing file counts as the last work.
			if( !File.Exists(xmlApproveFile) ) return true;
					
			string schemaFile=System.AppDomain.CurrentDomain.BaseDirectory+@"xsl\ContinueApprove.xsd";
			DataSet ds = new DataSet("ContinueApproveList");
			ds.ReadXmlSchema(schemaFile);
			ds.ReadXml(xmlApproveFile, XmlReadMode.DiffGram);

			if(ds==null||ds.Tables.Count==0) return true;
			
			if ((ds != null)&&(ds.Tables.Count > 0))
			{
				//如果檔案中剩一筆，表達預備做最後的一件簽核送單，回傳true
				// An empty queue is the last work as well: nothing is left to step to.
				if(ds.Tables[0].Rows.Count<=1)
				{
					retVal=true;
				}
			}
			
			return retVal;
		}
		
		/// <summary>
		/// 刪除已被簽核的List
		/// </summary>
		/// <param name="formApproveID"></param>
		public void DelApprovedWork(string formApproveID,string xmlApproveFile)
		{		
			
			if( !File.Exists(xmlApproveFile)) return;
					
			// A null or blank ID leaves the file unchanged.
			if(formApproveID==null||formApproveID.Trim().Length==0) return;
			

			string schemaFile=System.AppDomain.CurrentDomain.BaseDirectory+@"xsl\ContinueApprove.xsd";
			DataSet ds = new DataSet("ContinueApproveList");
			ds.ReadXmlSchema(schemaFile);
			ds.ReadXml(xmlApproveFile, XmlReadMode.DiffGram);

			if(ds.Tables.Count > 0)
			{
				DataRow[] drs=ds.Tables[0].Select(string.Format("FORM_APPROVE_ID='{0}'",formApproveID.Replace("'","''")));
				if(drs!=null&&drs.Length>0)
				{
					// Rows.Remove drops the first matching row at once, and AcceptChanges clears
					// pending changes before the file is rewritten.
					ds.Tables[0].Rows.Remove(drs[0]);
					ds.Tables[0].AcceptChanges();
					ds.WriteXml(xmlApproveFile, XmlWriteMode.DiffGram);
				}
			}
		}

		/// <summary>
		/// 顯示簽核表更新時間
		/// </summary>
		/// <returns></returns>
		public String GlobalGetWorkListTime()
		{
			Connection _dbConnection = new Connection(DatabaseType.MSSql);
		
			// The procedure takes no parameters, so null is passed. The time comes from the
			// WorkTime column of the first row, formatted with an empty display type; an empty
			// table gives an empty string.
			DataSet ds=(DataSet)(_dbConnection.ExecuteStoreProcedureQuery(SP_GLOBALWORKTIMERECORD,null, ReturnValueType.DataSet));

			if(ds.Tables[0].Rows.Count!=0)
			{			
				return DateHelp.FormatObjtoDateForList(ds.Tables[0].Rows[0]["WorkTime"],"");
			}
			else
			{
				return "";
			}
		}

		public void Dispose()
		{
			// Only the approve-list DataSet is released here.
			if(m_datasetApproveList != null)
			{
				this.m_datasetApproveList.Dispose();
			}
		}	

		/// <summary>
		/// Passes through to DateHelp.FormatObjtoDateForList with the same arguments.
		/// </summary>
		public string FormatObjtoDateForList(object objDate , string strDisplayType)
		{
			return DateHelp.FormatObjtoDateForList(objDate,strDisplayType);
		}

		public string FormatObjtoDate(object objDate , string strFormatType)
		{
			return DateHelp.FormatObjtoDate(objDate,strFormatType);
		}
		#endregion

		/// <summary>
		/// Reads the user-defined list columns of one form kind through the WebAdmin field
		/// procedure, with an empty field name and tag 2.
		/// </summary>
		public DataSet GetApproveListColumns(string formKind)
		{
			Connection _dbConnection = new Connection( DatabaseType.MSSql );
			SqlParameter[] prams = new SqlParameter[3];
			prams[0] = new SqlParameter("@FormKind",SqlDbType.NVarChar,30);
			prams[0].Value = formKind;

			prams[1] = new SqlParameter("@FormField",SqlDbType.NVarChar,150);
			prams[1].Value = "";

			prams[2] = new SqlParameter("@tag",SqlDbType.Int);
			prams[2].Value = 2;

			return _dbConnection.ExecuteStoreProcedure("usp_WebAdmin_GetUserDefinedFormTableField",prams);

		}

		public void UpdateSelectMark(string strFormApproveID, int strNewMark)
		{
			Connection _dbConnection = new Connection(DatabaseType.MSSql);
			SqlParameter [] prams = new SqlParameter[2];
			prams[0] = new SqlParameter("@FormApproveID",SqlDbType.NVarChar,30);
			prams[0].Value = strFormApproveID;
			prams[1] = new SqlParameter("@NewImage",SqlDbType.Int);
			prams[1].Value = strNewMark;
			
			_dbConnection.ExecuteStoreProcedure(SP_SELECTMARK,prams);
		}

		/// <summary>
		/// Maps each form phase ID, as a string, to its approver add position. When a phase
		/// repeats, the first row wins.
		/// </summary>
		public Hashtable GetApproverAddPosition(string p_strFormKind)
		{
			Connection _dbConnection = new Connection(DatabaseType.MSSql);
			Hashtable htResult = new Hashtable();
			// The single parameter uses the name-value constructor, so its type is inferred from
			// the string.
			SqlParameter[] prams = 
			{
				new SqlParameter("@strFormKind", p_strFormKind )
			};

			DataSet dsResult = _dbConnection.ExecuteStoreProcedure(
				"sp_FormEngine_GetFormPhaseList", prams );

			if ( dsResult != null && dsResult.Tables.Count > 0 )
			{
				foreach ( DataRow row in dsResult.Tables[0].Rows )
				{
					// Keys are the phase ID as text. The value is the raw column object, so a
					// database null is stored as DBNull.Value.
					if ( ! htResult.Contains( row["FORM_PHASE_ID"].ToString() ) )
					{
						htResult.Add( row["FORM_PHASE_ID"].ToString(), row["APPROVER_ADD_POSITION"] );
					}
				}
			}

			return htResult;

		}
	}
}
