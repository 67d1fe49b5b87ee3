using System;

namespace Prometheus.TypeUtility
{
    /// <summary>
    /// Что-то пошло не так
    /// </summary>
    public class SomethingInvalidException : Exception
    {
        /// <summary>
        /// Stays 0 unless the int constructor is used; the inner-exception constructor passes an
        /// empty message instead of letting the base class supply its default one.
        /// </summary>
        private readonly int _customData;

        /// <summary>
        /// Конструктор с внутренним исключением
        /// </summary>
        /// <param name="innerException">Исключение</param>
        public SomethingInvalidException(Exception innerException)
            : base(string.Empty, innerException)
        {
        }

        /// <summary>
        /// Дефолтный конструктор
        /// </summary>
        public SomethingInvalidException()
        {
        }

        /// <summary>
        /// Конструктор с полезной нагрузкой
        /// </summary>
        /// <param name="customData">Полезная нагрузка</param>
        public SomethingInvalidException(int customData)
        {
            _customData = customData;
        }

        /// <summary>
        /// Полезная нагрузка
        /// </summary>
        public int CustomData
        {
            get
            {
                return _customData;
            }
        }
    }
}
