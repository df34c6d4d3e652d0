/*
 * Wraps each user, role, group and menu operation of BizUser in its own short-lived data-access
 * transaction. Every public method opens a DATran for the instance name captured at construction,
 * builds a fresh BizUser on it, makes one BizUser call, and closes the transaction in finally
 * whatever the outcome. Most methods commit after that call, but SelectRoleByUser, SelectUsers,
 * GetAvailableMenus and GetUserFavorites return without committing. On failure the methods roll
 * back, except the last two, and rethrow a new Exception carrying only the original message. No
 * transaction outlives a call, so callers need no setup or particular call order.
 */
using System;
using System.Data;
using AutoDA;
using Business;
namespace Facade
{
	/// <summary>
	/// FacadeUser 用户管理的逻辑处理
	/// </summary>
	public class FacadeUser
	{
		/// <summary>
		/// Replaced on every call with a BizUser bound to that call's transaction, so it only ever
		/// holds the most recent one and no method reads it left over from an earlier call.
		/// </summary>
		private BizUser bizUser;
		/// <summary>
		/// Fixed when the object is built, so a later change to Instances.CurInstance does not
		/// reach an existing FacadeUser; create a new one to target another instance.
		/// </summary>
		private string instanceName;
		/// <summary>
		/// 实例化默认配置器
		/// </summary>
		public FacadeUser()
		{
            instanceName=Instances.CurInstance;
		}
		/// <summary>
		/// 为选中的用户选择角色
		/// </summary>
		/// <param name="userId">用户编号</param>
		/// <returns>选择角色的DataTable</returns>
		public DataTable SelectRoleByUser(string userId)
		{
			DataTable dt ;
            // The transaction is created outside try, here and in every method, so if
            // DATranFactory.Create itself throws, the exception reaches the caller directly and
            // neither Rollback nor Close is attempted.
            DATran tran = DATranFactory.Create(instanceName);
			bizUser=new BizUser(tran);
			try
			{
				dt=bizUser.SelectRoleByUser(userId);
				// Returns without Commit; the finally block still runs Close after dt has been
				// fetched and before the caller receives it.
				return dt;
			}
			catch(Exception exp)
			{
				tran.Rollback();
				// Only the message is carried over, so callers always receive a plain Exception
				// and cannot catch by the original exception type.
				throw new Exception(exp.Message);
			}
			finally
			{
				tran.Close();
			}
		}
		public DataTable SelectUsers()
		{
			DataTable dt ;
            DATran tran = DATranFactory.Create(instanceName);
			bizUser=new BizUser(tran);
			try
			{
				// Like SelectRoleByUser, this read returns without Commit and relies on Close in
				// finally.
				dt=bizUser.SelectUsers();
				return dt;
			}
			catch(Exception exp)
			{
				tran.Rollback();
				throw new Exception(exp.Message);
			}
			finally
			{
				tran.Close();
			}
		}
		/// <summary>
		/// 根据角色选中权限
		/// </summary>
		/// <param name="Role">角色编号</param>
		public DataTable SelectGroupRole(string Role)
		{
			DataTable dt;
            DATran tran = DATranFactory.Create(instanceName);
			bizUser=new BizUser(tran);
			try
			{
				dt=bizUser.SelectGroupRole(Role);
				// Commit sits inside try before return, so a failure during Commit also goes
				// through Rollback and is rethrown like a query failure.
				tran.Commit();
				return dt;
			}
			catch(Exception exp)
			{
				tran.Rollback();
				throw new Exception(exp.Message);
			}
			finally
			{
				tran.Close();
			}
		}
		/// <summary>
		/// 根据用户编号选取菜单
		/// </summary>
		/// <param name="Name">用户登录名</param>
		/// <returns>用户的菜单</returns>
		public DataTable SelectMenuByUser(string Name)
		{
			DataTable dt;
            DATran tran = DATranFactory.Create(instanceName);
			bizUser=new BizUser(tran);
			try
			{
				dt=bizUser.SelectMenuByUser(Name);
				tran.Commit();
				return dt;
			}
			catch(Exception exp)
			{
				tran.Rollback();
				throw new Exception(exp.Message);
			}
			finally
			{
				tran.Close();
			}
		}
		/// <summary>
		/// 根据登录名查找角色
		/// </summary>
		/// <param name="Name">用户名，为空查找所显示的数据</param>
		public DataTable SelectUserName(string Name)
		{
			DataTable dt;
            DATran tran = DATranFactory.Create(instanceName);
			bizUser=new BizUser(tran);
			try
			{
				dt=bizUser.SelectUserName(Name);
				tran.Commit();
				return dt;
			}
			catch(Exception exp)
			{
				tran.Rollback();
				throw new Exception(exp.Message);
			}
			finally
			{
				tran.Close();
			}
		}
		/// <summary>
		/// 保存修改后角色权限
		/// </summary>
		/// <param name="dt">包日期和修改的数据</param>
		public void SaveGroupRole(DataTable dt, string GroupId)
		{
            DATran tran = DATranFactory.Create(instanceName);
			bizUser=new BizUser(tran);
			try
			{
				// The save and Commit share one transaction: if SaveGroupRole throws partway
				// through dt, Commit is skipped and Rollback is called instead.
				bizUser.SaveGroupRole(dt, GroupId);
				tran.Commit();
			}
			catch(Exception exp)
			{
				tran.Rollback();
				throw new Exception(exp.Message);
			}
			finally
			{
				tran.Close();
			}
		}
		/// <summary>
		/// This two-argument overload forwards to BizUser.SaveRoleUser, not to
		/// BizUser.SaveUserRole, which the three-argument overload below calls.
		/// </summary>
		public void SaveUserRole(DataTable dt, string UserId)
		{
            DATran tran = DATranFactory.Create(instanceName);
			bizUser=new BizUser(tran);
			try
			{
				bizUser.SaveRoleUser(dt, UserId);
				tran.Commit();
			}
			catch(Exception exp)
			{
				tran.Rollback();
				throw new Exception(exp.Message);
			}
			finally
			{
				tran.Close();
			}
		}

