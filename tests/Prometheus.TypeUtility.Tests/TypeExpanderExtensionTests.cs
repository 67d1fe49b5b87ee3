/*
 * Tests the Prometheus.TypeUtility extension methods: reading, checking and writing properties by
 * dotted path, converting values to a target type, building an image from bytes, formatting a
 * TimeSpan and copying between arrays and observable collections. Each test builds its own
 * objects, so no state is shared between tests.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Xunit;

namespace Prometheus.TypeUtility.Tests
{
    public class TypeExpanderExtensionTests
    {
        public class Address
        {
            public string City { get; set; }
        }

        public class Person
        {
            public string Name { get; set; }

            public Address Address { get; set; }
        }

        public enum Color
        {
            Red,
            Green
        }

        /// <summary>
        /// The attribute ties CelsiusConverter to Celsius, so CastOrConvert has a converter to use
        /// when it turns "36.6C" into Celsius.
        /// </summary>
        [TypeConverter(typeof(CelsiusConverter))]
        public class Celsius
        {
            public double Degrees { get; set; }
        }

        public class CelsiusConverter : TypeConverter
        {
            /// <summary>
            /// Only strings can be converted; any other source type reports false.
            /// </summary>
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                return sourceType == typeof(string);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                // TrimEnd strips every trailing 'C', and the invariant culture keeps '.' as the
                // decimal separator, so "36.6C" becomes 36.6 under any current culture.
                return new Celsius { Degrees = double.Parse(((string)value).TrimEnd('C'), CultureInfo.InvariantCulture) };
            }
        }

        /// <summary>
        /// Returns a new graph on each call, so a SetProperty in one test cannot change the data
        /// another test sees.
        /// </summary>
        private static Person NewPerson()
        {
            return new Person { Name = "Ivan", Address = new Address { City = "Moscow" } };
        }

        [Fact]
        public void GetProperty_ReadsDottedPath()
        {
            var person = NewPerson();

            Assert.Equal("Moscow", person.GetProperty("Address.City"));
            Assert.Equal("Ivan", person.GetProperty<string>("Name"));
            // An empty path returns the object itself.
            Assert.Same(person, person.GetProperty(""));
            // A missing segment makes GetProperty throw, while GetPropertyOrNull returns null for
            // the same path.
            Assert.Throws<InvalidOperationException>(() => person.GetProperty("Address.Street"));
            Assert.Null(person.GetPropertyOrNull("Address.Street"));
        }

        [Fact]
        public void HasProperty_ChecksDottedPath()
        {
            var person = NewPerson();

            Assert.True(person.HasProperty("Address.City"));
            Assert.False(person.HasProperty("Address.Street"));
            // HasProperty returns false for an unknown first segment, a null receiver and a null
            // intermediate value, since new Person() leaves Address null.
            Assert.False(person.HasProperty("Phone.Number"));
            Assert.False(((object)null).HasProperty("Name"));
            Assert.False(new Person().HasProperty("Address.City"));
        }

        [Fact]
        public void SetProperty_SetsDottedPath()
        {
            var person = NewPerson();

            person.SetProperty("Address.City", "Kazan");
            // An empty path must not throw; the asserts below show that it leaves City as "Kazan".
            person.SetProperty("", "ignored");

            Assert.Equal("Kazan", person.Address.City);
            Assert.Throws<InvalidOperationException>(() => person.SetProperty("Address.Street", "Lenina"));
        }

        [Fact]
        public void CastOrConvert_ConvertsToTargetType()
        {
            // true maps to Visible and false to Collapsed.
            Assert.Equal(Visibility.Visible, true.CastOrConvert(typeof(Visibility)));
            Assert.Equal(Visibility.Collapsed, false.CastOrConvert(typeof(Visibility)));
            Assert.Equal(36.6, ((Celsius)"36.6C".CastOrConvert(typeof(Celsius))).Degrees);
            Assert.Equal(42, "42".CastOrConvert(typeof(int)));
            // Null input gives null, even when the target is a value type.
            Assert.Null(((object)null).CastOrConvert(typeof(int)));
        }

        [Fact]
        public void CastOrConvert_ParsesEnumsAndNullables()
        {
            Assert.Equal(Color.Green, "Green".CastOrConvert(typeof(Color)));
            Assert.Equal(Color.Red, "Red".CastOrConvert(typeof(Color?)));
            Assert.Equal(5, "5".CastOrConvert(typeof(int?)));
            // An empty string becomes null for a nullable target, and an unknown enum name throws
            // for both plain and nullable enums.
            Assert.Null("".CastOrConvert(typeof(int?)));
            Assert.Throws<SomethingInvalidException>(() => "Blue".CastOrConvert(typeof(Color)));
            Assert.Throws<SomethingInvalidException>(() => "Blue".CastOrConvert(typeof(Color?)));
        }

        [Fact]
        public void CastOrConvert_TurnsBytesIntoImageSource()
        {
            // The byte values are never read as an image; the test only checks that they come back
            // unchanged.
            var bytes = new byte[] { 0x89, 0x50, 0x4E, 0x47 };

            // The target is the abstract ImageSource, and the result must be a BitmapImage.
            var image = (BitmapImage)bytes.CastOrConvert(typeof(ImageSource));

            Assert.Equal(bytes, image.Bytes);
        }

        [Fact]
        public void ConvertToImageSource_KeepsImageBytes()
        {
            var bytes = new byte[] { 1, 2, 3 };

            var image = (BitmapImage)bytes.ConvertToImageSource();

            Assert.Equal(bytes, image.Bytes);
        }

        [Fact]
        public void ToHHMMSS_FormatsTimeSpan()
        {
            Assert.Equal("1:05:03", new TimeSpan(1, 5, 3).ToHHMMSS());
            // With zero hours the hour part is dropped: 5 s gives "0:05", and seconds are always
            // padded to two digits.
            Assert.Equal("0:05", TimeSpan.FromSeconds(5).ToHHMMSS());
        }

        [Fact]
        public void ToObservableCollection_CopiesAndToArray2_CopiesBack()
        {
            // The copy must keep the element order.
            var collection = new[] { 3, 1, 2 }.ToObservableCollection();

            Assert.Equal(new[] { 3, 1, 2 }, collection);
            Assert.Equal(new[] { 3, 1, 2 }, collection.ToArray2());
        }
    }
}
