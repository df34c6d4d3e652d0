/*
 * Gives callers the sales plan data held by BizSale: monthly, weekly and temporary plans, looked
 * up by ID or by start time, and saved through the three Update methods. Every database method
 * opens its own DATran transaction for the instance name read at construction and builds a new
 * BizSale on it. It then commits, or rolls back and rethrows only the message, and closes the
 * connection in finally. GetPlanStatusName is the exception: it only maps a status byte to a
 * display name and uses no database.
 */
using System;
using Business;
using AutoDA;
using System.Data;

namespace Facade
{
	public class FacadeSale
	{
		/// <summary>
		/// Reassigned at the start of each database method to a BizSale bound to that call's
		/// transaction.
		/// </summary>
		private BizSale bizSale=null;
		private string strInstanceName;

		#region 构造函数
		public FacadeSale()
		{
			// Fixed for the life of this facade; a later change to Instances.CurInstance has no
			// effect on it.
			strInstanceName=Instances.CurInstance;
		}
		#endregion

		#region 成员函数
		public string GetPlanStatusName(byte status)
		{
			// Position in this array is the status value: for example, status 1 yields "待批准" and
			// status 6 yields "待总经理审核".
			string[] strStatus={"在编制","待批准","已下发","被否决","待科长审核","待经理审核","待总经理审核"};
			// byte cannot be negative, so only the upper bound needs checking; any status of 7 or
			// more returns "出错" instead of throwing.
			if (status>=strStatus.Length)
			{
				return "出错";
			}
			return strStatus[status];
		}
		#region 获得月经销商合同计划
		/// <summary>
		/// Looks a monthly plan up by ID; the DateTime overload further down looks one up by start
		/// time instead.
		/// </summary>
		public DataTable GetSaleMonthPlan(int id)
		{
			DataTable dtPlan=null;
			DATran da=DATranFactory.Create(strInstanceName);
			bizSale=new BizSale(da);
			try
			{
				dtPlan=bizSale.GetSaleMonthPlan(id);
				da.Commit();
				return dtPlan;
			}
			catch(Exception err)
			{ da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion
		#region 获得临时订单
		public DataTable GetSaleTempPlan(int id)
		{
			DataTable dtPlan=null;
			DATran da=DATranFactory.Create(strInstanceName);
			bizSale=new BizSale(da);
			try
			{
				dtPlan=bizSale.GetSaleTempPlan(id);
				da.Commit();
				return dtPlan;
			}
			catch(Exception err)
			{ da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion
		#region 获得周计划订单
		public DataTable GetSaleWeekPlan(int id)
		{
			DataTable dtPlan=null;
			DATran da=DATranFactory.Create(strInstanceName);
			bizSale=new BizSale(da);
			try
			{
				dtPlan=bizSale.GetSaleWeekPlan(id);
				da.Commit();
				return dtPlan;
			}
			catch(Exception err)
			{ da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion
		#region 获得销售月度合同计划
		/// <summary>
		/// Start-time overload of GetSaleMonthPlan; both overloads share one pattern and differ
		/// only in the key passed to BizSale.
		/// </summary>
		public DataTable GetSaleMonthPlan(DateTime startTime)
		{
			DataTable dtPlan=null;
			DATran da=DATranFactory.Create(strInstanceName);
			bizSale=new BizSale(da);
			try
			{
				dtPlan=bizSale.GetSaleMonthPlan(startTime);
				da.Commit();
				return dtPlan;
			}
			catch(Exception err)
			{ da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion
		#region 获得销售周计划
		public DataTable GetSaleWeekPlan(DateTime startTime)
		{
			DataTable dtPlan=null;
			DATran da=DATranFactory.Create(strInstanceName);
			bizSale=new BizSale(da);
			try
			{
				dtPlan=bizSale.GetSaleWeekPlan(startTime);
				da.Commit();
				return dtPlan;
			}
			catch(Exception err)
			{ da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion
		#region 获得销售临时订单
		public DataTable GetSaleTempPlan(DateTime startTime)
		{
			DataTable dtPlan=null;
			DATran da=DATranFactory.Create(strInstanceName);
			bizSale=new BizSale(da);
			try
			{
				dtPlan=bizSale.GetSaleTempPlan(startTime);
				da.Commit();
				return dtPlan;
			}
			catch(Exception err)
			{ da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
		}
		#endregion

		#region 月度计划
		public int UpdateMonthSalePlan(int PlanID,DateTime PlanDate,string Version,string Code,string IdentifyNumber,string Planner,string ExecutingDepartment,string AfterSaleComment,string ManufacturerComment,DataTable dt)
		{
			DATran da=DATranFactory.Create(strInstanceName);
			bizSale=new BizSale(da);
			try
			{
				// PlanID is overwritten with the value the Biz layer returns, so the caller gets
				// back the ID the plan ends up with after the update.
				PlanID=bizSale.UpdateMonthSalePlan(PlanID,PlanDate,Version,Code,IdentifyNumber,Planner,ExecutingDepartment,AfterSaleComment,ManufacturerComment,dt);
				da.Commit();
			}
			catch(Exception err)
			{ da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
			// The return sits after finally and is reached only when no exception escaped, so a
			// failed update never returns an ID.
			return PlanID;
		}
		#endregion
		#region 周计划
		public int UpdateWeekSalePlan(int PlanID,DateTime PlanDate,string Version,string Code,string IdentifyNumber,string Planner,string ExecutingDepartment,string AfterSaleComment,string ManufacturerComment,DataTable dt)
		{
			DATran da=DATranFactory.Create(strInstanceName);
			bizSale=new BizSale(da);
			try
			{
				PlanID=bizSale.UpdateWeekSalePlan(PlanID,PlanDate,Version,Code,IdentifyNumber,Planner,ExecutingDepartment,AfterSaleComment,ManufacturerComment,dt);
				da.Commit();
			}
			catch(Exception err)
			{ da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
			return PlanID;
		}
		#endregion
		#region 临时订单计划
		/// <summary>
		/// Same flow as the month and week updates, plus TempOrder, which is passed to BizSale with
		/// the other arguments.
		/// </summary>
		public int UpdateTempSalePlan(int PlanID,DateTime PlanDate,string Version,string Code,string IdentifyNumber,string Planner,string ExecutingDepartment,string AfterSaleComment,string ManufacturerComment,string TempOrder,DataTable dt)
		{
			DATran da=DATranFactory.Create(strInstanceName);
			bizSale=new BizSale(da);
			try
			{
				PlanID=bizSale.UpdateTempSalePlan(PlanID,PlanDate,Version,Code,IdentifyNumber,Planner,ExecutingDepartment,AfterSaleComment,ManufacturerComment,TempOrder,dt);
				da.Commit();
			}
			catch(Exception err)
			{ da.Rollback();
				throw new Exception(err.Message);
			}
			finally
			{
				da.Close();
			}
			return PlanID;
		}
		#endregion

		#endregion
	
	}
}
