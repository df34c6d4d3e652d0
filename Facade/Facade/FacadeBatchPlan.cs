/*
 * Exposes batch-plan lookups, a unit threshold check and batch-plan saving by running each call to
 * Business.BizBatchPlan in its own transaction. Every public method follows the same sequence. It
 * creates a DATran for the instance name captured at construction and binds a fresh BizBatchPlan
 * to it. It then makes the one business call, commits, and closes the transaction in finally; on
 * any failure it rolls back and rethrows. No transaction or result is carried from one call to the
 * next, so callers cannot group several of these operations into one atomic unit.
 */
using System;
using System.Data;

namespace Facade
{
    public class FacadeBatchPlan
    {
        /// <summary>
        /// Replaced by every public method with an object bound to that method's own transaction;
        /// after the method returns it still points at a business object whose transaction has been
        /// closed, and nothing in this class reads it between calls.
        /// </summary>
        Business.BizBatchPlan bizBatchPlan;
        /// <summary>
        /// Copied from Instances.CurInstance once in the constructor, so if CurInstance changes
        /// later this facade keeps using the database instance that was current when it was
        /// created.
        /// </summary>
        string strInstanceName;

        public FacadeBatchPlan()
        {
            this.strInstanceName = Instances.CurInstance;
        }

        /// <summary>
        /// 得到生产线编号
        /// </summary>
        /// <returns></returns>
        public DataTable GetUnits()
        {
            DataTable table;

            // Created outside the try, so a failure to obtain the transaction propagates unchanged
            // and neither Rollback nor Close is attempted.
            AutoDA.DATran ctran = DATranFactory.Create(this.strInstanceName);
            this.bizBatchPlan = new Business.BizBatchPlan(ctran);
            try
            {
                table = this.bizBatchPlan.GetUnits();

                // Commits even though this is a read, which ends the transaction before Close runs
                // in the finally block.
                ctran.Commit();
            }
            catch (Exception Ex)
            {
                // Rolled back before Close in finally runs; if Rollback itself throws, that
                // exception replaces the original one, and Close still runs.
                ctran.Rollback();
                // Only the message survives the rethrow: the original exception type, inner
                // exception and stack trace are not passed on, so callers can only tell errors
                // apart by their text.
                throw new Exception(Ex.Message);
            }
            finally
            {
                // Runs on both paths, after Commit or after Rollback, so each call releases its
                // transaction before it returns or throws.
                ctran.Close();
            }

            return table;
        }

        /// <summary>
        /// 检查生产线是否在阈值内
        /// </summary>
        /// <returns></returns>
        public bool CheckUnitThreshold(string UnitId,int Threshold)
        {
            // The initial false is never returned on failure, because the catch rethrows; a false
            // result therefore always comes from BizBatchPlan.CheckUnitThreshold itself.
            bool result = false;

            AutoDA.DATran ctran = DATranFactory.Create(this.strInstanceName);
            this.bizBatchPlan = new Business.BizBatchPlan(ctran);
            try
            {
                result = this.bizBatchPlan.CheckUnitThreshold(UnitId, Threshold);

                ctran.Commit();
            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();
            }

            return result;
        }

        /// <summary>
        /// 得到车身
        /// </summary>
        /// <returns></returns>
        public DataTable GetShopInfo()
        {
            DataTable table;

            AutoDA.DATran ctran = DATranFactory.Create(this.strInstanceName);
            this.bizBatchPlan = new Business.BizBatchPlan(ctran);
            try
            {
                table = this.bizBatchPlan.GetShopInfo();

                ctran.Commit();
            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();
            }
            return table;
        }

        /// <summary>
        /// 生产线生产能力
        /// </summary>
        /// <returns></returns>
        public DataTable GetModelCapacity()
        {
            DataTable table;

            AutoDA.DATran ctran = DATranFactory.Create(this.strInstanceName);
            this.bizBatchPlan = new Business.BizBatchPlan(ctran);
            try
            {
                table = this.bizBatchPlan.GetModelCapacity();

                ctran.Commit();
            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();
            }
            return table;
        }

        /// <summary>
        /// 生产比例
        /// </summary>
        /// <returns></returns>
        public DataTable GetModelProportion()
        {
            DataTable table;

            AutoDA.DATran ctran = DATranFactory.Create(this.strInstanceName);
            this.bizBatchPlan = new Business.BizBatchPlan(ctran);
            try
            {
                table = this.bizBatchPlan.GetModelProportion();

                ctran.Commit();
            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();
            }
            return table;
        }


        /// <summary>
        /// 得到产品间隔
        /// </summary>
        /// <returns></returns>
        public DataTable GetProductInterval()
        {
            DataTable table;

            AutoDA.DATran ctran = DATranFactory.Create(this.strInstanceName);
            this.bizBatchPlan = new Business.BizBatchPlan(ctran);
            try
            {
                table = this.bizBatchPlan.GetProductInterval();

                ctran.Commit();
            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();
            }
            return table;
        }

        /// <summary>
        /// 得到优化参数
        /// </summary>
        /// <returns></returns>
        public DataTable GetOptimizationParam()
        {
            DataTable table;
            AutoDA.DATran ctran = DATranFactory.Create(this.strInstanceName);
            this.bizBatchPlan = new Business.BizBatchPlan(ctran);
            try
            {
                table = this.bizBatchPlan.GetOptimizationParam();

                ctran.Commit();
            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();
            }
            return table;
        }

        /// <summary>
        /// 查询批次计划
        /// </summary>
        public DataTable GetBatchPlan(int planID,string planName)
        {
            DataTable result;
            AutoDA.DATran ctran = DATranFactory.Create(this.strInstanceName);
            this.bizBatchPlan = new Business.BizBatchPlan(ctran);
            try
            {
                // Both filters are forwarded unchanged; how planID and planName combine to select
                // rows is decided inside BizBatchPlan.
                result = this.bizBatchPlan.GetBatchPlan(planID, planName);

                ctran.Commit();
            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();
            }

            return result;
        }

        /// <summary>
        /// 查询批次计划版本
        /// </summary>
        public DataTable GetVersions(DateTime starttime)
        {
            DataTable result;
            AutoDA.DATran ctran = DATranFactory.Create(this.strInstanceName);
            this.bizBatchPlan = new Business.BizBatchPlan(ctran);
            try
            {
                // The start time is forwarded as is, and the versions table is returned only after
                // the transaction has committed.
                result = this.bizBatchPlan.GetVersions(starttime);

                ctran.Commit();
            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();
            }

            return result;
        }

        /// <summary>
        /// 保存批次计划
        /// </summary>
        public int insertBatchPlan(DataTable batchPlan,int planID)
        {
            int result;

            AutoDA.DATran ctran = DATranFactory.Create(this.strInstanceName);
            this.bizBatchPlan = new Business.BizBatchPlan(ctran);
            try
            {
                // The whole table and the plan id go to the business layer in a single
                // transaction, so a failure part-way rolls back whatever this call wrote through
                // ctran; the returned number comes straight from BizBatchPlan.insertBatchPlan.
                result = this.bizBatchPlan.insertBatchPlan(batchPlan, planID);

                ctran.Commit();
            }
            catch (Exception Ex)
            {
                ctran.Rollback();
                throw new Exception(Ex.Message);
            }
            finally
            {
                ctran.Close();
            }

            return result;
        }
    }
}
