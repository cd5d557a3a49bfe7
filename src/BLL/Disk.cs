using System;
using System.IO;
using System.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Installer.BLL
{
    public class Disk
    {
        private string folder;
        private Business businessObject;

        public Disk(string Folder)
        {
            folder = Folder;
        }

        public Disk(Business BusinessObject)
        {
            businessObject = BusinessObject;
        }

        /// <summary>
        /// The free space of the drive holding the folder, or of the system drive when no folder is
        /// named.
        /// </summary>
        public long GetTotalFreeSpaceInMByte()
        {
            string drive = string.IsNullOrEmpty(folder) ? Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) : folder;
            return new DriveInfo(drive).TotalFreeSpace / (1024 * 1024);
        }

        /// <summary>
        /// The installed size of the packages selected for install that are not yet present.
        /// </summary>
        public long CalculateRequiredSpaceforSelectedPackagesInMByte()
        {
            return businessObject.Packages.Where(p => p.Install == 1 && p.State != PackageState.Present).Sum(p => p.InstalledSize) / (1024 * 1024);
        }

        public string CalculateRequiredSpaceforSelectedPackages()
        {
            return CalculateRequiredSpaceforSelectedPackagesInMByte().ToString();
        }
    }
}
