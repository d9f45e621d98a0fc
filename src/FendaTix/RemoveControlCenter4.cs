using System;
using System.Collections.Generic;
using System.Linq;

namespace FendaTix
{
    /// <summary>
    /// Class for deleting ControlCenter4 information from the registry.
    /// </summary>
    public class RemoveControlCenter4
    {
        /// <summary>
        /// Delete the model IF key under the CC4 installation information.
        /// </summary>
        /// <param name="modelIFKey">Model IF key.</param>
        /// <returns>Presence or absence of deleting: "true" is deleting completion.</returns>
        public static bool RemoveModelIFRegistry(string modelIFKey)
        {
            bool res = false;

            // The last installation is deleted if it is an object.
            string registryModel = InConstants.REG_KEY_MODELLIST;
            // LastInst is cleared, not deleted, when it names this model. The match ignores case.
            string targetModel = SetupCommonLib.HandleRegistry.GetLocalMachineRegistryValue<string>(registryModel, "LastInst");
            if (string.Equals(modelIFKey, targetModel, StringComparison.OrdinalIgnoreCase))
            {
                SetupCommonLib.HandleRegistry.SetLocalMachineRegistryValue<string>(registryModel, "LastInst", string.Empty);
            }

            // Delete the model information.
            registryModel = InConstants.REG_KEY_MODELLIST + @"\" + modelIFKey;
            // The result reflects only this deletion. Clearing LastInst does not affect it.
            if (SetupCommonLib.HandleRegistry.CheckLocalMachineRegistryKeyExist(registryModel))
            {
                res = SetupCommonLib.HandleRegistry.DeleteLocalMachineRegistryKeyTree(registryModel, false);
            }

            // False when the model key did not exist.
            return res;
        }

        /// <summary>
        /// Const class
        /// </summary>
        private static class InConstants
        {
            // Registry key name.
            public const string REG_KEY_MODELLIST = @"SOFTWARE\Brother\ControlCenter\4.x\Model List";
        }
    }
}
