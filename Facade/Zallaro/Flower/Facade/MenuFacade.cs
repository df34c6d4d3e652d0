/*
 * Builds role-based navigation menus as HTML and wraps the stored procedures that manage menu
 * groups, group members and role menus. The menu path starts at the two public menu methods and
 * goes to GetMenuHtml, which picks an XSL stylesheet by menu type. GetMenuXml then fetches rows
 * through GetMenuByRole, using the role and region given to the constructor, and nests them into
 * MenuItem XML through the recursive GetChildMenu. TransformMenuXml renders that XML and strips
 * any XML declaration. m_MenuTable is shared between GetMenuXml and GetChildMenu, so the recursion
 * depends on GetMenuXml filling it first. The other public methods each create a Connection, build
 * SqlParameters, and return a DataSet, a DataTable or the integer @result output.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Security;
using Zallaro.Flower.Common.Database;

namespace Zallaro.Flower.Facade
{
    /// <summary>
    /// Facade class for  menu page
    /// </summary>
    public class MenuFacade
	{
		#region 变量
		/// <summary>
		/// Role and region passed to the menu query by GetMenuXml; only the two-argument
		/// constructor sets them, so after the parameterless one they stay null.
		/// </summary>
		private string m_RoleId;
        private string m_RegionCode;
        /// <summary>
        /// Rows of the latest menu query; GetChildMenu searches only this table, so it must be
        /// filled by GetMenuXml before the recursion starts.
        /// </summary>
        private DataTable m_MenuTable = new DataTable();
		#endregion

		#region 初始化

		/// <summary>
		/// Leaves role and region unset, which suits callers that use only the database methods
		/// that take their own arguments.
		/// </summary>
		public MenuFacade()
		{
		}
		/// <summary>
		/// Both values are stored and then read by every later menu build on this instance.
		/// </summary>
		public MenuFacade(string roleId, string regionCode)
		{
			m_RoleId=roleId;
			m_RegionCode = regionCode;
		}
		#endregion

		#region Get Menu List Html
		
		/// <summary>
		/// Get the menu html
		/// </summary>
		/// <param name="menuType">Menu type</param>
		/// <returns></returns>		
		public string GetWebAdminMainMenu(MenuType menuType)
		{
            // The fixed system, subsystem and module names select which rows the procedure
            // returns, while menuType selects only the stylesheet.
            return GetMenuHtml("FlowER", "WebAdmin", "Main", menuType);
		}
        public string GetWebAdminParticipantMenu(MenuType menuType)
        {
            // Same as the main menu but for the Participant module; passing a menuType other than
            // Participant renders these rows with a different stylesheet.
            return GetMenuHtml("FlowER", "WebAdmin", "Participant", menuType);
        }

        /// <summary>
        /// 根据工号查询角色编号
        /// </summary>
        /// <param name="empId"></param>
        /// <returns></returns>
        public string GetRoleIdByEmpId(string empId)
        {
            Connection connection = new Connection(DatabaseType.Default);
            SqlParameter[] parameterArray = new SqlParameter[1];
            parameterArray[0] = new SqlParameter("@emp_id", SqlDbType.NVarChar, 30);
            parameterArray[0].Value = empId;

            // The cast relies on the query returning a DataSet when ReturnValueType.Dataset is
            // requested.
            DataSet ds = (DataSet)connection.ExecuteStoreProcedureQuery("usp_WebAdmin_Menu_GetRoleIdByEmpId", parameterArray, ReturnValueType.Dataset);

            // An unknown employee yields an empty string rather than null; if several rows match,
            // only the first ROLE_ID is used.
            if (ds.Tables[0].Rows.Count == 0)
            {
                return string.Empty;
            }

            return ds.Tables[0].Rows[0]["ROLE_ID"].ToString();
        }
        #endregion

		#region 获取菜单树XML字符串
        /// <summary>
        /// 获得菜单Html代码
        /// </summary>
        /// <param name="systemName">系统名称</param>
        /// <param name="subSystem">Sub system 名称</param>
        /// <param name="moduleName">模块名称</param>
        /// <param name="menuType">菜单类型</param>
        /// <returns>菜单Html代码</returns>
        private string GetMenuHtml(string systemName, string subSystem, string moduleName, MenuType menuType)
        {
            // Stays empty for SystemReport and for any MenuType value not listed below, and both
            // cases end in an empty menu.
            string xslFile = "";
            //根据菜单类型选择Xsl文档
            switch (menuType)
            {
                case MenuType.Main:
                    xslFile = "MainMenu.xsl";
                    break;
                case MenuType.FormDefine:
                    xslFile = "FormDefineMenu.xsl";
                    break;
                case MenuType.ApproveModel:
                    xslFile = "ApproveModelMenu.xsl";
                    break;
                case MenuType.SystemConfig:
                    xslFile = "SystemConfigMenu.xsl";
                    break;
                case MenuType.SystemManage:
                    xslFile = "SystemManageMenu.xsl";
                    break;
                case MenuType.SystemReport:
                    xslFile = "";
                    break;
                case MenuType.Participant:
                    xslFile = "ParticipantMenu.xsl";
                    break;
            }
            // A menu type without a stylesheet, such as SystemReport, gives an empty menu.
            if (xslFile == "")
            {
                return string.Empty;
            }

            // Stylesheets are read from an XSL folder under the application base directory, so
            // MainMenu.xsl becomes the base directory followed by XSL\MainMenu.xsl; plain
            // concatenation needs the base directory to end with a separator.
            xslFile = AppDomain.CurrentDomain.BaseDirectory + "XSL\\" + xslFile;

            // Role and region come from the instance fields, not from this method's arguments.
            string menuXml = GetMenuXml(systemName, subSystem, moduleName);

            if (menuXml == "")
            {
                return string.Empty;
            }

            return TransformMenuXml(menuXml, xslFile);
        }

        /// <summary>
        /// 应用xsl文档表现菜单Xml数据
        /// </summary>
        /// <param name="menuXml">菜单Xml数据</param>
        /// <param name="xslFile">菜单表现的Xsl文档</param>
        /// <returns>菜单Html代码</returns>
        private string TransformMenuXml(string menuXml, string xslFile)
        {
            string htmlString = "";

            //加载菜单xml数据
            XmlDocument xmlDoc = new XmlDocument();
            // LoadXml throws if the built string is not well-formed, which is why GetMenuXml
            // escapes every attribute value.
            xmlDoc.LoadXml(menuXml);

            //使用菜单表现xsl文档加载
            XslTransform xslt = new XslTransform();
            // The stylesheet is loaded from disk on every call, and a missing file makes Load
            // throw.
            xslt.Load(xslFile);

            XsltArgumentList xslArg = new XsltArgumentList();
            // DisplayPara is passed as an empty string in the empty namespace; a stylesheet that
            // declares this xsl:param receives it, and one that does not ignores it.
            xslArg.AddParam("DisplayPara", "", "");

            using (StringWriter stringWriter = new StringWriter())
            {
                // The resolver is used for any external resources the stylesheet refers to during
                // the transform.
                xslt.Transform(xmlDoc, xslArg, stringWriter, new XmlUrlResolver());
                htmlString = stringWriter.ToString();
                stringWriter.Close();
            }

            //去掉XML文档起始标示符
            if (htmlString.StartsWith("<?xml"))
            {
                int firstBlanklinePosition = htmlString.IndexOf("?>");
                if (firstBlanklinePosition > 0)
                {
                    htmlString = htmlString.Substring(firstBlanklinePosition + 2);
                }
            }

            return htmlString;
        }

        /// <summary>
        /// 在数据库中获取角色对应的菜单
        /// </summary>
        /// <param name="systemName">系统名称</param>
        /// <param name="subSystem">子系统名称</param>
        /// <param name="moduleName">模块名</param>
        /// <returns>菜单树XML字符串</returns>
        private string GetMenuXml(string systemName, string subSystem, string moduleName)
        {
            DataSet treeResult = GetMenuByRole(m_RoleId, m_RegionCode, systemName, subSystem, moduleName);

            // The root element is opened here and always closed below, so the result is a complete
            // document even when no rows come back.
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\" ?><MenuItems>");

            // A null result, no tables or no rows each yield the declaration plus an empty
            // MenuItems element.
            if (treeResult == null || treeResult.Tables.Count == 0 || treeResult.Tables[0].Rows.Count == 0)
            {
                return sb.Append("</MenuItems>").ToString();
            }

            // Stored in the field so the recursive GetChildMenu can search the same rows without
            // passing them along.
            m_MenuTable = treeResult.Tables[0];

            // 所有菜单模快列表，一级菜单，顺序为父级菜单先，子级菜单后
            DataRow[] rows = m_MenuTable.Select("MENU_LEVEL=1");

            foreach (DataRow row in rows)
            {
                // Values are trimmed, so padded fixed-length columns don't leak spaces into names,
                // labels or URLs.
                string menuId = row["MENU_ID"].ToString().Trim();
                string menuName = row["MENU_NAME"].ToString().Trim();
                string menuShowName = row["MENU_DISPLAY_NAME"].ToString().Trim();
                string linkUrl = row["URL"].ToString().Trim();
                // The LinkFile attribute is written only for rows with a non-blank URL, so the
                // stylesheet can tell group headings from links. Attribute values are XML-escaped.
                if (linkUrl == "")
                {
                    sb.AppendFormat("<MenuItem Name=\"{0}\" Label=\"{1}\">", SecurityElement.Escape(menuName), SecurityElement.Escape(menuShowName));
                }
                else
                {
                    sb.AppendFormat("<MenuItem Name=\"{0}\" Label=\"{1}\" LinkFile=\"{2}\">", SecurityElement.Escape(menuName), SecurityElement.Escape(menuShowName), SecurityElement.Escape(linkUrl));
                }
                // Leaves this MenuItem open; GetChildMenu writes the children and then the closing
                // tag.
                GetChildMenu(sb, menuId);

            }

            return sb.Append("</MenuItems>").ToString();
        }

        /// <summary>
        /// 递归创建菜单Xml数据
        /// </summary>
        /// <param name="menuBuilder">菜单的Xml字符串</param>
        /// <param name="parentId">父级菜单编号</param>
        private void GetChildMenu(StringBuilder menuBuilder, string parentId)
        {
            // The data must form a tree, because a cycle of PARENT_ID links would make this
            // recursion go on without end. PARENT_ID is compared to the ID as a quoted string.
            DataRow[] childMenus = m_MenuTable.Select(
                string.Format("PARENT_ID='{0}'", parentId));

            // For a leaf, this only closes the element the caller opened.
            if (childMenus.Length == 0)
            {
                menuBuilder.Append("</MenuItem>");
                return;
            }

            foreach (DataRow row in childMenus)
            {
                string menuId = row["MENU_ID"].ToString().Trim();
                string menuName = row["MENU_NAME"].ToString().Trim();
                string menuShowName = row["MENU_DISPLAY_NAME"].ToString().Trim();
                string linkUrl = row["URL"].ToString().Trim();
                if (linkUrl == "")
                {
                    menuBuilder.AppendFormat("<MenuItem Name=\"{0}\" Label=\"{1}\">", SecurityElement.Escape(menuName), SecurityElement.Escape(menuShowName));
                }
                else
                {
                    menuBuilder.AppendFormat("<MenuItem Name=\"{0}\" Label=\"{1}\" LinkFile=\"{2}\">", SecurityElement.Escape(menuName), SecurityElement.Escape(menuShowName), SecurityElement.Escape(linkUrl));
                }
                // Writes depth first: each child's subtree is written and closed before the next
                // sibling. A level-1 A with children B (a leaf) and C (a leaf) gives A open, B
                // open and closed, C open and closed, then A closed.
                GetChildMenu(menuBuilder, menuId);
            }

            // Closes the parent's element after all its children, matching the open tag written by
            // the caller.
            menuBuilder.Append("</MenuItem>");
        }
		#endregion

		#region 在数据库中获取角色对应的菜单
		/// <summary>
		/// 在数据库中获取角色对应的菜单
		/// </summary>
		/// <param name="roleId">角色编号</param>
		/// <param name="regionCode">区域代码</param>
		/// <param name="systemName">系统名称</param>
		/// <param name="subSystem">子系统名称</param>
        /// <param name="moduleName">模块名</param>
		/// <returns>菜单数据</returns>
        public DataSet GetMenuByRole(string roleId, string regionCode, string systemName, string subSystem, string moduleName)
		{
			// All five inputs are sent as NVarChar, and the role and region come from the caller,
			// not from the instance fields.
			SqlParameter[] parameters = new SqlParameter[5];
			parameters[0] = new SqlParameter("@role_id",SqlDbType.NVarChar,30);
            parameters[0].Direction = ParameterDirection.Input;
            parameters[0].Value = roleId;
            parameters[1] = new SqlParameter("@region_code", SqlDbType.NVarChar, 10);
            parameters[1].Direction = ParameterDirection.Input;
            parameters[1].Value = regionCode;
            parameters[2] = new SqlParameter("@system_name", SqlDbType.NVarChar, 50); 
            parameters[2].Direction = ParameterDirection.Input;
            parameters[2].Value = systemName;
            parameters[3] = new SqlParameter("@sub_system", SqlDbType.NVarChar, 50);
            parameters[3].Direction = ParameterDirection.Input;
            parameters[3].Value = subSystem;
            parameters[4] = new SqlParameter("@module_name", SqlDbType.NVarChar, 50);
            parameters[4].Direction = ParameterDirection.Input;
            parameters[4].Value = moduleName;

			Connection connection = new Connection(DatabaseType.Default);
   
			// Returns the procedure's DataSet directly; GetMenuXml copes with a null, table-less
			// or empty result.
			return connection.ExecuteStoreProcedure("usp_WebAdmin_Menu_GetRoleMenu", parameters);
		}

        public DataSet GetGroup(string systemName, string subSystem, string roleId)
        {
            Connection connection = new Connection(DatabaseType.Default);
            SqlParameter[] parameterArray = new SqlParameter[3];

            parameterArray[0] = new SqlParameter("@system_name", SqlDbType.NVarChar, 50);
            parameterArray[0].Value = systemName;

            parameterArray[1] = new SqlParameter("@sub_system", SqlDbType.NVarChar, 50);
            parameterArray[1].Value = subSystem;

            parameterArray[2] = new SqlParameter("@role_id", SqlDbType.NVarChar, 30);
            parameterArray[2].Value = roleId;

            // Returns the whole DataSet, so callers must read the table they need themselves.
            DataSet result = (DataSet)connection.ExecuteStoreProcedureQuery("usp_WebAdmin_Menu_GetGroupList", parameterArray, ReturnValueType.Dataset);

            return result;
        }

        public int DeleteGroup(string systemName, string subSystem, string roleId)
        {
            Connection connection = new Connection(DatabaseType.Default);
            SqlParameter[] parameterArray = new SqlParameter[4];

            parameterArray[0] = new SqlParameter("@system_name", SqlDbType.NVarChar, 50);
            parameterArray[0].Value = systemName;

            parameterArray[1] = new SqlParameter("@sub_system", SqlDbType.NVarChar, 50);
            parameterArray[1].Value = subSystem;

            parameterArray[2] = new SqlParameter("@role_id", SqlDbType.NVarChar, 30);
            parameterArray[2].Value = roleId;

            parameterArray[3] = new SqlParameter("@result", SqlDbType.Int);
            // The procedure's outcome code comes back through this output parameter, not through a
            // result set.
            parameterArray[3].Direction = ParameterDirection.Output;

            connection.ExecuteStoreProcedureNonQuery("usp_WebAdmin_Menu_DeleteGroup", parameterArray);

            // Read after execution; a DBNull output turns into an empty string, and int.Parse then
            // throws FormatException.
            return int.Parse(parameterArray[3].Value.ToString());
        }

        public DataSet GetGroupUser(string roleId)
        {
            Connection connection = new Connection(DatabaseType.Default);
            SqlParameter[] parameterArray = new SqlParameter[1];

            parameterArray[0] = new SqlParameter("@role_id", SqlDbType.NVarChar, 30);
            parameterArray[0].Value = roleId;

            // Members of a role are returned as a DataSet without any post-processing.
            DataSet result = (DataSet)connection.ExecuteStoreProcedureQuery("usp_WebAdmin_Menu_GetGroupUser", parameterArray, ReturnValueType.Dataset);

            return result;
        }

        public int DeleteGroupUser(string roleId, string empId)
        {
            Connection connection = new Connection(DatabaseType.Default);
            SqlParameter[] parameterArray = new SqlParameter[3];

            parameterArray[0] = new SqlParameter("@role_id", SqlDbType.NVarChar, 30);
            parameterArray[0].Value = roleId;

            parameterArray[1] = new SqlParameter("@emp_id", SqlDbType.NVarChar, 30);
            parameterArray[1].Value = empId;

            parameterArray[2] = new SqlParameter("@result", SqlDbType.Int);
            parameterArray[2].Direction = ParameterDirection.Output;

            connection.ExecuteStoreProcedureNonQuery("usp_WebAdmin_Menu_DeleteGroupUser", parameterArray);

            // The outcome code is read from @result, with the same parse rule as DeleteGroup, so a
            // null output throws.
            return int.Parse(parameterArray[2].Value.ToString());
        }

        /// <summary>
        /// Members are added by login name, while DeleteGroupUser removes them by employee id.
        /// </summary>
        public int AddGroupUser(string roleId, string loginName, string createdBy)
        {
            Connection connection = new Connection(DatabaseType.Default);
            SqlParameter[] parameterArray = new SqlParameter[4];

            parameterArray[0] = new SqlParameter("@role_id", SqlDbType.NVarChar, 30);
            parameterArray[0].Value = roleId;

            parameterArray[1] = new SqlParameter("@login_name", SqlDbType.NVarChar, 50);
            parameterArray[1].Value = loginName;

            parameterArray[2] = new SqlParameter("@created_by", SqlDbType.NVarChar, 100);
            parameterArray[2].Value = createdBy;

            parameterArray[3] = new SqlParameter("@result", SqlDbType.Int);
            parameterArray[3].Direction = ParameterDirection.Output;

            connection.ExecuteStoreProcedureNonQuery("usp_WebAdmin_Menu_AddGroupUser", parameterArray);

            // The outcome code is read from @result; its meaning is defined by the stored
            // procedure.
            return int.Parse(parameterArray[3].Value.ToString());
        }

        public DataTable GetMenu(string regionCode, string systemName, string subSystem)
        {
            Connection connection = new Connection(DatabaseType.Default);
            SqlParameter[] parameterArray = new SqlParameter[3];

            parameterArray[0] = new SqlParameter("@region_code", SqlDbType.NVarChar, 10);
            parameterArray[0].Value = regionCode;

            parameterArray[1] = new SqlParameter("@system_name", SqlDbType.NVarChar, 50);
            parameterArray[1].Value = systemName;

            parameterArray[2] = new SqlParameter("@sub_system", SqlDbType.NVarChar, 50);
            parameterArray[2].Value = subSystem;

            DataSet ds = (DataSet)connection.ExecuteStoreProcedureQuery("usp_WebAdmin_Menu_GetMenu", parameterArray, ReturnValueType.Dataset);

            // Only the first table is returned, and a result with no tables makes Tables[0] throw.
            return ds.Tables[0];
        }

        public int SaveGroupAndRoleMenu(string systemName, string subSystem, string roleId, string roleName, string roleDesc, string strOperator, string menuString)
        {
            Connection connection = new Connection(DatabaseType.Default);
            SqlParameter[] parameterArray = new SqlParameter[8];

            parameterArray[0] = new SqlParameter("@system_name", SqlDbType.NVarChar, 50);
            parameterArray[0].Value = systemName;

            parameterArray[1] = new SqlParameter("@sub_system", SqlDbType.NVarChar, 50);
            parameterArray[1].Value = subSystem;

            parameterArray[2] = new SqlParameter("@role_id", SqlDbType.NVarChar, 30);
            parameterArray[2].Value = roleId;

            parameterArray[3] = new SqlParameter("@role_name", SqlDbType.NVarChar, 50);
            parameterArray[3].Value = roleName;

            parameterArray[4] = new SqlParameter("@role_desc", SqlDbType.NVarChar, 150);
            parameterArray[4].Value = roleDesc;

            parameterArray[5] = new SqlParameter("@operator", SqlDbType.NVarChar, 100);
            parameterArray[5].Value = strOperator;

            // The menu selection is passed as a single string of up to 2000 characters, and its
            // format is set by the stored procedure.
            parameterArray[6] = new SqlParameter("@menu_string", SqlDbType.NVarChar, 2000);
            parameterArray[6].Value = menuString;

            parameterArray[7] = new SqlParameter("@result", SqlDbType.Int);
            parameterArray[7].Direction = ParameterDirection.Output;

            connection.ExecuteStoreProcedureNonQuery("usp_WebAdmin_Menu_SaveGroupAndRoleMenu", parameterArray);

            return int.Parse(parameterArray[7].Value.ToString());
        }

        public int CheckRoleMenu(string systemName, string subSystem, string moudleName, string roleId, string fileName)
        {
            Connection connection = new Connection(DatabaseType.Default);
            SqlParameter[] parameterArray = new SqlParameter[6];

            parameterArray[0] = new SqlParameter("@system_name", SqlDbType.NVarChar, 50);
            parameterArray[0].Value = systemName;

            parameterArray[1] = new SqlParameter("@sub_system", SqlDbType.NVarChar, 50);
            parameterArray[1].Value = subSystem;

            // The spelling @moudle_name has to match the procedure's parameter name, so it cannot
            // be renamed on one side only.
            parameterArray[2] = new SqlParameter("@moudle_name", SqlDbType.NVarChar, 50);
            parameterArray[2].Value = moudleName;

            parameterArray[3] = new SqlParameter("@role_id", SqlDbType.NVarChar, 30);
            parameterArray[3].Value = roleId;

            // The file name has room for up to 300 characters, more than the other name
            // parameters.
            parameterArray[4] = new SqlParameter("@file_name", SqlDbType.NVarChar, 300);
            parameterArray[4].Value = fileName;

            parameterArray[5] = new SqlParameter("@result", SqlDbType.Int);
            parameterArray[5].Direction = ParameterDirection.Output;

            connection.ExecuteStoreProcedureNonQuery("usp_WebAdmin_Menu_CheckRoleMenu", parameterArray);

            // The integer comes from @result and is parsed the same way as in the other methods,
            // so a null output throws FormatException.
            return int.Parse(parameterArray[5].Value.ToString());
        }
		#endregion
	}
}
