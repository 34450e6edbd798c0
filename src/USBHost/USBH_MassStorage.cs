/*
 * Wraps a USB host device as storage, mounting its file system when constructed and unmounting it
 * and dropping the storage reference in Unmount.
 */
using Microsoft.SPOT;
using Microsoft.SPOT.IO;

using GHIElectronics.NETMF.USBHost;
using GHIElectronics.NETMF.IO;

namespace FenmeZo.USBHost
{
    public class USBH_MassStorage : USBH_Device
    {
        PersistentStorage _storage;

        public USBH_MassStorage(USBH_Device device) : base(device)
        {
            _storage = new PersistentStorage(device);
            _storage.MountFileSystem();
        }

        public void Unmount()
        {
            _storage.UnmountFileSystem();
            _storage = null;            
        }
    }
}
