/*
 * Passes monthly planning requests from callers to Business.BizMonthPlan, one transaction per
 * call. Reads return DataTables for versions, vehicle types, vehicle periods, day capacity,
 * climbings, requirements, and month, brand, shop and predicted plans, while writes take a
 * DataTable or key values and return the business layer's integer result. Every method opens a
 * transaction for the instance captured at construction, builds a new BizMonthPlan on it and
 * commits after the call. On failure it rolls back and rethrows a plain Exception holding only the
 * message, and it closes the transaction in finally. No state carries over between calls except
 * the instance name.
 */
using System;
using System.Data;
using Business;

namespace Facade
{
    public class FacadeMonthPlan
    {
		#region ±äÁż¶¨Ňĺ
		/// <summary>
		/// Set once from Instances.CurInstance in the constructor and reused by every call to pick
		/// the data source.
		/// </summary>
		private string strInstanceName;
		/// <summary>
		/// Reassigned at the start of each method, so between calls it still holds the helper whose
		/// transaction has already been closed.
		/// </summary>
		private Business.BizMonthPlan bizMonthPlan;
		#endregion
		#region FacadeMonthPlan ąąÔěşŻĘý
        /// <summary>
        /// Reads Instances.CurInstance now, so switching the current instance later needs a new
        /// FacadeMonthPlan.
        /// </summary>
        public FacadeMonthPlan()
		{
            this.strInstanceName = Facade.Instances.CurInstance;
		}
		#endregion
		#region +GetVersions:»ńČˇżÉŃˇÔńµÄ°ć±ľ
		/// <summary>
		/// Lists versions for the plan month given by tPlan; SetVersion records a chosen version
		/// over a start and end range.
		/// </summary>
		public DataTable GetVersions(DateTime tPlan)
        {
            DataTable dt;
            // The transaction is created before try, so a failure to create it escapes without
            // rollback and without the finally close.
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizMonthPlan = new Business.BizMonthPlan(DATran);
            try
            {
                dt = this.bizMonthPlan.GetVersions(tPlan);
                // Committing after a read keeps every method in this class on the same commit,
                // rollback and close sequence.
                DATran.Commit();
                return dt;
            }
            catch (Exception ex)
            {
                // Rollback runs before the rethrow so that nothing from the failed call is
                // committed.
                DATran.Rollback();
                // Only the message is kept; the new exception carries no inner exception or
                // original stack trace.
                throw new Exception(ex.Message);
            }
            finally
            {
                // Close runs on success and failure alike, after commit or rollback, because it
                // sits in finally.
                DATran.Close();
            }
        }
        #endregion
        #region +SetVersion:ÉčÖĂżÉŃˇÔńµÄ°ć±ľ
        public int SetVersion(DateTime tStart, DateTime tEnd, string strVersion, string strPlanner, string strComment)
        {
            int result = 0;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizMonthPlan = new Business.BizMonthPlan(DATran);
            try
            {
                // The start and end dates, version, planner and comment go to the business layer
                // as one committed change, and its integer result is returned as is.
                result = this.bizMonthPlan.SetVersion(tStart, tEnd, strVersion, strPlanner, strComment);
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
        #region +GetPlanID:˛éŃŻÄłŇ»ÔÂ¶ÔÓ¦ÓĐĐ§°ć±ľŁşŰČ°Ń¶ĄŠ
        public int GetPlanID(int nType, DateTime tPlan, string strVersion)
        {
            // The -1 start value is overwritten by the business result before any return, since a
            // failure leaves by the rethrow instead.
            int result = -1;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizMonthPlan = new Business.BizMonthPlan(DATran);
            try
            {
                // nType, tPlan and strVersion are handed over untouched; how they select a plan is
                // decided in BizMonthPlan.
                result = this.bizMonthPlan.GetPlanID(nType, tPlan, strVersion);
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
        #region +GetVehTypes:»ńČĄĺĄżÚł
        public DataTable GetVehTypes()
        {
            DataTable dt;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizMonthPlan = new Business.BizMonthPlan(DATran);
            try
            {
                // Takes no filter, so whatever set the business layer returns is passed on in
                // full.
                dt = this.bizMonthPlan.GetVehTypes();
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
        #region +GetRequiredVeh:»ńČĄŇ»¶¨»ň¶ÔÔ¤˛â¸ř±¦Âí˛˙ł˝ÄłŇ»ĐÔÖĘąşŇ»
        public DataTable GetRequiredVeh(DateTime tBegin, DateTime tEnd)
        {
            DataTable dt;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizMonthPlan = new Business.BizMonthPlan(DATran);
            try
            {
                // The begin and end dates are passed through without checking that tBegin precedes
                // tEnd.
                dt = this.bizMonthPlan.GetRequiredVeh(tBegin, tEnd);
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
        #region +GetVehPeriod:»ńČˇŇ»¶¨»ň¶ÔÔ¤˛â¸ř±¦Âí˛˙ł˝ÉúˇłĐčĽóŇ»ĐÔÖĘąşŇ»
        public DataTable GetVehPeriod(string strVehType, DateTime tBegin, DateTime tEnd)
        {
            DataTable dt;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizMonthPlan = new Business.BizMonthPlan(DATran);
            try
            {
                // Adds a vehicle type filter to the same begin and end range that GetRequiredVeh
                // takes.
                dt = this.bizMonthPlan.GetVehPeriod(strVehType, tBegin, tEnd);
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
        #region +SetVehPeriod:¸üĐÂŔŕą¤×÷Ęéą涨ÓÚ¸¶ĽäÁěÄłŇ»ĽĆ»®ÔÂŔŕą¤×÷ĘéĽ°ąşŇ»
        public int SetVehPeriod(DateTime tDate, System.Data.DataTable dtVehPeriod)
		{
			int result = 0;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizMonthPlan = new Business.BizMonthPlan(DATran);
            try
			{
				// The whole table is saved under one transaction, so a failure partway through
				// rolls back every row written by this call.
				result = this.bizMonthPlan.SetVehPeriod(tDate, dtVehPeriod);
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
        #region +GetDayCapacity:»ńČˇĂż¸öÄÜÁ¦ĽĆ»®
        public DataTable GetDayCapacity()
        {
            DataTable dt;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizMonthPlan = new Business.BizMonthPlan(DATran);
            try
            {
                // Read counterpart of SetDayCapacity, with no parameters and a fresh transaction
                // that is committed even though data is only fetched.
                dt = this.bizMonthPlan.GetDayCapacity();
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
        #region +SetDayCapacity:¸üĐÂĂż¸öÄÜÁ¦ĽĆ»®
        public int SetDayCapacity(DataTable dtDayCapacity)
		{
			int result = 0;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizMonthPlan = new Business.BizMonthPlan(DATran);
            try
			{
				// The caller's table is passed by reference, so any changes the business layer
				// makes to it are visible to the caller afterwards.
				result = this.bizMonthPlan.SetDayCapacity(dtDayCapacity);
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
        #region +GetClimbings:»ńČˇżŞą¤Ę±ĽäĽ°´ÎŇ»˛Ő
        public DataTable GetClimbings()
		{
			DataTable dt;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizMonthPlan = new Business.BizMonthPlan(DATran);
            try
            {
                // Like the other parameterless reads here, it opens and closes a whole transaction
                // for a single fetch.
                dt = this.bizMonthPlan.GetClimbings();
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
        #region +SetClimbings:¸üĐÂżŞą¤Ę±ĽäĽ°´ÎŇ»˛Ő
        public int SetClimbings(DataTable dtClimbings)
		{
			int result = 0;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizMonthPlan = new Business.BizMonthPlan(DATran);
            try
			{
				// Saves the edited climbings table in one commit and returns the business layer's
				// integer unchanged.
				result = this.bizMonthPlan.SetClimbings(dtClimbings);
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

        #region +GetRequirement :»ńČˇ°´żŞą¤ĐčĽóŇ»˛ő
        public DataTable GetRequirement(DateTime tPlan)
        {
            DataTable dt;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizMonthPlan = new Business.BizMonthPlan(DATran);
            try
            {
                // The requirement data is chosen by the single plan date tPlan; SetRequirement
                // takes the same date when saving.
                dt = this.bizMonthPlan.GetRequirement(tPlan);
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
        #region +SetRequirement :¸üĐÂżŞą¤ĐčĽóŇ»˛Ő
        public int SetRequirement(DateTime tPlan, DataTable dtReq)
        {
            int result = 0;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizMonthPlan = new Business.BizMonthPlan(DATran);
            try
            {
                // Date and table are written in one transaction, so either all of the business
                // layer's changes commit or none do.
                result = this.bizMonthPlan.SetRequirement(tPlan, dtReq);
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
        #region +QueryMonthFuturePlan :»ńČĄÂŇÔ¤˛âÔÚ˝ą˛úÁż
        public DataTable QueryMonthFuturePlan(DateTime indate)
        {
            DataTable dt;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizMonthPlan = new Business.BizMonthPlan(DATran);
            try
            {
                // indate is forwarded as the only selector; no date normalisation happens at this
                // layer.
                dt = this.bizMonthPlan.QueryMonthFuturePlan(indate);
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
        #region +QueryMonthTypePlan:ĽĆËăÔÂąíµÄłµŔŕĐÍ
        public DataTable QueryMonthTypePlan(DateTime indate)
        {
            DataTable dt;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizMonthPlan = new Business.BizMonthPlan(DATran);
            try
            {
                // Same shape as QueryMonthFuturePlan, with one date in and one table out, but
                // routed to a different business query.
                dt = this.bizMonthPlan.QueryMonthTypePlan(indate);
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
        #region +GetMonthPlan:»ńČˇ°´łµĽäŇ»˛ő
		public DataTable GetMonthPlan(int nPlanID, string strShop)
        {
            DataTable dt;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizMonthPlan = new Business.BizMonthPlan(DATran);
            try
            {
                // Routes to BizMonthPlan.GetMonthPlanPlan, not a method named GetMonthPlan, so
                // search for that name when tracing this call.
                dt = this.bizMonthPlan.GetMonthPlanPlan(nPlanID,strShop);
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
        #region +SetMonthPlan:¸üĐÂ°´łµĽäŇ»˛ő
		/// <summary>
		/// Write counterpart of GetMonthPlan; both take the plan ID and the shop in the same order.
		/// </summary>
		public int SetMonthPlan(int nPlanID, string strShop, DateTime tPlan, DataTable dtPlan)
        {
            int result = 0;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizMonthPlan = new Business.BizMonthPlan(DATran);
            try
            {
                // Passes plan ID, shop, date and table in that order; the business layer's integer
                // is returned only after the commit succeeds.
                result = this.bizMonthPlan.SetMonthPlan(nPlanID,strShop,tPlan, dtPlan);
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
        #region +GetBrandPlan
		public DataTable GetBrandPlan(int nPlanID)
        {
            DataTable dt;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizMonthPlan = new Business.BizMonthPlan(DATran);
            try
            {
                // Selects by plan ID alone, unlike GetMonthPlan and GetShopPlan, which also take a
                // shop.
                dt = this.bizMonthPlan.GetBrandPlan(nPlanID);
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

        #region +GetShopPlan :»ńČˇÔÂąíÖĐµÄł§°ĺÁż
        public DataTable GetShopPlan(string strShop, int nPlanID)
        {
            DataTable dt;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizMonthPlan = new Business.BizMonthPlan(DATran);
            try
            {
               // Argument order is shop then plan ID, the reverse of GetMonthPlan, and is kept as
               // is in the business call.
               dt = this.bizMonthPlan.GetShopPlan(strShop,nPlanID);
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

        /// <summary>
        /// Reads the predicted plan for one plan ID in its own committed transaction.
        /// </summary>
        public DataTable GetPredictPlan(int nPlanID)
        {
            DataTable dt;
            AutoDA.DATran DATran = DATranFactory.Create(this.strInstanceName);
            bizMonthPlan = new Business.BizMonthPlan(DATran);
            try
            {
                // The business method called is GetFuturePlan, so the public name and the business
                // name differ here.
                dt = this.bizMonthPlan.GetFuturePlan(nPlanID);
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
    }
}
