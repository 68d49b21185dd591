/*
 * Loads as an AutoCAD extension. At start-up it prints a version banner, installs or updates the
 * add-in through AddinUpdater, and passes AddRibbonTab to RibbonHost.RunOnRibbon to add the ribbon
 * tab. Terminate calls RibbonHost.StopInitialize.
 */
using Autodesk.AutoCAD.Runtime;

[assembly: ExtensionApplication(typeof(Symeza.Garbelio.Autocad.Ribbon.HHRibbonPlugin))]

namespace Symeza.Garbelio.Autocad.Ribbon
{
   class HHRibbonPlugin : IExtensionApplication
   {
      private const string RIBBON = "ZENDARIX"; 

      public HHRibbonPlugin()
      {
         
      }


      void IExtensionApplication.Initialize()
      {
        // With no drawing open at start-up there is no command line for the banner.
        var ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument?.Editor;
        var dllVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
        ed?.WriteMessage(ResourceStrings.LookupString(1186689147) + dllVersion.ToString() + ResourceStrings.LookupString(1186689112));
        // Any failure in install, update or ribbon setup goes to ErrorReporter rather than leaving
        // Initialize as an exception. The banner above runs outside this guard.
        try
        {
          AddinUpdater updater = new AddinUpdater(ResourceStrings.LookupString(1186689103), ResourceStrings.LookupString(1186691008), ResourceStrings.LookupString(1186689092));
          updater.InstallOrUpdate();

          RibbonHost.Initialize();
          RibbonHost.RunOnRibbon(new System.Action<Autodesk.Windows.RibbonControl>(updater.AddRibbonTab), ResourceStrings.LookupString(1186689469));
        }
        catch (System.Exception ex)
        {
          ErrorReporter.ShowError(ex);
        }
      }

      void IExtensionApplication.Terminate()
      {
         RibbonHost.StopInitialize();
     }
   }
}
