/*
 * Wraps SQL Server stored procedures for employees, departments, logon checks and approval levels
 * behind methods used by presentation code. Each method creates its own Connection to SQL Server
 * and fills a SqlParameter array whose names, types and directions must match the procedure. It
 * then calls one Connection execute method and returns a SqlDataReader, a DataSet, or a value read
 * from an output or return-value parameter after the call. The class holds only constant procedure
 * names and an empty constructor, so calls share no state and may be made in any order. Methods
 * that return a reader leave it open for the caller to close; the single-value lookups close their
 * readers themselves.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Zallaro.Flower.Common.Database;
using Zallaro.Flower.Common.Debug;
using Zallaro.Flower.ApproveModel;

namespace Zallaro.Flower.Facade
{
    /// <summary>
    /// EmployeeFacade MVC模式应用中间类，该类称为“薄”型组件，
    /// 该类获得数据后,将数据传送到表示层。主要完成数据处理和访问，约束代码访问。
    /// </summary>
    public class EmployeeFacade
    {
        /// <summary>
        /// Procedure names handed to Connection. The public ones can also be used by callers; the
        /// private ones only by this class. CheckSecurity passes its procedure name as a literal
        /// rather than through one of these constants.
        /// </summary>
        public const string SP_GET_DEPT_EMPLOYEE = "sp_ApproveModel_Employee_ListAllByDept";
        public const string SP_GET_ALL_EMPLOYEE_DEPT = "sp_ApproveModel_ListAllEmployeeDept";
        public const string SP_GET_EMPID_BY_LOGINNAME = "sp_ApproveModel_GetEmpID_By_LoginName";
        public const string SP_GET_EMPID_BY_LOGINNAME_SITECODE = "sp_ApproveModel_GetEmpID_By_LoginName_SiteCode";
        public const string SP_GET_EMPNAME_BY_LOGINNAME = "sp_ApproveModel_GetEmpName_By_LoginName";
        public const string SP_GET_NLEVEL_APPROVE_LIST = "sp_Facade_GetNLevelApproveList";
        public const string SP_APPROVEMODEL_EMPLOYEE_QUERY = "sp_ApproveModel_Employee_Query";
        public const string SP_APPROVEMODEL_EMPLOYEE_QUERY_WITHOUT_PWD = "sp_ApproveModel_Employee_Query_Without_PWD";
        private const string USP_GLOBAL_NLEVEL_APPROVER_LIST = "usp_Global_GetNLevelApproverList";
        private const string USP_GLOBAL_APPROVERS_BY_SITE = "usp_Global_GetApproversBySite";
        private const string USP_GET_EMPLOYEE_LEVEL = "sp_ApproveModel_GetApproverLevel";
        private const string USP_GLOBAL_GET_LOCAL_ID = "usp_Global_get_local_id";
        private const string USP_APPROVEMODLE_CLOSEEMPLOYEEACCOUNT = "usp_ApproveModel_CloseEmployeeAccount";
        private const string USP_APPROVEMODLE_PARSEEMPID = "usp_ApproveModel_ParseEmpID";
        private const string USP_APPROVEMODLE_GETMAXLEVELNUMBER = "usp_ApproveModel_GetMaxLevelNumber";

        #region Constructor
        /// <summary>
        /// 构造函数
        /// </summary>
        public EmployeeFacade()
        {
        }
        #endregion Constructor

        /// <summary>
        /// 获得所有有员工的部门代号
        /// </summary>
        public SqlDataReader GetAllEmployeeDept()
        {
            // Each call builds a new Connection, so nothing is reused between methods.
            Connection db = new Connection(DatabaseType.DB_SQLServer);
            // Passes null for the parameter array because this procedure is called with no
            // arguments. The reader comes back open, and the caller must read and close it.
            return (SqlDataReader)db.ExecuteStoreProcedureQuery(SP_GET_ALL_EMPLOYEE_DEPT, null, ReturnValueType.DataReader);
        }
        /// <summary>
        /// 取得部门下的员工
        /// </summary>
        /// <param name="p_strDeptCode">部门代号</param>
        /// <returns>员工列表</returns>
        public SqlDataReader GetDeptEmployeeAll(string p_strDeptCode)
        {
            //check param
            if(p_strDeptCode == null)
                return null;
            // A null department code returns null before any database work, so callers must handle
            // both null and a reader. An empty string is not caught here and is sent to the
            // procedure as is.
            Connection db = new Connection(DatabaseType.DB_SQLServer);
            SqlParameter[] arrParams = new SqlParameter[1];
            arrParams[0] = new SqlParameter();
            // Parameter names must match the procedure's declared names exactly, including the "@"
            // prefix and casing conventions the procedure uses.
            arrParams[0].ParameterName = "@p_strDept_Code" ;
            arrParams[0].Direction = ParameterDirection.Input;
            arrParams[0].SqlDbType = SqlDbType.NVarChar;
            arrParams[0].Value = p_strDeptCode;
            // Returns the open reader to the caller, who owns it and must close it.
            return (SqlDataReader)db.ExecuteStoreProcedureQuery(SP_GET_DEPT_EMPLOYEE, arrParams, ReturnValueType.DataReader);
        }

        /// <summary>
        /// 根据员工ID得到员工所在部门代号(采用物件处理)
        /// </summary>
        public string GetDeptCodeOfEmployee(string p_strEmployeeID)
        {
            // Department lookup is delegated to AMEmployee, built from the ID and the literal
            // "IDL". This method only reads its DepartCode property and adds no checks of its own.
            AMEmployee amEmployee = new AMEmployee(p_strEmployeeID, "IDL");
            return amEmployee.DepartCode;
        }

        /// <summary>
        /// 根据LoginName得到员工ID
        /// </summary>
        /// <param name="p_strLoginName">员工LoginName</param>
        /// <returns>员工ID,若该Login Name在数据库中重复或查询出错，则返回ERROR；组合代码格式</returns>
        public string GetEmployeeIDByLoginName(string p_strLoginName)
        {
            Connection db = new Connection(DatabaseType.DB_SQLServer);
            SqlParameter[] arrParams = new SqlParameter[1];
            arrParams[0] = new SqlParameter();
            arrParams[0].ParameterName = "@p_strLogin_Name";
            arrParams[0].Direction = ParameterDirection.Input;
            arrParams[0].SqlDbType = SqlDbType.NVarChar;
            arrParams[0].Value = p_strLoginName;
            // The procedure is expected to return the employee ID in the first column of each
            // matching row.
            SqlDataReader dr = (SqlDataReader)db.ExecuteStoreProcedureQuery(SP_GET_EMPID_BY_LOGINNAME,
                                                                            arrParams,
                                                                            ReturnValueType.DataReader);
            // Three outcomes: no reader or no rows returns null, exactly one row returns that
            // row's ID, and two or more rows return the literal "ERROR". For example, two accounts
            // with the same login give "ERROR", never the first ID.
            if(dr!=null && dr.Read())
            {
                // The cast needs the first column to hold a string; a database NULL there makes
                // the cast throw InvalidCastException before the reader is closed.
                string strEmpId = (string)dr[0];
                //check the Login Name if repeat exists,return ERROR in this case;
                if(dr.Read())
                    strEmpId = "ERROR";
                // The reader is closed on both the single-row and duplicate paths before
                // returning, so this method leaves no reader open.
                dr.Close();
                return strEmpId;
            }
            else
            {
                // Closes a reader that returned no rows; when the reader itself is null there is
                // nothing to close.
                if(dr!=null)dr.Close();
                return null;
            }
        }
        /// <summary>
        /// 根据LoginName得到员工ID (For WorkFlow Used)
        /// </summary>
        /// <param name="p_strLoginName">员工LoginName</param>
        /// <param name="p_strSiteCode">员工地点</param>
        /// <returns>员工ID;组合代码格式</returns>
        public string GetEmployeeIDByLoginNameSiteCode(string p_strLoginName, string p_strSiteCode)
        {
            Connection db = new Connection(DatabaseType.DB_SQLServer);
            SqlParameter[] arrParams = new SqlParameter[2];
            arrParams[0] = new SqlParameter();
            arrParams[0].ParameterName = "@p_strLogin_Name";
            arrParams[0].Direction = ParameterDirection.Input;
            arrParams[0].SqlDbType = SqlDbType.NVarChar;
            arrParams[0].Value = p_strLoginName;
            arrParams[1] = new SqlParameter();
            // Adds the site code as a second input, narrowing the login match to one site.
            arrParams[1].ParameterName = "@p_strSiteCode";
            arrParams[1].Direction = ParameterDirection.Input;
            arrParams[1].SqlDbType = SqlDbType.NVarChar;
            arrParams[1].Value = p_strSiteCode;
            SqlDataReader dr = (SqlDataReader)db.ExecuteStoreProcedureQuery(SP_GET_EMPID_BY_LOGINNAME_SITECODE,
                arrParams,
                ReturnValueType.DataReader);
            // Unlike GetEmployeeIDByLoginName, no second Read is done here. If several rows match
            // login and site, the first row's ID is returned with no "ERROR" marker.
            if (dr != null && dr.Read())
            {
                string strEmpId = (string)dr[0];
                dr.Close();
                return strEmpId;
            }
            else
            {
                if (dr != null) dr.Close();
                return null;
            }
        }

        /// <summary>
        /// 根据LoginName得到员工Name
        /// </summary>
        /// <param name="p_strLoginName">员工LoginName</param>
        /// <returns>员工Name，若该Login Name在数据库中重复或查询出错，则返回ERROR；组合代码格式</returns>
        public string GetEmployeeNameByLoginName(string p_strLoginName)
        {
            Connection db = new Connection(DatabaseType.DB_SQLServer);
            SqlParameter[] arrParams = new SqlParameter[1];
            arrParams[0] = new SqlParameter();
            arrParams[0].ParameterName = "@p_strLogin_Name";
            arrParams[0].Direction = ParameterDirection.Input;
            arrParams[0].SqlDbType = SqlDbType.NVarChar;
            arrParams[0].Value = p_strLoginName;
            // Same pattern as GetEmployeeIDByLoginName but against the name procedure, so the
            // first column is read as the employee name.
            SqlDataReader dr = (SqlDataReader)db.ExecuteStoreProcedureQuery(SP_GET_EMPNAME_BY_LOGINNAME,
                arrParams,
                ReturnValueType.DataReader);
            // Outcomes mirror the ID lookup: null for no reader or no rows, the name for one row,
            // "ERROR" when a second row exists.
            if(dr!=null && dr.Read())
            {
                string strEmpName = (string)dr[0];
                //check the Login Name if repeat exists,return ERROR in this case;
                if(dr.Read())
                    strEmpName = "ERROR";
                dr.Close();
                return strEmpName;
            }
            else
            {
                if(dr!=null)dr.Close();
                return null;
            }
        }
        
        /// <summary>
        /// 检测Logon账户的合法性，是否存在及权限
        /// </summary>
        /// <param name="p_strUserName">发票人用户名(Login Name)</param>
        /// <param name="p_strPassword">发票人用户名(Login Name)对应的密码</param>
        /// <param name="p_strSiteCode">地点代号</param>
        /// <param name="p_intNtLogonFlag">NT服务器Logon标志位</param>
        /// <returns>如果用户存在，且Logon没有错误，返回TRUE；否则FALSE。</returns>
        public bool CheckSecurity(string p_strUserName, string p_strPassword, string p_strSiteCode, int p_intNtLogonFlag)
        {
            //初始数据赋值
            string l_strUserName;
            // The login name is copied into a local before use, so it is sent exactly as received.
            l_strUserName = p_strUserName;
            //新建数据库连接对象
            Connection db = new Connection(DatabaseType.DB_SQLServer);
            //新建参数数组
            SqlParameter[] arrParams = new SqlParameter[5];
            arrParams[0] = new SqlParameter();
            arrParams[0].ParameterName = "@strLoginName";
            arrParams[0].Direction = ParameterDirection.Input;
            arrParams[0].SqlDbType = SqlDbType.NVarChar;
            arrParams[0].Value = l_strUserName;
            
            arrParams[1] = new SqlParameter();
            arrParams[1].ParameterName = "@strPassword";
            arrParams[1].Direction = ParameterDirection.Input;
            arrParams[1].SqlDbType = SqlDbType.NVarChar;
            // The password is sent as an NVarChar input. The comparison and the NT logon handling
            // happen inside the procedure.
            arrParams[1].Value = p_strPassword;
            arrParams[2] = new SqlParameter();
            arrParams[2].ParameterName = "@strSiteCode";
            arrParams[2].Direction = ParameterDirection.Input;
            arrParams[2].SqlDbType = SqlDbType.NVarChar;
            arrParams[2].Value = p_strSiteCode;
            arrParams[3] = new SqlParameter();
            arrParams[3].ParameterName = "@intNtLogon";
            arrParams[3].Direction = ParameterDirection.Input;
            arrParams[3].SqlDbType = SqlDbType.Int;
            // The NT logon flag is passed through as an integer; this method does not interpret
            // it.
            arrParams[3].Value = p_intNtLogonFlag;
            arrParams[4] = new SqlParameter();
            arrParams[4].ParameterName = "@intFlag";
            // @intFlag is the only result of the check. It is an output parameter with no value
            // set before the call.
            arrParams[4].Direction = ParameterDirection.Output;
            arrParams[4].SqlDbType = SqlDbType.Int;
            // Runs as a non-query because the answer comes back through @intFlag, not through
            // rows.
            db.ExecuteStoreProcedureNonQuery("sp_ApproveModel_CheckLogonAuthority",arrParams);
            // The unboxing cast requires the procedure to set @intFlag; if it is left as a
            // database NULL, the cast throws.
            int l_intFlag = (int)arrParams[4].Value;
            // Only a flag of exactly 1 counts as success; 0, 2 or any other value gives false.
            if(l_intFlag == 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 按申办单的Form Kind,MaxLevel,MinLevel调用StoreProcedure得到相应的审批次序表
        /// </summary>
        /// <param name="p_strEmpId">申办人Id</param>
        /// <param name="p_strFormKind">单据种类</param>
        /// <param name="p_intMinLevel">人员配置对应的最小审批等级</param>
        /// <param name="p_intMaxLevel">人员配置对应的最大审批等级</param>
        /// <param name="p_blnIsAbsoluteLevel">是否相同等级必须相同人审批</param>
        /// <param name="p_blnIsApplyer">是否包含申办人</param>
        /// <returns>审批次序表</returns>
        public DataSet GetNLevelApproveList(string p_strEmpId, string p_strFormKind, int p_intMinLevel, int p_intMaxLevel, bool p_blnIsAbsoluteLevel, bool p_blnIsApplyer)
        {
            // Starts as null and is only replaced by the procedure's DataSet, so whatever
            // ExecuteStoreProcedure returns is passed straight back.
            DataSet l_dsDataSource = null;
            Connection db = new Connection(DatabaseType.DB_SQLServer);
            SqlParameter[] arrParams = new SqlParameter[6];
            arrParams[0] = new SqlParameter();
            arrParams[0].ParameterName = "@strApplyerID";
            arrParams[0].Direction = ParameterDirection.Input;
            arrParams[0].SqlDbType = SqlDbType.NVarChar;
            arrParams[0].Value = p_strEmpId;
            arrParams[1] = new SqlParameter();
            arrParams[1].ParameterName = "@strFormKind";
            arrParams[1].Direction = ParameterDirection.Input;
            arrParams[1].SqlDbType = SqlDbType.NVarChar;
            arrParams[1].Value = p_strFormKind;
            arrParams[2] = new SqlParameter();
            // Min and max level bound the range of approval levels the procedure builds the order
            // from; this method does not check that min is less than or equal to max.
            arrParams[2].ParameterName = "@intMinLevelNum";
            arrParams[2].Direction = ParameterDirection.Input;
            arrParams[2].SqlDbType = SqlDbType.Int;
            arrParams[2].Value = p_intMinLevel;
            arrParams[3] = new SqlParameter();
            arrParams[3].ParameterName = "@intMaxLevelNum";
            arrParams[3].Direction = ParameterDirection.Input;
            arrParams[3].SqlDbType = SqlDbType.Int;
            arrParams[3].Value = p_intMaxLevel;
            arrParams[4] = new SqlParameter();
            arrParams[4].ParameterName = "@strIsAbsoluteLevel";
            arrParams[4].Direction = ParameterDirection.Input;
            arrParams[4].SqlDbType = SqlDbType.NVarChar;
            // bool.ToString yields "True" or "False", so the procedure receives these words as
            // NVarChar text, not a bit value.
            arrParams[4].Value = p_blnIsAbsoluteLevel.ToString();
            arrParams[5] = new SqlParameter();
            arrParams[5].ParameterName = "@strIsApplyer";
            arrParams[5].Direction = ParameterDirection.Input;
            arrParams[5].SqlDbType = SqlDbType.NVarChar;
            arrParams[5].Value = p_blnIsApplyer.ToString();
            // The approval order comes back as a DataSet; its table layout is defined by the
            // procedure, not checked here.
            l_dsDataSource = (DataSet)db.ExecuteStoreProcedure(SP_GET_NLEVEL_APPROVE_LIST, arrParams);
            return l_dsDataSource;
        }

        /// <summary>
        /// 得到signmatrix表中全局异地单据的审批人列表
        /// </summary>
        /// <param name="p_strFromSite">申请人所在厂</param>
        /// <param name="p_strEmpId">申办人ID</param>
        /// <param name="p_strFormKind">单据类型</param>
        /// <param name="p_intMinLevel">人员配置对应的最小审批等级</param>
        /// <param name="p_intMaxLevel">人员配置对应的最大审批等级</param>
        /// <param name="p_blnIsAbsoluteLevel">是否相同等级必须相同人审批</param>
        /// <param name="p_blnIsApplyer">是否包含申办人</param>
        /// <param name="p_strIsUpgrade">是否全局升级审核</param>
        /// <returns>审批列表</returns>
        public string GetGlobalNLevelApproverList(string p_strFromSite, string p_strEmpId, string p_strFormKind, int p_intMinLevel, int p_intMaxLevel, bool p_blnIsAbsoluteLevel, bool p_blnIsApplyer, string p_strIsUpgrade)
        {
            // Any failure while building parameters, calling the procedure or reading the result
            // is caught and rethrown, so errors reach the caller.
            try
            {
                Connection l_conn = new Connection(DatabaseType.DB_SQLServer);
                SqlParameter[] arrParams = new SqlParameter[8];
                arrParams[0] = new SqlParameter();
                arrParams[0].ParameterName = "@p_strFromSite";
                arrParams[0].Direction = ParameterDirection.Input;
                arrParams[0].SqlDbType = SqlDbType.NVarChar;
                arrParams[0].Value = p_strFromSite;
                arrParams[1] = new SqlParameter();
                arrParams[1].ParameterName = "@p_strApplyerID";
                arrParams[1].Direction = ParameterDirection.Input;
                arrParams[1].SqlDbType = SqlDbType.NVarChar;
                arrParams[1].Value = p_strEmpId;
                arrParams[2] = new SqlParameter();
                arrParams[2].ParameterName = "@p_strFormKind";
                arrParams[2].Direction = ParameterDirection.Input;
                arrParams[2].SqlDbType = SqlDbType.NVarChar;
                arrParams[2].Value = p_strFormKind;
                arrParams[3] = new SqlParameter();
                arrParams[3].ParameterName = "@p_intMinLevelNum";
                arrParams[3].Direction = ParameterDirection.Input;
                arrParams[3].SqlDbType = SqlDbType.Int;
                arrParams[3].Value = p_intMinLevel;
                arrParams[4] = new SqlParameter();
                arrParams[4].ParameterName = "@p_intMaxLevelNum";
                arrParams[4].Direction = ParameterDirection.Input;
                arrParams[4].SqlDbType = SqlDbType.Int;
                arrParams[4].Value = p_intMaxLevel;
                arrParams[5] = new SqlParameter();
                arrParams[5].ParameterName = "@p_strIsAbsoluteLevel";
                arrParams[5].Direction = ParameterDirection.Input;
                arrParams[5].SqlDbType = SqlDbType.NVarChar;
                // The same "True"/"False" text convention as GetNLevelApproveList is used for both
                // boolean flags.
                arrParams[5].Value = p_blnIsAbsoluteLevel.ToString();
                arrParams[6] = new SqlParameter();
                arrParams[6].ParameterName = "@p_strIsApplyer";
                arrParams[6].Direction = ParameterDirection.Input;
                arrParams[6].SqlDbType = SqlDbType.NVarChar;
                arrParams[6].Value = p_blnIsApplyer.ToString();
                arrParams[7] = new SqlParameter();
                arrParams[7].ParameterName = "@p_strIsUpgrade";
                arrParams[7].Direction = ParameterDirection.Input;
                arrParams[7].SqlDbType = SqlDbType.NVarChar;
                // The upgrade flag is already a string and is passed exactly as given, unlike the
                // two boolean flags.
                arrParams[7].Value = p_strIsUpgrade;

                // The using block disposes the DataSet once the single value has been read out.
                using (DataSet dsTemp = l_conn.ExecuteStoreProcedure(USP_GLOBAL_NLEVEL_APPROVER_LIST, arrParams))
                {
                    // Only the first cell of the first row of the first table is returned, as a
                    // string. An empty result set makes Rows[0] throw IndexOutOfRangeException,
                    // which the catch passes on.
                    return dsTemp.Tables[0].Rows[0][0].ToString();
                }
            }
            catch (Exception ex)
            {
                // Rethrows the caught exception, so callers see the same exception type.
                throw ex;
            }
        }
        /// <summary>
        /// 得到员工的相关信息
        /// </summary>
        /// <param name="p_strEmpId">员工的代码，Oms Id,可以为空，在为空时用Login Name 获得员工代码</param>
        /// <param name="p_strLoginName">员工Login Name</param>
        /// <returns>员工信息</returns>
        public DataSet GetEmployeeInfo(string p_strEmpId, string p_strLoginName)
        {
            // Builds a filter text that the procedure receives as a condition rather than as typed
            // values.
            Connection db = new Connection(DatabaseType.DB_SQLServer);
            SqlParameter[] arrParams = new SqlParameter[2];
            // The employee-type filter is sent as database NULL, so this method never narrows by
            // type.
            arrParams[0] = new SqlParameter("@strEmpType", DBNull.Value);
            // A null, empty or blank ID switches to matching by login name. Spaces, dots and
            // hyphens are stripped from both the LOGIN_NAME column and the input, so "Li-Ming
            // Wang" becomes "LiMingWang" and matches "Li.Ming Wang". Single quotes are doubled so
            // O'Neil becomes O''Neil inside the literal. If the login name is also null in this
            // branch, the Replace call throws NullReferenceException.
            if(p_strEmpId==null || p_strEmpId.Trim().Length==0)
                arrParams[1] = new SqlParameter("@strQueryCondition", 
                    "replace(replace(replace(LOGIN_NAME,' ',''),'.',''),'-','')='"+
                    p_strLoginName.Replace(" ","").Replace(".","").Replace("-","").Replace("'","''")+
                    "'");
            else
                arrParams[1] = new SqlParameter("@strQueryCondition","EMP_ID='"+p_strEmpId.Trim().Replace("'","''")+"'");
            // Calls the procedure constant that differs from the one GetEmployeebyQueryString
            // uses. The built condition string is passed unchanged.
            return db.ExecuteStoreProcedure(SP_APPROVEMODEL_EMPLOYEE_QUERY_WITHOUT_PWD, arrParams);
        }

        /// <summary>
        /// 得到符合查询条件的员工信息
        /// </summary>
        /// <param name="p_strQueryString">查询条件</param>
        /// <param name="p_strEmpType">员工类型</param>
        /// <returns>员工信息</returns>
        public DataSet GetEmployeebyQueryString(string p_strQueryString, string p_strEmpType)
        {
            Connection db = new Connection(DatabaseType.DB_SQLServer);
            SqlParameter[] arrParams = new SqlParameter[2];

            arrParams[0] = new SqlParameter();
            arrParams[0].ParameterName = "@strQueryCondition" ;
            arrParams[0].Direction = ParameterDirection.Input;
            arrParams[0].SqlDbType = SqlDbType.NVarChar;
            // Unlike GetEmployeeInfo, the query text gets no normalizing or quote doubling here;
            // it reaches the procedure exactly as the caller wrote it.
            arrParams[0].Value = p_strQueryString;

            arrParams[1] = new SqlParameter();
            arrParams[1].ParameterName = "@strEmpType" ;
            arrParams[1].Direction = ParameterDirection.Input;
            arrParams[1].SqlDbType = SqlDbType.NVarChar;
            // The employee type is passed as given; a null value is sent as a null parameter
            // value.
            arrParams[1].Value = p_strEmpType;

            // Uses the plain query procedure, not the one GetEmployeeInfo calls.
            return db.ExecuteStoreProcedure(SP_APPROVEMODEL_EMPLOYEE_QUERY, arrParams);
        }
        
        /// <summary>
        /// 得到Global审批人
        /// </summary>
        /// <param name="p_strSiteCode">site Code for query condition</param>
        /// <returns>员工信息</returns>
        public DataSet GetGlobalApproversBySite(string p_strSiteCode)
        {
            Connection db = new Connection(DatabaseType.DB_SQLServer);
            SqlParameter[] arrParams = new SqlParameter[1];

            arrParams[0] = new SqlParameter();
            arrParams[0].ParameterName = "@p_strSiteCode";
            arrParams[0].Direction = ParameterDirection.Input;
            arrParams[0].SqlDbType = SqlDbType.NVarChar;
            // The site code is the only filter; the DataSet layout is whatever the procedure
            // returns.
            arrParams[0].Value = p_strSiteCode;

            return db.ExecuteStoreProcedure(USP_GLOBAL_APPROVERS_BY_SITE, arrParams);
        }

        /// <summary>
        /// 得到员工的级数
        /// </summary>
        public static int GetEmployeeLevel(string p_strEmpID, string p_strFormKind)
        {
            // Static, so it can be called without an EmployeeFacade instance; it still opens its
            // own Connection.
            Connection l_cnn = new Connection(DatabaseType.DB_SQLServer);
            SqlParameter[] arrParams = new SqlParameter[3];
            // The two inputs set no Direction, so they keep the SqlParameter default of Input.
            arrParams[0] = new SqlParameter();
            arrParams[0].ParameterName = "@strEmpID";
            arrParams[0].SqlDbType = SqlDbType.NVarChar;
            arrParams[0].Value = p_strEmpID;
            arrParams[1] = new SqlParameter();
            arrParams[1].ParameterName = "@strFormKind";
            arrParams[1].SqlDbType = SqlDbType.NVarChar;
            arrParams[1].Value = p_strFormKind;
            arrParams[2] = new SqlParameter();
            arrParams[2].ParameterName = "@intLevel";
            arrParams[2].SqlDbType = SqlDbType.Int;
            // @intLevel is the single result, returned through this output parameter after the
            // non-query call.
            arrParams[2].Direction = ParameterDirection.Output;
            l_cnn.ExecuteStoreProcedureNonQuery(USP_GET_EMPLOYEE_LEVEL,arrParams);

            // The unboxing cast needs the procedure to set @intLevel to an integer; a database
            // NULL makes it throw.
            return (int)arrParams[2].Value;
        }
       
         /// <summary>
        /// 根据LogonID和Site得到员工的LocalID (WorkFlow Used)
        /// </summary>
        /// <param name="logonID">员工LogonID</param>
        /// <param name="site">员工地点</param>
        /// <returns>员工ID;组合代码格式</returns>
        public string GetLocalEmpIDByLogonIDAndSite(string logonID, string site)
        {
            Connection db = new Connection(DatabaseType.DB_SQLServer);
            SqlParameter[] arrParams = new SqlParameter[3];
            arrParams[0] = new SqlParameter();
            arrParams[0].ParameterName = "@logon_id";
            arrParams[0].Direction = ParameterDirection.Input;
            arrParams[0].SqlDbType = SqlDbType.NVarChar;
            arrParams[0].Value =logonID;
            arrParams[1] = new SqlParameter();
            arrParams[1].ParameterName = "@site";
            arrParams[1].Direction = ParameterDirection.Input;
            arrParams[1].SqlDbType = SqlDbType.NVarChar;
            arrParams[1].Value = site;
            // The local ID comes back through an output parameter rather than a result row.
            arrParams[2] = new SqlParameter();
            arrParams[2].ParameterName = "@local_id";
            arrParams[2].Direction = ParameterDirection.Output;
            arrParams[2].SqlDbType = SqlDbType.NVarChar;
            // Output NVarChar parameters need an explicit Size; a value longer than 30 characters
            // is cut to fit.
            arrParams[2].Size = 30;
            db.ExecuteStoreProcedureNonQuery(USP_GLOBAL_GET_LOCAL_ID, arrParams);
            // If the procedure leaves @local_id NULL, DBNull.Value.ToString() gives an empty
            // string, so callers get "" rather than null.
            return arrParams[2].Value.ToString();
        }

        /// <summary>
        /// 将员工置为离职状态
        /// </summary>
        public bool CloseEmployeeAccount(string strEmpNO)
        {
            Connection db = new Connection(DatabaseType.DB_SQLServer);        
            SqlParameter[] arrParams = new SqlParameter[2];
            arrParams[0] = new SqlParameter();
            arrParams[0].ParameterName = "@strEmpNO";
            arrParams[0].Direction = ParameterDirection.Input;
            arrParams[0].SqlDbType = SqlDbType.NVarChar;
            // The employee number is capped at 30 characters, matching the Size set on the
            // parameter.
            arrParams[0].Size = 30;
            arrParams[0].Value = strEmpNO;
            arrParams[1] = new SqlParameter();
            // This unnamed parameter receives the procedure's RETURN status, not an output column.
            arrParams[1].Direction = ParameterDirection.ReturnValue;
            arrParams[1].SqlDbType = SqlDbType.Int;
            db.ExecuteStoreProcedureNonQuery(USP_APPROVEMODLE_CLOSEEMPLOYEEACCOUNT,arrParams);
            String strResult = arrParams[1].Value.ToString();//返回值为0表示成功，否则失败
            // The status is compared as text, so a return of 0 becomes "0" and gives true; any
            // other code gives false.
            if(strResult=="0")
                return true;
            else
                return false;
        }
        /// <summary>
        /// 解析审核人工号
        /// </summary>
        /// <param name="approver">数据库存储格式</param>
        /// <returns>真正的审核人工号</returns>
        public string ParseEmpID(string approver)
        {
            Connection db = new Connection(DatabaseType.DB_SQLServer);        
            SqlParameter[] arrParams = new SqlParameter[2];
            arrParams[0] = new SqlParameter();
            arrParams[0].ParameterName = "@Approver";
            arrParams[0].Direction = ParameterDirection.Input;
            arrParams[0].SqlDbType = SqlDbType.NVarChar;
            // The stored approver value may be up to 100 characters; the parsing is done entirely
            // by the procedure.
            arrParams[0].Size = 100;
            arrParams[0].Value = approver;
            arrParams[1] = new SqlParameter();
            arrParams[1].ParameterName = "@EmpID";
            arrParams[1].Direction = ParameterDirection.Output;
            arrParams[1].SqlDbType = SqlDbType.NVarChar;
            // The parsed ID is returned through a 30-character output parameter.
            arrParams[1].Size = 30;
            db.ExecuteStoreProcedureNonQuery(USP_APPROVEMODLE_PARSEEMPID,arrParams);          
            // Trim removes padding around the ID. A NULL output becomes an empty string through
            // DBNull.Value.ToString().
            return arrParams[1].Value.ToString().Trim();
        }

        /// <summary>
        /// 得到系统级别最大审核数
        /// </summary>
        /// <returns>系统级别最大审核数</returns>
        public int GetMaxLevelNumber()
        {
            Connection db = new Connection(DatabaseType.DB_SQLServer); 
            SqlParameter[] arrParams = new SqlParameter[1];
            arrParams[0] = new SqlParameter();
            // The procedure takes no inputs; its only result is @LevelNumber.
            arrParams[0].ParameterName = "@LevelNumber";
            arrParams[0].Direction = ParameterDirection.Output;
            arrParams[0].SqlDbType = SqlDbType.Int;
            db.ExecuteStoreProcedureNonQuery(USP_APPROVEMODLE_GETMAXLEVELNUMBER, arrParams);
            // The value goes through ToString and int.Parse. A NULL output becomes "" and makes
            // int.Parse throw FormatException, while 7 returns 7.
            return int.Parse(arrParams[0].Value.ToString().Trim());
        }
    }
}
