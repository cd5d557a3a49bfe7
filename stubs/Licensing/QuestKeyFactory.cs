// Stand-in for the licensing library that ProductLicensing.cs and Final.cs import: it can't be had
// here. It is a licence check and stays in force: it accepts no key and makes none. Its key store
// is one plain file, a line per key (license number, tab, site message), named by the environment
// variable LICENSE_KEY_STORE, else Licensing/keys.txt under the common application data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Quest.Licensing
{
    public enum LicenseStatus
    {
        Valid,
        Invalid,
        InvalidInput,
        InvalidDate,
        Expired,
        TooManyTrialKeys
    }

    public class License
    {
        public enum StorageLocation
        {
            systemWide
        }
    }

    public class QuestKeyData
    {
        public string KeyType { get; set; }
        public string LicenseNumber { get; set; }
        public string SiteMessage { get; set; }
        public string LicenseVersion { get; set; }
        public DateTime Expiration { get; set; }
        public bool Trial { get; set; }
        public LicenseStatus Status { get; set; }
        public string ProductName { get; set; }
    }

    public class QuestKeyFactory : IDisposable
    {
        private readonly string storePath = Environment.GetEnvironmentVariable("LICENSE_KEY_STORE") ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Licensing", "keys.txt");

        /// <summary>
        /// An empty key or site message, or a key of other characters than letters, digits and
        /// dashes, is InvalidInput; every other key is Invalid.
        /// </summary>
        public QuestKeyData ValidateLicenseKey(string licenseKey, string siteMessage)
        {
            bool wellFormed = Regex.IsMatch(licenseKey ?? string.Empty, @"^[A-Za-z0-9-]+$") && !string.IsNullOrEmpty(siteMessage);
            return new QuestKeyData
            {
                LicenseNumber = licenseKey,
                SiteMessage = siteMessage,
                Status = wellFormed ? LicenseStatus.Invalid : LicenseStatus.InvalidInput
            };
        }

        /// <summary>
        /// Only a key that validates is written to the store.
        /// </summary>
        public bool SaveLicenseKey(string licenseKey, string siteMessage, License.StorageLocation location)
        {
            if (ValidateLicenseKey(licenseKey, siteMessage).Status != LicenseStatus.Valid)
            {
                return false;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(storePath));
            File.AppendAllLines(storePath, new[] { licenseKey + "\t" + siteMessage });
            return true;
        }

        public List<QuestKeyData> GetLicenseKeys(License.StorageLocation location)
        {
            return ReadStore().Select(line => line.Split('\t'))
                .Select(fields => new QuestKeyData { LicenseNumber = fields[0], SiteMessage = fields.Length > 1 ? fields[1] : string.Empty })
                .ToList();
        }

        public void DeleteLicenseKey(string productName, string productVersion, string licenseKey, string siteMessage, License.StorageLocation location)
        {
            List<string> lines = ReadStore();
            if (lines.Remove(licenseKey + "\t" + siteMessage))
            {
                File.WriteAllLines(storePath, lines);
            }
        }

        private List<string> ReadStore()
        {
            return File.Exists(storePath) ? File.ReadAllLines(storePath).Where(line => line.Length > 0).ToList() : new List<string>();
        }

        public void Dispose()
        {
        }
    }
}
