namespace NORROTO
{
    /// <summary>
    /// Пожелание формы печати
    /// </summary>
    enum PostAddressForm
    {
        /// <summary>
        /// Новая форма печати
        /// </summary>
        NewForm,
        /// <summary>
        /// Старая форма печати
        /// </summary>
        OldForm

    }
}
