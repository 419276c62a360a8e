/* This file defines custom commands that will be used throughout the V4 driver to perform different actions. */

using System.Windows.Input;
using System.Windows;

namespace VoyagerDesktopApp
{
    /// <summary>
    /// Defines a custom command for logging the current settings
    /// </summary>
    public static class GlobalCommands
    {
        /// <summary>
        /// A single shared instance so that every binding and handler refers to the same command.
        /// </summary>
        public static RoutedCommand LogCurrentSettings = new RoutedCommand();

    }
}
