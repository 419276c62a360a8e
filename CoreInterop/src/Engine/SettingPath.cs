using System;
using System.Collections.Generic;
using System.Text;
using static ObbeNo.DataModelIdsClr;

namespace CoreInterop.Engine
{
    /// <summary>
    /// One step of a setting identifier: a feature, and the item index when the step names one
    /// item of a list of values (-1 when it does not).
    /// </summary>
    internal struct SettingElement
    {
        public FeatureEnum Feature;
        public int Index;

        public SettingElement(FeatureEnum eFeature, int iIndex)
        {
            Feature = eFeature;
            Index = iIndex;
        }
    }

    /// <summary>
    /// The path a SettingIdentifier names: context features first, the leaf feature last, with
    /// list item indices where the path goes through a list of values. Paths are interned, so the
    /// native SettingIdentifier only holds the id and two equal paths always have the same id.
    /// Id 0 is the empty path of a default-constructed identifier.
    /// </summary>
    internal sealed class SettingPath : IComparable<SettingPath>
    {
        private static readonly object s_oLock = new object();
        private static readonly Dictionary<string, SettingPath> s_PathsByKey = new Dictionary<string, SettingPath>();
        private static readonly List<SettingPath> s_PathsById = new List<SettingPath>();

        private readonly SettingElement[] m_aElements;
        private readonly string m_sKey;

        public readonly int Id;

        public static readonly SettingPath Empty = Intern(new SettingElement[0]);

        private SettingPath(SettingElement[] aElements, string sKey, int iId)
        {
            m_aElements = aElements;
            m_sKey = sKey;
            Id = iId;
        }

        public static SettingPath Intern(SettingElement[] aElements)
        {
            StringBuilder oKey = new StringBuilder();
            foreach (SettingElement oElement in aElements)
            {
                oKey.Append((int)oElement.Feature).Append(oElement.Index >= 0 ? "[" + oElement.Index + "]" : "").Append('.');
            }
            string sKey = oKey.ToString();
            lock (s_oLock)
            {
                SettingPath oPath;
                if (!s_PathsByKey.TryGetValue(sKey, out oPath))
                {
                    oPath = new SettingPath((SettingElement[])aElements.Clone(), sKey, s_PathsById.Count);
                    s_PathsById.Add(oPath);
                    s_PathsByKey.Add(sKey, oPath);
                }
                return oPath;
            }
        }

        public static SettingPath FromId(int iId)
        {
            lock (s_oLock)
            {
                return s_PathsById[iId];
            }
        }

        public static SettingPath Of(params FeatureEnum[] aeFeatures)
        {
            SettingElement[] aElements = new SettingElement[aeFeatures.Length];
            for (int i = 0; i < aeFeatures.Length; i++)
            {
                aElements[i] = new SettingElement(aeFeatures[i], -1);
            }
            return Intern(aElements);
        }

        public int Count => m_aElements.Length;

        public SettingElement this[int i] => m_aElements[i];

        public bool IsEmpty => m_aElements.Length == 0;

        public FeatureEnum Leaf => IsEmpty ? 0 : m_aElements[m_aElements.Length - 1].Feature;

        public FeatureEnum TopContext => IsEmpty ? 0 : m_aElements[0].Feature;

        public bool HasParentContext => m_aElements.Length > 1;

        /// <summary>
        /// True when any step of the path names a list item, so the leaf lives inside a list.
        /// </summary>
        public bool IsInListOfValues => IndexOfListItem >= 0;

        /// <summary>
        /// The item index nearest to the leaf, or -1.
        /// </summary>
        public int IndexOfListItem
        {
            get
            {
                for (int i = m_aElements.Length - 1; i >= 0; i--)
                {
                    if (m_aElements[i].Index >= 0)
                    {
                        return m_aElements[i].Index;
                    }
                }
                return -1;
            }
        }

        public SettingPath Append(SettingPath oOther)
        {
            SettingElement[] aElements = new SettingElement[m_aElements.Length + oOther.m_aElements.Length];
            m_aElements.CopyTo(aElements, 0);
            oOther.m_aElements.CopyTo(aElements, m_aElements.Length);
            return Intern(aElements);
        }

        /// <summary>
        /// The path below its first iCount elements (the path of a setting relative to an
        /// ancestor of that length).
        /// </summary>
        public SettingPath Skip(int iCount)
        {
            SettingElement[] aElements = new SettingElement[Math.Max(0, m_aElements.Length - iCount)];
            Array.Copy(m_aElements, m_aElements.Length - aElements.Length, aElements, 0, aElements.Length);
            return Intern(aElements);
        }

