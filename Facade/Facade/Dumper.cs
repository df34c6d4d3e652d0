using System.Linq;
using Ixdalin.Security.Sdk.Dtos;

namespace Facade
{
    /// <summary>
    /// Writes SDK objects to the facade's log.
    /// </summary>
    public static class Dumper
    {
        private static readonly ServiceStack.Logging.ILog Log = ServiceStack.Logging.LogManager.GetLogger(typeof(SessionManagerFacade));

        /// <summary>
        /// Logs the level's number and name, then each permission it grants.
        /// </summary>
        public static void DumpAuthorities(AuthorityLevel authorityLevel)
        {
            var granted = typeof(AuthorityLevel).GetProperties()
                .Where(p => p.PropertyType == typeof(bool) && (bool)p.GetValue(authorityLevel))
                .Select(p => p.Name);
            Log.Info($"Authority level {authorityLevel.LevelNumber} ({authorityLevel.Name}) grants: {string.Join(", ", granted)}");
        }
    }
}
