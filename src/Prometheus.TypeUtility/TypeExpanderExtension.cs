/*
 * Reads, writes and checks properties named by dot-separated paths through reflection, converts
 * values toward a requested type, and adds a few small conversion helpers. The path methods split
 * the path at its first dot, resolve the leading segment with the private single-name helpers,
 * then recurse on the rest of the path with the value just read. CastOrConvert tries its cases in
 * a fixed order and returns at the first that applies, so placing a new case earlier changes which
 * conversion wins. The class holds no state.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Prometheus.TypeUtility
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Расширения для работы с динамикой типов
    /// </summary>
    public static class TypeExpanderExtension
    {

        #region Доступ к свойствам

        private static bool SimpleHasProperty(this object obj, string property)
        {
            var info = obj.GetType().GetProperty(property);
            return info != null;
        }

        /// <summary>
        /// Проверка объекта на наличие свойства
        /// </summary>
        /// <param name="obj">Объект</param>
        /// <param name="property">Свойство</param>
        /// <returns>Свойство найдено</returns>
        public static bool HasProperty(this object obj, string property)
        {
            // A null object yields false instead of throwing; through recursion this also covers a
            // null value partway along the path.
            if (obj == null)
            {
                return false;
            }

            // An empty path names the object itself, so it counts as present, which matches
            // GetProperty returning the object for an empty path.
            if (string.IsNullOrEmpty(property))
            {
                return true;
            }

            // For "Address.City", firstDot is 7, prop is "Address" and restProp is "City".
            int firstDot = property.IndexOf(".", StringComparison.Ordinal);
            if (firstDot == -1)
            {
                return obj.SimpleHasProperty(property);
            }

            string prop = property.Substring(0, firstDot);
            // The check must come first because GetSimpleProperty throws for a missing name.
            if (!obj.SimpleHasProperty(prop))
            {
                return false;
            }

            // This runs the getter of the intermediate property, so any side effects or exceptions
            // in that getter happen here.
            object subobj = obj.GetSimpleProperty(prop);
            string restProp = property.Substring(firstDot + 1);
            return subobj.HasProperty(restProp);
        }

        private static void SetSimpleProperty(this object obj, string property, object value)
        {
            // A property that has no setter makes SetValue throw.
            PropertyInfo info = obj.GetType().GetProperty(property);
            if (info != null)
            {
                info.SetValue(obj, value, null);
                return;
            }

            throw new InvalidOperationException(string.Format("Свойство {0} не найдено", property));
        }

        /// <summary>
        /// Установка свойства объекта динамически
        /// </summary>
        /// <param name="obj">Объект для доступа к свойству</param>
        /// <param name="property">Имя свойства</param>
        /// <param name="value">Устанавливаемое значение</param>
        public static void SetProperty(this object obj, string property, object value)
        {
            // An empty path does nothing, unlike GetProperty, which returns the object itself.
            if (string.IsNullOrEmpty(property))
            {
                return;
            }

            int firstDot = property.IndexOf(".", StringComparison.Ordinal);
            if (firstDot == -1)
            {
                obj.SetSimpleProperty(property, value);
                return;
            }

            string prop = property.Substring(0, firstDot);
            // Intermediate segments are only read, never written; if one of them is null, the
            // recursive call throws a NullReferenceException when it reaches GetType.
            object subobj = obj.GetSimpleProperty(prop);
            string restProp = property.Substring(firstDot + 1);
            subobj.SetProperty(restProp, value);
        }

        private static object GetSimpleProperty(this object obj, string property)
        {
            PropertyInfo info = obj.GetType().GetProperty(property);
            if (info != null)
            {
                return info.GetValue(obj, null);
            }

            throw new InvalidOperationException(string.Format("Свойство {0} не найдено", property));
        }

        /// <summary>
        /// Получение свойства объекта динамически
        /// </summary>
        /// <typeparam name="TValType">Тип свойства</typeparam>
        /// <param name="obj">Объект</param>
        /// <param name="property">Свойство</param>
        /// <returns>Значение свойства</returns>
        public static TValType GetProperty<TValType>(this object obj, string property)
        {
            // A plain cast, not a conversion: an int property read as long throws
            // InvalidCastException, so use CastOrConvert when the types differ.
            return (TValType)GetProperty(obj, property);
        }

        /// <summary>
        /// Получение свойства объекта динамически
        /// </summary>
        /// <param name="obj">Объект</param>
        /// <param name="propName">Свойство</param>
        /// <returns>Значение свойства</returns>
        public static object GetPropertyOrNull(this object obj, string propName)
        {
            try
            {
                // Any failure yields null: a missing property, a null intermediate, or a throwing
                // getter. A null result therefore cannot be told apart from a property whose value
                // is null.
                return obj.GetProperty(propName);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Получение свойства объекта динамически
        /// </summary>
        /// <param name="obj">Объект</param>
        /// <param name="property">Свойство</param>
        /// <returns>Значение свойства</returns>
        public static object GetProperty(this object obj, string property)
        {
            if (string.IsNullOrEmpty(property))
            {
                // A trailing dot reaches this case: "A." returns the value of A.
                return obj;
            }

            int firstDot = property.IndexOf(".", StringComparison.Ordinal);
            if (firstDot == -1)
            {
                return obj.GetSimpleProperty(property);
            }

            string prop = property.Substring(0, firstDot);
            object subobj = obj.GetSimpleProperty(prop);
            string restProp = property.Substring(firstDot + 1);

            return subobj.GetProperty(restProp);
        }

        #endregion

        #region casting

        /// <summary>
        /// Преобразует тип, в случае необходимости вызывает TypeConverter'ы в атрибутах типа, если таковые объявлены.
        /// </summary>
        /// <param name="obj">Объект</param>
        /// <param name="toType">в какой тип преобразовывать</param>
        /// <returns>полученное значение, иначе null</returns>
        public static object CastOrConvert(this object obj, Type toType)
        {
            if (obj == null)
            {
                // Null stays null even when toType is a value type.
                return null;
            }

            // Only an exact type match returns early; a subclass of toType goes through the
            // remaining cases.
            if (obj.GetType() == toType)
            {
                return obj;
            }

            if (toType == typeof(Visibility) && obj is bool)
            {
                // true maps to Visible and false to Collapsed.
                return (bool)obj ? Visibility.Visible : Visibility.Collapsed;
            }
           
            // Inherited attributes are included, and when several are found the last one is used.
            var customConvert = toType.GetCustomAttributes(typeof(TypeConverterAttribute), true).LastOrDefault() as TypeConverterAttribute;
            if (customConvert != null)
            {
                var converterType = Type.GetType(customConvert.ConverterTypeName);

                var constructor = converterType.GetConstructor(Type.EmptyTypes);
                if(constructor == null)
                {
                    throw new InvalidOperationException("Trying to convert the value by type converter, which has no default constructor: " + converterType);
                }

                var converter = (TypeConverter)constructor.Invoke(new object[0]);
                // If the converter cannot take the source type, no error is raised and the later
                // cases are tried.
                if(converter.CanConvertFrom(obj.GetType()))
                {
                    return converter.ConvertFrom(obj);
                }
            }

            if(toType.IsEnum)
            {
                try
                {
                    // Matching is case-sensitive. Because obj.ToString() is parsed, a numeric
                    // value such as 2 or "2" also parses to the member with value 2.
                    return Enum.Parse(toType, obj.ToString(), false);
                }
                catch (ArgumentException)
                {
                    // The original ArgumentException is dropped; the new exception carries no
                    // inner exception and no message.
                    throw new SomethingInvalidException();
                }
            }

            if(toType.IsGenericType)
            {
                // Only the first generic argument is checked, so an enum-based Nullable type is
                // handled here and returns the parsed enum value.
                if(toType.GetGenericArguments()[0].IsEnum)
                {
                    try
                    {
                        return Enum.Parse(toType.GetGenericArguments()[0], obj.ToString(), false);
                    }
                    catch (ArgumentException)
                    {
                        throw new SomethingInvalidException();
                    }
                }
                if (toType.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    var asString = obj as string;
                    // For a Nullable target, an empty string becomes null; any other value
                    // converts to the underlying type, so "42" for a nullable int becomes 42.
                    if (asString != null && asString == string.Empty)
                    {
                        return null;
                    }
                    toType = toType.GetGenericArguments()[0];
                }

                var convertible = obj as IConvertible;
                if (convertible != null)
                {
                    return convertible.ToType(toType, null);
                }

                // A value that is not IConvertible is returned unchanged, so the result may not be
                // of toType.
                return obj;
            }

            if (toType == typeof(ImageSource) && obj is byte[])
            {
                return ConvertToImageSource((byte[])obj);
            }

            //сюда попадают строки, числовые типы и DateTime
            {
                var convertible = obj as IConvertible;
                if (convertible != null)
                {
                    // Strings, numbers and DateTime convert through IConvertible with no format
                    // provider given; the value's own implementation decides what happens without
                    // one.
                    return convertible.ToType(toType, null);
                }

                // A non-convertible value is returned as-is, not rejected.
                return obj;
            }
        }

        /// <summary>
        /// Преобразовать байты в картинку
        /// </summary>
        /// <param name="value">Массив байтов, полученный из elementcolumnvalue.image</param>
        /// <returns>imagesource</returns>
        public static ImageSource ConvertToImageSource(this byte[] value)
        {
            var bi = new System.Windows.Media.Imaging.BitmapImage();
            // The bytes are wrapped in a MemoryStream and loaded into the BitmapImage; the stream
            // is closed only after SetSource returns.
            var stream = new MemoryStream(value);
            bi.SetSource(stream);
            stream.Close();
            return bi;
        }
        #endregion

        #region Random extensions

        /// <summary>
        /// отформатированная строка hh:mm:ss
        /// </summary>
        /// <param name="ts">интервал времени</param>
        /// <returns>отформатированная строка hh:mm:ss</returns>
        public static string ToHHMMSS(this TimeSpan ts)
        {
            // Minutes are not padded here; seconds are padded to two digits with invariant digits.
            string result = string.Format("{0}:{1}", ts.Minutes, ts.Seconds.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(2, '0'));

            // Example: 1:02:03 gives "2:03", which is padded to "02:03" and then prefixed to
            // "1:02:03"; 0:05:07 gives "5:07". Days are not included, so 1 day 2 hours shows only
            // the 2 hours.
            return ts.Hours > 0 ? ts.Hours + ":" + result.PadLeft(5, '0') : result;
        }
        
       public static T[] ToArray2<T>(this ObservableCollection<T> source)
         {
             // Creates a new array snapshot through LINQ; later changes to the collection do not
             // affect it.
             return source.ToArray();
         }

        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source) 
        {
          // Items are copied one by one in enumeration order; a null source throws when foreach
          // starts.
          var result  = new ObservableCollection<T>();
          foreach (var item in source)
            result.Add(item);
          return result;
        }
        #endregion
    }
}
