/*
 * Forwards week plan requests to Business.BizWeekPlan. These cover reading and saving orders over
 * a date range, listing vehicle categories and weld shops, reading and saving a shop's week plan,
 * finding key bills by start time, and approving or denying a plan version. Each method opens a
 * transaction for the instance captured at construction, builds a new BizWeekPlan on it, commits
 * after the business call and closes the transaction in finally. Failures are rolled back and
 * rethrown as a plain Exception that keeps only the message.
 */
using System;
using System.Data;
using Business;

namespace Facade
{
    public class FacadeWeekPlan
    {
		#region ±äÁż¶¨Ňĺ
		/// <summary>
		/// Taken from Instances.CurInstance by the constructor, so a facade keeps pointing at one
		/// instance for its lifetime.
		/// </summary>
		private string strInstanceName;
		/// <summary>
		/// Replaced by every method, so it never carries data or an open transaction from one call
		/// into the next.
		/// </summary>
		private Business.BizWeekPlan bizWeekPlan;
		#endregion
		#region FacadeWeekPlan ąąÔěşŻĘý
        public FacadeWeekPlan()
		{
            this.strInstanceName = Facade.Instances.CurInstance;
		}
		#endregion
		#region +GetOrder:»ńČˇż¨łµłö»§¶©µ¥ĐĹĎ˘
		public DataTable GetOrder(DateTime tStart, DateTime tEnd)
        {
            DataTable dt;
            // Created before try, so a creation failure skips the rollback and close below.
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizWeekPlan = new Business.BizWeekPlan(DATran);
            try
            {
                // tStart and tEnd go to the business layer in that order without any range check
                // here.
                dt = this.bizWeekPlan.GetOrder(tStart,tEnd);
                DATran.Commit();
                return dt;
            }
            catch (Exception ex)
            {
                // Rollback runs before the rethrow so that the failed call leaves nothing
                // committed.
                DATran.Rollback();
                // The replacement exception keeps only the message, dropping the original type and
                // stack trace.
                throw new Exception(ex.Message);
            }
            finally
            {
                DATran.Close();
            }
		}
        #endregion
        #region +SetOrder:¸üĐÂż¨łµłö»§¶©µ¥ĐĹĎ˘
		public int SetOrder(DateTime tBegin, DateTime tEnd, DataTable dt)
        {
            int result = 0;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizWeekPlan = new Business.BizWeekPlan(DATran);
            try
            {
                // The order table is written under this call's single transaction, so a failure
                // anywhere rolls back the whole save.
                result = this.bizWeekPlan.SetOrder(tBegin, tEnd, dt);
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
        #region +GetVehCategory:»ńČˇł§ĐÍ
		public DataTable GetVehCategory()
        {
            DataTable dt;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizWeekPlan = new Business.BizWeekPlan(DATran);
            try
            {
                // A parameterless lookup that still runs the full create, commit and close
                // sequence.
                dt = this.bizWeekPlan.GetVehCategory();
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
        #region +GetWeldShops:»ńČˇşž¸¶łµ˝ĽÁęÄłŇ»ł§°ĺ
		public DataTable GetWeldShops()
        {
            DataTable dt;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizWeekPlan = new Business.BizWeekPlan(DATran);
            try
            {
                // Same pattern as GetVehCategory: no inputs, one table out, one committed
                // transaction.
                dt = this.bizWeekPlan.GetWeldShops();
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
        #region +GetWeekPlan:żŞą¤ĽĆ»®
		public DataTable GetWeekPlan(int planID, string shopCode)
        {
            DataTable dt;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizWeekPlan = new Business.BizWeekPlan(DATran);
            try
            {
                // Selects by plan ID and shop code; SetWeekPlan takes the same two keys plus the
                // edited table.
                dt = this.bizWeekPlan.GetWeekPlan(planID, shopCode);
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
        #region +SetWeekPlan:°´łµĽä¸üĐÂżŞą¤Ę±Ľä
		public int SetWeekPlan(int nPlanID, string strShopCode, DataTable dtWeekPlan)
		{
			int result=0;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizWeekPlan = new Business.BizWeekPlan(DATran);
            try
            {
                // Returns the business layer's integer only after Commit succeeds, so a returned
                // value means the save was committed.
                result = this.bizWeekPlan.SetWeekPlan(nPlanID, strShopCode, dtWeekPlan);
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
        #region +GetKeyBill:»ńČˇ±żÎŞżŞą¤ĽĆ»®ŁşŰČ°Ń
        public DataTable GetKeyBill(DateTime starttime)
        {
            DataTable dt;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizWeekPlan = new Business.BizWeekPlan(DATran);
            try
            {
                // starttime is the only selector, as in the GetKeyPlan methods of the Handin and
                // Triday facades.
                dt = this.bizWeekPlan.GetKeyBill(starttime);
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
        #region +ApproveWeekPlan:Ę¶Ä¶ÁěżŞą¤ĽĆ»®
        public int ApproveWeekPlan(DateTime tPlan, string strVersion, string strApprover)
        {
            int result = 0;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizWeekPlan = new Business.BizWeekPlan(DATran);
            try
            {
                // Approval is committed as one step, and the integer result is passed through
                // without interpretation.
                result = this.bizWeekPlan.ApproveWeekPlan(tPlan, strVersion, strApprover);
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
        #region +DenyWeekPlan:ÇéżöżŞą¤ĽĆ»®
        public int DenyWeekPlan(DateTime tPlan, string strVersion, string strApprover)
        {
            int result = 0;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizWeekPlan = new Business.BizWeekPlan(DATran);
            try
            {
                // Same arguments and flow as ApproveWeekPlan; only the business method differs.
                result = this.bizWeekPlan.DenyWeekPlan(tPlan, strVersion, strApprover);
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
