namespace Enumerations
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Base of the fixed catalogues (PanelCommands, PanelFeatures, PanelPies, PanelProtocols): each
    /// catalogue entry is a public static field of the subclass.
    /// </summary>
    public abstract class Enumeration
    {
        protected Enumeration()
        {
        }

        protected Enumeration(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; }

        /// <summary>
        /// The name given to the constructor, which need not be the name of the static field.
        /// </summary>
        public string Name { get; }

        public static IEnumerable<T> Enumerate<T>() where T : Enumeration
        {
            return typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)
                .Select(f => f.GetValue(null))
                .OfType<T>();
        }

        /// <summary>
        /// Null when no entry has that name.
        /// </summary>
        public static T FindByName<T>(string name) where T : Enumeration
        {
            return Enumerate<T>().FirstOrDefault(e => e.Name == name);
        }
    }
}
