// Заглушка: стоит на месте типа System.Windows.Media.Imaging.BitmapImage из сборки System.Windows Silverlight.

using System.IO;

namespace System.Windows.Media.Imaging
{
    /// <summary>
    /// Изображение, построенное из потока байтов
    /// </summary>
    public class BitmapImage : ImageSource
    {
        /// <summary>
        /// Байты, из которых построено изображение
        /// </summary>
        public byte[] Bytes { get; private set; }

        /// <summary>
        /// Задать источник изображения: поток читается целиком сразу
        /// </summary>
        /// <param name="streamSource">Поток с байтами изображения</param>
        public void SetSource(Stream streamSource)
        {
            var buffer = new MemoryStream();
            // Only copies bytes; Silverlight's BitmapImage decodes them.
            streamSource.CopyTo(buffer);
            this.Bytes = buffer.ToArray();
        }
    }
}
