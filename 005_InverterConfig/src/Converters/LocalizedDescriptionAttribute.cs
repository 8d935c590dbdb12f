using System;
using System.ComponentModel;
using System.Resources;

namespace InverterConfig.Converters
{
    /// <summary>
    /// Description of an enum member taken from a resource class, so it follows the UI language.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private readonly ResourceManager resourceManager;
        private readonly string resourceKey;

        public LocalizedDescriptionAttribute(string resourceKey, Type resourceType)
        {
            this.resourceManager = new ResourceManager(resourceType);
            this.resourceKey = resourceKey;
        }

        public override string Description
        {
            get { return this.resourceManager.GetString(this.resourceKey) ?? this.resourceKey; }
        }
    }
}
