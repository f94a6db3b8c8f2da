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
            form.Show();
            return form;
        }

        [Fact]
        public void OpensTheSampleDictionary()
        {
            Assert.Equal("Sample English-French - ENGLISH TO FRENCH (7 words)", Form.Text);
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
