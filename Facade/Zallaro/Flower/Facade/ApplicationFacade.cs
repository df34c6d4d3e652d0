/*
 * Wraps six SQL Server stored procedures that return paged lists of report, maintenance and
 * application functions, each with an optional filter by form kind. Every public method follows
 * one pattern. It builds a fixed-size SqlParameter array holding the page number, page size,
 * language and an Int output parameter for the total count. It then creates a new Connection for
 * SQL Server, runs the procedure, copies the output parameter into the out argument and returns
 * the DataSet. No state is shared between calls, so the methods can be called in any order.
 */
using System.Data;
using System.Data.SqlClient;
using Zallaro.Flower.Common.Database;

namespace Zallaro.Flower.Facade
{
	/// <summary>
	/// Holds no instance state: the constructor is empty and each query creates its own Connection,
	/// so one instance can serve any number of calls.
	/// </summary>
	public class ApplicationFacade
	{
		#region 数据库访问常量定义
		private const string SP_GETFORMLIST = "sp_Common_GetFormListByFormType";
		#endregion

		#region 构造函数
		public ApplicationFacade()
		{
		}
		#endregion

        public DataSet GetReportListByEmpID(string p_strEmpID
                                                , int p_intPage
                                                , int p_intPageCount
                                                , string p_strLanguageType
                                                , out int p_intTotalCount
                                                )
        {
            DataSet l_dstData = null;

            #region 设置参数列表
            // The array size must equal the number of slots filled in below, or the procedure call
            // gets a null element.
            SqlParameter[] parms = new SqlParameter[5];
            parms[0] = new SqlParameter();
            // The employee parameter is named @strEmpID, while the paging ones carry a p_ prefix.
            // Each name has to match the procedure's own parameter name, so copy names exactly
            // when adding a method.
            parms[0].ParameterName = "@strEmpID";
            parms[0].Direction = ParameterDirection.Input;
            parms[0].SqlDbType = System.Data.SqlDbType.NVarChar;
            parms[0].Value = p_strEmpID;

            parms[1] = new SqlParameter();
            parms[1].ParameterName = "@p_intPage";
            parms[1].Direction = ParameterDirection.Input;
            parms[1].SqlDbType = System.Data.SqlDbType.Int;
            parms[1].Value = p_intPage;

            parms[2] = new SqlParameter();
            parms[2].ParameterName = "@p_intPageCount";
            parms[2].Direction = ParameterDirection.Input;
            parms[2].SqlDbType = System.Data.SqlDbType.Int;
            parms[2].Value = p_intPageCount;

            parms[3] = new SqlParameter();
            parms[3].ParameterName = "@p_strLanguageType";
            parms[3].Direction = ParameterDirection.Input;
            parms[3].SqlDbType = System.Data.SqlDbType.NVarChar;
            parms[3].Value = p_strLanguageType;

            // The output parameter gets no Value because SQL Server fills it when the procedure
            // runs. The count is read back from index 4 below, so moving this slot means changing
            // that read too.
            parms[4] = new SqlParameter();
            parms[4].ParameterName = "@p_intTotalCount";
            parms[4].Direction = ParameterDirection.Output;
            parms[4].SqlDbType = System.Data.SqlDbType.Int;


            #endregion

            #region 数据库操作
            Connection l_connection;
            // A fresh Connection is created on every call instead of being kept in a field, unlike
            // ApplyFacade, which shares one across its methods.
            l_connection = new Connection(DatabaseType.SqlServer);
            l_dstData = l_connection.ExecuteStoreProcedure("sp_Facade_QueryReportFunctionByEmpID", parms);
            #endregion
            #region 返回参数
            // The count can only be read after the procedure has executed. The direct cast to int
            // relies on the procedure assigning a value, because an output left NULL comes back as
            // DBNull and the cast then throws InvalidCastException.
            p_intTotalCount = (int)parms[4].Value;
            #endregion
            return l_dstData;
        }

