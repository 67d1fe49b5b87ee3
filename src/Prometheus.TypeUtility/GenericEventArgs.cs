using System;

namespace Prometheus.TypeUtility
{
    /// <summary>
    /// Класс описывает аргументы события, содержащие один параметр
    /// </summary>
    /// <typeparam name="T">Тип параметра в аргументах события</typeparam>
    public class GenericEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public GenericEventArgs()
        {
        }

        /// <summary>
        /// Конструктор с одним параметром
        /// </summary>
        /// <param name="parameter">Параметры аргументов события</param>
        public GenericEventArgs(T parameter)
        {
            // Parameter is publicly settable, so any code holding these args, including handlers,
            // can replace it; the parameterless constructor leaves it at default(T).
            this.Parameter = parameter;
        }

        /// <summary>
        /// Параметр аргументов события
        /// </summary>
        public T Parameter { get; set; }
    }
}
