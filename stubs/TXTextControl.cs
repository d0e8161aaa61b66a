// Stand-in for TX Text Control (TXTextControl), a word-processing control that no registry
// serves: a multiline text box with only the members that frmMostrarNoticia calls. Formatting is
// kept but not drawn, and Print stands in for the printer: it writes the document's text to
// <document name>.txt in the system temp folder.
using System.IO;
using System.Windows.Forms;

namespace TXTextControl
{
	public enum HorizontalAlignment
	{
		Justify
	}

	public class ParagraphFormat
	{
		public HorizontalAlignment Alignment;
	}

	public class Selection
	{
		public bool Bold;
		public int FontSize;
		public ParagraphFormat ParagraphFormat = new ParagraphFormat();
	}

	public class TableCollection
	{
		public bool GridLines;
	}

	public class TextField
	{
		public string Name;
		internal string Text;

		public TextField(string text)
		{
			Text = text;
		}
	}

	public class TextFieldCollection
	{
		private TextControl owner;

		internal TextFieldCollection(TextControl owner)
		{
			this.owner = owner;
		}

		//El campo se inserta en la posición de entrada del texto
		public void Add(TextField field)
		{
			owner.Text = owner.Text.Insert(owner.SelectionStart, field.Text);
		}
	}

	public class TextControl : TextBox
	{
		public ParagraphFormat ParagraphFormat = new ParagraphFormat();
		public Selection Selection = new Selection();
		public TableCollection Tables = new TableCollection();
		public TextFieldCollection TextFields;

		public TextControl()
		{
			Multiline = true;
			TextFields = new TextFieldCollection(this);
		}

		public void Print(string documentName)
		{
			File.WriteAllText(Path.Combine(Path.GetTempPath(), documentName + ".txt"), Text);
		}
	}
}
