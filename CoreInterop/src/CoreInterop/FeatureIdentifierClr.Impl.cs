namespace CoreInterop
{
	using System;
	using CoreInterop.Engine;
	using static ObbeNo.DataModelIdsClr;

	/// <summary>
	/// Constructors and conversions of FeatureIdentifierClr. An identifier is a path of features:
	/// context features first, the leaf last; a uint after a feature selects one item of that
	/// feature's list of values, e.g. (PRINTER_JOB_LIST, 2, PRINTER_JOB_NAME).
	/// </summary>
	public partial class FeatureIdentifierClr
	{
		public unsafe FeatureIdentifierClr()
		{
			m_poFeatureIdWithContext = SettingIdentifier.Create(SettingPath.Empty);
		}

		public unsafe FeatureIdentifierClr(SettingIdentifier* kroFeatureIdWithContext)
		{
			m_poFeatureIdWithContext = SettingIdentifier.Create(kroFeatureIdWithContext->Path);
		}

		internal unsafe FeatureIdentifierClr(SettingPath oPath)
		{
			m_poFeatureIdWithContext = SettingIdentifier.Create(oPath);
		}

		public FeatureIdentifierClr(FeatureIdentifierClr hoSource) : this(hoSource.Path)
		{
		}

		public FeatureIdentifierClr(FeatureEnum eFeature) : this(SettingPath.Of(eFeature))
		{
		}

		/// <summary>
		/// Context features first, the leaf feature last.
		/// </summary>
		public FeatureIdentifierClr(params FeatureEnum[] aeContextsAndFeature) : this(SettingPath.Of(aeContextsAndFeature))
		{
		}

		/// <summary>
		/// One item of a list of values.
		/// </summary>
		public FeatureIdentifierClr(FeatureEnum eListOfValues, uint uiItem) : this(SettingPath.Of(eListOfValues).WithLeafIndex((int)uiItem))
		{
		}

		public FeatureIdentifierClr(FeatureEnum eListOfValues, uint uiItem, FeatureEnum eFeature) : this(SettingPath.Of(eListOfValues).WithLeafIndex((int)uiItem).Append(eFeature))
		{
		}

		public FeatureIdentifierClr(FeatureEnum eListOfValues, uint uiItem, FeatureEnum eContext, FeatureEnum eFeature) : this(SettingPath.Of(eListOfValues).WithLeafIndex((int)uiItem).Append(SettingPath.Of(eContext, eFeature)))
		{
		}

		public FeatureIdentifierClr(FeatureEnum eListOfValues, uint uiItem, FeatureEnum eContext1, FeatureEnum eContext2, FeatureEnum eFeature) : this(SettingPath.Of(eListOfValues).WithLeafIndex((int)uiItem).Append(SettingPath.Of(eContext1, eContext2, eFeature)))
		{
		}

		public FeatureIdentifierClr(FeatureEnum eContext, FeatureEnum eListOfValues, uint uiItem) : this(SettingPath.Of(eContext, eListOfValues).WithLeafIndex((int)uiItem))
		{
		}

		public FeatureIdentifierClr(FeatureEnum eContext, FeatureEnum eListOfValues, uint uiItem, FeatureEnum eFeature) : this(SettingPath.Of(eContext, eListOfValues).WithLeafIndex((int)uiItem).Append(eFeature))
		{
		}

		/// <summary>
		/// The same with the item index as a literal: an int index is preferred over reading the
		/// literal as a feature.
		/// </summary>
		public FeatureIdentifierClr(FeatureEnum eContext, FeatureEnum eListOfValues, int iItem, FeatureEnum eFeature) : this(eContext, eListOfValues, (uint)iItem, eFeature)
		{
		}

		public FeatureIdentifierClr(FeatureIdentifierClr hoContext, FeatureEnum eFeature) : this(hoContext.Path.Append(eFeature))
		{
		}

		public FeatureIdentifierClr(FeatureIdentifierClr hoContext, FeatureIdentifierClr hoFeature) : this(hoContext.Path.Append(hoFeature.Path))
		{
		}

		public FeatureIdentifierClr(FeatureIdentifierClr hoContext1, FeatureIdentifierClr hoContext2, FeatureEnum eFeature) : this(hoContext1.Path.Append(hoContext2.Path).Append(eFeature))
		{
		}

		public FeatureIdentifierClr(FeatureIdentifierClr hoContext1, FeatureIdentifierClr hoContext2, FeatureIdentifierClr hoContext3, FeatureEnum eFeature) : this(hoContext1.Path.Append(hoContext2.Path).Append(hoContext3.Path).Append(eFeature))
		{
		}

		/// <summary>
		/// An item of the list of values hoListOfValues.
		/// </summary>
		public FeatureIdentifierClr(FeatureIdentifierClr hoListOfValues, uint uiItem) : this(hoListOfValues.Path.WithLeafIndex((int)uiItem))
		{
		}

		public FeatureIdentifierClr(FeatureIdentifierClr hoListOfValues, uint uiItem, FeatureEnum eFeature) : this(hoListOfValues.Path.WithLeafIndex((int)uiItem).Append(eFeature))
		{
		}

		public FeatureIdentifierClr(FeatureIdentifierClr hoContext, FeatureEnum eListOfValues, uint uiItem) : this(hoContext.Path.Append(eListOfValues).WithLeafIndex((int)uiItem))
		{
		}

		public FeatureIdentifierClr(FeatureIdentifierClr hoContext, FeatureEnum eListOfValues, uint uiItem, FeatureEnum eFeature) : this(hoContext.Path.Append(eListOfValues).WithLeafIndex((int)uiItem).Append(eFeature))
		{
		}

		~FeatureIdentifierClr()
		{
			Dispose(false);
		}

		internal unsafe SettingPath Path
		{
			get
			{
				SettingPath oPath = m_poFeatureIdWithContext->Path;
				GC.KeepAlive(this);
				return oPath;
			}
		}

		/// <summary>
		/// Parses an identifier as the UI data files write it: feature names joined by '/', an
		/// item index in brackets or as its own step, e.g. "FEAT_MEDIA_COL/FEAT_INPUT_TRAY" or
		/// "PRINTER_JOB_LIST[2]/PRINTER_JOB_NAME". Returns null when a name is no feature.
		/// </summary>
		public static FeatureIdentifierClr ConstructFromXmlFeatureElement(string sFeatureElement)
		{
			if (string.IsNullOrEmpty(sFeatureElement))
			{
				return null;
			}
			SettingPath oPath = SettingPath.Empty;
			foreach (string sStep in sFeatureElement.Trim().Split('/'))
			{
				string sName = sStep.Trim();
				int iIndex = -1;
				int iBracket = sName.IndexOf('[');
				if (iBracket > 0 && sName.EndsWith("]"))
				{
					if (!int.TryParse(sName.Substring(iBracket + 1, sName.Length - iBracket - 2), out iIndex))
					{
						return null;
					}
					sName = sName.Substring(0, iBracket);
				}
				uint uiItem;
				FeatureEnum eFeature;
				if (uint.TryParse(sName, out uiItem) && !oPath.IsEmpty)
				{
					oPath = oPath.WithLeafIndex((int)uiItem);
				}
				else if (Enum.TryParse(sName, out eFeature) && !char.IsDigit(sName[0]))
				{
					oPath = oPath.Append(eFeature);
					if (iIndex >= 0)
					{
						oPath = oPath.WithLeafIndex(iIndex);
					}
				}
				else
				{
					return null;
				}
			}
			return new FeatureIdentifierClr(oPath);
		}

		/// <summary>
		/// The context part of the identifier: everything but the leaf feature.
		/// </summary>
		public FeatureIdentifierClr GetContextCopy()
		{
			SettingPath oPath = Path;
			return new FeatureIdentifierClr(oPath.Count > 1 ? oPath.Prefix(oPath.Count - 1) : SettingPath.Empty);
		}

		/// <summary>
		/// The setting this one belongs to: the list for a list item, else the context; null for a
		/// top-level feature.
		/// </summary>
		public FeatureIdentifierClr GetSettingParent()
		{
			SettingPath oParent = Path.Parent;
			return oParent == null ? null : new FeatureIdentifierClr(oParent);
		}

		public override string ToString()
		{
			return Path.ToString();
		}
	}
}
