namespace GpcWrapper
    {
    /// <summary>
    /// Операции, доступные при выполнении "кросс-отсечения" 
    /// </summary>
    public enum GpcOperation
    {
        /// <summary>
        /// Разность
        /// </summary>
        Difference,
        /// <summary>
        /// Пересечение
        /// </summary>
        Intersection,
        /// <summary>
        /// Исключающее ИЛИ
        /// </summary>
        XOr,
        /// <summary>
        /// Объединение
        /// </summary>
        Union,
    }
}
