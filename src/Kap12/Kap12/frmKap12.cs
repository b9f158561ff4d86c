/*
 * Windows Forms window that starts Word when it loads and offers three buttons, each working on
 * Word documents through the shared wdApp field. The custom-document-property helpers reach the
 * CustomDocumentProperties object only by late binding: each one calls Type.InvokeMember on that
 * object, and on its items for Name, Value and Delete. Document variables are handled through the
 * typed Word interop API instead. Every click handler assumes that StartWord succeeded during Load
 * and that wdApp is therefore set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using Word=Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;

namespace Kap12
{
	public partial class frmKap12 : System.Windows.Forms.Form
	{
		// WordApp wird benutzt in verschiedenen Funktionen
		private System.Windows.Forms.Button Schliessen;
		private System.Windows.Forms.Button Listing12_9;
		private System.Windows.Forms.Button Listing12_11;
		private System.Windows.Forms.Button Listing12_13;
		/// <summary>
		/// Stays null until StartWord succeeds; the handlers dereference it without checking.
		/// </summary>
		private Microsoft.Office.Interop.Word.Application wdApp;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmKap12()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Schliessen = new System.Windows.Forms.Button();
			this.Listing12_9 = new System.Windows.Forms.Button();
			this.Listing12_11 = new System.Windows.Forms.Button();
			this.Listing12_13 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Schliessen
			// 
			this.Schliessen.Location = new System.Drawing.Point(256, 24);
			this.Schliessen.Name = "Schliessen";
			this.Schliessen.Size = new System.Drawing.Size(128, 32);
			this.Schliessen.TabIndex = 1;
			this.Schliessen.Text = "Schließen";
			this.Schliessen.Click += new System.EventHandler(this.Schliessen_Click);
			// 
			// Listing12_9
			// 
			this.Listing12_9.Location = new System.Drawing.Point(24, 24);
			this.Listing12_9.Name = "Listing12_9";
			this.Listing12_9.Size = new System.Drawing.Size(208, 32);
			this.Listing12_9.TabIndex = 2;
			this.Listing12_9.Text = "Listing 12.9 Dokumenteigenschaften bearbeiten";
			this.Listing12_9.Click += new System.EventHandler(this.Listing12_9_Click);
			// 
			// Listing12_11
			// 
			this.Listing12_11.Location = new System.Drawing.Point(24, 80);
			this.Listing12_11.Name = "Listing12_11";
			this.Listing12_11.Size = new System.Drawing.Size(208, 32);
			this.Listing12_11.TabIndex = 3;
			this.Listing12_11.Text = "Listing 12.11 Dokumenteigenschaften vorhanden?";
			this.Listing12_11.Click += new System.EventHandler(this.Listing12_11_Click);
			// 
			// Listing12_13
			// 
			this.Listing12_13.Location = new System.Drawing.Point(24, 136);
			this.Listing12_13.Name = "Listing12_13";
			this.Listing12_13.Size = new System.Drawing.Size(208, 32);
			this.Listing12_13.TabIndex = 4;
			this.Listing12_13.Text = "Listing 12.13 Dokument Variablen Demo";
			this.Listing12_13.Click += new System.EventHandler(this.Listing12_13_Click);
			// 
			// frmKap12
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(400, 190);
			this.Controls.Add(this.Listing12_13);
			this.Controls.Add(this.Listing12_11);
			this.Controls.Add(this.Listing12_9);
			this.Controls.Add(this.Schliessen);
			this.Name = "frmKap12";
			this.Text = "Kapitel 12 Code Beispiele";
			this.Load += new System.EventHandler(this.frmKap12_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new frmKap12());
		}


		private void frmKap12_Load(object sender, System.EventArgs e)
		{
		// Word starten
			if (StartWord())
			{
				// Word started through automation is hidden by default, so it is made visible and
				// brought to the front.
				wdApp.Visible = true;
				wdApp.Activate();
			}
		}

		/// <summary>
		/// Returns true only when creating the Word application object did not throw; on failure it
		/// shows the error and leaves wdApp null.
		/// </summary>
		private bool StartWord()
		{
			bool startResult = false;
			try 
			{
				//Starten von WinWord
				wdApp = new Microsoft.Office.Interop.Word.ApplicationClass();
				startResult = true;
			}
			catch(System.Exception ex)
			{
				// Fehlerbehandlung, z.B. falsches Object angefordert.
				MessageBox.Show("Folgender Fehler tratt beim Starten von Word auf: " + ex.Message + "\n" + ex.InnerException); 
			}
			return startResult;
		}

		private void Schliessen_Click(object sender, System.EventArgs e)
		{
			// Only drops the form's reference before exiting; Quit is not called, so the Word
			// window stays open for the user.
			wdApp = null;
			Application.Exit();
		}


		/*
		 * Kapitel 12 Listing 12.9 Dokumenteigenschaften bearbeiten
		 */
		private void Listing12_9_Click(object sender, System.EventArgs e)
		{
			CustomDocumentProperties_Demo_CS();
		}

		private void CustomDocumentProperties_Demo_CS()
		{
			Word.Document doc;
			string sCustomProp = "DateinameLogoSW";
			string sCustomProp2 = "AnzahlKopien";

			// WordDocumentAdd returns null when Add throws, and the property calls below need a
			// real document.
			doc = WordDocumentAdd();

			// neue Eigenschaften hinzufuegen
			CustomDocumentPropertyAdd(doc, sCustomProp, 
									"Logo_SW.wmf", false, 
									Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString);

			CustomDocumentPropertyAdd(doc, sCustomProp2, 
									1, false, 
									Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeNumber);

			// iterieren die Eigenschaften
			for (int i=1; i <= CustomDocumentPropertiesCount(doc); i++)
			{
				string s = CustomDocumentPropertyName(doc, i);
				object v = CustomDocumentPropertyValue(doc, i);
				MessageBox.Show(string.Format("Name\t{0}\nWert\t{1}", s, v.ToString()));
			}

			// Eigenschaft loeschen
			CustomDocumentPropertyDelete(doc, sCustomProp2);

			// Marks the document as changed, so Word asks about saving when it is closed; clearing
			// doc only releases this reference.
			doc.Saved = false;
			doc = null;
		
			MessageBox.Show("Fertig!");

		}

		/// <summary>
		/// CustomDocumentProperties is exposed only as a late-bound object, so Add is invoked by
		/// name. The args array must follow Add's order (name, link-to-content, type, value), not
		/// this method's parameter order.
		/// </summary>
		private void CustomDocumentPropertyAdd(
			Microsoft.Office.Interop.Word.Document doc, 
			string propName, 
			object propValue, 
			bool propLinkToContent, 
			Microsoft.Office.Core.MsoDocProperties propType)
		{
			object oCP = doc.CustomDocumentProperties;

			Type oCPType = oCP.GetType();

			object[] args = new object[]{propName, propLinkToContent, 
											  propType, propValue};


			// Add-Methode ausfuehren
			oCPType.InvokeMember("Add",BindingFlags.InvokeMethod,null,oCP,args);
		}

		private int CustomDocumentPropertiesCount(
			Microsoft.Office.Interop.Word.Document doc)
		{
			object oCP = doc.CustomDocumentProperties;

			Type oCPType = doc.CustomDocumentProperties.GetType();

			object[] args = new object[]{};
			object oCount;

			// Count-Getter-Methode ausfuehren
			oCount = oCPType.InvokeMember("Count",BindingFlags.GetProperty,null,oCP,args);

			// The late-bound Count arrives boxed, so it is unboxed here to int.
			return (int)oCount;
		}

		private string CustomDocumentPropertyName(
			Microsoft.Office.Interop.Word.Document doc, 
			int index)
		{
			object oCP = doc.CustomDocumentProperties;

			Type oCPType = doc.CustomDocumentProperties.GetType();

			object[] args = new object[]{index};
			object oItem;
			object[] args2 = new object[]{};
			object oName;

			// Item-Getter-Methode ausfuehren
			oItem = oCPType.InvokeMember("Item", BindingFlags.GetProperty,null,oCP,args);
			
			// aktuell gefundene Item-Methode
			Type oItemType = oItem.GetType();

			//Name-Getter-Methode vom aktuellen Objekt von oItem aufrufen
			oName = oItemType.InvokeMember("Name", BindingFlags.GetProperty,null,oItem,args2);

			return (string)oName;

		}

		private object CustomDocumentPropertyValue(
			Microsoft.Office.Interop.Word.Document doc, 
			int index)
		{
			object oCP = doc.CustomDocumentProperties;

			Type oCPType = doc.CustomDocumentProperties.GetType();

			object[] args = new object[]{index};
			object oItem;
			object[] args2 = new object[]{};
			object oValue;

			// Same Item lookup as CustomDocumentPropertyName, except that Value is read instead of
			// Name; the value comes back with whatever type it was stored as.
			oItem = oCPType.InvokeMember("Item", BindingFlags.GetProperty,null,oCP,args);

			Type oItemType = oItem.GetType();

			oValue = oItemType.InvokeMember("Value", BindingFlags.GetProperty,null,oItem,args2);
			
			return oValue;
		}


		private void CustomDocumentPropertyDelete(
			Microsoft.Office.Interop.Word.Document doc, 
			string propName)
		{
			object oCP = doc.CustomDocumentProperties;

			Type oCPType = doc.CustomDocumentProperties.GetType();

			object[] args = new object[]{propName};
			object oItem;
			object[] args2 = new object[]{};

			oItem = oCPType.InvokeMember("Item",BindingFlags.GetProperty,null,oCP,args);

			Type oItemType = oItem.GetType();

			// Delete removes the property found by name from the document's collection.
			oItemType.InvokeMember("Delete",BindingFlags.InvokeMethod, null,oItem,args2);
		}

		private Microsoft.Office.Interop.Word.Document WordDocumentAdd()
		{
			object Missing = Type.Missing;
			Microsoft.Office.Interop.Word.Document doc =null;

			try
			{
				// Dokument in Word erstellen
				doc = wdApp.Documents.Add(ref Missing, ref Missing, ref Missing, ref Missing);
			}
			catch(System.Exception ex)
			{
				MessageBox.Show("Folgender Fehler tratt beim Erstellen eines Dokuments auf: " + ex.Message + "\n" + ex.InnerException); 
			}
			return doc;
		}

		/*
		 * Kapitel 12 Listing 12.11 Dokumenteigenschaften vorhanden?
		 */
		private void Listing12_11_Click(object sender, System.EventArgs e)
		{
			// Guards ActiveDocument, which is only available while at least one document is open.
			// If run after Listing 12.9 with that document still active, it reports AnzahlKopien
			// missing and DateinameLogoSW present.
			if (wdApp.Documents.Count > 0)
			{
				bool ret=false;
				string eigenschaftName="AnzahlKopien";
				string sOut="";
				Word.Document doc;

				doc = wdApp.ActiveDocument;

				ret = DokumentEigenschaftVorhanden_CS(doc, eigenschaftName);
            
				sOut = "Die Dokumenteigenschaft " + eigenschaftName + " ist im Dokument vorhanden: " + ret.ToString();

				MessageBox.Show(sOut);

				eigenschaftName = "DateinameLogoSW";

				ret = DokumentEigenschaftVorhanden_CS(doc, eigenschaftName);
            
				sOut = "Die Dokumenteigenschaft " + eigenschaftName + " ist im Dokument vorhanden: " + ret.ToString();

				MessageBox.Show(sOut);
			}
		}

		/// <summary>
		/// Linear, case-sensitive search by name over the custom properties.
		/// </summary>
		private bool DokumentEigenschaftVorhanden_CS(
			Microsoft.Office.Interop.Word.Document doc,
			string kontrollName)
		{
			bool ret = false;
			string eigenschaftName="";

			int cProp = CustomDocumentPropertiesCount(doc);

			for (int i = 1; i <= cProp; i++)
			{
				eigenschaftName = CustomDocumentPropertyName(doc,i);
				if (eigenschaftName == kontrollName)
				{
					ret = true;
					// Setting cProp to 0 ends the loop early. For example, a match at i=1 of 2
					// makes the next test 2 <= 0 false.
					cProp = 0;
				}
            }

			return ret;
		}

		/*
		 * Kapitel 12 Listing 12.13 Dokument Variablen Demo
		 */
		private void Listing12_13_Click(object sender, System.EventArgs e)
		{
			DokumentVariablen_Demo();
		}

		private void DokumentVariablen_Demo()
		{
			Word.Document doc;
			string sVariable = "DateinameLogoSW";
			object oWert = "Logo_SW.wmf";
			// Kept as object so the same value can be passed by ref to Variables.Item and cast
			// back to string for Add.
			object oVariable2 = "AnzahlKopien";
			object oWert2 = 1;

			doc = WordDocumentAdd();

			// neue Variablen hinzufuegen
			doc.Variables.Add(sVariable, ref oWert);
			doc.Variables.Add((string)oVariable2, ref oWert2);

			// iterieren die Variablen
			for (int i=1; i <= doc.Variables.Count; i++)
			{
				// Item needs a ref object argument, so the loop counter is boxed anew on each
				// pass.
				object index = i;
				Word.Variable v = doc.Variables.Item(ref index);
				MessageBox.Show(string.Format("Name\t{0}\nWert\t{1}", v.Name, v.Value));
			}

			// Variable loeschen
			doc.Variables.Item(ref oVariable2).Delete();

			doc.Saved = false;
			doc = null;

			MessageBox.Show("Fertig!");
		}

		/// <summary>
		/// Turns the document's first table (1-based) into tab-separated text and shows that text.
		/// ConvertToText replaces the table in the document, so the document itself is changed.
		/// </summary>
		private void TestTable(Microsoft.Office.Interop.Word.Document doc)
		{
			if (doc.Tables.Count > 0)
			{
				Word.Table tab = doc.Tables[1];
				object Missing = Type.Missing;
				object separator;
				Word.Range rg;

				separator = "\t";
				rg = tab.ConvertToText(ref separator, ref Missing);

				MessageBox.Show(rg.Text);
			}
		}
    }
}
