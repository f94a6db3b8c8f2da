/*
 * Opens one form on the "sample" dictionary beside the test binaries and checks its title, lookups
 * through the Enter button, and a dictionary whose index fails to parse. Parallel runs are off for
 * the whole assembly because every test shares the form and the clipboard.
 */
using System;
using System.IO;
using TranslateIt;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TranslateIt.Tests
{
    public class MainFormTests
    {
        // Dict keeps its files open, so the whole run shares one form on the sample dictionary.
        internal static readonly MainForm Form = Open();

        static MainForm Open()
        {
            MainForm form = new MainForm(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample"));
            // Showing the form creates its controls' handles and makes them selectable, which the
            // handle-based edits and PerformClick depend on.
            form.Show();
            return form;
        }

        [Fact]
        public void OpensTheSampleDictionary()
        {
            Assert.Equal("Sample English-French - ENGLISH TO FRENCH (7 words)", Form.Text);
        }

        [Fact]
        public void LeavesNoIndexWhenAnIdxLineDoesNotParse()
        {
            string bad = Path.Combine(Path.GetTempPath(), "blankline");
            File.WriteAllText(bad + ".dct", "");
            // The blank fourth line makes opening throw FormatException.
            File.WriteAllText(bad + ".idx", "5\n21\n17\n\n");
            // With any earlier .pdx removed, the check afterward shows that the failed opens did
            // not write one.
            File.Delete(bad + ".pdx");
            // The second open fails the same way only if the first closed every file.
            for (int run = 0; run < 2; run++)
                Assert.Throws<FormatException>(() => new MainForm(bad));
            Assert.False(File.Exists(bad + ".pdx"));
        }

        [Theory]
        [InlineData("book", "• livre\r\n• réserver")]
        [InlineData("Berlin", "• Berlin")]
        [InlineData("zebra", "\"zebra\" is not in the dictionary.")]
        [InlineData("cat", "• chat")]
        [InlineData("word", "{n. a unit of language that carries meaning}")]
        [InlineData("Apple", "\"Apple\" is not in the dictionary.")]
        [InlineData("", "")]
        public void TranslatesWhenEnterIsPressed(string word, string shown)
        {
            Form.Result.Text = "";
            Form.Word.Text = word;
            Form.AcceptButton.PerformClick();
            Assert.Equal(shown, Form.Result.Text);
        }
    }
}
