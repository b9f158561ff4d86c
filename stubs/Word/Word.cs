// Platzhalter (Stand-in) für Microsoft Words Objektmodell: Word selbst läuft hier nicht.
// Nur die Typen und Member, die frmKap12.cs benutzt, im Speicher und ohne Fenster.
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
	public class Application
	{
		public bool Visible;
		public Documents Documents = new Documents();

		// Ein neues Dokument wird zum aktiven Dokument
		public Document ActiveDocument { get { return Documents.Liste.Last(); } }

		public void Activate() { }
	}

	public class ApplicationClass : Application { }

	public class Documents
	{
		internal readonly List<Document> Liste = new List<Document>();

		public int Count { get { return Liste.Count; } }

		/// <summary>
		/// All four arguments are ignored here, unlike Word, which applies the template and the
		/// visibility they name.
		/// </summary>
		public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
		{
			Document doc = new Document();
			Liste.Add(doc);
			return doc;
		}
	}

	public class Document
	{
		// In Word als object getypt, nur per Reflection erreichbar
		public object CustomDocumentProperties = new DocumentProperties();
		public bool Saved = true;
		public Tables Tables = new Tables();
		public Variables Variables = new Variables();
	}

	public class Variables
	{
		readonly List<Variable> liste = new List<Variable>();

		public int Count { get { return liste.Count; } }

		public Variable Add(string Name, ref object Value)
		{
			Variable v = new Variable { Name = Name, Value = Value.ToString(), liste = liste };
			liste.Add(v);
			return v;
		}

		// 1-basierte Position oder Name
		public Variable Item(ref object Index)
		{
			string name = Index as string;
			return name != null ? liste.First(v => v.Name == name) : liste[(int)Index - 1];
		}
	}

	public class Variable
	{
		internal List<Variable> liste;
		public string Name;
		public string Value;

		public void Delete() { liste.Remove(this); }
	}

	public class Tables
	{
		readonly List<Table> liste = new List<Table>();

		public int Count { get { return liste.Count; } }

		public Table this[int Index] { get { return liste[Index - 1]; } }
	}

	// Der Platzhalter legt nie Tabellen an; eine Tabelle ohne Zellen ergibt leeren Text
	public class Table
	{
		/// <summary>
		/// Both arguments are ignored and the text is always empty, whereas Word returns the
		/// table's cell contents as text.
		/// </summary>
		public Range ConvertToText(ref object Separator, ref object NestedTables)
		{
			return new Range { Text = "" };
		}
	}

	public class Range
	{
		public string Text;
	}
}

namespace Microsoft.Office.Core
{
	public enum MsoDocProperties { msoPropertyTypeNumber = 1, msoPropertyTypeString = 4 }

	public class DocumentProperties
	{
		readonly List<DocumentProperty> liste = new List<DocumentProperty>();

		public int Count { get { return liste.Count; } }

		public DocumentProperty Add(string Name, bool LinkToContent, MsoDocProperties Type, object Value)
		{
			DocumentProperty p = new DocumentProperty { Name = Name, Value = Value, liste = liste };
			liste.Add(p);
			return p;
		}

		// 1-basierte Position oder Name
		public DocumentProperty this[object Index]
		{
			get
			{
				string name = Index as string;
				return name != null ? liste.First(p => p.Name == name) : liste[(int)Index - 1];
			}
		}
	}

	public class DocumentProperty
	{
		internal List<DocumentProperty> liste;
		public string Name { get; set; }
		public object Value { get; set; }

		public void Delete() { liste.Remove(this); }
	}
}
