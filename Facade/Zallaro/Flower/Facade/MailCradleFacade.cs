/*
 * Fetches data for mail notifications from stored procedures and one scalar function on the
 * database reached through the FlowER key. The data covers templates, form headers, sub-table
 * content, mail lists, RSS channels, link paths, program IDs and employee rows, and one method
 * runs a string through sp_Encrypt. Each method builds a SqlParameter array and opens a new
 * Connection with m_DatabaseServerKey. It then returns the resulting DataSet, or reads output
 * parameter values after the call. The parameter names, types and sizes must match those the
 * procedure declares. No state is shared beyond the key, so methods can be called in any order.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Zallaro.Flower.Common.Database;

namespace Zallaro.Flower.Facade
{
    /// <summary>
    /// 邮件服务facade
    /// </summary>
    public class MailCradleFacade
    {
        /// <summary>
        /// Names of the stored procedures called below. GetEmpInforByEmpID passes its procedure
        /// name inline instead.
        /// </summary>
        private const string SP_INFOMODEL_GETINFOTEMPLATESETTING = "sp_InfoModel_GetInfoTemplateSetting";
        private const string USP_INFOMODEL_GETMAILBYMAILID = "usp_InfoModel_GetMailByMailId";
        private const string USP_INFOMODEL_GETAPPPROGRAM = "usp_InfoModel_GetAppProgram";
        private const string SP_FACADE_QUERYMAILCONTENTBYFORMKIND_FORMNO = "sp_Facade_QueryMailContentByFormKind_FormNo";
        private const string USP_INFOMODEL_GETSUBTABLENAME = "usp_InfoModel_GetSubTableName";
        private const string SP_FACADE_QUERYMAILCONTENTBYFORMKIND_FORMNO_MINI = "sp_Facade_QueryMailContentByFormKind_FormNo_mini";
        private const string SP_FACADE_QUERYFORMHEADERBYFORMNO = "sp_Facade_QueryFormHeaderByFormNo";
        private const string USP_SYSTEM_GETMAILLINK = "usp_System_GetMailLink";
        private const string SP_ENCRYPT = "sp_Encrypt";
        private const string USP_INFOMODEL_GETMAILLIST = "usp_InfoModel_GetMailList";
        private const string USP_INFOMODEL_GETMAILRSSCHANNEL = "usp_InfoModel_GetMailRSSChannel";

        /// <summary>
        /// Key used by every Connection this class creates. It is protected, so a subclass can
        /// point the class at another key.
        /// </summary>
        protected string m_DatabaseServerKey = "FlowER";

        /// <summary>
        /// 类MailCradleFacade的构造函数
        /// </summary>
        public MailCradleFacade()
        {

        }

        /// <summary>
        /// 加密
        /// </summary>
        public string EncryptQueryString(string queryString, int action)
        {
            // @strInput and @strOutput are both NVarChar(500). The action number is passed through
            // unchanged.
            SqlParameter[] parm = new SqlParameter[3];

            parm[0] = new SqlParameter();
            parm[0].ParameterName = "@strInput";
            parm[0].SqlDbType = SqlDbType.NVarChar;
            parm[0].Size = 500;
            parm[0].Value = queryString;
            parm[0].Direction = ParameterDirection.Input;

            parm[1] = new SqlParameter();
            parm[1].ParameterName = "@intAction";
            parm[1].SqlDbType = SqlDbType.Int;
            parm[1].Value = action;
            parm[1].Direction = ParameterDirection.Input;

            parm[2] = new SqlParameter();
            parm[2].ParameterName = "@strOutput";
            parm[2].SqlDbType = SqlDbType.NVarChar;
            parm[2].Size = 500;
            parm[2].Direction = ParameterDirection.Output;

            Connection conn = new Connection(m_DatabaseServerKey);
            DataSet resultds = conn.ExecuteStoreProcedure(SP_ENCRYPT, parm);

            // The result comes from the @strOutput output parameter, which is filled once the
            // procedure has run. If the procedure leaves it NULL, Value is DBNull and the string
            // cast throws InvalidCastException.
            return (string)parm[2].Value;
        }

        /// <summary>
        /// 根据FormKind取得单据的语言
        /// </summary>
        public string GetFormLanguage(string formKind)
        {
            string strSql = "SELECT dbo.udf_getFormLanguage('{0}') as ITEM_VALUE";
            // Doubling single quotes keeps formKind inside the SQL string literal: O'K becomes
            // 'O''K'. A null formKind becomes an empty string.
            strSql = string.Format(strSql, (formKind ?? "").Replace("'", "''"));

            Connection conn = new Connection(m_DatabaseServerKey);
            DataSet resultds = (DataSet)conn.ExecuteSqlQuery(strSql, ReturnValueType.ByDataSet);

            // Returns ITEM_VALUE from the first row, or an empty string when there are no rows. A
            // NULL value also yields an empty string, because DBNull.ToString() returns
            // String.Empty.
            if ( resultds.Tables[0].Rows.Count > 0 )
            {
                return resultds.Tables[0].Rows[0]["ITEM_VALUE"].ToString();
            }
            return "";
        }

        /// <summary>
        /// 取得自动通知连接号
        /// </summary>
        public string[] GetMailLink(string formKind, string empID, string mailAccount)
        {

            // Three inputs (form kind, employee ID, mail account) and two outputs: the link name,
            // at most 50 characters, and the link path, at most 100.
            SqlParameter[] parm = new SqlParameter[5];

            parm[0] = new SqlParameter();
            parm[0].ParameterName = "@form_kind";
            parm[0].SqlDbType = SqlDbType.NVarChar;
            parm[0].Size = 30;
            parm[0].Value = formKind;
            parm[0].Direction = ParameterDirection.Input;

            parm[1] = new SqlParameter();
            parm[1].ParameterName = "@emp_id";
            parm[1].SqlDbType = SqlDbType.NVarChar;
            parm[1].Size = 30;
            parm[1].Value = empID;
            parm[1].Direction = ParameterDirection.Input;
            
            parm[2] = new SqlParameter();
            parm[2].ParameterName = "@mail_account";
            parm[2].SqlDbType = SqlDbType.NVarChar;
            parm[2].Size = 50;
            parm[2].Value = mailAccount;
            parm[2].Direction = ParameterDirection.Input;

            parm[3] = new SqlParameter();
            parm[3].ParameterName = "@system_link_name";
            parm[3].SqlDbType = SqlDbType.NVarChar;
            parm[3].Size = 50;
            parm[3].Direction = ParameterDirection.Output;

            parm[4] = new SqlParameter();
            parm[4].ParameterName = "@system_link_path";
            parm[4].SqlDbType = SqlDbType.NVarChar;
            parm[4].Size = 100;
            parm[4].Direction = ParameterDirection.Output;

            Connection conn = new Connection(m_DatabaseServerKey);
            conn.ExecuteStoreProcedure(USP_SYSTEM_GETMAILLINK
                    , parm);

            // Element 0 is the link name and element 1 the link path, both read after the call. A
            // NULL output makes its cast throw.
            string[] result = new string[2];
            result[0] = (string)parm[3].Value;
            result[1] = (string)parm[4].Value;

            return result;
        }

        /// <summary>
        /// 根据emp_id到Employee中取得username
        /// </summary>
        public DataSet GetDisplayName(string empID)
        {
            // Passes an empty string as the second argument and returns EmployeeFacade's DataSet
            // as is.
            EmployeeFacade facade = new EmployeeFacade();
            DataSet ds = facade.GetEmployeeInfo(empID, "");

            return ds;
        }

        /// <summary>
        /// 根据输入的两个值取得数据
        /// </summary>
        public DataSet GetMailContentByFormKindAndFormNo(string formKind, int formNo)
        {
            // The form kind is NVarChar(30) and the form number an Int. The procedure's result
            // sets are returned unchanged.
            SqlParameter[] parm = new SqlParameter[2];

            parm[0] = new SqlParameter();
            parm[0].ParameterName = "@p_strForm_Kind";
            parm[0].SqlDbType = SqlDbType.NVarChar;
            parm[0].Size = 30;
            parm[0].Value = formKind;
            parm[0].Direction = ParameterDirection.Input;

            parm[1] = new SqlParameter();
            parm[1].ParameterName = "@p_intForm_No";
            parm[1].SqlDbType = SqlDbType.Int;
            parm[1].Value = formNo;
            parm[1].Direction = ParameterDirection.Input;

            Connection conn = new Connection(m_DatabaseServerKey);
            return conn.ExecuteStoreProcedure(SP_FACADE_QUERYMAILCONTENTBYFORMKIND_FORMNO, parm);
        }

        /// <summary>
        /// 根据输入的两个值取得表头数据
        /// </summary>
        public DataSet GetFormInforByFormKindAndFormNo(string formKind, int formNo)
        {
            // Same two inputs as GetMailContentByFormKindAndFormNo, sent under the names
            // @strFormKind and @intFormNo, to the form-header procedure.
            SqlParameter[] parm = new SqlParameter[2];
            parm[0] = new SqlParameter();
            parm[0].ParameterName = "@strFormKind";
            parm[0].SqlDbType = SqlDbType.NVarChar;
            parm[0].Size = 30;
            parm[0].Value = formKind;
            parm[0].Direction = ParameterDirection.Input;

            parm[1] = new SqlParameter();
            parm[1].ParameterName = "@intFormNo";
            parm[1].SqlDbType = SqlDbType.Int;
            parm[1].Value = formNo;
            parm[1].Direction = ParameterDirection.Input;

            Connection conn = new Connection(m_DatabaseServerKey);
            return conn.ExecuteStoreProcedure(SP_FACADE_QUERYFORMHEADERBYFORMNO, parm);
        }

        /// <summary>
        /// 根据输入的主键取得邮件内容
        /// </summary>
        public DataSet GetMailContentByMailID(string mailID)
        {
            // The mail ID is sent as NVarChar(30), so longer IDs do not fit the declared size.
            SqlParameter[] parm = new SqlParameter[1];

            parm[0] = new SqlParameter();
            parm[0].ParameterName = "@mail_id";
            parm[0].SqlDbType = SqlDbType.NVarChar;
            parm[0].Size = 30;
            parm[0].Value = mailID;
            parm[0].Direction = ParameterDirection.Input;
            
            Connection conn = new Connection(m_DatabaseServerKey);
            return conn.ExecuteStoreProcedure(USP_INFOMODEL_GETMAILBYMAILID
                    , parm);
        }

        /// <summary>
        /// 根据单据类别、通知类别取得通知模板设置.
        /// </summary>
        /// <param name="formKind">单据类型</param>
        /// <param name="mailType">通知类型</param>
        /// <returns>Mail 模板设置数据</returns>
        public DataSet GetTemplateSetting(string formKind, string mailType)
        {
            // mailType is sent as @strInfoType with up to 50 characters, while formKind is limited
            // to 30.
            SqlParameter[] parm = new SqlParameter[2];

            parm[0] = new SqlParameter();
            parm[0].ParameterName = "@strFormKind";
            parm[0].SqlDbType = SqlDbType.NVarChar;
            parm[0].Size = 30;
            parm[0].Value = formKind;
            parm[0].Direction = ParameterDirection.Input;

            parm[1] = new SqlParameter();
            parm[1].ParameterName = "@strInfoType";
            parm[1].SqlDbType = SqlDbType.NVarChar;
            parm[1].Size = 50;
            parm[1].Value = mailType;
            parm[1].Direction = ParameterDirection.Input;

            Connection conn = new Connection(m_DatabaseServerKey);
            return conn.ExecuteStoreProcedure(SP_INFOMODEL_GETINFOTEMPLATESETTING, parm);
        }

        /// <summary>
        /// 根据单据类型取得程序ID，用于生成jobID
        /// </summary>
        public DataSet GetAppProgram(string formKind, string mailType)
        {
            // Here both form kind and mail type are limited to 30 characters.
            SqlParameter[] parm = new SqlParameter[2];

            parm[0] = new SqlParameter();
            parm[0].ParameterName = "@form_kind";
            parm[0].SqlDbType = SqlDbType.NVarChar;
            parm[0].Size = 30;
            parm[0].Value = formKind;
            parm[0].Direction = ParameterDirection.Input;

            parm[1] = new SqlParameter();
            parm[1].ParameterName = "@mail_type";
            parm[1].SqlDbType = SqlDbType.NVarChar;
            parm[1].Size = 30;
            parm[1].Value = mailType;
            parm[1].Direction = ParameterDirection.Input;

            Connection conn = new Connection(m_DatabaseServerKey);
            return conn.ExecuteStoreProcedure(USP_INFOMODEL_GETAPPPROGRAM, parm);
        }

        /// <summary>
        /// 根据FormKind取得子表的Table名
        /// </summary>
        public DataSet GetSubTableName(string formKind)
        {
            // Returns the procedure's DataSet for the form kind without reading its rows.
            SqlParameter[] parm = new SqlParameter[1];

            parm[0] = new SqlParameter();
            parm[0].ParameterName = "@strForm_Kind";
            parm[0].SqlDbType = SqlDbType.NVarChar;
            parm[0].Size = 30;
            parm[0].Value = formKind;
            parm[0].Direction = ParameterDirection.Input;

            Connection conn = new Connection(m_DatabaseServerKey);
            return conn.ExecuteStoreProcedure(USP_INFOMODEL_GETSUBTABLENAME, parm);
        }

        /// <summary>
        /// 根据输入的两个值和子表名称取得数据
        /// </summary>
        public DataSet GetSubTableContentByFormKindAndFormNo(string formKind, int formNo, string subTableName)
        {
            // Unlike GetMailContentByFormKindAndFormNo, form kind and table name here are
            // NVarChar(60), and the sub-table name is sent to the mini procedure as a third input.
            SqlParameter[] parm = new SqlParameter[3];

            parm[0] = new SqlParameter();
            parm[0].ParameterName = "@p_strForm_Kind";
            parm[0].SqlDbType = SqlDbType.NVarChar;
            parm[0].Size = 60;
            parm[0].Value = formKind;
            parm[0].Direction = ParameterDirection.Input;

            parm[1] = new SqlParameter();
            parm[1].ParameterName = "@p_intForm_No";
            parm[1].SqlDbType = SqlDbType.Int;
            parm[1].Value = formNo;
            parm[1].Direction = ParameterDirection.Input;

            parm[2] = new SqlParameter();
            parm[2].ParameterName = "@p_strTable_Name";
            parm[2].SqlDbType = SqlDbType.NVarChar;
            parm[2].Size = 60;
            parm[2].Value = subTableName;
            parm[2].Direction = ParameterDirection.Input;

            Connection conn = new Connection(m_DatabaseServerKey);
            return conn.ExecuteStoreProcedure(SP_FACADE_QUERYMAILCONTENTBYFORMKIND_FORMNO_MINI, parm);
        }

        /// <summary>
        /// 根据FormKind取得客户编号
        /// </summary>
        public string GetCustomerCodeByFormKind(string formKind)
        {
            return String.Empty;
        }

        /// <summary>
        /// 取得邮件列表
        /// </summary>
        public DataSet GetMailListByMailAccount(string empId, string condition, string tag)
        {
            // empId is sent as @mailReceiverId (50 characters). condition is also 50 characters,
            // and tag is at most 10.
            SqlParameter[] parm = new SqlParameter[3];

            parm[0] = new SqlParameter();
            parm[0].ParameterName = "@mailReceiverId";
            parm[0].SqlDbType = SqlDbType.NVarChar;
            parm[0].Size = 50;
            parm[0].Value = empId;
            parm[0].Direction = ParameterDirection.Input;

            parm[1] = new SqlParameter();
            parm[1].ParameterName = "@condition";
            parm[1].SqlDbType = SqlDbType.NVarChar;
            parm[1].Size = 50;
            parm[1].Value = condition;
            parm[1].Direction = ParameterDirection.Input;

            parm[2] = new SqlParameter();
            parm[2].ParameterName = "@tag";
            parm[2].SqlDbType = SqlDbType.NVarChar;
            parm[2].Size = 10;
            parm[2].Value = tag;
            parm[2].Direction = ParameterDirection.Input;

            Connection conn = new Connection(m_DatabaseServerKey);
            return conn.ExecuteStoreProcedure(USP_INFOMODEL_GETMAILLIST, parm);
        }

        /// <summary>
        /// 取得邮件服务通道
        /// </summary>
        public DataSet GetMailChannel(string receiverID, string scope, string languageType)
        {
            // Same layout as GetMailListByMailAccount: the receiver ID and scope are 50 characters
            // each, and the language type is 10.
            SqlParameter[] parm = new SqlParameter[3];

            parm[0] = new SqlParameter();
            parm[0].ParameterName = "@mailReceiverId";
            parm[0].SqlDbType = SqlDbType.NVarChar;
            parm[0].Size = 50;
            parm[0].Value = receiverID;
            parm[0].Direction = ParameterDirection.Input;

            parm[1] = new SqlParameter();
            parm[1].ParameterName = "@scope";
            parm[1].SqlDbType = SqlDbType.NVarChar;
            parm[1].Size = 50;
            parm[1].Value = scope;
            parm[1].Direction = ParameterDirection.Input;

            parm[2] = new SqlParameter();
            parm[2].ParameterName = "@languageType";
            parm[2].SqlDbType = SqlDbType.NVarChar;
            parm[2].Size = 10;
            parm[2].Value = languageType;
            parm[2].Direction = ParameterDirection.Input;

            Connection conn = new Connection(m_DatabaseServerKey);
            return conn.ExecuteStoreProcedure(USP_INFOMODEL_GETMAILRSSCHANNEL, parm);
        }

        /// <summary>
        /// 取得员工资料
        /// </summary>
        public DataSet GetEmpInforByEmpID(string empID)
        {
            // The employee ID is sent as @nvchEmpID (NVarChar 50).
            SqlParameter[] parm = new SqlParameter[1];
            parm[0] = new SqlParameter();
            parm[0].ParameterName = "@nvchEmpID";
            parm[0].SqlDbType = SqlDbType.NVarChar;
            parm[0].Size = 50;
            parm[0].Value = empID;
            parm[0].Direction = ParameterDirection.Input;

            Connection conn = new Connection(m_DatabaseServerKey);
            return conn.ExecuteStoreProcedure("sp_Profile_GetEmployeeByEmpID", parm);
        }
    }
}
