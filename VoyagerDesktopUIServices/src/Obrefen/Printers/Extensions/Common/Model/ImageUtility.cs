using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Threading;

namespace Obrefen.Printers.Extensions.Common.Model
{
    public class ImageUtility
    {
        #region Class Constructors

        public ImageUtility()
        {
        }
        #endregion
        #region Class Methods
        /// <summary>
        /// Gets the image source from the base image source
        /// </summary>
        /// <param name="baseSource"></param>
        /// <param name="baseImageName"></param>
        /// <returns></returns>
        public string GetImageSource(string baseSource, string baseImageName)
        {
            string resultImgSource = baseSource;

            string highContrastImageName = "";

            // A high-contrast variant is only looked for when the system runs in high-contrast
            // mode; otherwise the base source is returned unchanged.
            if (System.Windows.SystemParameters.HighContrast)
            {
                highContrastImageName = baseImageName + "_HighContrast";

                //Does a High Contrast Version of the File Exist?
                resultImgSource = baseSource.Replace(baseImageName, highContrastImageName); // this gets very strange for images in the root as the root is the image source
                // Resource keys are lower case and have no pack prefix, so the path is lowered and
                // the prefix stripped before the lookup.
                string tempPath = resultImgSource.ToLower().Replace("/belvinor-uiservices;component/", "").Trim();
                if (!ImageUtility.ResourceExists(tempPath))
                {
                    // If no high-contrast resource exists, the original source is used.
                    resultImgSource = baseSource;
                }
            }

            return resultImgSource;
        }

        /// <summary>
        /// Returns true if the resource exists in the executing assembly
        /// </summary>
        /// <param name="resourcePath">Relative/Pack URI</param>
        /// <returns></returns>
        public static bool ResourceExists(string resourcePath)
        {
            // Read the list of all the images that have been compiled into this assembly
            Assembly executingAssembly = Assembly.GetExecutingAssembly();

            return ResourceExists(executingAssembly, resourcePath);
        }

        /// <summary>
        /// Returns true if the resource exists in the given assembly
        /// </summary>
        /// <param name="assembly"></param>
        /// <param name="resourcePath">Relative/Pack URI</param>
        /// <returns></returns>
        public static bool ResourceExists(Assembly assembly, string resourcePath)
        {
            return ImageUtility.GetResourcePaths(assembly).Contains(resourcePath);
        }

        /// <summary>
        /// Returns the list of all resource paths which are embedded in the given assembly.
        /// </summary>
        /// <param name="assembly"></param>
        /// <returns></returns>
        public static IEnumerable<object> GetResourcePaths(Assembly assembly)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            // Compiled WPF resources are stored in a resource set named after the assembly with a
            // ".g" suffix.
            string resourceFilePath = String.Concat(assembly.GetName().Name, ".g");
            ResourceManager resourceManager = new ResourceManager(resourceFilePath, assembly);

            // This is an iterator, so the manager is released only once enumeration ends or is
            // abandoned.
            try
            {
                ResourceSet resources = resourceManager.GetResourceSet(currentCulture, true, true);

                foreach (DictionaryEntry resource in resources)
                {
                    yield return resource.Key;
                }
            }
            finally
            {
                resourceManager.ReleaseAllResources();
            }
        }
        #endregion
    }
}
