/*
 * Sends writes of a set of user properties to up to two property bags. One lazily created shared
 * instance holds an IPP bag built by PrinterPropertyBagUsingLocalSettings_Desktop, and a V4 bag
 * with its device id can be attached later through AddOrUpdateV4UpbSyncer. The desktop bag's Set
 * methods call IsSyncableProperty on UpbSyncWriter. For names that match, they hand the value to
 * the Sync methods here, which write to each non-null bag, the V4 bag first and then the IPP bag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text.RegularExpressions;
using Microsoft.Samples.Printing.PrinterExtension;

namespace Obrefen.Printers.Extensions.Common.Utility
{
    public sealed class UserPropertyBagSyncWriter : IUserPropertyBagSyncer
    {
        private IUserPropertyBagSyncer _ippUpb;
        private IUserPropertyBagSyncer _v4Upb;
        private string _v4PrintQueueDeviceId;

        //List of registry keys to sync from V4 to IPP drivers
        private List<string> _syncableProperties = new List<string>
        {
            "^Notify For Completed Jobs$",
            "^Notify For Completed But Altered Jobs$",
            "^Notify For Failed or Canceled Jobs$",
            "^Notification Alert Tone$",
            "^ShareDiagnosticDataUser$",
            "^DesktopAppGUIDs$",
            "^DefaultSecurePrintPasswordMin(\\d+)Max(\\d+)$"
        };

        public IUserPropertyBagSyncer IppUpbSyncerObject
        {
            get
            {
                return _ippUpb;
            }
        }
        public IUserPropertyBagSyncer V4UpbSyncerObject
        {
            get
            {
                return _v4Upb;
            }
        }

        public string V4QueueSyncerObjectDeviceId
        {
            get
            {
                return _v4PrintQueueDeviceId;
            }
        }
        
        /// <summary>
        /// The IPP bag is a writable user property bag. Its XML file path is fixed when that bag is
        /// constructed.
        /// </summary>
        private UserPropertyBagSyncWriter()
        {
            _ippUpb = PrinterPropertyBagUsingLocalSettings_Desktop.GetVirtualUserPropertyBagForIppQueues();
        }

        public static UserPropertyBagSyncWriter UpbSyncWriter
        {
            get
            {
                return _upbSyncWriter.Value;
            }
        }

        /// <summary>
        /// Lazy with its default thread-safe mode runs the constructor once, on the first read of
        /// UpbSyncWriter. Every caller then shares the same V4 and IPP bags.
        /// </summary>
        private static readonly Lazy<UserPropertyBagSyncWriter> _upbSyncWriter =
            new Lazy<UserPropertyBagSyncWriter>(() =>new UserPropertyBagSyncWriter());

        /// <summary>
        /// Each pattern carries its own ^ and $ anchors, so a name must match a whole entry. For
        /// example, "DefaultSecurePrintPasswordMin4Max8" matches the last pattern, while
        /// "Notification Alert Tone 2" matches none. A null name makes Regex.IsMatch throw
        /// ArgumentNullException.
        /// </summary>
        public bool IsSyncableProperty(string propertyName)
        {
            foreach (string pattern in _syncableProperties)
            {
                //Anchor the strings in the search
                if (Regex.IsMatch(propertyName, pattern))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only one V4 bag is kept: a later call replaces both the bag and the device id. Passing a
        /// null bag stops V4 writes.
        /// </summary>
        public void AddOrUpdateV4UpbSyncer(string printQueueDeviceId, IUserPropertyBagSyncer v4UserPropertyBag)
        {
            _v4Upb = v4UserPropertyBag;
            _v4PrintQueueDeviceId = printQueueDeviceId;
        }

        #region IUserPropertyBagSyncer Interface Implementation
        public void SyncBool(string propertyName, bool value)
        {
            ObrefenDebug.Assert(IsSyncableProperty(propertyName), "Should not be syncing this property: " + propertyName);

            // The V4 write runs first. If it throws, the exception propagates and the IPP bag
            // below is not written.
            if (_v4Upb != null)
            {
                _v4Upb.SyncBool(propertyName, value);
            }

            if (_ippUpb != null)
            {
                // The IPP bag's SyncBool writes straight to its XML file instead of going back
                // through SetBool, so this call does not route back into this writer.
                _ippUpb.SyncBool(propertyName, value);
            }
        }

        public void SyncBytes(string propertyName, [ReadOnlyArray] byte[] value)
        {
            ObrefenDebug.Assert(IsSyncableProperty(propertyName), "Should not be syncing this property: " + propertyName);

            if (_v4Upb != null)
            {
                _v4Upb.SyncBytes(propertyName, value);
            }

            if (_ippUpb != null)
            {
                _ippUpb.SyncBytes(propertyName, value);
            }
        }

        public void SyncInt(string propertyName, int value)
        {
            ObrefenDebug.Assert(IsSyncableProperty(propertyName), "Should not be syncing this property: " + propertyName);

            if (_v4Upb != null)
            {
                _v4Upb.SyncInt(propertyName, value);
            }

            if (_ippUpb != null)
            {
                _ippUpb.SyncInt(propertyName, value);
            }
        }

        public void SyncString(string propertyName, string value)
        {
            ObrefenDebug.Assert(IsSyncableProperty(propertyName), "Should not be syncing this property: " + propertyName);

            if (_v4Upb != null)
            {
                _v4Upb.SyncString(propertyName, value);
            }

            if (_ippUpb != null)
            {
                _ippUpb.SyncString(propertyName, value);
            }
        }

        /// <summary>
        /// When it reaches the desktop IPP bag, this call ends in the NotSupportedException that
        /// class's SyncBytesToStream throws.
        /// </summary>
        public void SyncBytesToStream(string propertyName, [ReadOnlyArray] byte[] content)
        {
            ObrefenDebug.Assert(IsSyncableProperty(propertyName), "Should not be syncing this property: " + propertyName);

            if (_v4Upb != null)
            {
                _v4Upb.SyncBytesToStream(propertyName, content);
            }

            if (_ippUpb != null)
            {
                _ippUpb.SyncBytesToStream(propertyName, content);
            }
        }
        #endregion
    }
}
