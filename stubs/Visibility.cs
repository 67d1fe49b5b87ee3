// Заглушка: стоит на месте типа System.Windows.Visibility из сборки System.Windows Silverlight.

namespace System.Windows
{
    /// <summary>
    /// Видимость элемента
    /// </summary>
    public enum Visibility
    {
        /// <summary>
        /// Элемент виден
        /// </summary>
        Visible,

        /// <summary>
        /// Элемент скрыт и не занимает места
        /// </summary>
        Collapsed
    }
}
