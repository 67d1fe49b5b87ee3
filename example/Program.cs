using System;
using System.Windows;
using Prometheus.TypeUtility;

namespace Example
{
    /// <summary>
    /// Пример вызова библиотеки
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Заказ с клиентом
        /// </summary>
        public class Order
        {
            /// <summary>
            /// Клиент заказа
            /// </summary>
            public Customer Customer { get; set; }
        }

        /// <summary>
        /// Клиент
        /// </summary>
        public class Customer
        {
            /// <summary>
            /// Имя клиента
            /// </summary>
            public string Name { get; set; }
        }

        /// <summary>
        /// Читает и задаёт свойство по пути, преобразует значения и печатает результат
        /// </summary>
        public static void Main()
        {
            var order = new Order { Customer = new Customer { Name = "Ivan" } };
            // The path is dotted: each segment reads one property of the previous result.
            Console.WriteLine("Customer.Name = " + order.GetProperty("Customer.Name"));

            // SetProperty walks the same path and assigns only the last segment.
            order.SetProperty("Customer.Name", "Maria");
            Console.WriteLine("Customer.Name after SetProperty = " + order.GetProperty<string>("Customer.Name"));

            // true gives Visibility.Visible and false gives Collapsed.
            Console.WriteLine("true as Visibility = " + true.CastOrConvert(typeof(Visibility)));
            Console.WriteLine("\"42\" as int = " + "42".CastOrConvert(typeof(int)));
            // Prints "1:05:03"; spans under an hour drop the hour part.
            Console.WriteLine("1 h 5 min 3 s = " + new TimeSpan(1, 5, 3).ToHHMMSS());
        }
    }
}
