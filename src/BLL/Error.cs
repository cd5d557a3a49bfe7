using Installer.Resources;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Installer.BLL
{
    /// <summary>
    /// The texts of the FinishError page, from the failures Business recorded during apply.
    /// </summary>
    public class Error
    {
        private Business businessObject;

        public string ErrorSummary { get; private set; }
        public string ErrorReason { get; private set; }
        public string ErrorSolution { get; private set; }
        public string MoreInformation { get; private set; }

        public Error(Business BusinessObject)
        {
            businessObject = BusinessObject;
        }

        /// <summary>
        /// The summary names the first failure; MoreInformation has a line for each.
        /// </summary>
        public void CatchAllEventErrorsOnFinal()
        {
            ErrorSummary = string.Empty;
            MoreInformation = string.Empty;
            foreach (ErrorEventArgs failure in businessObject.InstallerErrors)
            {
                if (ErrorSummary.Length == 0)
                {
                    ErrorSummary = string.Format(strings.rsErrorSummary, failure.PackageId, failure.ErrorCode);
                }
                MoreInformation += string.Format("{0}: 0x{1:X8} {2}\n", failure.PackageId, failure.ErrorCode, failure.ErrorMessage);
            }
            ErrorReason = strings.rsErrorReason;
            ErrorSolution = strings.rsErrorSolution;
        }
    }
}
