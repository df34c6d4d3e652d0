/*
 * Forwards Triday plan requests to BizTridayPlan: key plan lookup by start time, plan and plan
 * detail by ID, and approval or denial of a plan version. Each call gets its own transaction for
 * the instance captured at construction and commits after the business call even for reads. On
 * failure it rolls back and rethrows a message-only Exception, and it always closes the
 * transaction once the transaction exists.
 */
using System;
using System.Data;
using Business;

namespace Facade
{
    /// <summary>
    /// 3ŐâŇ»ĽĆ»®¸ÄŁşżěŔÖ¸¶¨ßľ
    /// </summary>
    public class FacadeTridayPlan
    {
		#region ±äÁż¶¨Ňĺ
		/// <summary>
		/// Captured once from Instances.CurInstance; each method reuses it to create that call's
		/// transaction.
		/// </summary>
		private string strInstanceName;
		/// <summary>
		/// Rebuilt on each call around that call's transaction, and left referencing it after the
		/// transaction is closed.
		/// </summary>
		private BizTridayPlan bizTridayPlan;
		#endregion

        #region FacadeTridayPlan ąąÔěşŻĘý
        public FacadeTridayPlan()
		{
            this.strInstanceName = Facade.Instances.CurInstance;
		}
        #endregion
        
        #region +GetKeyPlan:»ńČˇ±żÎŞ3ŐâŇ»ĽĆ»®ŁşŰČ°Ń
        public DataTable GetKeyPlan(DateTime starttime)
        {
            DataTable dt;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizTridayPlan = new BizTridayPlan(DATran);
            try
            {
                // starttime is forwarded untouched; the business layer decides which key plan it
                // selects.
                dt = this.bizTridayPlan.GetKeyPlan(starttime);
                DATran.Commit();
                return dt;
            }
            catch (Exception ex)
            {
                // Rollback precedes the rethrow so that a failed call leaves nothing committed.
                DATran.Rollback();
                throw new Exception(ex.Message);
            }
            finally
            {
                DATran.Close();
            }
        }
        #endregion

        #region +GetTridayPlan:»ńČˇ±żÎŞ3ŐâŇ»ĽĆ»®
		public DataTable GetTridayPlan(int planID)
		{
			DataTable dt;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizTridayPlan = new BizTridayPlan(DATran);
            try
            {
                dt = this.bizTridayPlan.GetTridayPlan(planID);
                DATran.Commit();
				return dt;
            }
            catch (Exception ex)
            {
                DATran.Rollback();
                throw new Exception(ex.Message);
            }
            finally
            {
                DATran.Close();
            }
		}
        #endregion

        #region +GetTridayPlanDetail:»ńČˇ±żÎŞ3ŐâŇ»ĽĆ»®şóĐř±żÎŞĐř»ńČˇ±»ąć»®µÄ˛ÎĘý
        public DataTable GetTridayPlanDetail(int planID)
        {
            DataTable dt;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizTridayPlan = new BizTridayPlan(DATran);
            try
            {
                // Uses the same plan ID as GetTridayPlan but a separate transaction, so the two
                // results are not read together atomically.
                dt = this.bizTridayPlan.GetTridayPlanDetail(planID);
                DATran.Commit();
                return dt;
            }
            catch (Exception ex)
            {
                DATran.Rollback();
                throw new Exception(ex.Message);
            }
            finally
            {
                DATran.Close();
            }
        }
        #endregion

        #region +ApproveTriDayPlan:Ę¶ŔíĂż8çŕ3ŐâŇ»ĽĆ»®
        public int ApproveTriDayPlan(DateTime tPlan, string strVersion, string strApprover)
        {
            int result = 0;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizTridayPlan = new BizTridayPlan(DATran);
            try
            {
                // The approval result is the business layer's integer, returned only after Commit
                // succeeds; a commit failure is rolled back and rethrown.
                result = this.bizTridayPlan.ApproveTriDayPlan(tPlan, strVersion, strApprover);
                DATran.Commit();
                return result;
            }
            catch (Exception ex)
            {
                DATran.Rollback();
                throw new Exception(ex.Message);
            }
            finally
            {
                DATran.Close();
            }
        }
        #endregion

        #region +DenyTriDayPlan:¶ÁČˇŇ»ĚěµÄ3ŐâŇ»ĽĆ»®
        public int DenyTriDayPlan(DateTime tPlan, string strVersion, string strApprover)
        {
            int result = 0;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizTridayPlan = new BizTridayPlan(DATran);
            try
            {
                // Takes the same date, version and approver as ApproveTriDayPlan and follows the
                // same commit and rollback path.
                result = this.bizTridayPlan.DenyTriDayPlan(tPlan, strVersion, strApprover);
                DATran.Commit();
                return result;
            }
            catch (Exception ex)
            {
                DATran.Rollback();
                throw new Exception(ex.Message);
            }
            finally
            {
                DATran.Close();
            }
        }
        #endregion
    }
}
