/*
 * Exposes the planning operations of BizApsCommon to callers, with each call in its own database
 * transaction. Every public method follows the same sequence: create a DATran from the instance
 * name captured at construction, build a fresh BizApsCommon on it, delegate, commit, and return.
 * On any exception the method rolls back and throws a new Exception carrying the original message,
 * and the connection is closed in finally. No transaction spans two methods, so a caller that
 * chains calls such as SetVersion and then SavePlan gets two separate commits, and a failure in
 * the second does not undo the first.
 */
using Business;
using AutoDA;
using System;
using System.Data;
using System.Collections;

namespace Facade
{
    
    public class FacadeApsCommon
    {
		/// <summary>
		/// Reassigned at the start of every method to a BizApsCommon bound to that call's
		/// transaction. It holds only the object of the latest call and is always set before it is
		/// read, so its initial null never matters.
		/// </summary>
		private BizApsCommon bizApsCommon = null;
		/// <summary>
		/// Instance name that every method passes to DATranFactory.Create; it is set once, in the
		/// constructor.
		/// </summary>
		private string strInstanceName;

		#region 构造函数
        public FacadeApsCommon()
        {
			// Instances.CurInstance is read only once here, so a facade keeps the instance that
			// was current when it was created even if CurInstance changes later; create a new
			// facade to work against another instance.
			strInstanceName = Instances.CurInstance;
        }
		#endregion
        
		#region 成员函数
        
