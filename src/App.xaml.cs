using System;
using System.Windows;

namespace TextClock
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>

    //This class was auto generated, but still retained (not deleted)
    public partial class App : Application
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            StartupUri = new System.Uri("MainWindow.xaml", System.UriKind.Relative);
        }
        
        [System.STAThreadAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public static void Main() {
            TextClock.App app = new TextClock.App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
