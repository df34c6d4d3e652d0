/*
 * Passes punch plan queries and approval decisions to BizPunchPlan, with each call in its own
 * DATran transaction for the instance name read at construction. Every method builds a new
 * BizPunchPlan on that transaction, delegates, and commits. On an exception it rolls back,
 * rethrows the message as a plain Exception, and always closes the connection in finally.
 */
using System;
using Business;
using AutoDA;
using System.Data;


namespace Facade
{
	
	/// <summary>
	/// 处理冲压生产计划的门面类，为实现Web service直接访问方式提供支持。
	/// </summary>
	public class FacadePunchPlan
	{
		/// <summary>
		/// Replaced at the start of every method with a BizPunchPlan bound to that call's
		/// transaction; it is never read before being set.
		/// </summary>
		private BizPunchPlan bizPunchPlan = null;
		private string strInstanceName;

		#region 构造函数
		public FacadePunchPlan()
		{
			// Read only once, so later changes to Instances.CurInstance do not affect this facade.
			strInstanceName = Instances.CurInstance;
		}
		#endregion

		#region 成员函数
        
        #region 获取周重点件需求点计划数据
        /// <summary>
        /// 获取周重点件需求点计划数据
        /// </summary>
        /// <param name="startTime">计划开始时间</param>
        /// <returns>计划数据</returns>
        public DataTable GetKeyPlan(DateTime startTime)
        {
            DataTable dtKeyPlan = null;
            DATran da = DATranFactory.Create(strInstanceName);
            bizPunchPlan = new BizPunchPlan(da);
            try
            {
                // The result is committed and returned unchecked, so an empty table from the Biz
                // layer reaches the caller as is.
                dtKeyPlan = bizPunchPlan.GetKeyPlan(startTime);
                da.Commit();
                return dtKeyPlan;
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

        #region 获取指定计划ID的数据
        /// <summary>
        /// 获取指定计划ID的数据
        /// </summary>
        /// <param name="planID">计划ID号</param>
        /// <param name="lineCode">生产线编号</param>
        /// <returns>计划数据</returns>
        public DataTable GetPunchPlan(int planID, string lineCode)
        {
            DataTable dtPunchPlan = null;
            DATran da = DATranFactory.Create(strInstanceName);
            bizPunchPlan = new BizPunchPlan(da);
            try
            {
                // planID and lineCode go to BizPunchPlan without any validation here.
                dtPunchPlan = bizPunchPlan.GetPunchPlan(planID, lineCode);
                da.Commit();
                return dtPunchPlan;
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

		#region 批准生产计划
		/// <summary>
		/// 批准生产计划
		/// </summary>
		/// <param name="tPlan">计划开始时间</param>
		/// <param name="strVersion">计划版本</param>
		/// <param name="strApprover">计划批准人</param>
		/// <returns>成功批准的生产计划的计划ID，0代表失败</returns>
		public int ApprovePunchPlan(DateTime tPlan, string strVersion, string strApprover)
		{
			int nPlanID = 0;
			DATran da = DATranFactory.Create(strInstanceName);
			bizPunchPlan = new BizPunchPlan(da);
			try
			{
				// A 0 result is committed like any other value; only an exception rolls back.
				nPlanID = bizPunchPlan.ApprovePunchPlan(tPlan, strVersion, strApprover);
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

		#region 冲压班生产计划否决
		/// <summary>
		/// Takes the same arguments as ApprovePunchPlan and returns the Biz layer's plan ID, with
		/// the same rule: any returned value is committed, and only an exception causes Rollback.
		/// </summary>
		public int DenyPunchPlan(DateTime tPlan, string strVersion, string strApprover)
		{
			int nPlanID = 0;
			DATran da = DATranFactory.Create(strInstanceName);
			bizPunchPlan = new BizPunchPlan(da);
			try
			{
				nPlanID = bizPunchPlan.DenyPunchPlan(tPlan, strVersion, strApprover);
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
		#endregion
		
	}
	

}
