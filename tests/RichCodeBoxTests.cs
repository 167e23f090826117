/*
 * Tests RichCodeBox colouring by loading sample code, selecting a range and then raising a key
 * press, then reading back each part's colour.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SelnoNex.ExtendedControls;
using Xunit;

namespace SelnoNex.Tests
{
    public class RichCodeBoxTests
    {
        /// <summary>
        /// Mixes a block comment spanning a newline, keywords, a line comment, a string and a
        /// triple-slash line, each checked below.
        /// </summary>
        private const string Code = "/* a\nb */ int x = 1; // note\n/* c */ return \"s\"; /* d */\n/// doc";

        private static RichCodeBox Press(Keys key)
        {
            var box = new RichCodeBox { Text = Code };
            // Offset 12, length 3 spans "t x", giving a selection that colouring must preserve.
            box.Select(12, 3);
            // Reflection reaches the protected OnKeyDown handler, so a key press is simulated
            // without a running window.
            typeof(RichCodeBox).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(box, new object[] { new KeyEventArgs(key) });
            return box;
        }

        private static int ArgbOf(RichCodeBox box, string part)
        {
            // Moves the selection to the first occurrence of part, so selection asserts must come
            // first.
            box.Select(Code.IndexOf(part), part.Length);
            return box.SelectionColor.ToArgb();
        }

        [Fact]
        public void SpaceColoursEachPartAndKeepsTheSelection()
        {
            using (var box = Press(Keys.Space))
            {
                Assert.Equal(12, box.SelectionStart);
                Assert.Equal(3, box.SelectionLength);
                Assert.Equal(Color.Green.ToArgb(), ArgbOf(box, "/* a\nb */"));
                Assert.Equal(Color.Blue.ToArgb(), ArgbOf(box, "int"));
                Assert.Equal(Color.Black.ToArgb(), ArgbOf(box, "x = 1;"));
                Assert.Equal(Color.Green.ToArgb(), ArgbOf(box, "// note"));
                Assert.Equal(Color.Blue.ToArgb(), ArgbOf(box, "return"));
                Assert.Equal(Color.Red.ToArgb(), ArgbOf(box, "\"s\""));
                Assert.Equal(Color.Green.ToArgb(), ArgbOf(box, "/* d */"));
                Assert.Equal(Color.Gray.ToArgb(), ArgbOf(box, "/// doc"));
            }
        }

        [Fact]
        public void OtherKeyColoursNothing()
        {
            using (var box = Press(Keys.A))
            {
                // A non-Space key should leave keyword and comment colours unapplied.
                Assert.NotEqual(Color.Blue.ToArgb(), ArgbOf(box, "return"));
                Assert.NotEqual(Color.Green.ToArgb(), ArgbOf(box, "// note"));
            }
        }

        [Fact]
        public void ResetColorsTurnsEverythingBlack()
        {
            using (var box = Press(Keys.Return))
            {
                box.ResetColors();
                Assert.Equal(Color.Black.ToArgb(), ArgbOf(box, Code));
            }
        }
    }
}
