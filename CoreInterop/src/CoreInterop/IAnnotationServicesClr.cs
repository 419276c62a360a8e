/*
 * Defines the managed contract for named annotations in a store: checking, loading, saving,
 * renaming and deleting them by name, and replacing string values in their definitions from a list
 * of string pairs.
 */
namespace CoreInterop
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    public interface IAnnotationServicesClr
    {
        /// <summary>
        /// U1 marshals each bool result as one byte, with zero for false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool DeleteAnnotationInStore(string sAnnotationName);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsAnnotationInStore(string sAnnotationName);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsDefaultAnnotationStore();
        [return: MarshalAs(UnmanagedType.U1)]
        bool LoadAnnotationFromStore(string sAnnotationName);
        [return: MarshalAs(UnmanagedType.U1)]
        bool RenameAnnotationInStore(string sOriginalAnnotationName, string sNewAnnotationName);
        [return: MarshalAs(UnmanagedType.U1)]
        bool ReplaceStringValuesInAnnotationDefinitions(List<Tuple<string, string>> oListStringReplacements);
        [return: MarshalAs(UnmanagedType.U1)]
        bool SaveAnnotationInStore(string sAnnotationName);
    }
}
