/*
 * Wraps five business operations on BizFactoryWorkDay, each run as its own unit of work. Every
 * method opens a transaction for the instance captured at construction, builds a new
 * BizFactoryWorkDay over it, calls the matching business method, commits and returns true. On any
 * exception it rolls back and rethrows a plain Exception carrying only the message, and once the
 * transaction exists it is closed in every path. A false result is never returned, so failure
 * shows only as the exception.
 */
using System;
using Business;

namespace Facade
{
    public class FacadeFactoryWorkDay
    {
        #region ±äÁż¶¨Ňĺ
        /// <summary>
        /// Snapshot of Instances.CurInstance taken by the constructor; set the current instance
        /// before creating this facade.
        /// </summary>
        private string instanceName;
        /// <summary>
        /// Replaced on every call, so it only refers to the helper bound to the latest call's
        /// transaction.
        /// </summary>
        private BizFactoryWorkDay bizFactoryWorkDay;
        #endregion

        #region FacadeFactoryWorkDay ąąÔěşŻĘý
        /// <summary>
        /// ąŻÄÜŁşąąÔěşŻĘý
        /// </summary>
		public FacadeFactoryWorkDay()
		{
            this.instanceName = Facade.Instances.CurInstance;
		}
		#endregion

        #region+CreateWorkDay:ÉúłÉ˛ú˝ŤµÄą¤×÷ČŐŔúŁ¬ĚáĹą30ĚěŁ»
        /// <summary>
        /// CreateWorkDay :ÉúłÉ˛ú˝ŤµÄą¤×÷ČŐŔúŁ¬ĚáĹą30ĚěŁ»
        /// </summary>
        /// <param name="strYYYYMM">ÄęÔÂŁ¬strYYYYMM is the workday</param>
        public bool CreateFactoryWorkDay(string strYYYYMM, string strDepartment, string strProcess, string strTeam, string strShift)
        {
            // Creation sits before the try, so if it throws, no rollback or close is attempted.
            AutoDA.DATran DATran = DATranFactory.Create(this.instanceName);
            bizFactoryWorkDay = new BizFactoryWorkDay(DATran);
            try
            {
                bizFactoryWorkDay.CreateFactoryWorkDay(strYYYYMM, strDepartment, strProcess, strTeam, strShift);
                // Commit must follow the business call inside the try; if the business call
                // throws, nothing it wrote is committed.
                DATran.Commit();
                return true;
            }
            catch (Exception err)
            {
                DATran.Rollback();
                // Only the message survives; the original exception type and stack trace are not
                // attached to the new exception.
                throw new Exception(err.Message);
            }
            finally
            {
                DATran.Close();
            }
        }
        #endregion

        #region+UpdateWorkDay:¸üĐÂą¤×÷ČŐŔú±íŁ¨ICM_FACTORIES_CALENDAR_T_0ŁŠ
        /// <summary>
        /// UpdateWorkDay:¸üĐÂą¤×÷ČŐŔú±íŁ¨ICM_FACTORIES_CALENDAR_T_0ŁŠ
        /// </summary>
        /// <param name="strYYYYMM">ÄęÔÂŁ¬strYYYYMM is the workday</param>
        public bool UpdateFactoryWorkDay(string strYYYYMM, string strDay, string strDepartment, string strProcess, string strTeam, string strShift)
        {
            AutoDA.DATran DATran = DATranFactory.Create(this.instanceName);
            bizFactoryWorkDay = new BizFactoryWorkDay(DATran);
            try
            {
                bizFactoryWorkDay.UpdateFactoryWorkDay(strYYYYMM, strDay, strDepartment, strProcess, strTeam, strShift);
                DATran.Commit();
                return true;
            }
            catch (Exception err)
            {
                DATran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                DATran.Close();
            }
        }
        #endregion

        #region+ReleaseDemand:ąăˇ˘ËůÓĐł§¶©µ¥µ˝¶©µĄÁż±íŁ¨SCM_DEMAND_OP_ORIGINAL_0Ł©
        /// <summary>
        /// ąăˇ˘ËůÓĐł§¶©µ¥µ˝¶©µĄÁż±íŁ¨SCM_DEMAND_OP_ORIGINAL_0Ł©
        /// </summary>
        public bool ReleaseDemand(string DEMAND_ID, string MATERIAL_ID, string QUANTITY
            , string DELIVERY_START_MIN, string DELIVERY_END_MAX, string NON_DELIVERY_COST)
        {
            AutoDA.DATran DATran = DATranFactory.Create(this.instanceName);
            bizFactoryWorkDay = new BizFactoryWorkDay(DATran);
            try
            {
                // Arguments, including the quantity and delivery bounds, are passed through as
                // strings with no conversion or checking here.
                bizFactoryWorkDay.ReleaseDemand(DEMAND_ID, MATERIAL_ID, QUANTITY, DELIVERY_START_MIN, DELIVERY_END_MAX, NON_DELIVERY_COST);
                DATran.Commit();
                return true;
            }
            catch (Exception err)
            {
                DATran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                DATran.Close();
            }
        }
        #endregion

        #region +DeleteDemand:ÉľłýSCM_DEMAND_OP_ORIGINAL_0ËůÓĐĐĹĎ˘Í¨ÍŁ
        /// <summary>
        /// ÉľłýSCM_DEMAND_OP_ORIGINAL_0ËůÓĐĐĹĎ˘Í¨ÍŁ
        /// </summary>
        public bool DeleteDemand()
        {
            AutoDA.DATran DATran = DATranFactory.Create(this.instanceName);
            bizFactoryWorkDay = new BizFactoryWorkDay(DATran);
            try
            {
                // Takes no arguments, so what the business layer removes is decided entirely
                // there, in one committed step.
                bizFactoryWorkDay.DeleteDemand();
                DATran.Commit();
                return true;
            }
            catch (Exception err)
            {
                DATran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                DATran.Close();
            }
        }
        #endregion

        public bool GetOrder()
        {
            AutoDA.DATran DATran = DATranFactory.Create(this.instanceName);
            bizFactoryWorkDay = new BizFactoryWorkDay(DATran);
            try
            {
                // Despite the read-like name, the call is followed by a commit and its outcome is
                // reported only as true.
                bizFactoryWorkDay.GetOrder();
                DATran.Commit();
                return true;
            }
            catch (Exception err)
            {
                DATran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                DATran.Close();
            }
        }
    }
}
