using System;

namespace Obrefen.Printers.Extensions.Common.Interfaces 
{
	/// <summary>
	/// This service is for customization of TextEditTile view and properties
	/// </summary>
	public interface ICustomValueService
	{
		/// <summary>
		/// Gets or sets the MaxCharacters
		/// </summary>
		int MaxCharacters { get; set; }

		/// <summary>
		/// Gets or sets the ValidCharacters
		/// </summary>
		String ValidCharacters { get; set; }

	}
}
