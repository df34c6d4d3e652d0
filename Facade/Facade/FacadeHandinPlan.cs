/*
 * Passes calls through to BizHandinPlan for looking up key plans, reading a plan and its detail by
 * ID, and approving or denying a plan version. Each method opens a transaction for the instance
 * captured at construction, hands it to a new BizHandinPlan, commits after the call even for
 * reads, and closes it in a finally block. Exceptions trigger a rollback and are rethrown as a
 * plain Exception that keeps only the original message.
 */
using System;
using System.Data;
using Business;

namespace Facade
{
    /// <summary>
    /// ŇÔłµĽä˝»ÁéĽĆ»®¸ÄŁşżěŔÖ¸¶¨ßľ
    /// </summary>
    public class FacadeHandinPlan
    {
        #region ±äÁż¶¨Ňĺ
        /// <summary>
        /// Copied from Instances.CurInstance once, so every call on this object targets the same
        /// data source instance.
        /// </summary>
        private string strInstanceName;
        /// <summary>
        /// Overwritten by each method with a helper bound to that method's own transaction.
        /// </summary>
        private BizHandinPlan bizHandinPlan;
        #endregion

        #region FacadeHandinPlan ąąÔěşŻĘý
        public FacadeHandinPlan()
		{
            this.strInstanceName = Facade.Instances.CurInstance;
		}
        #endregion

        #region +GetKeyPlan:»ńČˇ±żÎŞÓ¦˝»ÁéĽĆ»®ŁşŰČ°Ń 
        public DataTable GetKeyPlan(DateTime starttime)
        {
            DataTable dt;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizHandinPlan = new BizHandinPlan(DATran);
            try
            {
                dt = this.bizHandinPlan.GetKeyPlan(starttime);
                // Reads are committed too, so the transaction ends the same way as for writes
                // before the table is returned.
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

        #region +GetHandinPlan:»ńČˇŇÔłµĽä˝»ÁéĽĆ»®
        public DataTable GetHandinPlan(int planID)
        {
            DataTable dt;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizHandinPlan = new BizHandinPlan(DATran);
            try
            {
                dt = this.bizHandinPlan.GetHandinPlan(planID);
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

        #region +ApproveHandinPlan:Ę¶Ä¶ĹÔłµĽä˝»ÁéĽĆ»®
        public int ApproveHandinPlan(DateTime tPlan, string strVersion, string strApprover)
        {
            int result = 0;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizHandinPlan = new BizHandinPlan(DATran);
            try
            {
                // The integer returned by the business layer is passed back unchanged; this method
                // gives it no meaning of its own.
                result = this.bizHandinPlan.ApproveHandinPlan(tPlan, strVersion, strApprover);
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

        #region +DenyHandinPlan:¶ÁČˇŇ»ĚěµÄŇÔłµĽä˝»ÁéĽĆ»®
        public int DenyHandinPlan(DateTime tPlan, string strVersion, string strApprover)
        {
            int result = 0;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizHandinPlan = new BizHandinPlan(DATran);
            try
            {
                // Mirrors ApproveHandinPlan with the same date, version and approver arguments,
                // differing only in the business method called.
                result = this.bizHandinPlan.DenyHandinPlan(tPlan, strVersion, strApprover);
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

        #region +GetHandinPlanDetail :»ńČˇŇÔłµĽä˝»ÁéĽĆ»®
        public DataTable GetHandinPlanDetail(int planID)
        {
            DataTable result;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizHandinPlan = new BizHandinPlan(DATran);
            try
            {
                // Takes the same plan ID as GetHandinPlan, so callers fetch the plan and its
                // detail with two calls that each use their own transaction.
                result = bizHandinPlan.GetHandinPlanDetail(planID);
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