        /// <summary>
        /// 保存角色权限
        /// </summary>
        /// <param name="dt">角色权限表</param>
        /// <param name="UserId">用户编号</param>
        /// <param name="userName">用户名</param>
        public void SaveUserRole(DataTable dt, string UserId, string userName)
        {
            DATran tran = DATranFactory.Create(instanceName);
            bizUser = new BizUser(tran);
            try
            {
                // Same commit-or-rollback sequence as the two-argument overload, but the BizUser
                // call also receives userName.
                bizUser.SaveUserRole(dt, UserId, userName);
                tran.Commit();
            }
            catch (Exception exp)
            {
                tran.Rollback();
                throw new Exception(exp.Message);
            }
            finally
            {
                tran.Close();
            }
        }

		/// <summary>
		/// Unlike the other save methods, no id is passed alongside dt; BizUser.SaveUserGroupMenu
		/// receives only the table.
		/// </summary>
		public void SaveUserGroupMenu(DataTable dt)
		{
            DATran tran = DATranFactory.Create(instanceName);
			bizUser=new BizUser(tran);
			try
			{
				bizUser.SaveUserGroupMenu(dt);
				tran.Commit();
			}
			catch(Exception exp)
			{
				tran.Rollback();
				throw new Exception(exp.Message);
			}
			finally
			{
				tran.Close();
			}
		}
		/// <summary>
		/// 根据角色找用户
		/// </summary>
		/// <param name="Role">角色编号</param>
		/// <returns>返回角色编号</returns>
		public DataTable SelectUserByRole(string Role)
		{
			DataTable dt;
            DATran tran = DATranFactory.Create(instanceName);
			bizUser=new BizUser(tran);
			try
			{
				dt=bizUser.SelectUserByRole(Role);
				tran.Commit();
				return dt;
			}
			catch(Exception exp)
			{
				tran.Rollback();
				throw new Exception(exp.Message);
			}
			finally
			{
				tran.Close();
			}
		}
		/// <summary>
		/// 角色显示
		/// </summary>
		/// <returns>返回角色列表</returns>
		public DataTable SelectRole()
		{
			DataTable dt;
            DATran tran = DATranFactory.Create(instanceName);
			bizUser=new BizUser(tran);
			try
			{
				dt=bizUser.SelectRole();
				tran.Commit();
				return dt;
			}
			catch(Exception exp)
			{
				tran.Rollback();
				throw new Exception(exp.Message);
			}
			finally
			{
				tran.Close();
			}
		}
		/// <summary>
		/// 根据登录名查找角色
		/// </summary>
		/// <param name="Name">用户名，为空查找所显示的数据</param>
		/// <param name="passWord">根据用户名和密码查找</param>
		public DataTable SelectUserName(string Name, string passWord)
		{
			DataTable dt;
            DATran tran = DATranFactory.Create(instanceName);
			bizUser=new BizUser(tran);
			try
			{
				dt=bizUser.SelectUserName(Name, passWord);
				tran.Commit();
				return dt;
			}
			catch(Exception exp)
			{
				tran.Rollback();
				throw new Exception(exp.Message);
			}
			finally
			{
				tran.Close();
			}
		}
		/// <summary>
		/// 查书顶层菜单
		/// </summary>
		public DataTable SelectMatherMenu()
		{
			DataTable dt;
            DATran tran = DATranFactory.Create(instanceName);
			bizUser=new BizUser(tran);
			try
			{
				dt=bizUser.SelectMatherMenu();
				tran.Commit();
				return dt;
			}
			catch(Exception exp)
			{
				tran.Rollback();
				throw new Exception(exp.Message);
			}
			finally
			{
				tran.Close();
			}
		}
		public DataTable SelectGorupAuthority(string BussinessGroupID)
		{
			DataTable dt;
            DATran tran = DATranFactory.Create(instanceName);
			bizUser=new BizUser(tran);
			try
			{
				dt=bizUser.SelectGorupAuthority(BussinessGroupID);
				tran.Commit();
				return dt;
			}
			catch(Exception exp)
			{
				tran.Rollback();
				throw new Exception(exp.Message);
			}
			finally
			{
				tran.Close();
			}
		}
        /// <summary>
        /// 用户组
        /// </summary>
		public DataTable SelectUserGroup()
		{
			DataTable dt;
            DATran tran = DATranFactory.Create(instanceName);
			bizUser=new BizUser(tran);
			try
			{
				dt=bizUser.SelectUserGroup();
				tran.Commit();
				return dt;
			}
			catch(Exception exp)
			{
				tran.Rollback();
				throw new Exception(exp.Message);
			}
			finally
			{
				tran.Close();
			}
		}

        /// <summary>
        /// 获取指定用户可用的菜单（按照菜单配置的组件名获取，可以界面上拖入指定的按钮）
        /// </summary>
        public DataTable GetAvailableMenus(string UserId)
        {
            DATran tran = DATranFactory.Create(instanceName);
            bizUser = new BizUser(tran);
            try
            {
                // The result is returned without Commit, and the catch block has no Rollback, so
                // on failure the transaction is only closed in finally before the new Exception
                // propagates.
                return bizUser.GetAvailableMenus(UserId);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message);
            }
            finally
            {
                tran.Close();
            }
        }
        public DataTable GetUserFavorites(string UserId)
        {
            DATran tran = DATranFactory.Create(instanceName);
            bizUser = new BizUser(tran);
            try
            {
                // Same shape as GetAvailableMenus: no Commit on success, no Rollback on failure,
                // Close always.
                return bizUser.GetUserFavorites(UserId);
            }
            catch (Exception exp)
            {
                throw new Exception(exp.Message);
            }
            finally
            {
                tran.Close();
            }
        }
	}
}
