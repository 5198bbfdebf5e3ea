namespace GALRIRIX.Common.Controls
{
	/// <summary>
	/// режим отображения выбора адреса
	/// </summary>
	public enum AddressPickerMode
	{
		/// <summary>
		/// Explicit values keep the mode stable if it is stored as a number.
		/// </summary>
		TextBoxMode = 0,
		ComboBoxMode = 1
	}
}
