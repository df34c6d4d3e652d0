/*
 * Exposes day-plan queries and approval actions by wrapping each call to Business.BizDayPlan in
 * its own database transaction. Every public method except SetDayPlanDetail follows one pattern.
 * It opens a DATran for the instance name captured at construction, builds a fresh BizDayPlan on
 * it, calls the matching business method with the arguments unchanged, commits and returns the
 * result. On any exception inside the try, the transaction is rolled back and a new Exception
 * carrying only the original message is thrown. Once the try is entered, the transaction is closed
 * on every path. Calls share no transaction or result; only the instance name and the latest
 * BizDayPlan persist in fields.
 */
using System;

using AutoDA;

namespace Facade
{
    /// <summary>
    /// Holds no open connection between calls, so one instance can serve any number of calls, each
    /// opening and closing its own transaction.
    /// </summary>
    public class FacadeDayPlan
    {
        #region 私有变量
        /// <summary>
        /// Overwritten at the start of every method with a BizDayPlan bound to that call's
        /// transaction, so after a call returns it refers to an object whose transaction is already
        /// closed; use it only inside the method that set it.
        /// </summary>
        private Business.BizDayPlan bizDayPlan;
        /// <summary>
        /// Set once in the constructor and used by every method to choose the database instance
        /// passed to DATranFactory.Create.
        /// </summary>
        String strInstanceName;
        #endregion

        #region 构造函数
        public FacadeDayPlan()
        {
            // Reads Instances.CurInstance once; because strings are immutable, later changes to
            // the current instance do not affect a facade already built, so create a new facade
            // after switching instances.
            this.strInstanceName = Instances.CurInstance;
        }
        #endregion

        #region 调产前准备需要分析出各相关参数
        /// <summary>
        /// 根据计划类型获取相关参数
        /// </summary>
        /// <param name="nPlanType">详细计划类型（0--周计划，1--月计划）</param>
        /// <returns>此详细计划类型对应的数据表</returns>
        public System.Data.DataTable GetDayPlan(System.DateTime tPlan, int nPlanType)
        {
            System.Data.DataTable dt;
            // Create and the BizDayPlan constructor run before the try block, so an exception from
            // either reaches the caller in its original type rather than wrapped, and the rollback
            // and close below do not run for it.
            DATran tran = DATranFactory.Create(strInstanceName); ;
            bizDayPlan = new Business.BizDayPlan(tran);
            try
            {
                // tPlan and nPlanType are forwarded as given; no range check on the plan type is
                // made at this layer.
                dt = bizDayPlan.GetDayPlan(tPlan, nPlanType);
                // Commits even though the call only reads, so the transaction is ended explicitly
                // before Close; if Commit itself throws, the catch below rolls back and wraps that
                // error as well.
                tran.Commit();
                // The returned table is fixed here, but the finally block still runs Close before
                // the caller receives it.
                return dt;
            }
            catch (System.Exception err)
            {
                // Undoes whatever the business call did in this transaction; if Rollback throws,
                // its exception replaces the original one and the wrap on the next line is
                // skipped, though Close still runs.
                tran.Rollback();
                // Only the message survives: the new Exception drops the original type, stack
                // trace and inner exception, so callers cannot tell failure kinds apart by catch
                // clause.
                throw new Exception(err.Message);
            }
            finally
            {
                // Runs after both the commit path and the rollback path, so the transaction is
                // released whether the call returned or threw.
                tran.Close();
            }
        }

