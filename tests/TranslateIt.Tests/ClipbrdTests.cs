/*
 * Drives Clipbrd's edit calls against the shared form's word box and the real system clipboard,
 * and also runs the two Edit menu entries that use the clipboard. Every test sets its own text and
 * selection first, because the form and the clipboard keep their state from one test to the next.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Clip;
using Xunit;

namespace TranslateIt.Tests
{
    public class ClipbrdTests
    {
        /// <summary>
        /// This is the single static form from MainFormTests, not a new one, so word box text left
        /// by other tests is still there.
        /// </summary>
        readonly MainForm Form = MainFormTests.Form;

        [Fact]
        public void EditsTheWordBox()
        {
            IntPtr box = Form.Word.Handle;
            Form.Word.Text = "apple";
            Form.Word.SelectAll();
            Clipbrd.Cut(box);
            Assert.Equal("", Form.Word.Text);
            Assert.True(Clipbrd.ClipboardHasText());
            Assert.Equal("apple", Clipbrd.GetText());

            // After the cut, the box can undo, and Undo puts "apple" back.
            Assert.True(Clipbrd.CanUndo(box));
            Clipbrd.Undo(box);
            Assert.Equal("apple", Form.Word.Text);

            Form.Word.SelectAll();
            Clipbrd.Clear(box);
            Assert.Equal("", Form.Word.Text);
            Clipbrd.Paste(box);
            Assert.Equal("apple", Form.Word.Text);

            Form.Word.Text = "book";
            Form.Word.SelectAll();
            Clipbrd.Copy(box);
            Assert.Equal("book", Form.Word.Text);
            Assert.Equal("book", Clipbrd.GetText());
        }

        [Fact]
        public void TranslatesTheClipboard()
        {
            Form.Word.Text = "cat";
            Form.Word.SelectAll();
            Clipbrd.Copy(Form.Word.Handle);
            Form.Word.Text = "";
            // Index 6 counts the separator: Undo, Cut, Copy, Paste, Delete, "-", then Translate
            // clipboard.
            Form.Menu.MenuItems[0].MenuItems[6].PerformClick(); // Translate clipboard
            Assert.Equal("cat", Form.Word.Text);
            Assert.Equal("• chat", Form.Result.Text);
        }

        [Fact]
        public void EmptyingTheClipboardDisablesPaste()
        {
            Form.Word.Text = "cat";
            Form.Word.SelectAll();
            Clipbrd.Copy(Form.Word.Handle);
            Assert.True(Clipbrd.EmptyClipboard_());
            Assert.False(Clipbrd.ClipboardHasText());

            MenuItem edit = Form.Menu.MenuItems[0];
            // Only OnPopup raises Popup, so it is called through reflection to run the enable
            // handler without opening the menu.
            typeof(MenuItem).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(edit, new object[] { EventArgs.Empty });
            Assert.False(edit.MenuItems[3].Enabled); // Paste
        }
    }
}
