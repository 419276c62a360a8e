/*
 * Wraps a native SettingIdentifier, which names a feature within its context, and exposes it to
 * managed code. The class owns the pointer: both disposal paths destroy the native object once and
 * then null the field. Queries, comparisons and hashing pass straight through to the native
 * object's methods and operators, so two wrappers are equal or ordered by native value, not by
 * reference. Almost every native call is followed by GC.KeepAlive(this), which keeps the wrapper
 * reachable until the call returns so the native object cannot be cleaned up in the middle of it.
 */
namespace CoreInterop
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using System.Runtime.ExceptionServices;               // Required for unexpected error handling methods
	using System.Runtime.InteropServices;
	using ObbeNo;

	public partial class FeatureIdentifierClr : IComparable<FeatureIdentifierClr>, IEqualityComparer<FeatureIdentifierClr>, IDisposable
	{
		/// <summary>
		/// Owned native identifier. It must be non-null whenever a query, comparison or hash method
		/// runs, because those methods dereference it directly; it becomes null after disposal.
		/// </summary>
		private unsafe SettingIdentifier* m_poFeatureIdWithContext;

		//--------------------------------------------------------------------------------
		// Function Name: ~FeatureIdentifierClr
		//--------------------------------------------------------------------------------
		private unsafe void Destruct()
		{
			// Destroys the native object only if one is still held. Nulling the field afterwards
			// makes a second Dispose a no-op.
			SettingIdentifier* num = this.m_poFeatureIdWithContext;
			if (num != null)
			{
				SettingIdentifier.Destroy(num);
			} // if
			// Do not continue to propagate destruction
			this.m_poFeatureIdWithContext = null;
		}

		// Destruct wrapper
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches destroy the native object the same way; disposing only chooses which
			// helper does it.
			if (disposing)
			{
				Destruct();
			}
			else
			{
				FinalizeNative();
			}
		}

		//--------------------------------------------------------------------------------
		// Function Name: !FeatureIdentifierClr
		//--------------------------------------------------------------------------------
		private unsafe void FinalizeNative()
		{
			SettingIdentifier* num = this.m_poFeatureIdWithContext;
			if (num != null)
			{
				SettingIdentifier.Destroy(num);
			} // if
			// Do not continue to propagate destruction
			this.m_poFeatureIdWithContext = null;
		}

		public string DisplayString => ToString();

		//-------------------------------------------------------------------------------
		// Function Name: GetLeafFeatureEnum 
		//-------------------------------------------------------------------------------
		public unsafe DataModelIds.tagFeatureEnum GetLeafFeatureEnum()
		{
			DataModelIds.tagFeatureEnum eFeature = this.m_poFeatureIdWithContext->GetLeafFeatureEnum();
			GC.KeepAlive(this);
			return eFeature;
		}

		//-------------------------------------------------------------------------------
		// Function Name: GetLeafFeatureIdClr
		//-------------------------------------------------------------------------------
		public unsafe FeatureIdClr GetLeafFeatureIdClr()
		{
			// A new FeatureIdClr is built from the leaf enum on every call; nothing is cached.
			FeatureIdClr hoFeatureClr = new FeatureIdClr(this.m_poFeatureIdWithContext->GetLeafFeatureEnum());
			GC.KeepAlive(this);
			return hoFeatureClr;
		}

		//-------------------------------------------------------------------------------
		// Function Name: GetLeafFeatureEnumClr 
		//-------------------------------------------------------------------------------
		public unsafe DataModelIdsClr.FeatureEnum GetLeafFeatureEnumClr()
		{
			DataModelIds.tagFeatureEnum eFeature = this.m_poFeatureIdWithContext->GetLeafFeatureEnum();
			GC.KeepAlive(this);
			// The cast keeps the native enum's numeric value. No range check is made.
			return (DataModelIdsClr.FeatureEnum)eFeature;
		}

		//-------------------------------------------------------------------------------
		// Function Name: GetIndexIfLeafIsAListOfValues
		//-------------------------------------------------------------------------------
		public unsafe uint? GetIndexIfLeafIsAListOfValues()
		{
			uint? xNullable;
			// An item inside a list of values is checked first and returns the native item index,
			// which may itself be null. A top-level list returns 0, and any other leaf returns
			// null.
			if (this.m_poFeatureIdWithContext->LeafIsInListOfValues())
			{
				uint? uiReturnValue = this.m_poFeatureIdWithContext->GetIndexOfListOfValuesItem();
				GC.KeepAlive(this);
				return uiReturnValue;
			}
			else if (this.m_poFeatureIdWithContext->LeafIsTopLevelListOfValues())
			{
				uint? uiReturnValue = 0;
				GC.KeepAlive(this);
				return uiReturnValue;
			}
			GC.KeepAlive(this);
			xNullable = null;
			return xNullable;
		}

		//-------------------------------------------------------------------------------
		// Function Name: GetTopContextFeatureEnum 
		//-------------------------------------------------------------------------------
		public unsafe DataModelIdsClr.FeatureEnum GetTopContextFeatureEnum()
		{
			DataModelIds.tagFeatureEnum eFeature = this.m_poFeatureIdWithContext->GetTopContextFeatureEnum();
			GC.KeepAlive(this);
			return (DataModelIdsClr.FeatureEnum)eFeature;
		}

		//-------------------------------------------------------------------------------
		// Function Name: IsDescendantOfListOfValues
		//-------------------------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsDescendantOfListOfValues()
		{
			bool isDescendant;
			// Without a parent context the result is false and the leaf is not examined; with one
			// it is true when the leaf is a top-level list or an item in one.
			if (!this.m_poFeatureIdWithContext->HasParentContext())
			{
				isDescendant = false;
			}
			else
			{
				isDescendant = (this.m_poFeatureIdWithContext->LeafIsTopLevelListOfValues() || this.m_poFeatureIdWithContext->LeafIsInListOfValues());
			}
			GC.KeepAlive(this);
			return isDescendant;
		}

		//--------------------------------------------------------------------------------
		// Function Name: operator==
		//--------------------------------------------------------------------------------
		[SpecialName]
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool op_Equality(FeatureIdentifierClr kroRightHandSide)
		{
			// Dereferences both sides and uses the native equality operator. kroRightHandSide must
			// be non-null, or reading its field throws NullReferenceException.
			bool isEqual = (*this.m_poFeatureIdWithContext) == (*kroRightHandSide.m_poFeatureIdWithContext);
			GC.KeepAlive(this);
			return isEqual;
		}

		//--------------------------------------------------------------------------------
		// Function Name: operator<
		//--------------------------------------------------------------------------------
		[SpecialName]
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool op_LessThan(FeatureIdentifierClr kroRightHandSide)
		{
			bool isLess = (*this.m_poFeatureIdWithContext) < (*kroRightHandSide.m_poFeatureIdWithContext);
			GC.KeepAlive(this);
			return isLess;
		}


		//--------------------------------------------------------------------------------
		// Function Name: CompareTo
		//--------------------------------------------------------------------------------
		public virtual unsafe int CompareTo(FeatureIdentifierClr other)
		{
			// A null other sorts before this instance, which gives 1.
			if (null == other)
			{
				return 1;
			}

			// Only the native < operator is used, tried both ways: a<b gives -1, b<a gives 1, and
			// if neither holds the result is 0.
			if ((*this.m_poFeatureIdWithContext) < (*other.m_poFeatureIdWithContext))
			{
				GC.KeepAlive(this);
				return -1;
			}

			if ((*other.m_poFeatureIdWithContext) < (*this.m_poFeatureIdWithContext))
			{
				GC.KeepAlive(this);
				return 1;
			}

			return 0;
		}


		//--------------------------------------------------------------------------------
		// Function Name: Equals
		//--------------------------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		public override unsafe bool Equals(object o)
		{
			if (o != null)
			{
				Type type = o.GetType();
				// Requires an exact runtime type match, so an instance of a derived type never
				// equals a base instance, even with the same native value.
				if (base.GetType() == type)
				{
					bool isEqual = (*this.m_poFeatureIdWithContext) == (*((FeatureIdentifierClr)o).m_poFeatureIdWithContext);
					GC.KeepAlive(this);
					return isEqual;
				}
			}
			GC.KeepAlive(this);
			return false;
		}


		//--------------------------------------------------------------------------------
		// Function Name: Equals
		//--------------------------------------------------------------------------------
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool Equals(FeatureIdentifierClr left, FeatureIdentifierClr right)
		{
			// IEqualityComparer form: it compares the two arguments by native value and ignores
			// this instance's own identifier.
			bool isEqual = (*left.m_poFeatureIdWithContext) == (*right.m_poFeatureIdWithContext);
			GC.KeepAlive(this);
			return isEqual;
		}


		//--------------------------------------------------------------------------------
		// Function Name: GetHashCode
		//--------------------------------------------------------------------------------
		public override unsafe int GetHashCode()
		{
			// The native hash is unsigned and is reinterpreted as an int; in the default unchecked
			// context 4294967295 becomes -1.
			uint uiHash = this.m_poFeatureIdWithContext->GetHashCode();
			GC.KeepAlive(this);
			return (int)uiHash;
		}

		//--------------------------------------------------------------------------------
		// Function Name: GetHashCode
		//--------------------------------------------------------------------------------
		public virtual unsafe int GetHashCode(FeatureIdentifierClr target)
		{
			// Hashes target from its native value, which matches Equals(left, right), so equal
			// identifiers get equal hashes.
			uint uiHash = target.m_poFeatureIdWithContext->GetHashCode();
			GC.KeepAlive(this);
			return (int)uiHash;
		}

		//-------------------------------------------------------------------------------
		// Function Name: PushListOfValuesItemID
		//-------------------------------------------------------------------------------
		public unsafe FeatureIdentifierClr PushListOfValuesItemId(uint uiListOfValuesItem)
		{
			// Changes this identifier in place rather than making a copy, and returns the same
			// instance so calls can be chained.
			this.m_poFeatureIdWithContext->PushListOfValuesItemID(uiListOfValuesItem);
			GC.KeepAlive(this);
			return this;
		}

		//--------------------------------------------------------------------------------
		// Function Name: Dispose
		//--------------------------------------------------------------------------------
		public void Dispose()
		{
			Dispose(true);
			// The native object has already been destroyed, so finalization is suppressed.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
