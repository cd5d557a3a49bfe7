/*
 * Declares what a page must expose: product key, site message and SetStatus.
 */
namespace Installer.UIL
{
    public interface IQuestInstallerPage
    {
        string ProductKey { get; }
        string SiteMessage { get; }
        void SetStatus();
    }
}