        public DataSet GetReportListByEmpIDAndFormKind(string p_strEmpID
                                                        , string p_strFormKind
                                                        , int p_intPage
                                                        , int p_intPageCount
                                                        , string p_strLanguageType
                                                        , out int p_intTotalCount
                                                        )
        {
            DataSet l_dstData = null;

            #region 设置参数列表
            // Six slots: the five of the unfiltered variant plus the form kind.
            SqlParameter[] parms = new SqlParameter[6];
            parms[0] = new SqlParameter();
            parms[0].ParameterName = "@strEmpID";
            parms[0].Direction = ParameterDirection.Input;
            parms[0].SqlDbType = System.Data.SqlDbType.NVarChar;
            parms[0].Value = p_strEmpID;

            parms[1] = new SqlParameter();
            parms[1].ParameterName = "@strFormKind";
            parms[1].Direction = ParameterDirection.Input;
            parms[1].SqlDbType = System.Data.SqlDbType.NVarChar;
            parms[1].Value = p_strFormKind;

            parms[2] = new SqlParameter();
            parms[2].ParameterName = "@p_intPage";
            parms[2].Direction = ParameterDirection.Input;
            parms[2].SqlDbType = System.Data.SqlDbType.Int;
            parms[2].Value = p_intPage;

            parms[3] = new SqlParameter();
            parms[3].ParameterName = "@p_intPageCount";
            parms[3].Direction = ParameterDirection.Input;
            parms[3].SqlDbType = System.Data.SqlDbType.Int;
            parms[3].Value = p_intPageCount;

            parms[4] = new SqlParameter();
            parms[4].ParameterName = "@p_strLanguageType";
            parms[4].Direction = ParameterDirection.Input;
            parms[4].SqlDbType = System.Data.SqlDbType.NVarChar;
            parms[4].Value = p_strLanguageType;

            parms[5] = new SqlParameter();
            parms[5].ParameterName = "@p_intTotalCount";
            parms[5].Direction = ParameterDirection.Output;
            parms[5].SqlDbType = System.Data.SqlDbType.Int;


            #endregion

            #region 数据库操作
            Connection l_connection;
            l_connection = new Connection(DatabaseType.SqlServer);
            l_dstData = l_connection.ExecuteStoreProcedure("sp_Facade_QueryReportFunctionByEmpIDAndFormKind", parms);
            #endregion
            #region 返回参数
            // Index 5 here, not 4, because the form-kind parameter was inserted before the paging
            // values.
            p_intTotalCount = (int)parms[5].Value;
            #endregion
            return l_dstData;
        }

        /// <summary>
        /// Maintenance-function counterpart of GetReportListByEmpID, with the same parameter layout
        /// and output index 4. It differs only in calling sp_Facade_QueryMaintainFunctionByEmpID.
        /// </summary>
        public DataSet GetFunctionListByEmpID(string p_strEmpID
                                                        , int p_intPage
                                                        , int p_intPageCount
                                                        , string p_strLanguageType
                                                        , out int p_intTotalCount
                                                        )
        {
            DataSet l_dstData = null;

            #region 设置参数列表
            SqlParameter[] parms = new SqlParameter[5];
            parms[0] = new SqlParameter();
            parms[0].ParameterName = "@strEmpID";
            parms[0].Direction = ParameterDirection.Input;
            parms[0].SqlDbType = System.Data.SqlDbType.NVarChar;
            parms[0].Value = p_strEmpID;

            parms[1] = new SqlParameter();
            parms[1].ParameterName = "@p_intPage";
            parms[1].Direction = ParameterDirection.Input;
            parms[1].SqlDbType = System.Data.SqlDbType.Int;
            parms[1].Value = p_intPage;

            parms[2] = new SqlParameter();
            parms[2].ParameterName = "@p_intPageCount";
            parms[2].Direction = ParameterDirection.Input;
            parms[2].SqlDbType = System.Data.SqlDbType.Int;
            parms[2].Value = p_intPageCount;

            parms[3] = new SqlParameter();
            parms[3].ParameterName = "@p_strLanguageType";
            parms[3].Direction = ParameterDirection.Input;
            parms[3].SqlDbType = System.Data.SqlDbType.NVarChar;
            parms[3].Value = p_strLanguageType;

            parms[4] = new SqlParameter();
            parms[4].ParameterName = "@p_intTotalCount";
            parms[4].Direction = ParameterDirection.Output;
            parms[4].SqlDbType = System.Data.SqlDbType.Int;


            #endregion

            #region 数据库操作
            Connection l_connection;
            l_connection = new Connection(DatabaseType.SqlServer);
            l_dstData = l_connection.ExecuteStoreProcedure("sp_Facade_QueryMaintainFunctionByEmpID", parms);
            #endregion
            #region 返回参数
            // Must stay in step with the array position of @p_intTotalCount set above.
            p_intTotalCount = (int)parms[4].Value;
            #endregion
            return l_dstData;
        }

