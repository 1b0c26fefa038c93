/*
 * Holds the multi-configuration settings that the dialog reads and writes: the configuration type,
 * two switch assignments chosen from AllowedValues, three configuration names, the connection
 * state and the active configuration.
 */
using System.Collections.Generic;

using ArchitectureLayer.Architecture;

using ATV71Dtm.Drive.DeviceServices.Common.Tools.ConfigurationTools;

namespace ATV71MultiConfiguration
{
    public class ATV71MultiConfigurationOption
    {
        public IKernel kernel;
        /// <summary>
        /// Fixed at three entries. The getter returns this same array, so callers change names by
        /// writing its elements rather than replacing it.
        /// </summary>
        private string[] configurationsNames = new string[3];

        public ATV71MultiConfigurationOption()
        {
        }

        public ATV71MultiConfigurationOption(IKernel kernel)
        {
            this.kernel = kernel;
        }

        public eConfigurationType ConfigurationType { get; set; }

        public KeyValuePair<int, string> ParamSwitch1 { get; set; }

        public KeyValuePair<int, string> ParamSwitch2 { get; set; }

        public string[] ConfigurationsNames
        {
            get
            {
                return configurationsNames;
            }
        }

        public Dictionary<int, string> AllowedValues { get; set; }

        public bool IsConnected { get; set; }

        public ConfigurationId ActiveConf { get; set; }

        public enum eConfigurationType
        {
            eSingle = 1,
            eMultiConf = 2,
            eMultiMotor = 3,
        }
    }
}