        /// <summary>
        /// 按照查询条件查询关键件信息
        /// </summary>
        /// <param name="startTime">查询开始时间</param>
        /// <returns>关键件的分析数据</returns>
        public System.Data.DataTable GetKeyPlan(System.DateTime startTime)
        {
            System.Data.DataTable dt;
            DATran tran = DATranFactory.Create(strInstanceName); ;
            bizDayPlan = new Business.BizDayPlan(tran);
            try
            {
                // Only a start time is forwarded; the facade adds no end bound of its own.
                dt = bizDayPlan.GetKeyPlan(startTime);
                tran.Commit();
                return dt;
            }
            catch (System.Exception err)
            {
                tran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                tran.Close();
            }
        }
        /// <summary>
        /// 按照方案号和线体获取方案中Floor的数据
        /// </summary>
        /// <param name="planID">方案号</param>
        /// <param name="lineCode">线体</param>
        /// <returns>按照方案号和线体获取的方案中Floor的数据</returns>
        public System.Data.DataTable GetFloorPlan(int planID,string lineCode)
        {
            System.Data.DataTable dt;
            DATran tran = DATranFactory.Create(strInstanceName);;
            bizDayPlan = new Business.BizDayPlan(tran);
            try
            {
                // planID and lineCode are not validated here, so a null or empty lineCode reaches
                // the business layer as it is.
                dt = bizDayPlan.GetFloorPlan(planID, lineCode);
                tran.Commit();
                return dt;
            }
            catch (System.Exception err)
            {
                tran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                tran.Close();
            }
        }
        /// <summary>
        /// 按照方案号和车间代码获取方案中DailyPlan的数据
        /// </summary>
        /// <param name="planID">方案号</param>
        /// <param name="shopCode">车间</param>
        /// <returns>按照方案号和车间获取的方案中DailyPlan的数据</returns>
        public System.Data.DataTable GetDailyPlan(int planID, string shopCode)
        {
            System.Data.DataTable dt;
            AutoDA.DATran tran = DATranFactory.Create(strInstanceName);;
            bizDayPlan = new Business.BizDayPlan(tran);
            try
            {
                // Same shape as GetFloorPlan but keyed by shop code; because each call opens its
                // own transaction, tables read in separate calls can reflect different moments in
                // the database.
                dt = bizDayPlan.GetDailyPlan(planID, shopCode);
                tran.Commit();
                return dt;
            }
            catch (System.Exception err)
            {
                tran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                tran.Close();
            }
        }

        /// <summary>
        /// 审核选中的某天的详细计划
        /// </summary>
        /// <param name="tPlan">计划日期</param>
        /// <param name="strVersion">版本号</param>
        /// <param name="strApprover">审核人</param>
        /// <returns>选中的某天的详细计划的审核状态</returns>
        public int ApproveDayPlan(System.DateTime tPlan, string strVersion, string strApprover)
        {
            // The initial 0 is never returned: the try block either returns the business result or
            // the catch throws.
            int iResult = 0;
            AutoDA.DATran tran = DATranFactory.Create(strInstanceName);;
            bizDayPlan = new Business.BizDayPlan(tran);
            try
            {
                // Whatever this business call changes is kept only if Commit succeeds; if the call
                // or Commit fails, the rollback undoes it and the caller gets an exception, never
                // a status code.
                iResult = bizDayPlan.ApproveDayPlan(tPlan, strVersion, strApprover);
                tran.Commit();
                return iResult;
            }
            catch (System.Exception err)
            {
                tran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                tran.Close();
            }
        }

        /// <summary>
        /// 否决选中的某天的详细计划
        /// </summary>
        /// <param name="tPlan">计划日期</param>
        /// <param name="strVersion">版本号</param>
        /// <param name="strApprover">审核人</param>
        /// <returns>选中的某天的详细计划的审核状态</returns>
        public int DenyDayPlan(System.DateTime tPlan, string strVersion, string strApprover)
        {
            // As in ApproveDayPlan, this default is overwritten or bypassed by an exception before
            // any return.
            int iResult = 0;
            AutoDA.DATran tran = DATranFactory.Create(strInstanceName);;
            bizDayPlan = new Business.BizDayPlan(tran);
            try
            {
                // Mirrors ApproveDayPlan with the same three arguments; the integer status is
                // BizDayPlan.DenyDayPlan's result unchanged, and its changes are committed or
                // rolled back as one unit.
                iResult = bizDayPlan.DenyDayPlan(tPlan, strVersion, strApprover);
                tran.Commit();
                return iResult;
            }
            catch (System.Exception err)
            {
                tran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                tran.Close();
            }
        }

        /// <summary>
        /// 根据车间代号查找车间基础信息（L3前缀、VIN前缀、车间名称等等）
        /// </summary>
        /// <param name="strShopCode">车间代号</param>
        /// <returns>查找到的车间基础信息</returns>
        public System.Data.DataTable GetShopInfo(string strShopCode)
        {
            System.Data.DataTable dt;
            AutoDA.DATran tran = DATranFactory.Create(strInstanceName);;
            bizDayPlan = new Business.BizDayPlan(tran);
            try
            {
                // The shop code is not checked for null or empty here; the table is whatever
                // BizDayPlan.GetShopInfo returns.
                dt = bizDayPlan.GetShopInfo(strShopCode);
                tran.Commit();
                return dt;
            }
            catch (System.Exception err)
            {
                tran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                tran.Close();
            }
        }

