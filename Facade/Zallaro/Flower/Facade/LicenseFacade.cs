/*
 * Compares limits read through VERMNGLib.VerConfClass.GetConfig with live counts in the default
 * database: active employees, active form kinds, and a usage window set by OPEN_DATE and
 * CLOSE_DATE. The class holds no state. Each public method reads its own setting and opens its own
 * Connection, so they can be called in any order. ActiveUserOverLimit also acts on an overage: it
 * records the surplus employees under a new batch number and deactivates them.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Zallaro.Flower.Common.Database;

namespace Zallaro.Flower.Facade
{
	public class LicenseFacade
	{
		public LicenseFacade()
		{
		}
        /// <summary>
        /// 定期更新帳號是否使用中
        /// </summary>
        public int ActiveUserOverLimit()
        {
            //檢查User是否超過形式限制
            VERMNGLib.VerConfClass obj = new VERMNGLib.VerConfClass();
            string strActiveUser = obj.GetConfig("ACTIVE_IDL_USER");
            // An empty setting counts as zero, so the method returns -1 without touching the
            // database. A value that is not a number makes int.Parse throw. So does a null value,
            // because null is not equal to string.Empty.
            int iLicenseCount = (strActiveUser == string.Empty) ? 0 : int.Parse(strActiveUser);
            if (iLicenseCount == 0)
                return -1;
            
            // Counts active employees, leaving out the row whose EMP_ID is 'SYS.EMP.0'.
            Connection connection = new Connection(DatabaseType.Default);
            string strSql = "SELECT COUNT(*) FROM AM_EMPLOYEE  ";
            strSql += " WHERE EMP_ID!='SYS.EMP.0'";
            strSql += " AND ACTIVE='Y'";
            DataSet dsActiveCount = connection.ExecuteQuery(strSql);
            int iActiveCount = 0;
            // When the query returns no DataSet the count stays 0, which is below any positive
            // limit and ends in -1.
            if (dsActiveCount != null)
                iActiveCount = int.Parse(dsActiveCount.Tables[ 0 ].Rows[ 0 ][ 0 ].ToString());

            // The method returns 0 when the count matches the limit or after an overage has been
            // trimmed. It returns -1 when the count is below the limit.
            if (iActiveCount == iLicenseCount)
                return 0;
            else if (iActiveCount > iLicenseCount)
            {
                // Example: a limit of 10 with 13 active employees gives 3. TOP 3 with ORDER BY
                // EMP_ID DESC picks the three highest EMP_IDs.
                int iDeltaCount = iActiveCount - iLicenseCount;
                strSql = @"INSERT INTO AM_EMPLOYEE_LICENSE (BATCH_NO, EMP_ID, IS_ACTIVE, CREATED_ON, CREATED_BY) 
					SELECT TOP {0} '{1}' AS BATCH_NO, EMP_ID, ACTIVE, GETDATE() AS CREATED_ON, 'SYSTEM' AS CREATED_BY FROM AM_EMPLOYEE WHERE EMP_ID!='SYS.EMP.0' AND ACTIVE='Y' ORDER BY EMP_ID DESC
					UPDATE AM_EMPLOYEE SET ACTIVE = 'N' WHERE EMP_ID IN (SELECT EMP_ID FROM AM_EMPLOYEE_LICENSE WHERE BATCH_NO = N'{1}')";

                // Each run uses a fresh GUID as BATCH_NO, so the UPDATE that follows the INSERT
                // deactivates only the rows logged by this run. Both statements go to the database
                // in a single ExecuteSqlNonQuery call.
                strSql = string.Format(strSql, iDeltaCount, Guid.NewGuid().ToString());
                connection.ExecuteSqlNonQuery(strSql);
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// 判断系统使用期限是否超出
        /// </summary>
        /// <returns>true-未超出 false-超出</returns>
        public bool DueDateOverLimit()
        {
            VERMNGLib.VerConfClass obj = new VERMNGLib.VerConfClass();
            
            string strOpenDate = obj.GetConfig("OPEN_DATE");
            string strCloseDate = obj.GetConfig("CLOSE_DATE");

            DateTime dtStartDate = new DateTime();
            DateTime dtEndDate = new DateTime();
            // With no CLOSE_DATE the window has no bounds and OPEN_DATE is ignored. With a
            // CLOSE_DATE set, OPEN_DATE must also parse, or DateTime.Parse throws.
            if ( strCloseDate == null || strCloseDate == "")  
            {
                dtStartDate = DateTime.MinValue;
                dtEndDate = DateTime.MaxValue;
            }
            else
            {
                dtStartDate = DateTime.Parse(strOpenDate);
                dtEndDate = DateTime.Parse(strCloseDate); 
            }
            
            DateTime dtNowDate = System.DateTime.Now;
            // Both bounds are exclusive, so a time exactly equal to OPEN_DATE or CLOSE_DATE
            // already returns false.
            if( dtNowDate <= dtStartDate || dtNowDate >= dtEndDate )
            {
                 return false;
            }

            // Second check: the method also returns false if any FM_FORM_HEADER row has a
            // BEGIN_DATE more than one day after now. The format string matches SQL Server style
            // 120.
            string strSql = "SELECT '1' AS SYSTEM_NAME WHERE EXISTS(SELECT * FROM FM_FORM_HEADER WHERE BEGIN_DATE - 1 > convert(datetime, '{0}', 120))";
            strSql = string.Format(strSql, dtNowDate.ToString("yyyy-MM-dd HH:mm:ss"));

            Connection connection = new Connection(DatabaseType.Default);
            DataSet dsFormKindOverLimit = connection.ExecuteQuery(strSql);
            // The query returns one row only when such a header exists. A null DataSet or an empty
            // table leaves the result true.
            if (dsFormKindOverLimit != null && dsFormKindOverLimit.Tables[0].Rows.Count > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断启用表单种类是否超出限制数
        /// </summary>
        public int ActiveFormKindOverLimit()
        {
            //检查启用表单种类是否超过限制
            VERMNGLib.VerConfClass obj = new VERMNGLib.VerConfClass();
            string strFormKind = obj.GetConfig("ACTIVE_FORM_KIND");
            // Parsed the same way as ACTIVE_IDL_USER: empty means 0, and 0 returns -1 with no
            // query.
            int iLicenseCount = (strFormKind == string.Empty) ? 0 : int.Parse(strFormKind);
            if (iLicenseCount == 0)
                return -1;

            Connection connection = new Connection(DatabaseType.Default);
            string strSql = "select count(*) as form_count from fm_form_list where is_active > 0  ";
            DataSet dsActiveCount = connection.ExecuteQuery(strSql);
            int iActiveCount = 0;
            if (dsActiveCount != null)
                iActiveCount = int.Parse(dsActiveCount.Tables[0].Rows[0][0].ToString());

            // Returns the surplus of active form kinds over the limit, which is 0 exactly at the
            // limit. Example: a limit of 5 with 7 active kinds returns 2, and 4 active kinds
            // return -1.
            if (iActiveCount >= iLicenseCount)
                return iActiveCount-iLicenseCount;
            else
                return -1;
        }
	}
}
