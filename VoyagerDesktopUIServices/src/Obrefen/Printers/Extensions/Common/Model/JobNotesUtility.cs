/*
 * Decides whether job notes can be offered by asking an injected feature-manager provider about
 * three queue-info string features.
 */
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using CoreInterop;
using ObbeNo;

namespace Obrefen.Printers.Extensions.Common.Model {
	public class JobNotesUtility {
		private IFeatureManagerProvider featureManagerProvider;

		public JobNotesUtility(IFeatureManagerProvider provider){ this.featureManagerProvider = provider; }

		/// <summary>
		/// Tries application notes, then authentication full name, then authentication first name,
		/// and stops at the first one whose manager is non-null and supported. It returns false
		/// only when all three fail.
		/// </summary>
		public bool IsJobNotesSupported() {
			IStringFeatureManager stringFeatureMgr = featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.CFEAT_QUEUEINFO_APPLICATIONNOTES));
			if (stringFeatureMgr == null || !stringFeatureMgr.IsSupported()) {
				stringFeatureMgr = this.featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.CFEAT_QUEUEINFO_AUTHENTICATIONFULLNAME));
				if (stringFeatureMgr == null || !stringFeatureMgr.IsSupported()) {
					stringFeatureMgr = this.featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.CFEAT_QUEUEINFO_AUTHENTICATIONFIRSTNAME));
					if (stringFeatureMgr == null || !stringFeatureMgr.IsSupported())
						return false;
				}
			}
			return true;
		}
	}

}
