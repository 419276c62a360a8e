using System.Collections;

namespace Obrefen.Printers.Extensions.Common.Ipp.IppOpsStack.IppOpsStackAuxiliary
{
	/// <summary>
	/// This class is to store the attribute value of the specified tag before putting it out to the user.
	/// </summary>
	public sealed class AuxAttributeValue
	{
		/// <summary>
		/// Default Constructor
		/// </summary>
		public AuxAttributeValue()
		{
		}

		/// <summary>
		/// return the tag of the attribute value store in this class.
		/// </summary>
		/// <returns></returns>
		public byte getTag()
		{
			// The decoder builds value lists as [tag, value, ...]. Once the list holds more than
			// one element, the tag at index 0 is returned instead of the stored tag.
			if (value != null && value.Count > 1)
			{
				byte jobStateTag = (byte)value[0];
				return jobStateTag;
			}
			return tag;
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		/// <summary>
		/// True when the values of a set do not all share one tag, e.g. integers followed by a
		/// no-value.
		/// </summary>
		public bool IsMixed
		{
			get
			{
				return mixed;
			}
			set
			{
				mixed = value;
			}
		}

		/// <summary>
		/// To get attribute value
		/// </summary>
		public ArrayList Value
		{
			get
			{
				return value;
			}

			set
			{
				this.value = value;
			}
		}


		/// <summary>
		/// Set the tag to the AttributeTag
		/// </summary>
		/// <param name="tag"></param>
		public void setTag(byte tag)
		{
			this.tag = tag;
		}

		/// <summary>
		/// Flag to indicate whether or not it is a SetOf or SingleValued
		/// </summary>
		public bool SetOfFlag
		{
			get
			{
				return setOf;
			}

			set
			{
				setOf = value;
			}
		}

		/// <summary>
		/// Flag to indicate whether or not it is a EndOfStreamFound or not
		/// </summary>
		public bool EndOfStream
		{
			// Set by the decoder when the input ran out while this attribute was being read.
			get
			{
				return endOfStream;
			}

			set
			{
				endOfStream = value;
			}
		}
		/// <summary>
		/// Holds a group tag when the decoder stopped at a group boundary, otherwise the tag of the
		/// last value read.
		/// </summary>
		private byte tag;
		private string name = null;
		private ArrayList value = null;
		private bool setOf = false;
		private bool mixed = false;
		private bool endOfStream = false;
	}
}
