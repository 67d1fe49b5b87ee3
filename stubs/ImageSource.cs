// Заглушка: стоит на месте типа System.Windows.Media.ImageSource из сборки System.Windows Silverlight.

namespace System.Windows.Media
{
    /// <summary>
    /// Источник изображения
    /// </summary>
    public abstract class ImageSource
    {
    }
}
