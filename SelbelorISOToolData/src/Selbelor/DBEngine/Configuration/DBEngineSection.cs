/*
 * Configuration section carrying one providerName attribute, which DataBaseProvider passes to
 * DbProviderFactories. Values must be 1 to 60 characters, with no spaces or listed symbols. Once
 * any instance has produced its runtime object, setting the property throws.
 */
using System.Configuration;
using System.Security.Permissions;
namespace Selbelor.DBEngine.Configuration
{
    public sealed class DBEngineSection : ConfigurationSection
    {
        /// <summary>
        /// Static, so each new instance rebuilds this shared collection.
        /// </summary>
        private static ConfigurationPropertyCollection properties;
        /// <summary>
        /// Static: after GetRuntimeObject sets it, the setter throws on every instance.
        /// </summary>
        private static bool readOnly;
        private static readonly ConfigurationProperty providerName =
           new ConfigurationProperty("providerName", typeof(string), "SqlClient Data Provider", ConfigurationPropertyOptions.IsRequired);

        public DBEngineSection()
        {            
            properties = new ConfigurationPropertyCollection();
            properties.Add(providerName);
        }        

        protected override ConfigurationPropertyCollection Properties
        {
            get
            {
                return properties;
            }
        }

        private bool IsReadOnly
        {
            get
            {
                return readOnly;
            }
        }

        private void ThrowIfReadOnly(string propertyName)
        {
            if (IsReadOnly) throw new ConfigurationErrorsException("The property " + propertyName + " is read only.");
        }

        protected override object GetRuntimeObject()
        {
            // Flips the shared flag before returning, so all later assignments to ProviderName
            // fail.
            readOnly = true;
            return base.GetRuntimeObject();
        }

        /// <summary>
        /// Rejects values that are empty, longer than 60 characters, or contain a space or any of
        /// the listed symbols.
        /// </summary>
        [StringValidator(InvalidCharacters = " ~!@#$%^&*()[]{}/;'\"|\\",
            MinLength = 1, MaxLength = 60)]
        public string ProviderName
        {
            get
            {                
                return (string)this["providerName"];
            }
            set
            {                
                ThrowIfReadOnly("providerName");
                this["providerName"] = value;
            }
        }
    }
}
