using System;

namespace JobTracker
{
    /// <summary>
    /// Names the driver package this program belongs to. OnStartup reads it with [0], so the
    /// assembly must carry it (Properties/AssemblyInfo.cs): its display name keys the status
    /// window's single-instance event and its messaging id.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AppPackageName : Attribute
    {
        private string _strDisplayName;

        public AppPackageName(string displayName)
        {
            _strDisplayName = displayName;
        }

        public virtual string DisplayName
        {
            get { return _strDisplayName; }
        }
    }
}
