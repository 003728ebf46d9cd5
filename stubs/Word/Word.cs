// Zastępnik (stand-in) Microsoft Word: Word nie działa na tej maszynie. Mały model dokumentu HTML
// (tabele <table>, wiersze <tr>, komórki <td>), napisany tylko z wywołań w Parser.cs.
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Word
{
	public enum WdDeleteCells { wdDeleteCellsEntireRow = 2 }

	public interface _Application
	{
		Documents Documents { get; }
		void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
	}

	public class ApplicationClass : _Application
	{
		private Documents documents = new Documents();

		public Documents Documents
		{
			get { return documents; }
		}

		/// <summary>
		/// Quit does nothing here, while Word closes the application.
		/// </summary>
		public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
		{
		}
	}

	public class Documents
	{
		public _Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
			ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
			ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible)
		{
			// Only FileName is used, read as UTF-8 HTML text; Word honors the other arguments and
			// opens its own formats.
			return new _Document(File.ReadAllText((System.String) FileName, System.Text.Encoding.UTF8));
		}
	}

	public class _Document
	{
		private static RegexOptions options = RegexOptions.Singleline | RegexOptions.IgnoreCase;

		//tekst dokumentu poza tabelami: przed każdą tabelą i po ostatniej
		private ArrayList texts = new ArrayList();
		private Tables tables = new Tables();

		public bool SpellingChecked;
		public bool GrammarChecked;

		internal _Document(System.String html)
		{
			int last = 0;
			foreach (Match t in Regex.Matches(html, "(<table[^>]*>)(.*?)</table>", options))
			{
				texts.Add(html.Substring(last, t.Index - last));
				last = t.Index + t.Length;

				Table table = new Table(this, t.Groups[1].Value);
				foreach (Match r in Regex.Matches(t.Groups[2].Value, "(<tr[^>]*>)(.*?)</tr>", options))
				{
					Row row = new Row(table.Rows, r.Groups[1].Value);
					foreach (Match c in Regex.Matches(r.Groups[2].Value, "(<td[^>]*>)(.*?)</td>", options))
						row.Cells.Add(c.Groups[1].Value, c.Groups[2].Value);
					table.Rows.list.Add(row);
				}
				tables.list.Add(table);
			}
			texts.Add(html.Substring(last));
		}

		public Tables Tables
		{
			get { return tables; }
		}

		public void Activate()
		{
		}

		public Range Range(ref object Start, ref object End)
		{
			return new Range(this, (int) Start, (int) End);
		}

		//komórki w kolejności dokumentu; tekst każdej kończy znak końca komórki, jak w Wordzie
		internal int StartOf(Cell cell)
		{
			int position = 0;
			foreach (Cell c in AllCells())
			{
				if (c == cell)
					break;
				position += c.text.Length + 1;
			}
			return position;
		}

		internal void Insert(int position, System.String text)
		{
			foreach (Cell c in AllCells())
			{
				if (position <= c.text.Length)
				{
					c.text = c.text.Insert(position, text);
					return;
				}
				position -= c.text.Length + 1;
			}
		}

		private ArrayList AllCells()
		{
			ArrayList cells = new ArrayList();
			foreach (Table table in tables.list)
				foreach (Row row in table.Rows.list)
					cells.AddRange(row.Cells.list);
			return cells;
		}

		public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
			ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
			ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter)
		{
			// Every argument but FileName is ignored and HTML is always written, while Word saves
			// in the format FileFormat names.
			StringBuilder html = new StringBuilder((System.String) texts[0]);
			for (int i = 0; i < tables.list.Count; i++)
			{
				Table table = (Table) tables.list[i];
				html.Append(table.tag).Append("\n");
				foreach (Row row in table.Rows.list)
				{
					html.Append(row.tag);
					foreach (Cell c in row.Cells.list)
						html.Append(c.tag).Append(c.text).Append("</td>");
					html.Append("</tr>\n");
				}
				html.Append("</table>").Append(texts[i + 1]);
			}
			File.WriteAllText((System.String) FileName, html.ToString(), System.Text.Encoding.UTF8);
		}

		/// <summary>
		/// Close does nothing, while Word closes the document.
		/// </summary>
		public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
		{
		}
	}

	public class Tables
	{
		internal ArrayList list = new ArrayList();

		public int Count
		{
			get { return list.Count; }
		}

		public Table Item(int Index)
		{
			return (Table) list[Index - 1];
		}
	}

	public class Table
	{
		internal _Document doc;
		internal System.String tag;
		private Rows rows;

		internal Table(_Document doc, System.String tag)
		{
			this.doc = doc;
			this.tag = tag;
			rows = new Rows(this);
		}

		public Rows Rows
		{
			get { return rows; }
		}

		public Cell Cell(int Row, int Column)
		{
			return rows.Item(Row).Cells.Item(Column);
		}
	}

	public class Rows
	{
		internal ArrayList list = new ArrayList();
		internal Table table;

		internal Rows(Table table)
		{
			this.table = table;
		}

		public int Count
		{
			get { return list.Count; }
		}

		//dodaje na końcu wiersz z tyloma pustymi komórkami, ile ma ostatni wiersz
		public Row Add(ref object BeforeRow)
		{
			// BeforeRow is ignored and the row always goes last, while Word inserts before
			// BeforeRow when it is given.
			Row last = (Row) list[list.Count - 1];
			Row row = new Row(this, last.tag);
			foreach (Cell c in last.Cells.list)
				row.Cells.Add(c.tag, "");
			list.Add(row);
			return row;
		}

		public Row Item(int Index)
		{
			return (Row) list[Index - 1];
		}
	}

	public class Row
	{
		internal System.String tag;
		internal Rows rows;
		private Cells cells;

		internal Row(Rows rows, System.String tag)
		{
			this.rows = rows;
			this.tag = tag;
			cells = new Cells(this);
		}

		public int Index
		{
			get { return rows.list.IndexOf(this) + 1; }
		}

		public Cells Cells
		{
			get { return cells; }
		}

		public void Delete()
		{
			rows.list.Remove(this);
		}
	}

	public class Cells
	{
		internal ArrayList list = new ArrayList();
		private Row row;

		internal Cells(Row row)
		{
			this.row = row;
		}

		internal void Add(System.String tag, System.String text)
		{
			Cell cell = new Cell();
			cell.row = row;
			cell.tag = tag;
			cell.text = text;
			list.Add(cell);
		}

		public Cell Item(int Index)
		{
			return (Cell) list[Index - 1];
		}
	}

	public class Cell
	{
		internal Row row;
		internal System.String tag;
		internal System.String text;

		public Range Range
		{
			get
			{
				_Document doc = row.rows.table.doc;
				int start = doc.StartOf(this);
				return new Range(doc, start, start + text.Length + 1);
			}
		}

		//jedyny używany sposób: wdDeleteCellsEntireRow
		public void Delete(ref object ShiftCells)
		{
			// ShiftCells is ignored and the whole row is always deleted, while Word can also shift
			// cells or delete a column.
			row.Delete();
		}
	}

	public class Range
	{
		private _Document doc;
		private int start;
		private int end;

		internal Range(_Document doc, int start, int end)
		{
			this.doc = doc;
			this.start = start;
			this.end = end;
		}

		public int Start
		{
			get { return start; }
		}

		public int End
		{
			get { return end; }
		}

		public void InsertAfter(System.String Text)
		{
			doc.Insert(end, Text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\n", "<br>"));
		}
	}
}

//Parser.cs zwalnia obiekty Worda; obiekty zastępnika nie są obiektami COM
public class Marshal
{
	public static int ReleaseComObject(object o)
	{
		// A non-COM object gives 0 here, while the framework's ReleaseComObject throws
		// ArgumentException for it.
		if (System.Runtime.InteropServices.Marshal.IsComObject(o))
			return System.Runtime.InteropServices.Marshal.ReleaseComObject(o);
		return 0;
	}
}
