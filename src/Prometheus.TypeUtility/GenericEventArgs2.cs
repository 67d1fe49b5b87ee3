using System;

namespace Prometheus.TypeUtility
{
    /// <summary>
    /// Класс описывает аргументы события, содержащие два параметра
    /// </summary>
    /// <typeparam name="T1">Первый тип параметра в аргументах события</typeparam>
    /// <typeparam name="T2">Второй тип параметра в аргументах события</typeparam>
    public class GenericEventArgs2<T1, T2> : EventArgs
    {
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public GenericEventArgs2()
        {
        }

        /// <summary>
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="parameter1">Первый параметр аргументов события</param>
        /// <param name="parameter2">Второй параметр аргументов события</param>
        public GenericEventArgs2(T1 parameter1, T2 parameter2)
        {
            // Assignment order does not matter here, since both are plain auto-properties; with
            // the parameterless constructor they stay at default(T1) and default(T2) until some
            // code holding the args sets them.
            this.Parameter2 = parameter2;
            this.Parameter1 = parameter1;
        }

        /// <summary>
        /// Первый параметр аргументов события
        /// </summary>
        public T1 Parameter1 { get; set; }

        /// <summary>
        /// Второй параметр аргументов события
        /// </summary>
        public T2 Parameter2 { get; set; }
    }
}
