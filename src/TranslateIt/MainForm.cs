/*
 * Opens a dictionary by name and shows a window whose title gives the dictionary's name, type and
 * word count, with a word box above a read-only definitions box. Enter and the Translate button
 * both run Translate, which reads the word box and writes to the definitions box. The Edit menu
 * sends undo, cut, copy, paste and delete to whichever control has focus through Clipbrd. Each
 * time the menu opens, it enables Undo and Paste only when they can act.
 */
using System.Drawing;
using System.Windows.Forms;
using Clip;

namespace TranslateIt
{
    /// <summary>
    /// Main window: a word box, a Translate button that Enter presses, and the definitions.
    /// </summary>
    internal class MainForm : Form
    {
        private Dict dict;
        internal TextBox Word = new TextBox();
        internal TextBox Result = new TextBox();

        public MainForm(string DictName)
        {
            dict = new Dict(DictName);
            Text = dict.GetDictName() + " - " + dict.GetDictType() + " (" + dict.GetWordCount() + " words)";
            ClientSize = new Size(560, 300);

            Button translate = new Button();
            translate.Text = "Translate";
            translate.Dock = DockStyle.Right;
            translate.Click += delegate { Translate(); };
            AcceptButton = translate;

            Panel top = new Panel();
            // The top panel is one button tall, so the word box row matches the button.
            top.Height = translate.Height;
            top.Dock = DockStyle.Top;
            Word.Dock = DockStyle.Fill;
            // WinForms docks the last-added control first, so each Fill control is added before
            // its docked neighbour; in the other order the Fill control would take the whole area
            // and the button or panel would sit over it.
            top.Controls.Add(Word);
            top.Controls.Add(translate);

            Result.Multiline = true;
            Result.ReadOnly = true;
            Result.ScrollBars = ScrollBars.Vertical;
            Result.Dock = DockStyle.Fill;
            Controls.Add(Result);
            Controls.Add(top);
            ActiveControl = Word;

            // Edit menu: each item works on the focused text box through Clipbrd.
            MenuItem undo = new MenuItem("Undo", delegate { Clipbrd.Undo(ActiveControl.Handle); });
            MenuItem paste = new MenuItem("Paste", delegate { Clipbrd.Paste(ActiveControl.Handle); });
            MenuItem edit = new MenuItem("Edit", new MenuItem[] {
                undo,
                new MenuItem("Cut", delegate { Clipbrd.Cut(ActiveControl.Handle); }),
                new MenuItem("Copy", delegate { Clipbrd.Copy(ActiveControl.Handle); }),
                paste,
                new MenuItem("Delete", delegate { Clipbrd.Clear(ActiveControl.Handle); }),
                new MenuItem("-"),
                new MenuItem("Translate clipboard", delegate { Word.Text = Clipbrd.GetText(); Translate(); }),
                new MenuItem("Empty clipboard", delegate { Clipbrd.EmptyClipboard_(); }) });
            edit.Popup += delegate
            {
                undo.Enabled = Clipbrd.CanUndo(ActiveControl.Handle);
                paste.Enabled = Clipbrd.ClipboardHasText();
            };
            Menu = new MainMenu(new MenuItem[] { edit });
        }

        /// <summary>
        /// Looks up the word box; an empty box looks nothing up.
        /// </summary>
        internal void Translate()
        {
            string word = Word.Text.Trim();
            // A blank or all-space box returns early and leaves the previous result shown.
            if (word == "") return;
            string def = dict.Find(word);
            // A "-1" from Find counts as not found: "zebra" shows a message quoting the trimmed
            // word, and any other result is shown as it is.
            Result.Text = def == "-1" ? "\"" + word + "\" is not in the dictionary." : def;
        }
    }
}