        /// <summary>
        /// Form-kind variant of GetFunctionListByEmpID, laid out like
        /// GetReportListByEmpIDAndFormKind, so the total count comes back at index 5.
        /// </summary>
        public DataSet GetFunctionListByEmpIDAndFormKind(string p_strEmpID
                                                        , string p_strFormKind
                                                        , int p_intPage
                                                        , int p_intPageCount
                                                        , string p_strLanguageType
                                                        , out int p_intTotalCount
                                                        )
        {
            DataSet l_dstData = null;

            #region 设置参数列表
            SqlParameter[] parms = new SqlParameter[6];
            parms[0] = new SqlParameter();
            parms[0].ParameterName = "@strEmpID";
            parms[0].Direction = ParameterDirection.Input;
            parms[0].SqlDbType = System.Data.SqlDbType.NVarChar;
            parms[0].Value = p_strEmpID;

            parms[1] = new SqlParameter();
            parms[1].ParameterName = "@strFormKind";
            parms[1].Direction = ParameterDirection.Input;
            parms[1].SqlDbType = System.Data.SqlDbType.NVarChar;
            parms[1].Value = p_strFormKind;

            parms[2] = new SqlParameter();
            parms[2].ParameterName = "@p_intPage";
            parms[2].Direction = ParameterDirection.Input;
            parms[2].SqlDbType = System.Data.SqlDbType.Int;
            parms[2].Value = p_intPage;

            parms[3] = new SqlParameter();
            parms[3].ParameterName = "@p_intPageCount";
            parms[3].Direction = ParameterDirection.Input;
            parms[3].SqlDbType = System.Data.SqlDbType.Int;
            parms[3].Value = p_intPageCount;

            parms[4] = new SqlParameter();
            parms[4].ParameterName = "@p_strLanguageType";
            parms[4].Direction = ParameterDirection.Input;
            parms[4].SqlDbType = System.Data.SqlDbType.NVarChar;
            parms[4].Value = p_strLanguageType;

            parms[5] = new SqlParameter();
            parms[5].ParameterName = "@p_intTotalCount";
            parms[5].Direction = ParameterDirection.Output;
            parms[5].SqlDbType = System.Data.SqlDbType.Int;


            #endregion

            #region 数据库操作
            Connection l_connection;
            l_connection = new Connection(DatabaseType.SqlServer);
            l_dstData = l_connection.ExecuteStoreProcedure("sp_Facade_QueryMaintainFunctionByEmpIDAndFormKind", parms);
            #endregion
            #region 返回参数
            p_intTotalCount = (int)parms[5].Value;
            #endregion
            return l_dstData;
        }

