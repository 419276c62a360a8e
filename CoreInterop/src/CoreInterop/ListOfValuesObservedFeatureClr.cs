/*
 * Abstract base for observed features whose value is a list; it keeps a list-of-values reference
 * that is also passed to the ObservedFeatureClr constructor.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace CoreInterop
{
	public abstract class ListOfValuesObservedFeatureClr : ObservedFeatureClr
	{
		protected ListOfValuesRefClr m_hoListOfValuesRefClr;

		public ListOfValuesObservedFeatureClr(IFeatureServicesClr hoFeatureServices, ObservedFeatureNotificationCoordinatorClr hoObservedFeatureNotificationCoordinatorClr, ListOfValuesRefClr hoListOfValuesRefClr)
			: base(hoFeatureServices, hoObservedFeatureNotificationCoordinatorClr, hoListOfValuesRefClr)
		{
			m_hoListOfValuesRefClr = hoListOfValuesRefClr;
		}

		private void ReleaseResources()
		{
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// ReleaseResources is empty, so disposal only forwards the flag to the base class, and
			// the finally block makes sure that call happens.
			if (disposing)
			{
				try
				{
					ReleaseResources();
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}
	}
}
