using CoreInterop;
using System.Windows;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Handlers
{
	/// <summary>
	/// Contains summary item info
	/// </summary>
	public class SpecialPageItem
	{
		/// <summary>
		/// Kind of special page
		/// </summary>
		public enum SPType { FRONT_COVER = 0, INSERT, EXCEPTION, BACK_COVER, NONE };
		private SPType _type;

		/// <summary>
		///  Construct from SpecialPageSummaryItemClr
		/// </summary>
		/// <param name="item"></param>
		/// <param name="uiServices">uiServices</param>
		public SpecialPageItem(SpecialPageSummaryItemClr item, IUIServices uiServices)
		{
			this._specialPageSummaryItemClr = item;
			this._uiServices = uiServices;
			// This scopes every later per-item lookup (sides and all media features), so it must
			// be set before those calls.
			_context = item.GetSpecialPageItemClr().GetFeatureIdentifierClr();
			if (_specialPageSummaryItemClr.IsBackCoverItem())
			{
				_type = SPType.BACK_COVER;
				IOptionFeatureManager coverType;
				bool isGBC = false;
				IOptionFeatureManager finisher = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.ADV_FINISHER));
				IOptionFeatureManager coverFinisher = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.COVER_FINISHER));
				// The cover type comes from the GBC covers feature when either the advanced
				// finisher is set to GBC or the cover finisher is set to one of the two GBC
				// values. Otherwise it comes from the back cover feature.
				if (isGBC = (finisher != null && finisher.IsSupported() && (ValueEnum)finisher.GetCurrentValue() == ValueEnum.FIN_GBC) ||
					(coverFinisher != null && coverFinisher.IsSupported() && ((ValueEnum)coverFinisher.GetCurrentValue() == ValueEnum.COVR_FINISH_GBC_3_9 || (ValueEnum)coverFinisher.GetCurrentValue() == ValueEnum.COVR_FINISH_GBC_2_7)))
					coverType = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.GBC_COVERS,FeatureEnum.COVERS));
				else
					coverType = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.BACK_COVER, FeatureEnum.COVERS));

				if (coverType != null)
				{
					this.CoverType = coverType.GetCurrentValue();
				}
				else
					this.CoverType = ValueEnum.AUTO;
			}
			else if (_specialPageSummaryItemClr.IsFrontCoverItem())
			{
				_type = SPType.FRONT_COVER;
				// The cover type comes from the GBC covers feature when a GBC finisher is selected,
				// otherwise from the front cover feature.
				IOptionFeatureManager coverType;
				IOptionFeatureManager finisher = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.ADV_FINISHER));
				IOptionFeatureManager coverFinisher = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.COVER_FINISHER));
				if ((finisher != null && finisher.IsSupported() && (ValueEnum)finisher.GetCurrentValue() == ValueEnum.FIN_GBC) ||
					(coverFinisher != null && coverFinisher.IsSupported() && ((ValueEnum)coverFinisher.GetCurrentValue() == ValueEnum.COVR_FINISH_GBC_3_9 || (ValueEnum)coverFinisher.GetCurrentValue() == ValueEnum.COVR_FINISH_GBC_2_7)))
					coverType = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.GBC_COVERS,FeatureEnum.COVERS));
				else
					coverType = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.VOYAGER_FEATURE_FRONT_COVER, FeatureEnum.COVERS));
				
				if (coverType != null)
				{
					this.CoverType = coverType.GetCurrentValue();
				}
				else
					this.CoverType = ValueEnum.AUTO;
				
			}
			else if (_specialPageSummaryItemClr.IsInsertItem())
			{
				_type = SPType.INSERT;
				// A starting page of 0 marks an insert with no source page, so it is shown as a
				// blank insert.
				if (_specialPageSummaryItemClr.GetStartingPage() == 0)
					InsertType = ValueEnum.SP_INSERT_TYPE_BLANK;
				else
					InsertType = ValueEnum.SP_INSERT_TYPE_FROM_SOURCE;
			}
			else if (_specialPageSummaryItemClr.IsExceptionItem())
			{
				_type = SPType.EXCEPTION;
				// Only exception items read sides. For other kinds, and when sides is unsupported,
				// Sides keeps its default value.
				IOptionFeatureManager sides = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(_context ,new FeatureIdentifierClr(FeatureEnum.SIDES)));
				if (sides != null && sides.IsSupported())
                {
					this.Sides = sides.GetCurrentValue();
                }
			}
			else
			{
				// An unrecognised item keeps _type at its default of FRONT_COVER, and only debug
				// builds stop here.
				ObrefenDebug.Assert(false, "Unknown special page type!");
			}
			// Media features are read for every kind of item, including the unknown case above.
			InitializeMediaFeatures();

        }

		/// <summary>
		/// Common part of initialization of media features
		/// </summary>
		private void InitializeMediaFeatures()
		{
			Media = InitializeMediaFeature(new FeatureIdentifierClr(FeatureEnum.MEDIA_SELECTION));
			Size = InitializeMediaFeature(new FeatureIdentifierClr(FeatureEnum.MEDIA, FeatureEnum.SIZE));
			Type = InitializeMediaFeature(new FeatureIdentifierClr(FeatureEnum.MEDIA, FeatureEnum.TYPE));
			Color = InitializeMediaFeature(new FeatureIdentifierClr(FeatureEnum.MEDIA, FeatureEnum.COLOR));
			Weight = InitializeMediaFeature(new FeatureIdentifierClr(FeatureEnum.MEDIA, FeatureEnum.WEIGHT));
			Tray = InitializeMediaFeature(new FeatureIdentifierClr(FeatureEnum.MEDIA, FeatureEnum.REQUESTED));
			Drilled = InitializeMediaFeature(new FeatureIdentifierClr(FeatureEnum.MEDIA, FeatureEnum.HOLES));
			SidesCoated = InitializeMediaFeature(new FeatureIdentifierClr(FeatureEnum.MEDIA, FeatureEnum.SIDES_COATED));
			Coating = InitializeMediaFeature(new FeatureIdentifierClr(FeatureEnum.MEDIA, FeatureEnum.COATING));
			Finish = InitializeMediaFeature(new FeatureIdentifierClr(FeatureEnum.MEDIA, FeatureEnum.FINISH));
			Grain = InitializeMediaFeature(new FeatureIdentifierClr(FeatureEnum.MEDIA, FeatureEnum.GRAIN));
		}

		/// <summary>
		/// Read the current value of a media feature of this special page
		/// </summary>
		/// <param name="feature"></param>
		/// <returns></returns>
		private ValueEnum InitializeMediaFeature(FeatureIdentifierClr feature)
		{
			// The lookup is scoped to this item's context. A missing or unsupported feature reads
			// as AUTO rather than failing.
			IOptionFeatureManager integerFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(_context, feature));
			if (integerFeatureManager != null && integerFeatureManager.IsSupported())
			{
				ValueEnum res = integerFeatureManager.GetCurrentValue();
				// Any media feature that returns MEDIA_CUSTOM reloads CustomWeight. If several do,
				// the value from the last call wins.
				if (res == ValueEnum.MEDIA_CUSTOM)
				{
					IIntegerFeatureManager customWeight = _uiServices.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(_context, new FeatureIdentifierClr(FeatureEnum.MEDIA, FeatureEnum.CUSTOM)));
					ObrefenDebug.Assert((customWeight != null && customWeight.IsSupported()), "Problem with custom weight feature");
					CustomWeight = customWeight.GetCurrentValue();
				}
				return res;
			}
			return ValueEnum.AUTO;
		}

		internal SpecialPageSummaryItemClr GetSpecialPageItemClr()
		{
            return this._specialPageSummaryItemClr;
        }

		/// <summary>
		/// Initialize with features
		/// </summary>
		/// <param name="type"></param>
		/// <param name="insertType"></param>
		public SpecialPageItem(SPType type, ValueEnum insertType)
		{
			_type = type;
			InsertType = insertType;
		}
		/// <summary>
		/// Get the type for this special page item
		/// </summary>
		public SPType SpecialPageType { get { return _type; } }

		/// <summary>
		/// Return the page range in the document
		/// </summary>
		public string PageRange
		{
			get 
            {
                // A null check is needed because the type/insert-type constructor leaves the
                // summary item unset.
                if (_specialPageSummaryItemClr != null)
                {
                    return _specialPageSummaryItemClr.GetPagesControlString();
                }
                return "";
            }
		}
		/// <summary>
		/// Gets the quantity of Coves/Inserts/Exceptions to insert
		/// </summary>
		public uint Quantity { get { return _specialPageSummaryItemClr.GetQuantity(); } }
		/// <summary>
		/// Get the descriptor string
		/// </summary>
		public string DescriptorString { get { return _specialPageSummaryItemClr.GetDumpDisplayString(false); } }
		/// <summary>
		/// Cover type
		/// </summary>
		public ValueEnum CoverType { get; private set; }

		/// <summary>
		/// Insert type
		/// </summary>
		public ValueEnum InsertType { get; private set; }

		/// <summary>
		/// Media type
		/// </summary>
		public ValueEnum Media { get; private set; }

		/// <summary>
		/// Media size
		/// </summary>
		public ValueEnum Size { get; private set; }

		/// <summary>
		/// Media type (paper, stock...)
		/// </summary>
		public ValueEnum Type { get; private set; }

		/// <summary>
		/// Media color
		/// </summary>
		public ValueEnum Color { get; private set; }

		/// <summary>
		/// Media weight
		/// </summary>
		public ValueEnum Weight { get; private set; }

		/// <summary>
		/// Input tray
		/// </summary>
		public ValueEnum Tray { get; private set; }

		/// <summary>
		/// Media custom weight
		/// </summary>
		public int CustomWeight { get; private set; }

		/// <summary>
		/// Drilled or not
		/// </summary>
		public ValueEnum Drilled { get; private set; }

		/// <summary>
		/// Which sides to coat
		/// </summary>
		public ValueEnum SidesCoated { get; private set; }

		/// <summary>
		/// Coating type
		/// </summary>
		public ValueEnum Coating { get; private set; }

		/// <summary>
		/// Finishing
		/// </summary>
		public ValueEnum Finish { get; private set; }

		/// <summary>
		/// Paper grain
		/// </summary>
		public ValueEnum Grain { get; private set; }

		/// <summary>
		/// Sides for an exception page. It is set only when the item's sides feature is supported.
		/// </summary>
		public ValueEnum Sides { get; private set; }

		/// <summary>
		/// Connection to DA
		/// </summary>
		private IUIServices _uiServices;

		/// <summary>
		/// Connection to DA
		/// </summary>
		private SpecialPageSummaryItemClr _specialPageSummaryItemClr;

		/// <summary>
		/// This is the item's own feature identifier, taken from the summary item. Per-page
		/// features are looked up under it.
		/// </summary>
		private readonly FeatureIdentifierClr _context;
	}
}
