/*
 * Groups department operations in one class: the full list, a query by a condition string, and
 * adding, deleting or updating a department by code, name, English name, type and parent code. The
 * two queries return a DataSet and the three changes return an int. As written, the queries return
 * null and the changes return 0, so callers must handle a null DataSet.
 */
using System.Data;
using System.Data.SqlClient;
using Zallaro.Flower.Common;
using Zallaro.Flower.Common.Database;
using Zallaro.Flower.Common.Helper;
using Zallaro.Flower.Facade;
using Zallaro.Flower.Common.Framework;

namespace Zallaro.Flower.Facade
{
	/// <summary>
	/// DepartmentFacade ¶≠®R¿¿ßÛ .
	/// </summary>
	public class DepartmentFacade
	{
        public DepartmentFacade()
        {
        }

        /// <summary>
        /// Get dept list dataset. 
        /// </summary>
        public DataSet GetDeptList()
        {

            return null;
        }

        /// <summary>
        /// Get the specific Dept dataset.
        /// </summary>
        public DataSet QueryDeptList(string condition)
        {

            return null;


        }

        /// <summary>
        /// The parameters follow the order code, name, English name, type, parent code;
        /// UpdateDepartment takes the same order after the department ID.
        /// </summary>
        public int AddDepartment(string deptCode, string deptName, string deptDeptNameEn, string deptType, string parentDeptCode)
        {

            return 0;

        }

        public int DeleteDepartment(string deptId)
        {

            return 0;

        }

        public int UpdateDepartment(string deptId, string deptCode, string deptName, string deptDeptNameEn, string deptType, string parentDeptCode)
        {

            return 0;

        }
	}
}