        /// <summary>
        /// Unlike the four methods above, this signature puts the out parameter before the employee
        /// ID and language. The array puts the output parameter at index 2, between the page size
        /// and the employee ID. Callers passing arguments by position must follow this order.
        /// </summary>
        public DataSet GetApplicationList(int p_intPage, int p_intPageCount, out int p_intTotalCount
                                            , string p_strEmpID, string p_strLanguageType)
        {
            DataSet l_dstData = null;

            #region 设置参数列表
            SqlParameter[] parms = new SqlParameter[5];
            parms[0] = new SqlParameter();
            // Here Value is assigned before SqlDbType. Setting SqlDbType afterwards still fixes
            // the parameter as Int instead of leaving the type inferred from the value.
            parms[0].Direction = ParameterDirection.Input;
            parms[0].ParameterName = "@p_intPage";
            parms[0].Value = p_intPage;
            parms[0].SqlDbType = System.Data.SqlDbType.Int;

            parms[1] = new SqlParameter();
            parms[1].Direction = ParameterDirection.Input;
            parms[1].ParameterName = "@p_intPageCount";
            parms[1].Value = p_intPageCount;
            parms[1].SqlDbType = System.Data.SqlDbType.Int;

            parms[2] = new SqlParameter();
            parms[2].Direction = ParameterDirection.Output;
            parms[2].ParameterName = "@p_intTotalCount";
            parms[2].SqlDbType = System.Data.SqlDbType.Int;

            parms[3] = new SqlParameter();
            parms[3].Direction = ParameterDirection.Input;
            // This procedure takes the employee as @p_strEmpID, not @strEmpID as in the other
            // procedures of this class.
            parms[3].ParameterName = "@p_strEmpID";
            parms[3].Value = p_strEmpID;
            parms[3].SqlDbType = System.Data.SqlDbType.NVarChar;

            parms[4] = new SqlParameter();
            parms[4].Direction = ParameterDirection.Input;
            parms[4].ParameterName = "@p_strLanguageType";
            parms[4].Value = p_strLanguageType;
            parms[4].SqlDbType = System.Data.SqlDbType.NVarChar;

            #endregion

            #region 数据库操作
            Connection l_connection;
            l_connection = new Connection(DatabaseType.SqlServer);
            l_dstData = l_connection.ExecuteStoreProcedure("sp_Facade_QueryApplicationFunction", parms);
            #endregion
            #region 返回参数
            // Reads index 2, the slot of the output parameter in this method's layout.
            p_intTotalCount = (int)parms[2].Value;
            #endregion
            return l_dstData;
        }

        /// <summary>
        /// Form-kind variant of GetApplicationList. The form kind comes first in both the signature
        /// and the array, so every later parameter moves down one slot and the total count is read
        /// from index 3.
        /// </summary>
        public DataSet GetApplicationListByFormKind(string p_strFormKind
                                                    ,int p_intPage, int p_intPageCount
                                                    , out int p_intTotalCount
                                                    , string p_strEmpID, string p_strLanguageType
                                                    )
        {
            DataSet l_dstData = null;

            #region 设置参数列表
            SqlParameter[] parms = new SqlParameter[6];
            parms[0] = new SqlParameter();
            parms[0].Direction = ParameterDirection.Input;
            // Named @strFormKind without the p_ prefix, like the other form-kind procedures here,
            // while the employee below is sent as @p_strEmpID.
            parms[0].ParameterName = "@strFormKind";
            parms[0].Value = p_strFormKind;
            parms[0].SqlDbType = System.Data.SqlDbType.NVarChar;

            parms[1] = new SqlParameter();
            parms[1].Direction = ParameterDirection.Input;
            parms[1].ParameterName = "@p_intPage";
            parms[1].Value = p_intPage;
            parms[1].SqlDbType = System.Data.SqlDbType.Int;

            parms[2] = new SqlParameter();
            parms[2].Direction = ParameterDirection.Input;
            parms[2].ParameterName = "@p_intPageCount";
            parms[2].Value = p_intPageCount;
            parms[2].SqlDbType = System.Data.SqlDbType.Int;

            parms[3] = new SqlParameter();
            parms[3].Direction = ParameterDirection.Output;
            parms[3].ParameterName = "@p_intTotalCount";
            parms[3].SqlDbType = System.Data.SqlDbType.Int;

            parms[4] = new SqlParameter();
            parms[4].Direction = ParameterDirection.Input;
            parms[4].ParameterName = "@p_strEmpID";
            parms[4].Value = p_strEmpID;
            parms[4].SqlDbType = System.Data.SqlDbType.NVarChar;

            parms[5] = new SqlParameter();
            parms[5].Direction = ParameterDirection.Input;
            parms[5].ParameterName = "@p_strLanguageType";
            parms[5].Value = p_strLanguageType;
            parms[5].SqlDbType = System.Data.SqlDbType.NVarChar;
            #endregion

            #region 数据库操作
            Connection l_connection;
            l_connection = new Connection(DatabaseType.SqlServer);
            l_dstData = l_connection.ExecuteStoreProcedure("sp_Facade_QueryApplicationFunctionByFormKind", parms);
            #endregion

            #region 返回参数
            // Index 3 follows the layout of form kind, page, page size, then the output.
            p_intTotalCount = (int)parms[3].Value;
            #endregion
            return l_dstData;
        }
    }
}
