using System;
using Microsoft.Maui.Devices;

namespace Pelridex.VA.iOS
{
    public static class DevicePpi
    {
        /// <summary>
        /// The pixel density of this device's model, from ModelInfo.json.
        /// </summary>
        /// <exception cref="NotSupportedException">on a simulator</exception>
        public static decimal GetPpi()
        {
            if (DeviceInfo.Current.DeviceType == DeviceType.Virtual)
            {
                throw new NotSupportedException("A simulator has no physical pixel density.");
            }

            return ModelInfoDic.Create().GetDeviceInfo(new iOSAppShared.DeviceInfo().ModelIdentifier).PPI;
        }
    }
}
