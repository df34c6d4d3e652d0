/*
 * Fetches paged form lists tied to an employee ID (apply, approve and deal lists, each in a plain
 * and an advanced-query form), plus the fields offered for advanced queries, by calling SQL Server
 * stored procedures whose names are the constants below. Every method follows the same path:
 * create a Connection for SQL Server, fill a fixed-size SqlParameter array by index, run one
 * procedure through ExecuteStoreProcedure and return its DataSet. Six of the seven methods also
 * declare an integer output parameter and, after the call, unbox its value into the out argument
 * p_intTotalCount. The class holds no fields other than the name constants, so calls share no
 * state and may run in any order.
 */
using System.Data; 
using Zallaro.Flower.Common;
using Zallaro.Flower.Common.Database;
using System.Data.SqlClient;

namespace Zallaro.Flower.Facade
{
	public class TraceFacade
	{
		#region 查詢所有的SP 
		//sp_Facade_TraceApplyListByEmpID 申請的表單
		private const string SP_APPLYLIST = "sp_Facade_TraceApplyListByEmpID";
		//sp_Facade_TraceApproveListByEmpID 簽核的表單
		private const string SP_APPROVELIST = "sp_Facade_TraceApproveListByEmpID";
		//sp_Facade_TraceDealListByEmpID 處理的表單
		private const string SP_DEALLIST = "sp_Facade_TraceDealListByEmpID";
		#endregion

		#region 查詢列表可以進行進階查詢的欄位SP
		//可以查詢欄位
		private const string SP_QUERYFIELD = "sp_Facade_TraceAdvaceQuery_GetFormQueryField";
		#endregion

		#region 自訂查詢條件所需之SP
		/// <summary>
		/// Advanced-query procedures, one per list; unlike the plain list procedures they take an
		/// include-history flag and a free-form query string, and they expect the total-count
		/// output at array index 4 rather than 3.
		/// </summary>
		private const string SP_TRACEAPPLY_ADVANCEQUERY = "sp_Facade_TraceAdvaceQuery_ApplyListByEmpID";
		private const string SP_TRACEDEAL_ADVANCEQUERY="sp_Facade_TraceAdvaceQuery_DealListByEmpID";
		private const string SP_TRACEAPPROVE_ADVANCEQUERY="sp_Facade_TraceAdvaceQuery_ApproveListByEmpID";
		#endregion

