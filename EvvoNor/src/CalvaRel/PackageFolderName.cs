/*
 * Assembly-level attribute that holds one name string; Program reads it with Single() to name its
 * logger and its named events and mutexes.
 */
using System;
using System.Reflection;

namespace CalvaRel
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class PackageFolderName : System.Attribute
    {
        private string _strDisplayName;

        public PackageFolderName(string displayName)
        {
            _strDisplayName = displayName;
        }

        public virtual string Name
        {
            get => _strDisplayName;
        }
    }

}
