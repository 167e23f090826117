/*
 * Adds C# syntax coloring to a rich text box by recoloring the whole text each time the user
 * presses Space or Return. HighlightSyntax first resets every character to black, then runs passes
 * for keywords, strings, block comments, line comments and triple-slash comments. Each pass colors
 * only its own regex or Find matches. Later passes overwrite earlier ones, so comment colors win
 * over string and keyword colors inside them. The caret and selection are saved before the passes
 * and restored afterwards.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SelnoNex.ExtendedControls
{
    internal class RichCodeBox : RichTextBox
    {
        int _lastSelectStart;
        int _lastSelectLength;

        private string[] _keywordList;
        public RichCodeBox()
        {
            // Turning off URL detection keeps links inside code from being shown as links, and
            // AcceptsTab makes Tab insert a tab instead of moving focus.
            DetectUrls = false;
            AcceptsTab = true;
            SetKeywordList();
        }

        private void SetKeywordList()
        {
            string source = @"abstract event new struct as explicit null switch base extern
            object this bool false operator throw break finally out true byte fixed override try case
            float params typeof catch for private uint char foreach protected ulong checked goto
            public unchecked class if readonly unsafe const implicit ref ushort continue in return
            using decimal int sbyte virtual default interface sealed volatile delegate internal
            short void do is sizeof while double lock stackalloc else long static enum namespace
            string get set value byte this int decimal";

            // Splitting on spaces and line breaks with empty entries removed leaves only the words
            // themselves, since the verbatim literal contains newlines and indentation.
            _keywordList = source.Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public void ResetColors()
        {
            SelectAll();
            SelectionBackColor = BackColor;
            SelectionColor = Color.Black;
        }

        private void HighlightMultiLineComments()
        {
            Regex reBlockComment = new Regex(@"/\*.+?\*/", RegexOptions.Singleline);
            MatchCollection matches = reBlockComment.Matches(Text);
            foreach (Match m in matches)
            {
                Select(m.Index, m.Length);
                SelectionColor = Color.Green;
            }
        }

        private void HighlightStrings()
        {
            // Because "." does not match a newline and the match is lazy, a string never spans
            // lines, and "a" + "b" gives two matches.
            Regex stringRegex = new Regex("(@)?\".*?\"", RegexOptions.Multiline);
            MatchCollection matches = stringRegex.Matches(Text);

            foreach (Match m in matches)
            {
                Select(m.Index, m.Length);
                SelectionColor = Color.Red;
            }
        }

        private void HighlightKeywords()
        {
            int searchLimit = Text.Length;

            foreach (var word in _keywordList)
            {
                var index = 0;
                // The search covers only the whole-word, case-sensitive occurrences; skipping past
                // each hit avoids finding it again, so "int" found at 10 resumes the search at 13.
                while (index < searchLimit)
                {
                    index = Find(word, index, searchLimit, RichTextBoxFinds.WholeWord | RichTextBoxFinds.MatchCase);
                    if (index == -1)
                    {
                        break;
                    }
                    Select(index, word.Length);
                    SelectionColor = Color.Blue;
                    index += word.Length;
                }
            }
        }

        private void HighlightSingleLineComments()
        {
            Regex r = new Regex(@"//.+?$", RegexOptions.Multiline);
            MatchCollection matches = r.Matches(Text);
            foreach (Match m in matches)
            {
                Select(m.Index, m.Length);
                SelectionColor = Color.Green;
            }
        }

        private void HighlightSummaryComments()
        {
            // Runs after the double-slash pass, so lines starting with three slashes end up gray
            // rather than green.
            Regex r = new Regex(@"///.+?$", RegexOptions.Multiline);
            MatchCollection matches = r.Matches(Text);
            foreach (Match m in matches)
            {
                Select(m.Index, m.Length);
                SelectionColor = Color.Gray;
            }
        }

        public void HighlightSyntax()
        {
            _lastSelectStart = SelectionStart;
            _lastSelectLength = SelectionLength;
            // The control is disabled during recoloring and refocused at the end, because
            // disabling it can move focus away.
            Enabled = false;
            // Resetting comes first because the passes only color their matches and would
            // otherwise leave stale colors on edited text.
            ResetColors();
            HighlightKeywords();
            HighlightStrings();
            HighlightMultiLineComments();
            HighlightSingleLineComments();
            HighlightSummaryComments();
            SelectionStart = _lastSelectStart;
            SelectionLength = _lastSelectLength;
            Enabled = true;
            Focus();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Only Space and Return trigger a full recolor, which runs after the base handler has
            // processed the key.
            if (e.KeyCode != Keys.Space && e.KeyCode != Keys.Return)
            {
                return;
            }

            HighlightSyntax();
        }
    }
}
