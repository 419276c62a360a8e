/*
 * Declares two assembly-level attributes. Each stores one string given to its constructor and
 * returns it through a read-only virtual property. One carries a platform version; the other
 * carries a display name for an about box.
 */
using System;

namespace VoyagerDesktopApp
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class PlatformVersion : Attribute
    {
        private string _strVersion;

        public PlatformVersion(string version)
        {
            _strVersion = version;
        }

        public virtual string version
        {
            get { return _strVersion; }
        }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public class AboutBoxDisplayName : Attribute
    {
        private string _strDisplayName;

        public AboutBoxDisplayName(string displayName)
        {
            _strDisplayName = displayName;
        }

        public virtual string DisplayName
        {
            get { return _strDisplayName; }
        }
    }
}
