/*
 * Loads one employee's favourite settings with a single stored procedure in the constructor and
 * keeps the DataSet. Each getter reads one setting by column position from the first row of the
 * first table. Every getter returns null when that table has no rows; otherwise it passes "" as
 * the fallback to TableFields.GetStringValue.
 */
using System.Data;
using System.Data.SqlClient;
using Zallaro.Flower.Common.Database;
using Zallaro.Flower.Common;
using Zallaro.Flower.Common.Language;
namespace Zallaro.Flower.Facade
{
	public class ProfileFacade
	{
        private System.Data.DataSet m_datasetFavorite = null;
        private const string SP_PROFILE_FAVORITE = "sp_Profile_GetFavorite";
        /// <summary>
        /// The ordinals 0–4 are used as column indexes, so this order must match the procedure's
        /// result columns. Reordering changes which column each getter reads.
        /// </summary>
        private enum Favorite {ShowPreview,ContinueApprove,AgentApprove,EntryModule,MailContinueApprove };
		/// <summary>
		/// The query runs only here, so every getter reads a snapshot taken at construction time.
		/// </summary>
		public ProfileFacade(string p_strEmployeeIdentifier)
		{
            Connection conn = new Connection(DatabaseType.AccessGTSDB);   //SQL Table
            SqlParameter[] parameters =  {
                                            new SqlParameter("@p_strEmployeeIdentifier", SqlDbType.VarChar)
                                         };
            parameters[0].Direction = ParameterDirection.Input;
            parameters[0].Value = p_strEmployeeIdentifier;
            m_datasetFavorite = conn.ExecuteStoreProcedure(SP_PROFILE_FAVORITE,
                                                              parameters
                                                               );
		}
		
        public string IsShowPreview()
        {
           // Assumes the result has at least one table; an empty Tables collection makes this
           // index throw.
           if (m_datasetFavorite.Tables[0].Rows.Count > 0)
              return TableFields.GetStringValue(m_datasetFavorite.Tables[0].Rows[0][(int)Favorite.ShowPreview], "");
           return null;
        }

        public string IsContinueApprove()
        {
            if (m_datasetFavorite.Tables[0].Rows.Count > 0)
                return TableFields.GetStringValue(m_datasetFavorite.Tables[0].Rows[0][(int)Favorite.ContinueApprove], "");
            return null;
        }

        public string IsAgentApprove()
        {
            if (m_datasetFavorite.Tables[0].Rows.Count > 0)
                return TableFields.GetStringValue(m_datasetFavorite.Tables[0].Rows[0][(int)Favorite.AgentApprove], "");
            return null;
        }

        public string EntryModule()
        {
            if (m_datasetFavorite.Tables[0].Rows.Count > 0)
                return TableFields.GetStringValue(m_datasetFavorite.Tables[0].Rows[0][(int)Favorite.EntryModule], "");
            return null;
        }

        public string MailContinueApprove()
        {
            if (m_datasetFavorite.Tables[0].Rows.Count > 0)
                return TableFields.GetStringValue(m_datasetFavorite.Tables[0].Rows[0][(int)Favorite.MailContinueApprove], "");
            return null;
        }
	}
}