		/// <summary>
		/// Nothing to set up: each method builds its own Connection and parameter array, so an
		/// instance can be created per call or reused freely.
		/// </summary>
		public TraceFacade()
		{}
		#region 依條件查詢
		/// <summary>
		/// 取得申請的表單條件查詢
		/// </summary>
		/// <param name="p_strEmp_ID">Emp.Emp_ID </param>
		/// <param name="p_intPage">當前頁數</param>
		/// <param name="p_CountOfPage">每頁筆數</param>
		/// <param name="p_intTotalCount">總筆數</param>
		/// <param name="p_strApplicantDept">申請人單位 </param>
		/// <param name="p_strApplicant">申請人</param>
		/// <param name="p_strFormKind">表單類別</param>
		/// <param name="p_strFormNo">表單編號</param>
		/// <param name="p_strApplyDateFrom">申請日期起</param>
		/// <param name="p_strApplyDateTo">申請日期迄</param>
		/// <param name="m_isShowCurrentApprover">是否搜尋過往的簽核人檢視（此參數需從系統參數設定中傳入）</param>
		/// <param name="p_strSortField">動態傳遞要排序的欄位 </param>
		/// <param name="p_strSort">DESC ，ASC</param>
		public DataSet GetApply_List(string p_strEmp_ID, int p_intPage , int p_CountOfPage 
											, out int p_intTotalCount, string p_strApplicantDept 
											, string p_strApplicant, string p_strFormKind
											, string p_strFormNo, string p_strApplyDateFrom
											, string p_strApplyDateTo, string m_isShowCurrentApprover 
											, string p_strSortField, string p_strSort, string p_strLanguageType)
		{
			// Runs SP_APPLYLIST with all fourteen arguments and returns the procedure's DataSet.
			// The row total comes back separately through the output parameter and is copied into
			// p_intTotalCount only after the procedure has run.
			p_intTotalCount =0;
			DataSet ds=null;
			// A new Connection per call; nothing here shares a connection with the other methods.
			Connection dbConnection=new Connection(DatabaseType.SqlServer);
			
			// The size must equal the number of slots filled below. Index 3 is the output slot
			// read after the call, so inserting or reordering entries means moving that read as
			// well.
			SqlParameter[] parameters = new SqlParameter[14];

			parameters[0] = new SqlParameter();
			parameters[0].ParameterName = "@p_strEmp_ID";
			parameters[0].Direction = ParameterDirection.Input;
			parameters[0].SqlDbType = SqlDbType.NVarChar;
			// Caller strings are assigned as they are; this code does not turn a C# null into
			// DBNull for any argument.
			parameters[0].Value =p_strEmp_ID;

			parameters[1] = new SqlParameter();
			parameters[1].ParameterName = "@p_intPage";
			parameters[1].Direction = ParameterDirection.Input;
			parameters[1].SqlDbType = SqlDbType.Int;
			parameters[1].Value =p_intPage;

			parameters[2] = new SqlParameter();
			// The procedure-side name is @p_intPageCount even though the C# argument is
			// p_CountOfPage; the ParameterName, not the C# name, is what is sent.
			parameters[2].ParameterName = "@p_intPageCount";
			parameters[2].Direction = ParameterDirection.Input;
			parameters[2].SqlDbType = SqlDbType.Int;
			parameters[2].Value =p_CountOfPage;

			parameters[3] = new SqlParameter();
			// Output only, so no Value is set; Int needs no Size. The procedure is expected to
			// write the total here.
			parameters[3].ParameterName = "@p_intTotalCount";
			parameters[3].Direction = ParameterDirection.Output;
			parameters[3].SqlDbType = SqlDbType.Int;
					
			parameters[4] = new SqlParameter();
			parameters[4].ParameterName = "@p_strApplicantDept";
			parameters[4].Direction = ParameterDirection.Input;
			parameters[4].SqlDbType = SqlDbType.NVarChar;
			parameters[4].Value =p_strApplicantDept;

			parameters[5] = new SqlParameter();
			parameters[5].ParameterName = "@p_strApplicant";
			parameters[5].Direction = ParameterDirection.Input;
			parameters[5].SqlDbType = SqlDbType.NVarChar;
			parameters[5].Value =p_strApplicant;

			parameters[6] = new SqlParameter();
			parameters[6].ParameterName = "@p_strFormKind";
			parameters[6].Direction = ParameterDirection.Input;
			parameters[6].SqlDbType = SqlDbType.NVarChar;
			parameters[6].Value =p_strFormKind;

			parameters[7] = new SqlParameter();
			parameters[7].ParameterName = "@p_strFormNo";
			parameters[7].Direction = ParameterDirection.Input;
			parameters[7].SqlDbType = SqlDbType.NVarChar;
			parameters[7].Value =p_strFormNo;

			parameters[8] = new SqlParameter();
			parameters[8].ParameterName = "@p_strApplyDateFrom";
			parameters[8].Direction = ParameterDirection.Input;
			parameters[8].SqlDbType = SqlDbType.NVarChar;
			// Dates travel as NVarChar text, not as date types, so whatever format the caller uses
			// is what the procedure must parse.
			parameters[8].Value =p_strApplyDateFrom;

			parameters[9] = new SqlParameter();
			parameters[9].ParameterName = "@p_strApplyDateTo";
			parameters[9].Direction = ParameterDirection.Input;
			parameters[9].SqlDbType = SqlDbType.NVarChar;
			parameters[9].Value =p_strApplyDateTo;

			parameters[10] = new SqlParameter();
			// m_isShowCurrentApprover is bound to @p_isShowCurrentApprove; this name has to match
			// the procedure's parameter exactly.
			parameters[10].ParameterName = "@p_isShowCurrentApprove";
			parameters[10].Direction = ParameterDirection.Input;
			parameters[10].SqlDbType = SqlDbType.NVarChar;
			parameters[10].Value =m_isShowCurrentApprover;

			parameters[11] = new SqlParameter();
			parameters[11].ParameterName = "@p_strSortField";
			parameters[11].Direction = ParameterDirection.Input;
			parameters[11].SqlDbType = SqlDbType.NVarChar;
			parameters[11].Value =p_strSortField;

			parameters[12] = new SqlParameter();
			// The sort direction argument p_strSort is sent as @p_strFirstSort.
			parameters[12].ParameterName = "@p_strFirstSort";
			parameters[12].Direction = ParameterDirection.Input;
			parameters[12].SqlDbType = SqlDbType.NVarChar;
			parameters[12].Value =p_strSort;
			
			parameters[13] = new SqlParameter();
			parameters[13].ParameterName = "@p_strLanguageType";
			parameters[13].Direction = ParameterDirection.Input;
			parameters[13].SqlDbType = SqlDbType.NVarChar;
			parameters[13].Value =p_strLanguageType;
			
			// The output slot has no readable result until this call has returned.
			ds= dbConnection.ExecuteStoreProcedure(SP_APPLYLIST, parameters);

			// The unboxing cast requires the procedure to have set an int; a null or DBNull value
			// would make it throw. For example, if the procedure writes 57 into @p_intTotalCount,
			// the caller receives p_intTotalCount = 57 together with whatever rows ds holds.
			p_intTotalCount = (int)parameters[3].Value ;
			return ds;
		}
		/// <summary>
		/// 取得簽核的表單條件查詢
		/// </summary>
		/// <param name="p_strEmp_ID">Emp.Emp_ID </param>
		/// <param name="p_intPage">當前頁數</param>
		/// <param name="p_CountOfPage">每頁筆數</param>
		/// <param name="p_intTotalCount">總筆數</param>
		/// <param name="p_strApplicantDept">申請人單位 </param>
		/// <param name="p_strApplicant">申請人</param>
		/// <param name="p_strFormKind">表單類別</param>
		/// <param name="p_strFormNo">表單編號</param>
		/// <param name="p_strApproveDateFrom">動態轉入簽核日期起</param>
		/// <param name="p_strApproveDateTo">動態轉入簽核日期迄</param>
		/// <param name="m_isShowCurrentApprover">是否搜尋過往的簽核人檢視（此參數需從系統參數設定中傳入）</param>
		/// <param name="p_strSortField">動態傳遞要排序的欄位 </param>
		/// <param name="p_strSort">DESC ，ASC</param>
		public DataSet GetApprove_List(string p_strEmp_ID, int p_intPage , int p_CountOfPage 
			, out int p_intTotalCount, string p_strApplicantDept 
			, string p_strApplicant, string p_strFormKind
			, string p_strFormNo, string p_strApproveDateFrom
			, string p_strApproveDateTo, string m_isShowCurrentApprover
			, string p_strSortField, string p_strSort, string p_strLanguageType)
		{
			// Same shape as GetApply_List, with the same fourteen slots, indices and output at
			// index 3; only the procedure (SP_APPROVELIST) and the names of the two date slots
			// differ.
			p_intTotalCount =0;
			DataSet ds=null;
			Connection dbConnection=new Connection(DatabaseType.SqlServer);
			
			// Fourteen slots in the same order as GetApply_List, so index 3 again carries the
			// total.
			SqlParameter[] parameters = new SqlParameter[14];

			parameters[0] = new SqlParameter();
			parameters[0].ParameterName = "@p_strEmp_ID";
			parameters[0].Direction = ParameterDirection.Input;
			parameters[0].SqlDbType = SqlDbType.NVarChar;
			parameters[0].Value =p_strEmp_ID;

			parameters[1] = new SqlParameter();
			parameters[1].ParameterName = "@p_intPage";
			parameters[1].Direction = ParameterDirection.Input;
			parameters[1].SqlDbType = SqlDbType.Int;
			parameters[1].Value =p_intPage;

			parameters[2] = new SqlParameter();
			parameters[2].ParameterName = "@p_intPageCount";
			parameters[2].Direction = ParameterDirection.Input;
			parameters[2].SqlDbType = SqlDbType.Int;
			parameters[2].Value =p_CountOfPage;

			parameters[3] = new SqlParameter();
			parameters[3].ParameterName = "@p_intTotalCount";
			parameters[3].Direction = ParameterDirection.Output;
			parameters[3].SqlDbType = SqlDbType.Int;
					
			parameters[4] = new SqlParameter();
			// Department goes in slot 4 and applicant in slot 5, matching the order of this
			// method's signature.
			parameters[4].ParameterName = "@p_strApplicantDept";
			parameters[4].Direction = ParameterDirection.Input;
			parameters[4].SqlDbType = SqlDbType.NVarChar;
			parameters[4].Value =p_strApplicantDept;

			parameters[5] = new SqlParameter();
			parameters[5].ParameterName = "@p_strApplicant";
			parameters[5].Direction = ParameterDirection.Input;
			parameters[5].SqlDbType = SqlDbType.NVarChar;
			parameters[5].Value =p_strApplicant;

			parameters[6] = new SqlParameter();
			parameters[6].ParameterName = "@p_strFormKind";
			parameters[6].Direction = ParameterDirection.Input;
			parameters[6].SqlDbType = SqlDbType.NVarChar;
			parameters[6].Value =p_strFormKind;

			parameters[7] = new SqlParameter();
			parameters[7].ParameterName = "@p_strFormNo";
			parameters[7].Direction = ParameterDirection.Input;
			parameters[7].SqlDbType = SqlDbType.NVarChar;
			parameters[7].Value =p_strFormNo;

			parameters[8] = new SqlParameter();
			// The date range is sent as @p_strApproveDateFrom and @p_strApproveDateTo, still as
			// text.
			parameters[8].ParameterName = "@p_strApproveDateFrom";
			parameters[8].Direction = ParameterDirection.Input;
			parameters[8].SqlDbType = SqlDbType.NVarChar;
			parameters[8].Value =p_strApproveDateFrom;

			parameters[9] = new SqlParameter();
			parameters[9].ParameterName = "@p_strApproveDateTo";
			parameters[9].Direction = ParameterDirection.Input;
			parameters[9].SqlDbType = SqlDbType.NVarChar;
			parameters[9].Value =p_strApproveDateTo;

			parameters[10] = new SqlParameter();
			parameters[10].ParameterName = "@p_isShowCurrentApprove";
			parameters[10].Direction = ParameterDirection.Input;
			parameters[10].SqlDbType = SqlDbType.NVarChar;
			parameters[10].Value =m_isShowCurrentApprover;

			parameters[11] = new SqlParameter();
			parameters[11].ParameterName = "@p_strSortField";
			parameters[11].Direction = ParameterDirection.Input;
			parameters[11].SqlDbType = SqlDbType.NVarChar;
			parameters[11].Value =p_strSortField;

			parameters[12] = new SqlParameter();
			parameters[12].ParameterName = "@p_strFirstSort";
			parameters[12].Direction = ParameterDirection.Input;
			parameters[12].SqlDbType = SqlDbType.NVarChar;
			parameters[12].Value =p_strSort;

			parameters[13] = new SqlParameter();
			parameters[13].ParameterName = "@p_strLanguageType";
			parameters[13].Direction = ParameterDirection.Input;
			parameters[13].SqlDbType = SqlDbType.NVarChar;
			parameters[13].Value =p_strLanguageType;
			
			// Only the procedure name separates this call from the apply list.
			ds= dbConnection.ExecuteStoreProcedure(SP_APPROVELIST, parameters);

			// Same unboxing as in GetApply_List; a procedure that leaves the output unset makes
			// this cast throw.
			p_intTotalCount = (int)parameters[3].Value ;
			return ds;
		}
		/// <summary>
		/// 取得處理的表單條件查詢
		/// </summary>
		/// <param name="p_strEmp_ID">Emp.Emp_ID </param>
		/// <param name="p_intPage">當前頁數</param>
		/// <param name="p_CountOfPage">每頁筆數</param>
		/// <param name="p_intTotalCount">總筆數</param>
		/// <param name="p_strApplicantDept">申請人單位 </param>
		/// <param name="p_strApplicant">申請人</param>
		/// <param name="p_strFormKind">表單類別</param>
		/// <param name="p_strFormNo">表單編號</param>
		/// <param name="p_strDealDateFrom">動態轉入簽核日期起</param>
		/// <param name="p_strDealDateTo">動態轉入簽核日期迄</param>
		/// <param name="m_isShowCurrentApprover">是否搜尋過往的簽核人檢視（此參數需從系統參數設定中傳入）</param>
		/// <param name="p_strSortField">動態傳遞要排序的欄位 </param>
		/// <param name="p_strSort">DESC ，ASC</param>
		public DataSet GetDeal_List(string p_strEmp_ID, int p_intPage , int p_CountOfPage 
			, out int p_intTotalCount, string p_strApplicantDept 
			, string p_strApplicant, string p_strFormKind
			, string p_strFormNo, string p_strDealDateFrom
			, string p_strDealDateTo, string m_isShowCurrentApprover 
			, string p_strSortField, string p_strSort, string p_strLanguageType)
		{
			// Third copy of the list pattern, sending deal dates to SP_DEALLIST; arguments, slot
			// order and output index 3 match the other two list methods.
			p_intTotalCount =0;
			DataSet ds=null;
			Connection dbConnection=new Connection(DatabaseType.SqlServer);
			
			SqlParameter[] parameters = new SqlParameter[14];

			parameters[0] = new SqlParameter();
			parameters[0].ParameterName = "@p_strEmp_ID";
			parameters[0].Direction = ParameterDirection.Input;
			parameters[0].SqlDbType = SqlDbType.NVarChar;
			parameters[0].Value =p_strEmp_ID;

			parameters[1] = new SqlParameter();
			parameters[1].ParameterName = "@p_intPage";
			parameters[1].Direction = ParameterDirection.Input;
			parameters[1].SqlDbType = SqlDbType.Int;
			parameters[1].Value =p_intPage;

			parameters[2] = new SqlParameter();
			parameters[2].ParameterName = "@p_intPageCount";
			parameters[2].Direction = ParameterDirection.Input;
			parameters[2].SqlDbType = SqlDbType.Int;
			parameters[2].Value =p_CountOfPage;

			parameters[3] = new SqlParameter();
			parameters[3].ParameterName = "@p_intTotalCount";
			parameters[3].Direction = ParameterDirection.Output;
			parameters[3].SqlDbType = SqlDbType.Int;
					
			parameters[4] = new SqlParameter();
			parameters[4].ParameterName = "@p_strApplicantDept";
			parameters[4].Direction = ParameterDirection.Input;
			parameters[4].SqlDbType = SqlDbType.NVarChar;
			parameters[4].Value =p_strApplicantDept;

			parameters[5] = new SqlParameter();
			parameters[5].ParameterName = "@p_strApplicant";
			parameters[5].Direction = ParameterDirection.Input;
			parameters[5].SqlDbType = SqlDbType.NVarChar;
			parameters[5].Value =p_strApplicant;

			parameters[6] = new SqlParameter();
			parameters[6].ParameterName = "@p_strFormKind";
			parameters[6].Direction = ParameterDirection.Input;
			parameters[6].SqlDbType = SqlDbType.NVarChar;
			parameters[6].Value =p_strFormKind;

			parameters[7] = new SqlParameter();
			parameters[7].ParameterName = "@p_strFormNo";
			parameters[7].Direction = ParameterDirection.Input;
			parameters[7].SqlDbType = SqlDbType.NVarChar;
			parameters[7].Value =p_strFormNo;

			parameters[8] = new SqlParameter();
			// Deal dates go out under their own names, @p_strDealDateFrom and @p_strDealDateTo, as
			// NVarChar text.
			parameters[8].ParameterName = "@p_strDealDateFrom";
			parameters[8].Direction = ParameterDirection.Input;
			parameters[8].SqlDbType = SqlDbType.NVarChar;
			parameters[8].Value =p_strDealDateFrom;

			parameters[9] = new SqlParameter();
			parameters[9].ParameterName = "@p_strDealDateTo";
			parameters[9].Direction = ParameterDirection.Input;
			parameters[9].SqlDbType = SqlDbType.NVarChar;
			parameters[9].Value =p_strDealDateTo;

			parameters[10] = new SqlParameter();
			parameters[10].ParameterName = "@p_isShowCurrentApprove";
			parameters[10].Direction = ParameterDirection.Input;
			parameters[10].SqlDbType = SqlDbType.NVarChar;
			parameters[10].Value =m_isShowCurrentApprover;

			parameters[11] = new SqlParameter();
			parameters[11].ParameterName = "@p_strSortField";
			parameters[11].Direction = ParameterDirection.Input;
			parameters[11].SqlDbType = SqlDbType.NVarChar;
			parameters[11].Value =p_strSortField;

			parameters[12] = new SqlParameter();
			parameters[12].ParameterName = "@p_strFirstSort";
			parameters[12].Direction = ParameterDirection.Input;
			parameters[12].SqlDbType = SqlDbType.NVarChar;
			parameters[12].Value =p_strSort;

			parameters[13] = new SqlParameter();
			parameters[13].ParameterName = "@p_strLanguageType";
			parameters[13].Direction = ParameterDirection.Input;
			parameters[13].SqlDbType = SqlDbType.NVarChar;
			parameters[13].Value =p_strLanguageType;
			
			// Runs the deal-list procedure with the fourteen parameters.
			ds= dbConnection.ExecuteStoreProcedure(SP_DEALLIST, parameters);

			// Copies the procedure's total into the out argument; the same cast rules apply as in
			// the other list methods.
			p_intTotalCount = (int)parameters[3].Value ;
			return ds;
		}
		/// <summary>
		/// 取得查詢欄位
		/// </summary>
		/// <param name="p_strQueryField">查詢參數</param>
		/// <param name="p_strLanguageType">語系</param>
		public DataSet GetQueryField(string p_strQueryField, string p_strLanguageType)
		{
			// Returns the DataSet from SP_QUERYFIELD for one value and a language. This is the
			// only method without an output parameter, so it returns no total.
			DataSet ds=null;
			Connection dbConnection=new Connection(DatabaseType.SqlServer);
			
			SqlParameter[] parameters = new SqlParameter[2];
			parameters[0] = new SqlParameter();
			// The argument p_strQueryField is bound to @p_strFormKind, so the procedure treats the
			// passed value as a form kind.
			parameters[0].ParameterName = "@p_strFormKind";
			parameters[0].Direction = ParameterDirection.Input;
			parameters[0].SqlDbType = SqlDbType.NVarChar;
			parameters[0].Value =p_strQueryField;

			parameters[1] = new SqlParameter();
			parameters[1].ParameterName = "@p_strLanguageType";
			parameters[1].Direction = ParameterDirection.Input;
			parameters[1].SqlDbType = SqlDbType.NVarChar;
			parameters[1].Value =p_strLanguageType;
			
			// The DataSet is returned as received, with no post-processing here.
			ds= dbConnection.ExecuteStoreProcedure(SP_QUERYFIELD, parameters);

			return ds;
		}
	    /// <summary>
		/// 取得申請人表單的查詢列表
		/// </summary>
		public DataSet GetTraceApplyList_AdvanceQuery(string p_strEmp_ID, string p_strFormKind
			, int p_intPage , int p_CountOfPage , out int p_intTotalCount 
			, string p_strFormNo, string p_strApplyDateFrom
			, string p_strApplyDateTo, string p_strIncludeHistory, string p_strQueryString ,string p_strLanguageType)
		{		
			// Advanced apply query: eleven parameters and no applicant or department filters,
			// unlike the approve and deal variants. Paging and total work as in the plain lists,
			// but the output sits at index 4 because the form kind takes slot 1.
			DataSet ds = null;
			Connection dbConnection;
			dbConnection=new Connection(DatabaseType.SqlServer);
			
			// Eleven slots; slot 4 is the output read after the call.
			SqlParameter[] parameters = new SqlParameter[11];
			parameters[0] = new SqlParameter();
			parameters[0].ParameterName = "@p_strEmp_ID";
			parameters[0].Direction = ParameterDirection.Input;
			parameters[0].SqlDbType = SqlDbType.NVarChar;
			parameters[0].Value =p_strEmp_ID;

			parameters[1] = new SqlParameter();
			// Form kind comes right after the employee ID here, which shifts page, page size and
			// the output one slot later than in the plain lists.
			parameters[1].ParameterName = "@p_strFormKind";
			parameters[1].Direction = ParameterDirection.Input;
			parameters[1].SqlDbType = SqlDbType.NVarChar;
			parameters[1].Value = p_strFormKind;
					
			parameters[2] = new SqlParameter();
			parameters[2].ParameterName = "@p_intPage";
			parameters[2].Direction = ParameterDirection.Input;
			parameters[2].SqlDbType = SqlDbType.Int;
			parameters[2].Value =p_intPage;

			parameters[3] = new SqlParameter();
			parameters[3].ParameterName = "@p_intPageCount";
			parameters[3].Direction = ParameterDirection.Input;
			parameters[3].SqlDbType = SqlDbType.Int;
			parameters[3].Value =p_CountOfPage;

			parameters[4] = new SqlParameter();
			parameters[4].ParameterName = "@p_intTotalCount";
			parameters[4].Direction = ParameterDirection.Output;
			parameters[4].SqlDbType = SqlDbType.Int;

			parameters[5] = new SqlParameter();
			parameters[5].ParameterName = "@p_strFormNo";
			parameters[5].Direction = ParameterDirection.Input;
			parameters[5].SqlDbType = SqlDbType.NVarChar;
			parameters[5].Value =p_strFormNo;

			parameters[6] = new SqlParameter();
			parameters[6].ParameterName = "@p_strApplyDateFrom";
			parameters[6].Direction = ParameterDirection.Input;
			parameters[6].SqlDbType = SqlDbType.NVarChar;
			parameters[6].Value =p_strApplyDateFrom;

			parameters[7] = new SqlParameter();
			parameters[7].ParameterName = "@p_strApplyDateTo";
			parameters[7].Direction = ParameterDirection.Input;
			parameters[7].SqlDbType = SqlDbType.NVarChar;
			parameters[7].Value =p_strApplyDateTo;

			parameters[8] = new SqlParameter();
			// Include-history replaces the plain lists' @p_isShowCurrentApprove flag and is passed
			// as text.
			parameters[8].ParameterName = "@p_strIncludeHistory";
			parameters[8].Direction = ParameterDirection.Input;
			parameters[8].SqlDbType = SqlDbType.NVarChar;
			parameters[8].Value =p_strIncludeHistory;

			parameters[9] = new SqlParameter();
			// The caller's query string is bound under the name @strSpecialQueryString, without
			// the p_ prefix the other names use. It travels as a parameter value; this code builds
			// no SQL from it.
			parameters[9].ParameterName = "@strSpecialQueryString";
			parameters[9].Direction = ParameterDirection.Input;
			parameters[9].SqlDbType = SqlDbType.NVarChar;
			parameters[9].Value =p_strQueryString;

			parameters[10] = new SqlParameter();
			parameters[10].ParameterName = "@p_strLanguageType";
			parameters[10].Direction = ParameterDirection.Input;
			parameters[10].SqlDbType = SqlDbType.NVarChar;
			parameters[10].Value =p_strLanguageType;

			ds= dbConnection.ExecuteStoreProcedure(SP_TRACEAPPLY_ADVANCEQUERY, parameters);

			// Reads index 4, matching this method's layout; the cast needs an int from the
			// procedure.
			p_intTotalCount = (int)parameters[4].Value ;
			return ds;
		}
		/// <summary>
		/// 取得簽核人表單的查詢列表
		/// </summary>
		public DataSet GetTraceApproveList_AdvanceQuery(string p_strEmp_ID, string p_strFormKind
			, int p_intPage , int p_CountOfPage , out int p_intTotalCount 
			, string p_strApplyer, string p_strApplyDept
			, string p_strFormNo, string p_strApproveDateFrom
			, string p_strApproveDateTo, string p_strIncludeHistory 
			, string p_strQueryString, string p_strLanguageType)
		{		
			// Advanced approve query: the apply variant's parameters plus applicant and
			// department, thirteen in all. The output is still at index 4.
			DataSet ds = null;
			Connection dbConnection;
			dbConnection=new Connection(DatabaseType.SqlServer);
			
			// Thirteen slots; applicant and department take slots 5 and 6, pushing form number,
			// dates, history, query string and language two places later than in the apply
			// variant.
			SqlParameter[] parameters = new SqlParameter[13];
			parameters[0] = new SqlParameter();
			parameters[0].ParameterName = "@p_strEmp_ID";
			parameters[0].Direction = ParameterDirection.Input;
			parameters[0].SqlDbType = SqlDbType.NVarChar;
			parameters[0].Value =p_strEmp_ID;

			parameters[1] = new SqlParameter();
			parameters[1].ParameterName = "@p_strFormKind";
			parameters[1].Direction = ParameterDirection.Input;
			parameters[1].SqlDbType = SqlDbType.NVarChar;
			parameters[1].Value =p_strFormKind;		

			parameters[2] = new SqlParameter();
			parameters[2].ParameterName = "@p_intPage";
			parameters[2].Direction = ParameterDirection.Input;
			parameters[2].SqlDbType = SqlDbType.Int;
			parameters[2].Value =p_intPage;

			parameters[3] = new SqlParameter();
			parameters[3].ParameterName = "@p_intPageCount";
			parameters[3].Direction = ParameterDirection.Input;
			parameters[3].SqlDbType = SqlDbType.Int;
			parameters[3].Value =p_CountOfPage;

			parameters[4] = new SqlParameter();
			parameters[4].ParameterName = "@p_intTotalCount";
			parameters[4].Direction = ParameterDirection.Output;
			parameters[4].SqlDbType = SqlDbType.Int;

			parameters[5] = new SqlParameter();
			// Applicant comes before department here, which is the reverse of GetApprove_List's
			// signature and slot order, so positional callers must watch the order.
			parameters[5].ParameterName = "@p_strApplicant";
			parameters[5].Direction = ParameterDirection.Input;
			parameters[5].SqlDbType = SqlDbType.NVarChar;
			parameters[5].Value =p_strApplyer;

			parameters[6] = new SqlParameter();
			parameters[6].ParameterName = "@p_strApplicantDept";
			parameters[6].Direction = ParameterDirection.Input;
			parameters[6].SqlDbType = SqlDbType.NVarChar;
			parameters[6].Value =p_strApplyDept;

			parameters[7] = new SqlParameter();
			parameters[7].ParameterName = "@p_strFormNo";
			parameters[7].Direction = ParameterDirection.Input;
			parameters[7].SqlDbType = SqlDbType.NVarChar;
			parameters[7].Value =p_strFormNo;

			parameters[8] = new SqlParameter();
			// Approve dates are sent as NVarChar text under the approve names.
			parameters[8].ParameterName = "@p_strApproveDateFrom";
			parameters[8].Direction = ParameterDirection.Input;
			parameters[8].SqlDbType = SqlDbType.NVarChar;
			parameters[8].Value =p_strApproveDateFrom;

			parameters[9] = new SqlParameter();
			parameters[9].ParameterName = "@p_strApproveDateTo";
			parameters[9].Direction = ParameterDirection.Input;
			parameters[9].SqlDbType = SqlDbType.NVarChar;
			parameters[9].Value =p_strApproveDateTo;

			parameters[10] = new SqlParameter();
			parameters[10].ParameterName = "@p_strIncludeHistory";
			parameters[10].Direction = ParameterDirection.Input;
			parameters[10].SqlDbType = SqlDbType.NVarChar;
			parameters[10].Value =p_strIncludeHistory;

			parameters[11] = new SqlParameter();
			// The free-form query string is passed as a parameter value, as in the apply variant.
			parameters[11].ParameterName = "@strSpecialQueryString";
			parameters[11].Direction = ParameterDirection.Input;
			parameters[11].SqlDbType = SqlDbType.NVarChar;
			parameters[11].Value =p_strQueryString;

			parameters[12] = new SqlParameter();
			parameters[12].ParameterName = "@p_strLanguageType";
			parameters[12].Direction = ParameterDirection.Input;
			parameters[12].SqlDbType = SqlDbType.NVarChar;
			parameters[12].Value =p_strLanguageType;

			ds= dbConnection.ExecuteStoreProcedure(SP_TRACEAPPROVE_ADVANCEQUERY, parameters);

			// Total read from index 4 after the procedure returns.
			p_intTotalCount = (int)parameters[4].Value ;
			return ds;
		}
		/// <summary>
		/// 取得處理人表單的查詢列表
		/// </summary>
		public DataSet GetTraceDealList_AdvanceQuery(string p_strEmp_ID, string p_strFormKind
			, int p_intPage , int p_CountOfPage , out int p_intTotalCount 
			, string p_strApplyer, string p_strApplyDept
			, string p_strFormNo, string p_strDealDateFrom
			, string p_strDealDateTo, string p_strIncludeHistory 
			, string p_strQueryString, string p_strLanguageType)
		{		
			// Advanced deal query, identical in layout to GetTraceApproveList_AdvanceQuery except
			// for the date names and SP_TRACEDEAL_ADVANCEQUERY.
			DataSet ds = null;
			Connection dbConnection;
			dbConnection=new Connection(DatabaseType.SqlServer);
			
			SqlParameter[] parameters = new SqlParameter[13];
			parameters[0] = new SqlParameter();
			parameters[0].ParameterName = "@p_strEmp_ID";
			parameters[0].Direction = ParameterDirection.Input;
			parameters[0].SqlDbType = SqlDbType.NVarChar;
			parameters[0].Value =p_strEmp_ID;

			parameters[1] = new SqlParameter();
			parameters[1].ParameterName = "@p_strFormKind";
			parameters[1].Direction = ParameterDirection.Input;
			parameters[1].SqlDbType = SqlDbType.NVarChar;
			parameters[1].Value =p_strFormKind;		

			parameters[2] = new SqlParameter();
			parameters[2].ParameterName = "@p_intPage";
			parameters[2].Direction = ParameterDirection.Input;
			parameters[2].SqlDbType = SqlDbType.Int;
			parameters[2].Value =p_intPage;

			parameters[3] = new SqlParameter();
			parameters[3].ParameterName = "@p_intPageCount";
			parameters[3].Direction = ParameterDirection.Input;
			parameters[3].SqlDbType = SqlDbType.Int;
			parameters[3].Value =p_CountOfPage;

			parameters[4] = new SqlParameter();
			parameters[4].ParameterName = "@p_intTotalCount";
			parameters[4].Direction = ParameterDirection.Output;
			parameters[4].SqlDbType = SqlDbType.Int;

			parameters[5] = new SqlParameter();
			parameters[5].ParameterName = "@p_strApplicant";
			parameters[5].Direction = ParameterDirection.Input;
			parameters[5].SqlDbType = SqlDbType.NVarChar;
			parameters[5].Value =p_strApplyer;

			parameters[6] = new SqlParameter();
			parameters[6].ParameterName = "@p_strApplicantDept";
			parameters[6].Direction = ParameterDirection.Input;
			parameters[6].SqlDbType = SqlDbType.NVarChar;
			parameters[6].Value =p_strApplyDept;

			parameters[7] = new SqlParameter();
			parameters[7].ParameterName = "@p_strFormNo";
			parameters[7].Direction = ParameterDirection.Input;
			parameters[7].SqlDbType = SqlDbType.NVarChar;
			parameters[7].Value =p_strFormNo;

			parameters[8] = new SqlParameter();
			// Deal dates are sent under the deal names, still as text.
			parameters[8].ParameterName = "@p_strDealDateFrom";
			parameters[8].Direction = ParameterDirection.Input;
			parameters[8].SqlDbType = SqlDbType.NVarChar;
			parameters[8].Value =p_strDealDateFrom;

			parameters[9] = new SqlParameter();
			parameters[9].ParameterName = "@p_strDealDateTo";
			parameters[9].Direction = ParameterDirection.Input;
			parameters[9].SqlDbType = SqlDbType.NVarChar;
			parameters[9].Value =p_strDealDateTo;

			parameters[10] = new SqlParameter();
			parameters[10].ParameterName = "@p_strIncludeHistory";
			parameters[10].Direction = ParameterDirection.Input;
			parameters[10].SqlDbType = SqlDbType.NVarChar;
			parameters[10].Value =p_strIncludeHistory;

			parameters[11] = new SqlParameter();
			// The caller's query string is sent as the @strSpecialQueryString value.
			parameters[11].ParameterName = "@strSpecialQueryString";
			parameters[11].Direction = ParameterDirection.Input;
			parameters[11].SqlDbType = SqlDbType.NVarChar;
			parameters[11].Value =p_strQueryString;

			parameters[12] = new SqlParameter();
			parameters[12].ParameterName = "@p_strLanguageType";
			parameters[12].Direction = ParameterDirection.Input;
			parameters[12].SqlDbType = SqlDbType.NVarChar;
			parameters[12].Value =p_strLanguageType;

			// Runs the advanced deal procedure with the thirteen parameters.
			ds= dbConnection.ExecuteStoreProcedure(SP_TRACEDEAL_ADVANCEQUERY, parameters);

			// Index 4 holds the total, as in the other advanced queries; an unset output makes the
			// cast throw.
			p_intTotalCount = (int)parameters[4].Value ;
			return ds;
		}
		#endregion
	}
}
