/*
 * Uses reflection to check that the non-public static Bitmap properties of the resources class
 * each return a Bitmap.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using Xunit;

namespace SelnoNex.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void EveryBitmapPropertyReturnsABitmap()
        {
            var properties = typeof(Properties.Resources)
                .GetProperties(BindingFlags.Static | BindingFlags.NonPublic)
                .Where(p => p.PropertyType == typeof(Bitmap))
                .ToList();

            // The count is fixed, so adding or removing a bitmap resource fails this test unless
            // the number changes too.
            Assert.Equal(18, properties.Count);
            foreach (var property in properties)
            {
                Assert.IsType<Bitmap>(property.GetValue(null));
            }
        }
    }
}
