// Stand-in for the WiX v3 Burn engine, a native Windows host that can't run here: it starts the BA
// for the launch action on its command line (install by default, -uninstall) and exits with the
// code the BA passes to Quit.
using System;
using System.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Burn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            LaunchAction action = args.Contains("-uninstall") ? LaunchAction.Uninstall : LaunchAction.Install;
            BurnEngine engine = new BurnEngine(AppDomain.CurrentDomain.BaseDirectory);
            engine.CreateApplication(action).OnStartup();
            return engine.WaitForQuit();
        }
    }
}
