/*
 * Holds the bundle's name, architecture and agreement text, raising PropertyChanged with the
 * property's name on each set so that bound controls refresh. InstallerSettings keeps the culture
 * Business picked from the UI language.
 */
using System.ComponentModel;

namespace Installer.BLL
{
    /// <summary>
    /// The bundle's name and architecture. The LicenseAgreement designer binds its Tag to Agreement.
    /// </summary>
    public class InstallerDetails : INotifyPropertyChanged
    {
        private string name;
        private string architecture;
        private string agreement;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get { return name; }
            set { name = value; NotifyPropertyChanged("Name"); }
        }

        /// <summary>
        /// X86 or X64, from the InstallerDetails row.
        /// </summary>
        public string Architecture
        {
            get { return architecture; }
            set { architecture = value; NotifyPropertyChanged("Architecture"); }
        }

        public string Agreement
        {
            get { return agreement; }
            set { agreement = value; NotifyPropertyChanged("Agreement"); }
        }

        /// <summary>
        /// Raised on every set, even when the value is unchanged. The literal name must match the
        /// property exactly, or bindings won't refresh.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class InstallerSettings
    {
        public Business.Cultures Culture { get; set; }
    }
}
