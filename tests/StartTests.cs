using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using Xunit;

namespace TextClock.Tests
{
    public class StartTests
    {
        // App.InitializeComponent sets StartupUri to "MainWindow.xaml", which WPF finds only as
        // mainwindow.baml at the top of TextClock.g.resources. No type is loaded: WPF does not run here.
        [Fact]
        public void StartupWindowIsCompiledWhereStartupUriLooksForIt()
        {
            Assembly program = Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "TextClock.exe"));

            using (Stream stream = program.GetManifestResourceStream("TextClock.g.resources"))
            using (ResourceReader reader = new ResourceReader(stream))
            {
                string[] names = reader.Cast<DictionaryEntry>().Select(entry => (string)entry.Key).ToArray();

                Assert.Contains("mainwindow.baml", names);
            }
        }
    }
}
