using System;
using System.Resources;
using System.Text;

namespace InverterConfig.Core.Utils
{
    /// <summary>
    /// Provides implementation for enums localization using resources names convention.
    /// </summary>
    /// <remarks>
    /// Requires resources entries in form of:<br/>
    /// EnumTypeName_EnumName=VALUE<br/>
    /// Such as:<br/>
    /// <br/>
    /// FileConfiguration_MemoryFull=Memory Full<br/>
    /// DebuggingModes_None=None<br/>
    /// DebuggingModes_Basic=Basic<br/>
    /// DebuggingModes_Medium=Medium<br/>
    /// </remarks>
    public static class EnumsLocalizer
    {
        public static string GetDisplayName(this Enum e, Type enumResourceType)
        {
            ResourceManager resourceManager = new ResourceManager(enumResourceType);
            string name = resourceManager.GetString(e.GetType().Name + "_" + e);
            if (!string.IsNullOrWhiteSpace(name))
            {
                return name;
            }

            return string.Format("[[{0}]]", e);
        }
    }
}