        /// <summary>
        /// 根据参数名称获取优化顺序参数表中的记录
        /// </summary>
        /// <param name="strParamName">参数名称</param>
        /// <returns>优化顺序参数表中记录</returns>
        public System.Data.DataTable GetOptimizationParam_C(string strParamName)
        {
            System.Data.DataTable dt;
            AutoDA.DATran tran = DATranFactory.Create(strInstanceName);;
            bizDayPlan = new Business.BizDayPlan(tran);
            try
            {
                // The parameter name is forwarded untouched, and the result comes back as a table
                // rather than a single value, so callers read the row they need themselves.
                dt = bizDayPlan.GetOptimizationParam_C(strParamName);
                tran.Commit();
                return dt;
            }
            catch (System.Exception err)
            {
                tran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                tran.Close();
            }
        }

        /// <summary>
        /// 根据车间代码获取相应的车间能力信息
        /// </summary>
        /// <param name="ShopCode">车间代码</param>
        /// <returns>车间能力信息</returns>
        public System.Data.DataTable GetModelCapacityByShopCode(string ShopCode)
        {
            System.Data.DataTable dt;
            AutoDA.DATran tran = DATranFactory.Create(strInstanceName);;
            bizDayPlan = new Business.BizDayPlan(tran);
            try
            {
                // Each call re-reads the capacity data in a new transaction; nothing is cached in
                // the facade between calls.
                dt = bizDayPlan.GetModelCapacityByShopCode(ShopCode);
                tran.Commit();
                return dt;
            }
            catch (System.Exception err)
            {
                tran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                tran.Close();
            }
        }

        /// <summary>
        /// 根据计划类型获取喷涂批次上限
        /// </summary>
        /// <param name="PlanType">计划类型</param>
        /// <returns>喷涂批次上限</returns>
        public System.Data.DataTable GetMaxAmountPerPaintBatch_CByPlanType(string PlanType)
        {
            System.Data.DataTable dt;
            AutoDA.DATran tran = DATranFactory.Create(strInstanceName);;
            bizDayPlan = new Business.BizDayPlan(tran);
            try
            {
                // PlanType is a string here, unlike the int nPlanType of GetDayPlan, and it is
                // forwarded without conversion, so callers must pass the text form that
                // BizDayPlan.GetMaxAmountPerPaintBatch_CByPlanType expects.
                dt = bizDayPlan.GetMaxAmountPerPaintBatch_CByPlanType(PlanType);
                tran.Commit();
                return dt;
            }
            catch (System.Exception err)
            {
                tran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                tran.Close();
            }
        }

        /// <summary>
        /// 取得喷涂批量相邻规则
        /// </summary>
        /// <param name="PlanType">计划类型，0-周计划，1-月计划</param>
        public System.Data.DataTable GetAdjacentOfPaint_CBySPlanType(string PlanType)
        {
            System.Data.DataTable dt;
            AutoDA.DATran tran = DATranFactory.Create(strInstanceName);
            bizDayPlan = new Business.BizDayPlan(tran);
            try
            {
                // Like GetMaxAmountPerPaintBatch_CByPlanType, this takes the plan type as a string
                // and passes it through without conversion.
                dt = bizDayPlan.GetAdjacentOfPaint_CBySPlanType(PlanType);
                tran.Commit();
                return dt;
            }
            catch (System.Exception err)
            {
                tran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                tran.Close();
            }
        }

        /// <summary>
        /// 获取具体的详细月计划
        /// </summary>
        /// <param name="nPlanID">详细计划方案号</param>
        /// <param name="strShopCode">车间代码</param>
        /// <returns>数据表</returns>
        public System.Data.DataTable GetDayPlanDetail(int nPlanID, string strShopCode)
        {
            System.Data.DataTable dt;
            AutoDA.DATran tran = DATranFactory.Create(strInstanceName);;
            bizDayPlan = new Business.BizDayPlan(tran);
            try
            {
                // Takes the same kind of arguments as GetDailyPlan but calls
                // BizDayPlan.GetDayPlanDetail instead, so the same plan ID and shop code can yield
                // a different table.
                dt = bizDayPlan.GetDayPlanDetail(nPlanID, strShopCode);
                tran.Commit();
                return dt;
            }
            catch (System.Exception err)
            {
                tran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                tran.Close();
            }
        }

        /// <summary>
        /// 获取车身号组成信息
        /// </summary>
        public System.Data.DataTable GetBodyNumber()
        {
            System.Data.DataTable dt;
            AutoDA.DATran tran = DATranFactory.Create(strInstanceName);;
            bizDayPlan = new Business.BizDayPlan(tran);
            try
            {
                // Takes no arguments, yet still opens, commits and closes a full transaction for
                // this single read.
                dt = bizDayPlan.GetBodyNumber();
                tran.Commit();
                return dt;
            }
            catch (System.Exception err)
            {
                tran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                tran.Close();
            }
        }