		#region 获取计划版本
		/// <summary>
		/// 获取指定计划的所有版本
		/// </summary>
		/// <param name="ePlan">计划类型</param>
		/// <param name="tPlan">计划日期</param>
		/// <returns>包含Version,Commiter,CommitTime,Approver,ApproveTime的记录列表</returns>
		public DataTable GetVersions(PlanType ePlan, DateTime tPlan)
		{
			DataTable dtVersions=null;
			// Each call opens its own transaction, and the Biz object below is bound to it, so all
			// database work done by that one Biz call commits or rolls back as a unit.
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				dtVersions = bizApsCommon.GetVersions(ePlan, tPlan);
				// Commit runs even for this read-only query, so the transaction is ended
				// explicitly before Close. If Commit itself throws, the catch block below still
				// rolls back.
				da.Commit();
				return dtVersions;
			}
			catch(Exception err)
			{
				da.Rollback();
				// Only the message text is carried over: callers receive a plain Exception with no
				// inner exception and not the original type, so they cannot catch specific
				// database exception types coming out of this layer.
				throw new Exception(err.Message);
			}
			finally
			{
				// Runs after the return value is set and after either Commit or Rollback, so the
				// connection is released on every path, including the rethrow.
				da.Close();
			}
		}
		#endregion
		#region 设置计划版本
		/// <summary>
		/// 设置计划版本，对应工作在APSPlanDetail表中增加了一条记录，并设置了计划的编制者及编制时间
		/// </summary>
		/// <param name="ePlan">计划类型</param>
		/// <param name="tStart">计划起始日期</param>
		/// <param name="tEnd">计划截至日期</param>
		/// <param name="strVersion">计划版本</param>
		/// <param name="strPlanner">编制者</param>
		/// <param name="strComment">编制意见</param>
		/// <returns>计划ID</returns>
		public int SetVersion(PlanType ePlan, DateTime tStart, DateTime tEnd, string strVersion, string strPlanner, string strComment)
		{
			int nPlanID = 0;
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				// The ID returned by the Biz layer reaches the caller only if the Commit on the
				// next line succeeds; if Commit fails, the rollback discards the write and the
				// exception replaces the return value.
				nPlanID = bizApsCommon.SetVersion(ePlan, tStart, tEnd, strVersion, strPlanner, strComment);
				da.Commit();
				return nPlanID;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion

		#region 获取计划ID
		/// <summary>
		/// 获取指定计划ID
		/// </summary>
		/// <param name="ePlan">计划类型</param>
		/// <param name="tPlan">计划时间</param>
		/// <param name="strVersion">计划版本</param>
		/// <returns>计划ID</returns>
		public int GetPlanID(PlanType ePlan, DateTime tPlan, string strVersion)
		{
			int nPlanID = 0;
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				// The result is whatever BizApsCommon finds for the type, date and version triple.
				// The initial 0 is never returned, because the only other way out of the method is
				// the rethrow.
				nPlanID = bizApsCommon.GetPlanID(ePlan, tPlan, strVersion);
				da.Commit();
				return nPlanID;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion
		#region 获取计划状态
		/// <summary>
		/// 获取指定计划的状态
		/// </summary>
		/// <param name="ePlan">计划类型</param>
		/// <param name="tPlan">计划时间</param>
		/// <param name="strVersion">计划版本</param>
		/// <param name="eStatus">计划状态</param>
		/// <returns>如果找到指定的计划则返回true，否则返回false</returns>
		public bool GetPlanStatus(PlanType ePlan, DateTime tPlan, string strVersion, ref PlanStatus eStatus)
		{
			bool bFind = false;
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				// eStatus is passed by ref straight through, so any status the Biz layer writes
				// ends up in the caller's variable. Whether it is written when no plan is found
				// depends on BizApsCommon, so check the bool result first.
				bFind = bizApsCommon.GetPlanStatus(ePlan, tPlan, strVersion, ref eStatus);
				da.Commit();
				return bFind;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion
		#region 标记生产计划为已编制
		/// <summary>
		/// 标记生产计划为已编制以待批准
		/// </summary>
		/// <param name="nPlanID">计划Id</param>
		/// <param name="strPlannerID">编制者Id</param>
		/// <returns>true 标记成功，false标记失败</returns>
		public bool CommitPlan(int nPlanID, string strPlannerID)
		{
			bool bRt = false;
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				// A false result from the Biz layer is not treated as an error: the transaction is
				// still committed and false is returned.
				bRt = bizApsCommon.CommitPlan(nPlanID, strPlannerID);
				da.Commit();
				return bRt;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion
		#region 标记生产计划为已批准或否决
		/// <summary>
		/// Overload that works on a known plan ID, with bApproved passed on to BizApsCommon to
		/// choose between approving and rejecting. As with CommitPlan, a false result is committed
		/// rather than rolled back.
		/// </summary>
		public bool ApprovePlan(int nPlanID, string strPlannerID, bool bApproved)
		{
			bool bRt = false;
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				bRt = bizApsCommon.ApprovePlan(nPlanID, strPlannerID, bApproved);
				da.Commit();
				return bRt;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion

		#region 批准生产计划
		/// <summary>
		/// 批准生产计划
		/// </summary>
		/// <param name="ePlan">计划类型</param>
		/// <param name="tPlan">计划日期</param>
		/// <param name="strVersion">计划版本</param>
		/// <param name="strApprover">计划批准者</param>
		/// <param name="eStatus">计划转变后的状态</param>
		/// <returns>成功批准的生产计划的计划ID，0代表失败</returns>
		public int ApprovePlan(PlanType ePlan, DateTime tPlan, string strVersion, string strApprover, PlanStatus eStatus)
		{
			int nPlanID = 0;
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				// A return of 0 still goes through Commit, so any changes the Biz layer made
				// before returning 0 are kept; only an exception leads to Rollback.
				nPlanID = bizApsCommon.ApprovePlan(ePlan, tPlan, strVersion, strApprover, eStatus);
				da.Commit();
				return nPlanID;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion

		#region 得到角色信息
		/// <summary>
		/// Returns the role information that BizApsCommon builds for UserId, with no check on the
		/// result.
		/// </summary>
		public Hashtable GetRoleInfo (string UserId)
		{
			// This empty Hashtable is always replaced by the Biz result before it could be
			// returned; the error path rethrows instead of returning. The same holds for the new
			// DataTable initializers in the methods below.
			Hashtable hsRoleInfo =new Hashtable();
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				hsRoleInfo=bizApsCommon.GetRoleInfo(UserId);
				da.Commit();
				return hsRoleInfo;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion
		#region 得到生产线信息
		/// <summary>
		/// Whatever BizApsCommon returns for strLineName, including an empty table, is passed on
		/// unchecked.
		/// </summary>
		public DataTable GetLineInfo(string strLineName)
		{
			DataTable dtLine =null;
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				dtLine=bizApsCommon.GetLineInfo(strLineName);
				da.Commit();
				return dtLine;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion
       
		#region 得到车间编号
		/// <summary>
		/// Returns the weld shop code and treats an empty string as missing configuration.
		/// </summary>
		public string GetWeldShopCode()
		{
			string strShopCode = "";
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				strShopCode = bizApsCommon.GetWeldShopCode();
				da.Commit();
				// The throw is caught by this method's own catch, which rethrows the same message,
				// so an empty code always reaches the caller as an exception and never as a return
				// value. Only the empty string is caught; a null from BizApsCommon does not equal
				// "" and is returned as is.
				if(strShopCode == "")
				{
					throw new Exception("找不到焊装车间编号");
				}
				return strShopCode;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}

		/// <summary>
		/// Same flow as GetWeldShopCode: an empty paint shop code becomes an exception whose
		/// message says it could not be found.
		/// </summary>
		public string GetPaintShopCode()
		{
			string strShopCode = "";
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				strShopCode = bizApsCommon.GetPaintShopCode();
				da.Commit();
				if(strShopCode == "")
				{
					throw new Exception("找不到涂装车间编号");
				}
				return strShopCode;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}

		/// <summary>
		/// Same flow as GetWeldShopCode for the assembly shop code.
		/// </summary>
		public string GetAsmShopCode()
		{
			string strShopCode = "";
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				strShopCode = bizApsCommon.GetAsmShopCode();
				da.Commit();
				if(strShopCode == "")
				{
					throw new Exception("找不到总装车间编号");
				}
				return strShopCode;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}

        /// <summary>
        /// 取得冲压车间编号
        /// </summary>
        /// <returns>冲压车间编号</returns>
        public string GetPunchShopCode()
        {
            string strShopCode = "";
            DATran da = DATranFactory.Create(strInstanceName);
            bizApsCommon = new BizApsCommon(da);
            try
            {
                strShopCode = bizApsCommon.GetPunchShopCode();
                da.Commit();
                // As in the other shop code getters, this check runs after Commit, and the
                // exception it raises passes through the catch below before reaching the caller.
                if (strShopCode == "")
                {
                    throw new Exception("找不到冲压车间编号");
                }
                return strShopCode;
            }
            catch (Exception err)
            {
                da.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                da.Close();
            }
        }
		
		#endregion
       
		#region 得到或设置杂项参数
		/// <summary>
		/// Reads the miscellaneous parameters as a table; SetMiscParams is the writing counterpart,
		/// which takes a Hashtable instead.
		/// </summary>
		public DataTable GetMiscParams()
		{
			DataTable dtParams=null;
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				dtParams = bizApsCommon.GetMiscParams();
				da.Commit();
				return dtParams;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}

		public int SetMiscParams(Hashtable htParams)
		{
			int i = 0;
			DATran da = DATranFactory.Create(strInstanceName); 
			bizApsCommon = new BizApsCommon(da);
			try
			{
				// htParams is handed to BizApsCommon unchanged. All writes it makes for the
				// table's entries share this transaction, so an exception on any one of them rolls
				// back every one.
				i=bizApsCommon.SetMiscParams(htParams);
				da.Commit();
				return i;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion

		#region 取得某线的生产计划
		/// <summary>
		/// Note the argument order is date then plan type, the reverse of GetVersions and
		/// GetPlanID, which take the type first.
		/// </summary>
		public DataTable  GetPlan(DateTime tPlan, PlanType ePlan)
		{
			DataTable dtPlan = new DataTable();
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				dtPlan=bizApsCommon.GetPlan(tPlan,ePlan);
				da.Commit();
				return dtPlan;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion

		#region 得到某班某计划的起始时间和结束时间
		/// <summary>
		/// Takes the same (date, type) order as GetPlan and returns the range table straight from
		/// BizApsCommon.
		/// </summary>
		public DataTable GetPlanRange(DateTime tPlan, PlanType ePlan)
		{
			DataTable dtPlanRange = new DataTable();
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				dtPlanRange=bizApsCommon.GetPlanRange(tPlan,ePlan);
				da.Commit();
				return dtPlanRange;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion

		#region 生产计划始点
		/// <summary>
		/// Takes no filter; the whole result of BizApsCommon.GetSeqPoint is returned.
		/// </summary>
		public DataTable GetSeqPoint()
		{
			DataTable dtSeqPoint = new DataTable();
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				dtSeqPoint=bizApsCommon.GetSeqPoint();
				da.Commit();
				return dtSeqPoint;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion

		#region 生产计划始点的车间在制品数
		/// <summary>
		/// Like GetSeqPoint, takes no arguments and returns the Biz layer's table unchanged.
		/// </summary>
		public DataTable GetWipstatus()
		{
			DataTable dtWip = new DataTable();
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				dtWip=bizApsCommon.GetWipstatus();
				da.Commit();
				return dtWip;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion

		#region 计算进厂日期
		public DataTable  GetCheckinVehicle(bool bRel, int nUnitID1, int nUnitID2, bool bUnRel, bool bWeek, int nWeekPlanID, bool bDay, int nDayPlanID, bool bBatch, int nBatchPlanID, bool b3Day, int n3DayPlanID)
		{
			DataTable dtCheckin = new DataTable();
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				// The twelve arguments are forwarded in declared order with no checks here; for
				// example, bWeek false with a nonzero nWeekPlanID is passed on as is, and how
				// flags and IDs combine is decided by BizApsCommon.
				dtCheckin = bizApsCommon.GetCheckinVehicle(bRel, nUnitID1, nUnitID2, bUnRel, bWeek, nWeekPlanID, bDay, nDayPlanID, bBatch, nBatchPlanID, b3Day, n3DayPlanID);
				da.Commit();
				return dtCheckin;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion

		#region 得到工作日
		public DataTable GetWorkdays(DateTime tBegin, DateTime tEnd)
		{
			DataTable dtWorkdays = new DataTable();
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				// The tBegin to tEnd range is not checked for order here; any range handling is
				// left to the Biz layer.
				dtWorkdays = bizApsCommon.GetWorkdays(tBegin, tEnd);
				da.Commit();
				return dtWorkdays;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}

		public int SetWorkdays(Hashtable htWorkday)
		{
			int i = 0;
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				// htWorkday goes to BizApsCommon unchanged, and the count or code it returns is
				// passed back after Commit.
				i = bizApsCommon.SetWorkdays(htWorkday);
				da.Commit();
				return i;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion

		#region 处理产能
		public DataTable GetCapacity(string strShopCode)
		{
			DataTable dtCapacity = new DataTable();
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				// strShopCode selects the shop; use one of the Get…ShopCode methods above to
				// obtain a valid code.
				dtCapacity = bizApsCommon.GetCapacity(strShopCode);
				da.Commit();
				return dtCapacity;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}

		public int SetCapacity(string strShopCode, DataTable dtWeldCapacity)
		{
			int i = 0;
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				// The table is saved for whichever shop strShopCode names; the Weld in the
				// parameter name is not checked or enforced here.
				i = bizApsCommon.SetCapacity(strShopCode, dtWeldCapacity);
				da.Commit();
				return i;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion

		#region 处理比重
		public DataTable GetProportion(string strShopCode, PlanType ePlan)
		{
			DataTable dtProportion = new DataTable();
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				// Capacity and proportion are both keyed by shop code, but proportion also takes a
				// plan type, so one shop can have a separate table for each type.
				dtProportion = bizApsCommon.GetProportion(strShopCode, ePlan);
				da.Commit();
				return dtProportion;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}

		public int SetProportion(string strShopCode, DataTable dtWeldProportion, PlanType ePlan)
		{
			int i = 0;
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				// All rows of dtWeldProportion are written in this one transaction, so any
				// exception leaves the stored proportions as they were before the call.
				i = bizApsCommon.SetProportion(strShopCode, dtWeldProportion, ePlan);
				da.Commit();
				return i;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion

		#region 处理班次
		public DataTable GetProductInterval(string strShopCode, DateTime dtBegin, DateTime dtEnd, PlanType ePlan)
		{
			DataTable dtProdInterval = new DataTable();
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				// Returns the shift intervals for one shop, time window and plan type.
				dtProdInterval = bizApsCommon.GetProductInterval(strShopCode, dtBegin, dtEnd, ePlan);
				da.Commit();
				return dtProdInterval;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}

		public int SetProductInterval(string strShopCode, DateTime tBegin, DateTime tEnd, DataTable dtProdInterval, PlanType ePlan)
		{
			int i = 0;
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				// Takes the same shop, window and plan type keys as GetProductInterval, plus the
				// table to store, all in one transaction.
				i = bizApsCommon.SetProductInterval(strShopCode, tBegin, tEnd, dtProdInterval, ePlan);
				da.Commit();
				return i;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion

		#region 处理相邻颜色
		public DataTable GetPaintAdjacent(PlanType ePlan)
		{
			DataTable dtParams = new DataTable();
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				// Keyed by plan type only, unlike the shop-keyed capacity and proportion tables.
				dtParams = bizApsCommon.GetPaintAdjacent(ePlan);
				da.Commit();
				return dtParams;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}

		public int SetPaintAdjacent(DataTable dtAdjacent, PlanType ePlan)
		{
			int nRet = 0;
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				// nRet is the Biz layer's result, committed whatever its value; only an exception
				// triggers Rollback.
				nRet = bizApsCommon.SetPaintAdjacent(dtAdjacent, ePlan);
				da.Commit();
				return nRet;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion

		#region 处理同色优先级
		public DataTable GetPaintMaxBatch(PlanType ePlan)
		{
			DataTable dtMaxBatch = new DataTable();
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				// Keyed by plan type only, like GetPaintAdjacent.
				dtMaxBatch = bizApsCommon.GetPaintMaxBatch(ePlan);
				da.Commit();
				return dtMaxBatch;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}

		public int SetPaintMaxBatch(DataTable dtMaxBatch, PlanType ePlan)
		{
			int nRet = 0;
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				// Same save pattern as SetPaintAdjacent: the whole table goes in one transaction.
				nRet = bizApsCommon.SetPaintMaxBatch(dtMaxBatch, ePlan);
				da.Commit();
				return nRet;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion

		#region 保存生产计划
		/// <summary>
		/// 保存生产计划
		/// </summary>
		/// <param name="ePlan">计划类型</param>
		/// <param name="strShopCode">车间编号</param>
		/// <param name="strPlanVer">计划版本</param>
		/// <param name="BeginTime">计划起始时间</param>
		/// <param name="EndTime">计划结束时间</param>
		/// <param name="dtTable">计划数据</param>
		/// <param name="strPlanner">计划编制者</param>
		/// <param name="strPlanComment">计划编制意见</param>
		/// <returns>计划编号</returns>
		public int SavePlan(PlanType ePlan, string strShopCode, string strPlanVer, DateTime BeginTime, DateTime EndTime, DataTable dtTable, string strPlanner, string strPlanComment)
		{
			int nRet = 0;
			DATran da = DATranFactory.Create(strInstanceName);
			bizApsCommon = new BizApsCommon(da);
			try
			{
				// Everything BizApsCommon.SavePlan writes shares this one transaction, so an
				// exception anywhere in the save rolls all of it back. The returned plan number is
				// given to the caller only after Commit succeeds.
				nRet = bizApsCommon.SavePlan(ePlan, strShopCode, strPlanVer, BeginTime, EndTime, dtTable, strPlanner, strPlanComment);
				da.Commit();
				return nRet;
			}
			catch(Exception err)
			{
				da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion
		#endregion
	}
}
