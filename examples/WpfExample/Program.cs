/*
 * Builds a WPF window in code. It has one button that runs an async command with a dialog error
 * handler and another that opens an About dialog. The window's size and position are saved to an
 * XML file on close and restored on the next start.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using TORRELIO.Common.Wpf;
using TORRELIO.Common.Wpf.Input;

namespace WpfExample
{
    internal static class Program
    {
        /// <summary>
        /// Kept under the user's local application data folder, so each user gets their own
        /// placement.
        /// </summary>
        private static readonly string placementFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WpfExample.placement.xml");

        /// <summary>
        /// WPF windows and controls need a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            var application = new Application();
            var window = new Window { Title = "TORRELIO.Common.Wpf example", Width = 300, Height = 150 };
            var panel = new StackPanel { Margin = new Thickness(10) };

            panel.Children.Add(new Button { Content = "Wait a second", Command = new AsyncCommand(() => Task.Delay(1000), errorHandler: new DisplayErrorHandler(window)) });

            var aboutButton = new Button { Content = "About", Margin = new Thickness(0, 10, 0, 0) };
            // ShowDialog blocks until the dialog closes, and the window is its owner.
            aboutButton.Click += (sender, e) => new SimpleTorrelioAboutDialog(window).ShowDialog();
            panel.Children.Add(aboutButton);
            window.Content = panel;

            // SourceInitialized fires once the native handle exists but before the window is
            // shown, so the stored placement applies without a visible jump. On a first run there
            // is no file, so the 300 by 150 size stays.
            window.SourceInitialized += (sender, e) =>
            {
                if (File.Exists(placementFile))
                {
                    window.SetPlacement(File.ReadAllText(placementFile));
                }
            };
            // Closing rewrites the file each time, so only the last placement is kept.
            window.Closing += (sender, e) => File.WriteAllText(placementFile, window.GetPlacement());

            application.Run(window);
        }

        /// <summary>
        /// Shows a command's error to the user and reports it handled.
        /// </summary>
        private sealed class DisplayErrorHandler : IErrorHandler
        {
            /// <summary>
            /// Owner window for the error dialog.
            /// </summary>
            private readonly Window owner;

            public DisplayErrorHandler(Window owner)
            {
                this.owner = owner;
            }

            public bool HandleError(Exception exc)
            {
                exc.DisplayToUser(this.owner, "The command failed.");
                // Returning true marks the error as handled, so it never surfaces as unhandled on
                // the UI thread.
                return true;
            }
        }
    }
}
