/*
 * Runs ngen.exe from the directory of the running CLR to create or remove native images for the
 * four desktop executables that sit beside this program. On install, ObrefenPrintExperience.exe is
 * processed synchronously with a time limit and the other three are started without waiting. On
 * removal, all four are processed synchronously. Both public entry points build a private
 * instance, whose constructor resolves the application directory and the ngen path once for all
 * calls.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Samples.Printing.PrinterExtension;

namespace CalvaRel
{
    internal class NgenServices
    {
        public static void ExecuteNgenForDesktopApps(Logger oLogger)
        {
            NgenServices oInstance = new NgenServices();

            // The installed printer extension WILL NOT BE FUNCTIONING until the NGEN operation completes - especially on first install when NGEN images don't yet exist.
            // So, use the synchronous call here, then.
            oInstance.ExecuteNgenOperationAndWaitForCompletion(oLogger, NgenOperationEnum.InstallNgen, @"ObrefenPrintExperience.exe");  // DPE must be usable immediately after X3P is installed, so do synchronously.

            // We can do the rest in the background, to save us time/blocking the front end of the installation GUIs.
            oInstance.ExecuteNgenOperationInBackground(oLogger, NgenOperationEnum.InstallNgen, @"ObrefenDeviceSettings.exe");
            oInstance.ExecuteNgenOperationInBackground(oLogger, NgenOperationEnum.InstallNgen, @"ObrefenDeviceStatus.exe");
            oInstance.ExecuteNgenOperationInBackground(oLogger, NgenOperationEnum.InstallNgen, @"ValmeLio.exe");
        }

        public static void RemoveNgenImagesForDesktopApps(Logger oLogger)
        {
            NgenServices oInstance = new NgenServices();

            // Cleaning up MSIL is best-effort only, and shouldn't hold up an uninstall operation (especially a silent one).  But, we can do these events synchronously now that the InstallShield engine doesn't have to return quickly.
            oInstance.ExecuteNgenOperationAndWaitForCompletion(oLogger, NgenOperationEnum.UninstallNgen, @"ObrefenPrintExperience.exe");
            oInstance.ExecuteNgenOperationAndWaitForCompletion(oLogger, NgenOperationEnum.UninstallNgen, @"ObrefenDeviceSettings.exe");
            oInstance.ExecuteNgenOperationAndWaitForCompletion(oLogger, NgenOperationEnum.UninstallNgen, @"ObrefenDeviceStatus.exe");
            oInstance.ExecuteNgenOperationAndWaitForCompletion(oLogger, NgenOperationEnum.UninstallNgen, @"ValmeLio.exe");
        }

        private string _locationOfThisExecutable;
        private string _ngenExecutablePathAndFileName;
        private enum NgenOperationEnum { InstallNgen = 1, UninstallNgen };

        /// <summary>
        /// Both paths are resolved once here, so every operation issued by one entry point uses the
        /// same ngen.exe and application directory.
        /// </summary>
        private NgenServices()
        {
            _locationOfThisExecutable = GetDirectoryForThisExecutable();

            // ngen.exe is taken from the directory of the runtime this process is running on, so
            // images are built for that runtime version.
            string ngenDirectoryPath = RuntimeEnvironment.GetRuntimeDirectory();
            _ngenExecutablePathAndFileName = Path.Combine(ngenDirectoryPath, @"ngen.exe");
        }

        private static string GetDirectoryForThisExecutable()
        {
            Process currentProcess = Process.GetCurrentProcess();
            string fullPathToThisExecutable = currentProcess.MainModule.FileName;
            string directoryOfThisExecutable = Path.GetDirectoryName(fullPathToThisExecutable);
            return directoryOfThisExecutable;
        }

        private void ExecuteNgenOperationAndWaitForCompletion(Logger oLogger, NgenOperationEnum eOperation, string sApplicationName)
        {
            // 600000 ms is ten minutes. After that the wait gives up and the process is killed in
            // DoExecuteNgenOperationForApplication.
            DoExecuteNgenOperationForApplication(oLogger, eOperation, sApplicationName, true, 600000);
        }

        private void ExecuteNgenOperationInBackground(Logger oLogger, NgenOperationEnum eOperation, string sApplicationName)
        {
            // With no wait, the timeout keeps its default of 0 and is never used. Disposing the
            // Process object does not stop the ngen process it started.
            DoExecuteNgenOperationForApplication(oLogger, eOperation, sApplicationName, false);
        }

        /// <summary>
        /// Starts ngen with arguments such as install "C:\dir\ObrefenDeviceStatus.exe", with no
        /// window. Every exception, for example ngen.exe failing to start, is logged and not
        /// rethrown, so callers go on to the next application.
        /// </summary>
        private void DoExecuteNgenOperationForApplication(Logger oLogger, NgenOperationEnum eOperation, string sApplicationName, bool fWaitForExit, int iMillisecondsForTimeout = 0)
        {
            try
            {
                using (Process process = new Process())
                {
                    process.StartInfo.FileName = _ngenExecutablePathAndFileName;

                    string sFullPathToApplication = Path.Combine(_locationOfThisExecutable, sApplicationName);
                    string sOperation = "";
                    if (eOperation == NgenOperationEnum.InstallNgen)
                    {
                        sOperation = "install";
                    }
                    else if (eOperation == NgenOperationEnum.UninstallNgen)
                    {
                        sOperation = "uninstall";
                    }
                    else
                    {
                        // A value outside the two enum members returns before any process is
                        // started.
                        oLogger.LogMessage("==== ERROR! Unrecognized enumeration supplied to NgenServices method!");
                        return;
                    }
                    process.StartInfo.Arguments = sOperation + " \"" + sFullPathToApplication + "\"";
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                    oLogger.LogMessage("\tExecute NGEN " + sOperation + " for " + sApplicationName + (fWaitForExit ? " immediately and wait" : " in background") + " (" + process.StartInfo.FileName + " " + process.StartInfo.Arguments + ")");
                    process.Start();

                    if (fWaitForExit)
                    {
                        // Ensure/confirm that process exited and nobody is hung behind it.
                        bool fExited = process.WaitForExit(iMillisecondsForTimeout);
                        if (!fExited)
                        {
                            oLogger.LogMessage("==== NGEN request timed out for [" + sApplicationName + "]!");
                        }

                        // HasExited is checked again after the wait, so a process that is still
                        // running when the timeout ends is killed before the Process object is
                        // disposed.
                        if (!process.HasExited)
                        {
                            oLogger.LogMessage("==== Killing NGEN process, which appears to be stuck");
                            process.Kill();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                oLogger.LogMessage("==== Exception! While processing NGEN request for [" + sApplicationName + "]: " + e.Message);
            }
        }
    }

}
