/*
 * Holds one shared current instance name in a static field; each facade constructor reads it once
 * to choose its data source.
 */
namespace Facade
{
    /// <summary>
    /// ŔŕÖ¸¶¨µ±Ç°ÊµŔý
    /// </summary>
    public class Instances
    {
        private static string _curInstance = "";
        public static string CurInstance
        {
            get
            {
                return Instances._curInstance;
            }
            set
            {
                Instances._curInstance = value;
            }
        }
    }
}