        public SettingPath Append(FeatureEnum eFeature)
        {
            SettingElement[] aElements = new SettingElement[m_aElements.Length + 1];
            m_aElements.CopyTo(aElements, 0);
            aElements[m_aElements.Length] = new SettingElement(eFeature, -1);
            return Intern(aElements);
        }

        /// <summary>
        /// Marks the leaf as one item of its list of values.
        /// </summary>
        public SettingPath WithLeafIndex(int iIndex)
        {
            SettingElement[] aElements = (SettingElement[])m_aElements.Clone();
            if (aElements.Length > 0)
            {
                aElements[aElements.Length - 1].Index = iIndex;
            }
            return Intern(aElements);
        }

        /// <summary>
        /// The same path with its element at iPosition pointing at another list item.
        /// </summary>
        public SettingPath WithIndexAt(int iPosition, int iIndex)
        {
            SettingElement[] aElements = (SettingElement[])m_aElements.Clone();
            aElements[iPosition].Index = iIndex;
            return Intern(aElements);
        }

        public SettingPath Prefix(int iCount)
        {
            SettingElement[] aElements = new SettingElement[iCount];
            Array.Copy(m_aElements, aElements, iCount);
            return Intern(aElements);
        }

        /// <summary>
        /// The path without its leaf step (the list itself when the leaf is a list item), or
        /// null for a one-step path.
        /// </summary>
        public SettingPath Parent
        {
            get
            {
                if (IsEmpty)
                {
                    return null;
                }
                if (m_aElements[m_aElements.Length - 1].Index >= 0)
                {
                    return WithLeafIndex(-1);
                }
                return m_aElements.Length > 1 ? Prefix(m_aElements.Length - 1) : null;
            }
        }

        /// <summary>
        /// The path with every list index removed: where a list item inherits its declaration.
        /// </summary>
        public SettingPath Template
        {
            get
            {
                SettingElement[] aElements = (SettingElement[])m_aElements.Clone();
                for (int i = 0; i < aElements.Length; i++)
                {
                    aElements[i].Index = -1;
                }
                return Intern(aElements);
            }
        }

        public SettingPath LeafOnly => Of(Leaf);

        /// <summary>
        /// True when this path equals oOther or is one of its ancestors (a list is an ancestor of
        /// its items). A step of any_feature stands for any feature, and any item of it: a
        /// collection's path followed by any_feature is an ancestor of each of its members.
        /// </summary>
        public bool IsPrefixOf(SettingPath oOther)
        {
            if (oOther.m_aElements.Length < m_aElements.Length)
            {
                return false;
            }
            for (int i = 0; i < m_aElements.Length; i++)
            {
                SettingElement oMine = m_aElements[i];
                SettingElement oTheirs = oOther.m_aElements[i];
                if (oMine.Feature == FeatureEnum.any_feature)
                {
                    continue;
                }
                if (oMine.Feature != oTheirs.Feature)
                {
                    return false;
                }
                if (oMine.Index != oTheirs.Index && !(i == m_aElements.Length - 1 && oMine.Index < 0))
                {
                    return false;
                }
            }
            return true;
        }

        public int CompareTo(SettingPath oOther)
        {
            if (oOther == null)
            {
                return 1;
            }
            int iCount = Math.Min(m_aElements.Length, oOther.m_aElements.Length);
            for (int i = 0; i < iCount; i++)
            {
                int iDiff = ((int)m_aElements[i].Feature).CompareTo((int)oOther.m_aElements[i].Feature);
                if (iDiff == 0)
                {
                    iDiff = m_aElements[i].Index.CompareTo(oOther.m_aElements[i].Index);
                }
                if (iDiff != 0)
                {
                    return iDiff;
                }
            }
            return m_aElements.Length.CompareTo(oOther.m_aElements.Length);
        }

        public uint Hash
        {
            get
            {
                uint uiHash = 2166136261;
                foreach (SettingElement oElement in m_aElements)
                {
                    uiHash = (uiHash ^ (uint)oElement.Feature) * 16777619;
                    uiHash = (uiHash ^ (uint)(oElement.Index + 1)) * 16777619;
                }
                return uiHash;
            }
        }

        /// <summary>
        /// Feature names joined by '/', with list item indices in brackets, for example
        /// "PRINTER_JOB_LIST[2]/PRINTER_JOB_NAME".
        /// </summary>
        public override string ToString()
        {
            StringBuilder oText = new StringBuilder();
            foreach (SettingElement oElement in m_aElements)
            {
                if (oText.Length > 0)
                {
                    oText.Append('/');
                }
                oText.Append(EnumNames<FeatureEnum>.Of(oElement.Feature));
                if (oElement.Index >= 0)
                {
                    oText.Append('[').Append(oElement.Index).Append(']');
                }
            }
            return oText.ToString();
        }
    }
}
