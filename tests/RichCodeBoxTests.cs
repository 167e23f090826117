using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SelnoNex.ExtendedControls;
using Xunit;

namespace SelnoNex.Tests
{
    public class RichCodeBoxTests
    {
        private const string Code = "/* a\nb */ int x = 1; // note\n/* c */ return \"s\"; /* d */\n/// doc";

        private static RichCodeBox Press(Keys key)
        {
            var box = new RichCodeBox { Text = Code };
            box.Select(12, 3);
            typeof(RichCodeBox).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(box, new object[] { new KeyEventArgs(key) });
            return box;
        }

        private static Color ColorOf(RichCodeBox box, string part)
        {
            box.Select(Code.IndexOf(part), part.Length);
            return Color.FromArgb(box.SelectionColor.ToArgb());
        }

        [Fact]
        public void SpaceColoursEachPartAndKeepsTheSelection()
        {
            using (var box = Press(Keys.Space))
            {
                Assert.Equal(12, box.SelectionStart);
                Assert.Equal(3, box.SelectionLength);
                Assert.Equal(Color.Green.ToArgb(), ColorOf(box, "/* a\nb */").ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), ColorOf(box, "int").ToArgb());
                Assert.Equal(Color.Black.ToArgb(), ColorOf(box, "x = 1;").ToArgb());
                Assert.Equal(Color.Green.ToArgb(), ColorOf(box, "// note").ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), ColorOf(box, "return").ToArgb());
                Assert.Equal(Color.Red.ToArgb(), ColorOf(box, "\"s\"").ToArgb());
                Assert.Equal(Color.Green.ToArgb(), ColorOf(box, "/* d */").ToArgb());
                Assert.Equal(Color.Gray.ToArgb(), ColorOf(box, "/// doc").ToArgb());
            }
        }

        [Fact]
        public void OtherKeyColoursNothing()
        {
            using (var box = Press(Keys.A))
            {
                Assert.NotEqual(Color.Blue.ToArgb(), ColorOf(box, "return").ToArgb());
                Assert.NotEqual(Color.Green.ToArgb(), ColorOf(box, "// note").ToArgb());
            }
        }

        [Fact]
        public void ResetColorsTurnsEverythingBlack()
        {
            using (var box = Press(Keys.Return))
            {
                box.ResetColors();
                Assert.Equal(Color.Black.ToArgb(), ColorOf(box, Code).ToArgb());
            }
        }
    }
}