        /// <summary>
        /// 根据车型编码查询此编码下的车间相关信息：是否打中涂、中涂颜色数等
        /// </summary>
        /// <param name="p">车型编码</param>
        public System.Data.DataTable GetVehicleInfoByModel(string p)
        {
            System.Data.DataTable dt;
            AutoDA.DATran tran = DATranFactory.Create(strInstanceName);;
            bizDayPlan = new Business.BizDayPlan(tran);
            try
            {
                // The model code p is forwarded as given, and an empty or null value is not
                // intercepted here.
                dt = bizDayPlan.GetVehicleInfoByModel(p);
                tran.Commit();
                return dt;
            }
            catch (System.Exception err)
            {
                tran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                tran.Close();
            }
        }

        /// <summary>
        /// 返回配置配色字典对应关系
        /// </summary>
        public System.Data.DataTable GetConfigRelation()
        {
            System.Data.DataTable dt;
            AutoDA.DATran tran = DATranFactory.Create(strInstanceName);;
            bizDayPlan = new Business.BizDayPlan(tran);
            try
            {
                // Read fresh in its own transaction on every call; callers that need the relation
                // repeatedly should keep the returned table rather than call again.
                dt = bizDayPlan.GetConfigRelation();
                tran.Commit();
                return dt;
            }
            catch (System.Exception err)
            {
                tran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                tran.Close();
            }
        }

        public int SetDayPlanDetail()
        {
            int returnCode = 0;
            return returnCode;
        }

        /// <summary>
        /// 判断一个车型对应的品牌和系列
        /// </summary>
        /// <param name="p">车型</param>
        public System.Data.DataTable GetBrandAdnSeriesByModel(string p)
        {
            System.Data.DataTable dt;
            AutoDA.DATran tran = DATranFactory.Create(strInstanceName);;
            bizDayPlan = new Business.BizDayPlan(tran);
            try
            {
                // One call handles one model, so looking up many models in a loop opens and
                // commits one transaction per model.
                dt = bizDayPlan.GetBrandAdnSeriesByModel(p);
                tran.Commit();
                return dt;
            }
            catch (System.Exception err)
            {
                tran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                tran.Close();
            }
        }

        public System.Data.DataTable GetProductCalender(System.DateTime dtBegin, System.DateTime dtEnd)
        {
            System.Data.DataTable dt;
            AutoDA.DATran tran = DATranFactory.Create(strInstanceName);;
            bizDayPlan = new Business.BizDayPlan(tran);
            try
            {
                // The two dates are forwarded without checking that dtBegin precedes dtEnd, and
                // their time-of-day parts are passed as given.
                dt = bizDayPlan.GetProductCalender(dtBegin, dtEnd);
                tran.Commit();
                return dt;
            }
            catch (System.Exception err)
            {
                tran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                tran.Close();
            }
        }

        /// <summary>
        /// 取得焊装涂装上地板线信息
        /// </summary>
        public System.Data.DataTable GetGroundLineInfo()
        {
            System.Data.DataTable dt;
            AutoDA.DATran tran = DATranFactory.Create(strInstanceName);;
            bizDayPlan = new Business.BizDayPlan(tran);
            try
            {
                // Like the other argument-free lookups, this re-reads the data on each call; the
                // facade keeps no copy.
                dt = bizDayPlan.GetGroundLineInfo();
                tran.Commit();
                return dt;
            }
            catch (System.Exception err)
            {
                tran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                tran.Close();
            }
        }

        /// <summary>
        /// 取得焊装中可投入车型的编码
        /// </summary>
        public System.Data.DataTable GetWieldLineModel()
        {
            System.Data.DataTable dt;
            AutoDA.DATran tran = DATranFactory.Create(strInstanceName);;
            bizDayPlan = new Business.BizDayPlan(tran);
            try
            {
                // Re-read on each call in a new transaction, like GetGroundLineInfo.
                dt = bizDayPlan.GetWieldLineModel();
                tran.Commit();
                return dt;
            }
            catch (System.Exception err)
            {
                tran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                tran.Close();
            }
        }

        
        public System.Data.DataTable CreateVinCode(string p)
        {
            System.Data.DataTable dt;
            AutoDA.DATran tran = DATranFactory.Create(strInstanceName);
            bizDayPlan = new Business.BizDayPlan(tran);
            try
            {
                // Whatever this business call changes in the database is committed as one unit
                // before the table is returned, or rolled back as one unit if the call or Commit
                // throws; p is forwarded untouched.
                dt = bizDayPlan.CreateVinCode(p);
                tran.Commit();
                return dt;
            }
            catch (System.Exception err)
            {
                tran.Rollback();
                throw new Exception(err.Message);
            }
            finally
            {
                tran.Close();
            }            
        }
        #endregion
    }
}
