/*
 * Validates a set of SWDE text files line by line against rules read from raporter.xml, then fills
 * a Word report and an errors text file. The static LoadConfiguration fills the shared records,
 * errorTypes, swdeErrors and default-length tables, and it must run before Parse. Parse streams
 * each file through ParseLine into the Proceed* handlers and can write a corrected copy of each
 * file built from mline. Every problem passes through the Error overloads into the errors map,
 * which is keyed by error type, then file index, then level/message pair, and collects line
 * numbers. WL links are checked at the end of each file, but WG links only after all files,
 * because their targets may come later; RaportInfo and DumpErrors then write the console, the
 * errors file and the Word tables.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using System.Collections;
using System.Security.Policy;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Windows.Forms;

using System.Xml;

namespace Raporter
{
	public class Parser
	{
		//błędy zgłoszone podczas przetwarzania plików
		//errors<Typ, Hashtable[FileIndex]<LevelAndMessage, ArrayList<LineNumber>>>
		private Hashtable errors = new Hashtable();
		/// <summary>
		/// Counts OFU/OZU pair errors. The key is a Para that OfuOzuError builds from both values
		/// uppercased, and the value is the number of records that produced it. DumpErrors turns
		/// each entry into one OFUOZU table row.
		/// </summary>
		private Hashtable ofuOzuErrors = new Hashtable();
		/// <summary>
		/// Maps each uppercased Para key in ofuOzuErrors to a Para holding the spelling seen when
		/// that key was first added. Only that first spelling is printed in the report.
		/// </summary>
		private Hashtable ofuOzuMappings = new Hashtable();

		//katalog wejściowy
		private System.String inputDirectory;
		/// <summary>
		/// Index into swdFiles of the file being read. It is a field rather than a loop local
		/// because Error(ErrorInfo) and the three-argument Error file every problem under it.
		/// AddWGRelation also stores it, so WG failures found after the loop still land on the
		/// right file.
		/// </summary>
		private int fileIndex = 0;
		
		//tablica plików SWDE
		private System.IO.FileInfo[] swdFiles;
		//katalog wyjściowy
		private System.String outputDirectory;
		//plik z błędami
		private System.String errorsFile;
		//tabela typów błędów z raportu o działalności powiatu
		//mapa (TypBłędu, Tabela)
		private static Hashtable errorTypes = new Hashtable();
		
		//dodatkowe informacje o typach błędów - które błędy mają się znaleźć w których sekcjach
		private static Hashtable swdeErrors = new Hashtable();
		
		//konfiguracja typóW rekordóW
		private static Hashtable records = new Hashtable();
		
		//błędy typu KRYTYCZNY
		//zmienna mówi czy natrafiono na błąd krytyczny, co oznacza, że plik został uszkodzony
		// w takiej sytuacji nie możem procesować pliku, nie ma sensu budować raportu - trzeba zgłosić powiatowi, aby ponownie wysłał swój raport
		private bool criticalErrors = false;
		
		/// <summary>
		/// Exact text the first line must equal. ParseLine compares with plain string equality, so
		/// trailing spaces or a different letter case count as a bad header. In the corrected copy
		/// a bad first line is replaced by this text.
		/// </summary>
		private System.String swdeHeader = "SWDE.w.2.00.(C) GUGiK 2000;";
		/// <summary>
		/// Current line as read. ParseLine cuts everything from the first ';' out of it before
		/// splitting. ProceedNS and ProceedD read it again afterwards, so the values they take
		/// never include comment text.
		/// </summary>
		private System.String line = null;
		/// <summary>
		/// Text written to the corrected copy for the current line. Parse sets it to the raw line
		/// only when a writer exists, and handlers overwrite it to repair a line; for example, an
		/// 'XC,1234' end line becomes 'X;'.
		/// </summary>
		private System.String mline = null;
		/// <summary>
		/// One-based number of the current line, reset for each file. Error stores it, and the
		/// WG/WL entries copy it, so checks that run later still point at the referencing line.
		/// </summary>
		private long lineNumber = 0;
		
		//numery linii, na których zaczynają się sekcje SN,SP,ST,SO,TD,RD,RP,RC
		// dzięki tej informacji można sprawdzić czy sekcje nie powtarzają się
		private long SNSection = 0, SPSection = 0, STSection = 0, SOSection = 0;
		/// <summary>
		/// Each marker is zero until its line is met and is reset for each file. SN, SP, ST and SO
		/// keep the first line number, so a second marker counts as a repeated section. TD and the
		/// R* markers are overwritten on every occurrence.
		/// </summary>
		private long TDSection = 0, RDSection = 0, RPSection = 0, RCSection = 0, ROSection = 0, RLSection = 0;
		
		//mapa identyfikatorów
		//wartości:
		//  Key = ID - String
		//  Value = nie ma znaczenia - może przechowywać liczbę wystąpień danego indentyfikatora obiektu
		//sprawdzanie czy istnieją rekordy o tym samym identyfikatorze OZU
		private Hashtable ids = new Hashtable();
		
		//mapa identyfikatorów rekordów
		//wartości:
		//  Key = IDR - String
		//  Value = nie ma znaczenia - może przechowywać liczbę wystąpień danego indentyfikatora rekordu
		//sprawdzanie czy istnieją rekordy o tym samym identyfikatorze OZU
		private Hashtable idrs = new Hashtable();
		
		
		//przechowuje informacje o wiązaniach WG
		//tablica jest uzupełniana w pierwszym przebiegu po plikach, a sprawdzana jest dopiero na zakończenie całej procedury
		// MUSI TAK BYĆ, ponieważ w SWDE można wskazywać na obiekty, które zostały zdefiniowane później
		private ArrayList wgs = new ArrayList();
		/// <summary>
		/// Deferred WG check entry filled by AddWGRelation. It carries the file index because wgs
		/// is never cleared between files and is checked only once, after the last file, against
		/// ids.
		/// </summary>
		private struct WGInfo
		{
			public int fileIndex;
			public long lineNumber;
			/// <summary>
			/// Lookup key built as type + "," + id, the same form OpenRecord uses when adding to
			/// ids, so a link matches only when both parts are equal.
			/// </summary>
			public String id;
			/// <summary>
			/// type, level and message are copied from the relation's MISSING_ID ErrorInfo, so a
			/// failed link is reported with the error configured for that relation.
			/// </summary>
			public String type;
			public String level;
			public String message;
		}
		
		//przechowuje informacje o wiązaniach WL
		//tablica jest uzupełniana w pierwszym przebiegu po plikach, a sprawdzana jest dopiero na zakończenie całej procedury.
		// MUSI TAK BYĆ, ponieważ w SWDE można wskazywać na rekordy, które zostały zdefiniowane później
		private ArrayList wls = new ArrayList();
		/// <summary>
		/// Deferred WL check entry. No file index is needed because wls and idrs are cleared at the
		/// start of each file and the check runs before the next file begins, so a WL can only be
		/// satisfied by an IDR from its own file.
		/// </summary>
		private struct WLInfo
		{
			public long lineNumber;
			/// <summary>
			/// The IDR as written in the WL line, compared with the idrs keys, which are raw IDR
			/// strings registered by OpenRecord.
			/// </summary>
			public String idr;
			public String type;
			public String level;
			public String message;
		}
		
		
		
		//przechowuje wagę błędu
		private class LevelAndMessage
		{
			/// <summary>
			/// Holds whatever the caller passes second: for built-in checks a section name such as
			/// 'Plik SWDE', for OFU/OZU errors the OFU value. DumpErrors prints it as the heading
			/// above message.
			/// </summary>
			public String level;
			public String message;
			public LevelAndMessage(String level, String message)
			{
				this.level = level;
				this.message = message;
			}
			/// <summary>
			/// Value equality on both strings lets Error reuse one line list when an identical
			/// problem repeats, so ten repeats become one entry with ten line numbers rather than
			/// ten entries.
			/// </summary>
			public override System.Boolean Equals(System.Object obj)
			{
				return (obj is LevelAndMessage) && ((LevelAndMessage) obj).level == this.level && ((LevelAndMessage) obj).message == this.message;
			}
			public override int GetHashCode()
			{
				return this.level.GetHashCode() ^ this.message.GetHashCode();
			}
		}
		
		
		//przechowuje informacje o atrybucie
		private class AttributeInfo
		{
			public String name;
			public String type;
			/// <summary>
			/// dl1 is the maximum value length that ProceedD enforces. dl2 is set only for FL
			/// declarations: it comes from the fifth column, or else equals dl1. For other types it
			/// stays 0.
			/// </summary>
			public int dl1;
			public int dl2;
		}
		
		//przechowuje informacje o relacji
		private class RelationInfo
		{
			public String name;
		}
		
		//przechowuje informacje o typie
		private class TypeInfo
		{
			public String name;
			/// <summary>
			/// TP attribute names of the type; only the keys matter, and the values are null.
			/// </summary>
			public Hashtable attributes = new Hashtable();
			/// <summary>
			/// WR relation names, each mapped to a flag that starts false and is set true by a
			/// following WW. CloseRecord reads false as allowing at most one occurrence of that
			/// relation in a record of this type.
			/// </summary>
			public Hashtable relations = new Hashtable();
			/// <summary>
			/// Most recent WR name, which is the relation a WW line applies to; null until the
			/// first WR of the type.
			/// </summary>
			public String lastRelation = null;
		}

		
		//przechowuje informacje o opisie błędu
		public class ErrorInfo
		{
			/// <summary>
			/// type selects the errors group and, through errorTypes and wdTables, the report
			/// table. level and message become the LevelAndMessage key.
			/// </summary>
			public String type;
			public String message;
			public String level;
			/// <summary>
			/// Argument order here is type, message, level, while the Error overloads take type,
			/// level, message. The configure* readers pass the XML attributes in this constructor's
			/// order.
			/// </summary>
			public ErrorInfo(String type, String message, String level)
			{
				this.type = type;
				this.message = message;
				this.level = level;
			}
		}
		
		// przechowuje konfigurację opisującą atrybut na podstawie konfigurację
		private class AInfo
		{
			/// <summary>
			/// minOccurs and maxOccurs come from the ATTRIBUTE min/max values, with 'oo' giving
			/// Int32.MaxValue. currOccurs and emptyOccurs count values in the record being read.
			/// OpenRecord zeroes them because one AInfo serves every record of its type.
			/// </summary>
			public int minOccurs = 0;
			public int maxOccurs = 0;
			public int currOccurs = 0;
			public int emptyOccurs = 0;
			/// <summary>
			/// The constraints are alternatives: AddAttribute accepts a value when any one of them
			/// accepts it.
			/// </summary>
			public ArrayList constraints = new ArrayList();
			/// <summary>
			/// ErrorInfo per config element name (EMPTY_VALUE, INCORRECT_VALUE, TOO_LONG_VALUE,
			/// ATTRIBUTE_MORE_NEEDED, ATTRIBUTE_LESS_NEEDED, CONSTRAINTS). A missing entry silences
			/// that check.
			/// </summary>
			public Hashtable errors = new Hashtable();
		}
		
		//abstrakcyjna klasa do przechowywania ograniczeń atrybutu
		private abstract class Constraint
		{
			/// <summary>
			/// Returns true when the attribute value satisfies this constraint.
			/// </summary>
			public abstract bool Applies(String p_value);
		}
		
		//klasa do przechowywania ograniczenia typu wyliczeniowego
		private class EnumerationConstraint : Constraint
		{
			/// <summary>
			/// Set by AddConstraintValue(null). Applies(null) returns this flag, because null never
			/// matches m_values.
			/// </summary>
			private bool nullValue = false;
			/// <summary>
			/// Allowed values stored uppercased as keys; the Hashtable is used as a set, so adding
			/// a value twice has no effect.
			/// </summary>
			private Hashtable m_values = new Hashtable();
			
			public EnumerationConstraint() {}

			public void AddConstraintValue(String p_value)
			{
				if (p_value == null)
				{
					nullValue = true;
					return;
				}

				// Uppercasing here and in Applies makes matching case-insensitive: after adding
				// 'Abc', Applies('aBC') returns true.
				m_values[p_value.ToUpper()] = null;
			}
			
			public override bool Applies(String p_value)
			{
				if (p_value == null)
					return nullValue;
					
				return m_values.Contains(p_value.ToUpper());
			}
		}
		
		//klasa do przechowywania ograniczeniach typu zakres
		private class RangeConstraint : Constraint
		{
			/// <summary>
			/// Inclusive bounds. configureRangeConstraint rejects min greater than max before
			/// building the constraint.
			/// </summary>
			private long m_min;
			private long m_max;
			
			public RangeConstraint()
			{
				this.m_min = 0;
				this.m_max = 0;
			}
			
			public RangeConstraint(long p_min, long p_max)
			{
				this.m_min = p_min;
				this.m_max = p_max;
			}
			
			public override bool Applies(String p_value)
			{
				// Any parse failure, such as '1.5', 'abc' or a number beyond the range of long,
				// counts as not satisfying the range instead of letting the exception escape.
				try
				{
					return Applies(System.Int64.Parse(p_value));
				}
				catch (System.Exception)
				{
					return false;
				}
			}
			
			public bool Applies(long p_value)
			{
				// Both ends are inclusive: with min 10 and max 20, '10' and '20' pass and '21'
				// fails.
				return p_value >= m_min && p_value <= m_max;
			}
		}
		
		
		//przechowuje informacje o relacji
		private class WInfo
		{
			/// <summary>
			/// Same pattern as AInfo, applied to relations. The limits come from config, and
			/// currOccurs is counted per record and reset in OpenRecord. The errors are keyed by
			/// MISSING_ID, MISSING_IDR, RELATION_MORE_NEEDED and RELATION_LESS_NEEDED.
			/// </summary>
			public int minOccurs = 0;
			public int maxOccurs = 0;
			public int currOccurs = 0;
			public Hashtable errors = new Hashtable();
		}
		
		//przechowuje informacje o rekordzie
		private class RecordInfo
		{
			/// <summary>
			/// One RecordInfo per configured record name lives in the static records table and is
			/// reused for every record of that type. For that reason OpenRecord resets the fields
			/// below before each record; type holds the name the record was opened with.
			/// </summary>
			public String type = null;
			public Hashtable attributes = new Hashtable();
			public Hashtable relations = new Hashtable();
			public Hashtable errors = new Hashtable();
			
			/// <summary>
			/// Bookkeeping for the G5OFU attribute in the current record. AddAttribute counts it,
			/// keeps the last value, and clears ofuCorrect when the value fails every constraint.
			/// CloseRecord checks the pair only when there was exactly one G5OFU and exactly one
			/// G5OZU.
			/// </summary>
			public uint nrOfOFU = 0;
			public bool ofuEmpty = false;
			public bool ofuCorrect = true;
			public String ofu = null;
			
			/// <summary>
			/// Same bookkeeping for G5OZU.
			/// </summary>
			public uint nrOfOZU = 0;
			public bool ozuEmpty = false;
			public bool ozuCorrect = true;
			public String ozu = null;
		}
		
		//aktualnie procesowany rekord
		private RecordInfo recordInfo = null;
		
		
		
		
		//wyrażenie regularne do sprawdzenia poprawności daty utworzenia pliku
		private Regex NSDNRegex = new Regex("^((?<rok>\\d\\d\\d\\d)(?<sep>(\\-|\\.|/))(?<miesiac>\\d\\d)\\k<sep>(?<dzien>\\d\\d))$", RegexOptions.Compiled);
		
		//daty utworzenia plików SDWE
		private ArrayList datas = new ArrayList();
		
		//mówi czy daty utworzenia plików różniąc się o więcej niż 1 dzień
		private bool NSDNError = false;
		
		//przechowuje wartość 4 cyfr numeru PODGiK'u
		private String NSTRValue = null;
		
		//przechowuje informację czy kody PODGiK'u się różnią o coś
		private bool NSTRError = false;
		
		//przechowuje nazwę PODGiK'u
		private String NSTNValue = null;
		
		//przechowuje informację czy nazwy PODGiK'u się różnią o coś
		private bool NSTNError = false;
		
		
		//informacje, czy obowiązkowe pola zostały użyte
		private bool wasUX = false;
		/// <summary>
		/// Each was* flag is reset for every file in Parse and checked by CheckSections after that
		/// file's last line.
		/// </summary>
		private bool wasOS = false;
		private bool wasNX = false;
		private bool wasNY = false;
		private bool wasTR = false;
		private bool wasTN = false;
		private bool wasDN = false;
		
		//wartość, jaka była podana w polu OS
		private String osValue = null;
		
		//wartość, jaka była podana w polu UX
		private String uxValue = null;
		
		//zmienia używane do sprawdzania czy są zadeklarowane pola NX, NY, NZ
		// wartość 1 mówi, ze NX było użyte
		// wartość 2 mówi, ze NY było użyte
		// wartość 4 mówi, ze NZ było użyte
		private int NEHUsed = 0;
		
		//mapa deklaracji atrybutów
		private Hashtable attributes = new Hashtable();

		//mapa deklaracji wiązań
		private Hashtable relations = new Hashtable();


		//mapa definicji typów
		private Hashtable types = new Hashtable();
		/// <summary>
		/// Type currently being defined. A valid TD sets it; TP, WR and WW read it; CloseRecord and
		/// the start of each file clear it. TP and WR lines with no open TD therefore only get
		/// their character checks.
		/// </summary>
		private TypeInfo typeInfo = null;

		
		
		//wyrażenie regularne sprawdzające poprawność liczby rzeczywistej
		private Regex DFLRegex = new Regex("^((\\+|\\-)?\\d+(\\.\\d+)?((E|e)(\\+|\\-)?\\d+)?)?$", RegexOptions.Compiled);
		
		//wyrażenie regularne sprawdzające poprawność liczby całkowitej
		private Regex DNORegex = new Regex("^((\\+|\\-)?\\d+)?$", RegexOptions.Compiled);
		
		//wyrażenie regularne sprawdzające poprawność ułamka liczby całkowitej
		
		private Regex DULRegex = new Regex("^((\\+|\\-)?\\d+/\\d+(/\\d+)?)?$", RegexOptions.Compiled);
		
		//wyrażenie regularne sprawdzające poprawność liczby logicznej
		private Regex DLNRegex = new Regex("^([01])?$", RegexOptions.Compiled);
		
		//wyrażenie regularne sprawdzające poprawność daty rrrr.mm.dd
		private Regex DDNRegex = new Regex("^(\\d\\d\\d\\d\\.\\d\\d\\.\\d\\d)?$", RegexOptions.Compiled);
		
		//wyrażenie regularne sprawdzające poprawność czasu gg:mm:ss[.x]
		private Regex DHRRegex = new Regex("^(\\d\\d:\\d\\d:\\d\\d(\\.\\d{1,5})?)?$", RegexOptions.Compiled);
		
		//wyrażenie regularne sprawdzające poprawność daty i czasu rrrr.mm.dd-gg:mm:ss[.x]
		private Regex DDHRegex = new Regex("^(\\d\\d\\d\\d\\.\\d\\d\\.\\d\\d\\-\\d\\d:\\d\\d:\\d\\d(\\.\\d{0,5})?)?$", RegexOptions.Compiled);
		
		//wyrażenie regularne sprawdzające poprawność 4 cyfr numeru PODGiK'u
		private Regex NSTRRegex = new Regex("^(?:\\S*/)?(?<WWPP>\\d{4})$", RegexOptions.Compiled);
		

		//wartości pól aktualnie przetwarzanej linii
		private System.String[] cols;
		/// <summary>
		/// Default lengths by attribute type name, filled from ATTRIBUTE_TYPE config nodes.
		/// ProceedB and ProceedD fall back to built-in lengths for types missing here.
		/// </summary>
		private static Hashtable defaultAttributeTypesLength = new Hashtable();
		
		//tablica zawierająca znaki polskie, sprawdzane osobno
		static private char[] polishLetters = {'ą', 'ć', 'ę', 'ł', 'ń', 'ó', 'ś', 'ź', 'ż',
											   'Ą', 'Ć', 'Ę', 'Ł', 'Ń', 'Ó', 'Ś', 'Ź', 'Ż'};
		
		//plik z opisem błędów
		private System.IO.TextWriter err = null;
		/// <summary>
		/// Write-only sink: each assigned line goes to the console and to err. err is opened in
		/// RaportInfo, so an assignment before that would hit a null writer.
		/// </summary>
		private System.String ErrorOut
		{
			set
			{
				System.Console.Out.WriteLine(value);
				err.WriteLine(value);
			}
		}
		
		/// <summary>
		/// Missing.Value, passed by reference for every optional Word automation parameter that is
		/// left at its default.
		/// </summary>
		private System.Object missing = System.Reflection.Missing.Value;
		/// <summary>
		/// Report template taken from the process's current directory, not from the input
		/// directory. It is held as object because Documents.Open takes ref object arguments.
		/// </summary>
		private System.Object inFileName = new System.String((System.IO.Directory.GetCurrentDirectory() + "\\Raport.doc").ToCharArray());
		/// <summary>
		/// Output path, set by the constructor to RaportOut.doc in the input directory; Parse's
		/// skip check and cleanup look for the same name.
		/// </summary>
		private System.Object outFileName;
		/// <summary>
		/// The template is opened read-only, and CloseDoc writes the result with SaveAs to
		/// outFileName.
		/// </summary>
		private System.Object readOnly = true;
		private System.Object isVisible = true;
		
		/// <summary>
		/// Both stay null when the template is missing or PrepareDoc fails. RaportInfo, WriteRow
		/// (through the emptied wdTables) and CloseDoc check for this case and then write nothing
		/// to Word.
		/// </summary>
		private Word._Application wdApp = null;
		private Word._Document wdDoc = null;

		//mapa zawierająca tabele z opisami określonych błędów
		private Hashtable wdTables = new Hashtable();
		
		//tabele wyczyszczone
		private Hashtable clearedTables = new Hashtable();
		
		//zmienne do wstawiania do tabel w raporcie
		private System.Object start;
		/// <summary>
		/// start and end are object fields because Document.Range takes them by reference. WriteRow
		/// and WriteCell reuse them for every cell.
		/// </summary>
		private System.Object end;
		private Word.Range range;
		
		
		////////////////////////////////////////////////
		//konstruktor
		//inputDir      - katalog z plikami SWDE
		//swdFiles      - tablica plików SWDE do przetworzenia
		//outputDir     - katalog do którego powstanęą pliki z poprawionymi błędami, jeżeli jest null to nie są zapisywane
		//errorsFile    - nazwa pliku z błędami
		public Parser(System.String inputDir, System.IO.FileInfo[] swdFiles, System.String outputDir, System.String errorsFile)
		{
			//ustalenie katalogu wejściowego
			if (inputDir.EndsWith("\\"))
				inputDirectory = inputDir;
			else inputDirectory = inputDir + "\\";
			
			//ustalenie katalogu wyjściowego
			if (outputDir != null)
			{
				// Both directories get a trailing backslash so file names can be appended
				// directly. inputDir must not be null; a null outputDir leaves outputDirectory
				// null, which turns off the corrected copy.
				if (outputDir.EndsWith("\\"))
					outputDirectory = outputDir;
				else outputDirectory = outputDir + "\\";
			}
			
			//przypisanie
			this.swdFiles = swdFiles;
			// errorsFile is a name relative to the input directory, so all results of a run sit
			// next to the input files.
			this.errorsFile = inputDirectory + errorsFile;
			this.outFileName = inputDirectory + "RaportOut.doc";
		}
		
		
		//przetwarza wszystkie pliki SWDE i tworzy raport
		public void Parse()
		{
			// Everything runs inside one try. Any exception ends the whole run with a message
			// naming the file and line being read, and later files are then not checked.
			try
			{
				//pliki mogły już zostać sprawdzone tą samą wersją programu
				if (File.Exists(inputDirectory + "wersja.txt") && File.Exists(errorsFile) && File.Exists(inputDirectory + "RaportOut.doc"))
				{
					try
					{
						// The run is skipped only when the version file, the errors file and
						// RaportOut.doc all exist and the version file's first line equals this
						// program's version. Any read failure falls through to a full run.
						StreamReader versionReader = File.OpenText(inputDirectory + "wersja.txt");
						System.String version = versionReader.ReadLine();
						versionReader.Close();
						
						if (version == Application.ProductVersion)
						{
							Console.Out.WriteLine("Plik(i) został(y) już sprawdzone tą wersją Raportera");
							return;
						}
					}
					catch
					{
					}
				}
				
				//usunięcie wyników poprzedniego sprawdzania
				System.String[] previousResults = { "wersja.txt", "errors.txt", "RaportOut.doc", "-=bezkrytycznych=-" };
				// Earlier outputs are removed first. A run that fails midway therefore leaves no
				// version file and no marker, and the next run does not skip.
				foreach (System.String previousResult in previousResults)
				{
					if (File.Exists(inputDirectory + previousResult))
						File.Delete(inputDirectory + previousResult);
				}
				
				for (fileIndex = 0; fileIndex < swdFiles.Length; fileIndex++)
				{
					//przygotowanie do przetwarzania kolejnego pliku
					SNSection = SPSection = STSection = SOSection = TDSection = RDSection = RPSection = RCSection = ROSection = RLSection = 0;
					NEHUsed = 0;
					wasUX = wasOS = wasNX = wasNY = wasTR = wasTN = wasDN = false;
					attributes.Clear();
					relations.Clear();
					types.Clear();
					typeInfo = null;
					idrs.Clear();
					wls.Clear();
					
					// Label such as '1. a.swd [2048] ', made of the one-based index and the size
					// in bytes; it is reused for the progress line.
					System.String fileLabel = (fileIndex + 1) + ". " + swdFiles[fileIndex].Name + " [" + swdFiles[fileIndex].Length + "] ";
					
					// Files are read and written as ISO-8859-2. The letters in polishLetters
					// arrive as those characters, and other bytes above 0x7F become characters
					// that IsCorrectChar rejects.
					StreamReader reader = new StreamReader(swdFiles[fileIndex].FullName, Encoding.GetEncoding("iso-8859-2"));
					StreamWriter writer = null;
					if (outputDirectory != null)
						writer = new StreamWriter(outputDirectory + swdFiles[fileIndex].Name, false, Encoding.GetEncoding("iso-8859-2"));
					
					long percent = 0;
					lineNumber = 0;
					Console.Out.Write("\r" + fileLabel + percent + "%");
					Console.Out.Flush();
					
					CrcSwde crc = new CrcSwde(this);
					
					// mline is reset to the raw line only when a copy is written. Handlers may
					// then replace it, and the copy receives it after ParseLine.
					while ((line = reader.ReadLine()) != null)
					{
						if (writer != null)
							mline = line;
						
						lineNumber++;
						// CrcSwde receives every raw line, the header included, before ParseLine
						// cuts comments out of the line field.
						crc.nextLine(line);
						ParseLine();
						
						if (writer != null)
							writer.WriteLine(mline);
						
						//postęp przetwarzania pliku
						long newPercent = (long) (100d * reader.BaseStream.Position / reader.BaseStream.Length);
						if (newPercent != percent)
						{
							// Erases the previous figure and its '%' with backspaces, spaces and
							// backspaces again. From '9%' the width is 2; from '42%' it is 3.
							int width = percent.ToString().Length + 1;
							Console.Out.Write(new System.String('\b', width) + new System.String(' ', width) + new System.String('\b', width));
							percent = newPercent;
							Console.Out.Write(percent + "%");
							Console.Out.Flush();
						}
					}
					
					// CheckSections runs after the last line, so any missing mandatory NS field is
					// filed at that last line's number.
					crc.endOfFile();
					CheckSections();
					
					Console.Out.WriteLine("\r" + fileLabel + "100%");
					
					reader.Close();
					if (writer != null)
						writer.Close();
					
					//sprawdzenie wiązań WL w obrębie pliku
					Console.Out.Write("Sprawdzanie wiązań WL [{0}]...", wls.Count);
					Console.Out.Flush();
					// WL targets are checked only after the whole file, so a WL may point to a
					// record defined later in the same file. Each failure carries its stored line
					// and the current fileIndex.
					foreach (WLInfo wlInfo in wls)
					{
						if (!idrs.ContainsKey(wlInfo.idr))
							Error(fileIndex, wlInfo.type, wlInfo.level, wlInfo.message, wlInfo.lineNumber);
					}
					Console.Out.WriteLine("zakończono");
				}
				
				//sprawdzenie wiązań WG we wszystkich plikach
				Console.Out.Write("Sprawdzanie wiązań WG [{0}]...", wgs.Count);
				Console.Out.Flush();
				// WG targets are checked once against the ids collected from every file, so a WG
				// may point to an object in any file. Each failure is filed under the file and
				// line stored with it.
				foreach (WGInfo wgInfo in wgs)
				{
					if (!ids.ContainsKey(wgInfo.id))
						Error(wgInfo.fileIndex, wgInfo.type, wgInfo.level, wgInfo.message, wgInfo.lineNumber);
				}
				Console.Out.WriteLine("zakończono");
				
				try
				{
					// RaportInfo must come first, because it opens the Word template and the err
					// writer that DumpErrors and ErrorOut use.
					RaportInfo();
					DumpErrors();
				}
				catch
				{
					//zamknięcie pliku błędów i Worda również po błędzie
					if (err != null) err.Close();
					// On failure the Word document and application are closed and the exception is
					// rethrown to the outer handler, so no version file or marker is written for
					// this run.
					if (wdDoc != null) wdDoc.Close(ref missing, ref missing, ref missing);
					if (wdApp != null) wdApp.Quit(ref missing, ref missing, ref missing);
					throw;
				}
				
				//zapamiętanie wersji programu, którą sprawdzono pliki
				StreamWriter versionWriter = File.CreateText(inputDirectory + "wersja.txt");
				versionWriter.WriteLine(Application.ProductVersion);
				versionWriter.Close();
				
				//znacznik braku błędów krytycznych
				if (!criticalErrors)
				{
					try
					{
						// criticalErrors is set by Error for any 'Krytyczny' entry and by
						// DumpErrors for cross-file header mismatches. The marker file appears
						// only when neither happened; a failure to create it is ignored.
						File.CreateText(inputDirectory + "-=bezkrytycznych=-").Close();
					}
					catch
					{
					}
				}
			}
			catch (System.Exception e)
			{
				// After a normal loop fileIndex equals swdFiles.Length. The bounds check keeps a
				// failure during the report phase from naming a file.
				if (swdFiles != null && fileIndex >= 0 && fileIndex < swdFiles.Length)
					Console.Out.WriteLine("Plik: " + swdFiles[fileIndex].Name + " Linia: " + lineNumber);
				
				Console.Out.WriteLine("Błąd: " + e.Message);
				Console.Out.WriteLine(e.StackTrace);
			}
		}
		
		
		// wczytuje konfigurację systemu
		// WYMAGANA dla operacji na plikach z OFU-OZU
		public static void  LoadConfiguration()
		{
			// Relative name, so it is resolved against the current directory.
			if (!System.IO.File.Exists("raporter.xml"))
				throw new System.Exception("Nie odnaleziono pliku konfiguracyjnego 'raporter.xml'");
				
			XmlTextReader reader = new XmlTextReader("raporter.xml");
			// Null resolvers stop the XML reader and the document from fetching external DTDs or
			// entities.
			reader.XmlResolver = null;
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(reader);
			reader.Close();
			
			// Only the default lengths are cleared. errorTypes, records and swdeErrors keep
			// earlier entries, and their duplicate checks throw when the same type or record name
			// is read again.
			defaultAttributeTypesLength.Clear();
			
			// Only the first SWDE_FILE element is read.
			configureSWDE(doc.GetElementsByTagName("SWDE_FILE")[0]);
		}
		
		//wczytuje konfigurację węzła - odczytywany jest tylko jeżeli są definicje OFU-OZU
		private static void  configureSWDE(XmlNode node)
		{
			// Children are dispatched by element name. Comments are skipped, and any other node,
			// such as text, throws.
			foreach (XmlNode child in node.ChildNodes)
				switch (child.Name)
				{
					
					case "ERROR_TYPES":  configureErrorTypes(child); break;
						
					// SN_SECTION and ST_SECTION are accepted, but their readers ignore the
					// content.
					case "SN_SECTION":  configureSNSection(child); break;
						
					case "SP_SECTION":  configureSPSection(child); break;
						
					case "ST_SECTION":  configureSTSection(child); break;
						
					case "SO_SECTION":  configureSOSection(child); break;
						
					default:  if (child.NodeType != XmlNodeType.Comment)
									throw new System.Exception("Nieznany węzeł-dziecko w węźle SWDE_FILE");
							  break;
					
				}
		}
		
		//wczytuje konfigurację węzła
		private static void  configureErrorTypes(XmlNode node)
		{
			foreach (XmlNode child in node.ChildNodes)
			{
				switch (child.Name)
				{
					
					case "ERROR_TYPE": 
						// Each error type may be defined only once, and its table attribute must
						// parse as uint.
						if (errorTypes.ContainsKey(child.Attributes["type"].Value))
							throw new System.Exception("Błąd typu [" + child.Attributes["type"].Value + "] został już zdefiniowany");
						try
						{
							XmlNode table = child.Attributes["table"];
							// A missing table attribute passes null to UInt32.Parse, which throws
							// ArgumentNullException; this is mapped below to the 'no table
							// defined' message. A value of 'x' gives FormatException, and
							// '4294967296' gives OverflowException.
							uint val = UInt32.Parse(table == null ? null : table.Value);
							errorTypes[child.Attributes["type"].Value] = val;
						}
						catch (ArgumentNullException)
						{
							throw new System.Exception("Błąd typu [" + child.Attributes["type"].Value + "] nie posiada zdefiniowanej tabeli w raporcie");
						}
						catch (FormatException)
						{
							throw new System.Exception("Numer tabeli dla błędu typu [" + child.Attributes["type"].Value + "] jest niepoprawny");
						}
						catch (System.OverflowException)
						{
							throw new System.Exception("Numer tabeli dla błędu typu [" + child.Attributes["type"].Value + "] jest zbyt duży");
						}
						break;
					
					default: 
						if (child.NodeType != XmlNodeType.Comment)
							throw new System.Exception("Nieznany węzeł-dziecko <" + child.Name + " w węźle " + node.Name);
						break;
					
				}
			}
		}
		
		//wczytuje konfigurację węzła
		private static void  configureSNSection(XmlNode node)
		{
		}
		
		//wczytuje konfigurację węzła
		private static void  configureSPSection(XmlNode node)
		{
			// SP_SECTION holds only ATTRIBUTE_TYPE nodes, each giving a default length for one
			// type.
			foreach (XmlNode child in node.ChildNodes)
				switch (child.Name)
				{
					
					case "ATTRIBUTE_TYPE":  configureAttributeType(child); break;
						
					default:  if (child.NodeType != XmlNodeType.Comment)
									throw new System.Exception("Nieznany węzeł-dziecko <" + child.Name + " w węźle SO_SECTION");
							  break;
					
				}
		}
		
		//wczytuje konfigurację węzła
		private static void  configureAttributeType(XmlNode node)
		{
		    // name and defaultLength are required, and defaultLength must parse as a positive int.
		    if (node.Attributes["name"] == null)
		        throw new System.Exception("Brak atrybutu 'name' w węźle ATTRIBUTE_TYPE: " + node.OuterXml);

            if (node.Attributes["defaultLength"] == null)
                throw new System.Exception("Brak atrybutu 'defaultLength' w węźle ATTRIBUTE_TYPE: " + node.OuterXml);

            int defaultLength = 0;
            
            try
            {
                defaultLength = Int32.Parse(node.Attributes["defaultLength"].Value);
            }
            catch
            {
                throw new System.Exception("Niepoprawna wartość atrybutu 'defaultLength' w węźle ATTRIBUTE_TYPE: " + node.OuterXml);
            }

            if (defaultLength <= 0)
                throw new System.Exception("Niepoprawna, niedodatnia wartość atrybutu 'defaultLength' w węźle ATTRIBUTE_TYPE: " + node.OuterXml);

            // The type name is uppercased, so 'zn' configures ZN. ProceedB compares cols[2]
            // case-sensitively, so its lookups always use these uppercase keys.
            String type = node.Attributes["name"].Value.ToUpper();
		    switch (type)
		    {
		        
		        case "ZN":
		        case "FL":
		        case "NO":
		        case "UL":
                case "DN":
                case "HR":
                case "DH":

                    // Add throws on a second node for the same type, so each type gets exactly one
                    // default length.
                    defaultAttributeTypesLength.Add(type, defaultLength);
                    break;

                // LN is fixed to length 1 and SL has no length, so configuring either of them is
                // rejected.
                case "LN":
                    throw new System.Exception("Niepoprawna wartość atrybutu 'name' w węźle ATTRIBUTE_TYPE: " + node.OuterXml + ". Atrybuty logiczne zawsze mają długość równą 1.");

                case "SL":
                    throw new System.Exception("Niepoprawna wartość atrybutu 'name' w węźle ATTRIBUTE_TYPE: " + node.OuterXml + ". Atrybuty słownikowe nie są określane długością.");

                default:
                    throw new System.Exception("Niepoprawna wartość atrybutu 'name' w węźle ATTRIBUTE_TYPE: " + node.OuterXml + ". Powinna to być nazwa jednego z typów danych atrybutów SWDE.");
		    }
		}
		
		//wczytuje konfigurację węzła
		private static void  configureSTSection(XmlNode node)
		{
		}
		
		//wczytuje konfigurację węzła
		private static void  configureSOSection(XmlNode node)
		{
			foreach (XmlNode child in node.ChildNodes)
			{
				switch (child.Name)
				{
					
					case "MISSING_RECORD_DEFINITION": 
						// The error to report when a record type has no RECORD configuration;
						// OpenRecord reads it.
						swdeErrors[child.Name] = new ErrorInfo(child.Attributes["type"].Value, child.Attributes["message"].Value, child.Attributes["level"].Value);
						break;
					
					case "RECORD": 
						configureRecord(child);
						break;
					
					default: 
						if (child.NodeType != XmlNodeType.Comment)
							throw new System.Exception("Nieznany węzeł-dziecko <" + child.Name + " w węźle SO_SECTION");
						break;
					
				}
			}
		}
		
		//wczytuje konfigurację węzła
		private static void  configureRecord(XmlNode node)
		{
			// Each RECORD becomes one shared RecordInfo in the static records table. It is keyed
			// by the name attribute, which is matched against the type column of R* lines.
			RecordInfo recordInfo = new RecordInfo();
			
			if (records.ContainsKey(node.Attributes["name"].Value))
				throw new System.Exception("Rekord " + node.Attributes["name"].Value + " już został zdefiniowany");
			records[node.Attributes["name"].Value] = recordInfo;
			
			foreach (XmlNode child in node.ChildNodes)
			{
				switch (child.Name)
				{
					
					case "MISSING_ATTRIBUTE_DEFINITION":
					
					case "MISSING_RELATION_DEFINITION":
					
					case "DUPLICATED_ID":
					
					// Record-level errors stored by element name. OpenRecord reads DUPLICATED_ID
					// and DUPLICATED_IDR; AddAttribute and the WG/WL adders read the MISSING_*
					// entries.
					case "DUPLICATED_IDR":  recordInfo.errors[child.Name] = new ErrorInfo(child.Attributes["type"].Value, child.Attributes["message"].Value, child.Attributes["level"].Value); break;
						
					case "ATTRIBUTE": 
						configureAttribute(child, recordInfo);
						break;
					
					case "RELATION": 
						configureRelation(child, recordInfo);
						break;
					
					default: 
						if (child.NodeType != XmlNodeType.Comment)
							throw new System.Exception("Nieznany węzeł-dziecko <" + child.Name + " w węźle RECORD");

						break;
					
				}
			}
		}

		//wczytuje konfigurację węzła
		private static void configureAttribute(XmlNode node, RecordInfo record)
		{
			//tworzenie nowego obiektu z nowymi opcjami dla atrybutu
			AInfo attributeInfo = new AInfo();
			
			//sprawdź powtórzenie
			if (record.attributes.ContainsKey(node.Attributes["name"].Value))
				throw new System.Exception("Atrybut " + node.Attributes["name"].Value + " już zotał zdefiniowany w rekordzie " + node.ParentNode.Attributes["name"].Value);
			
			//dodaj do rekordu informacje o atrybucie
			record.attributes[node.Attributes["name"].Value] = attributeInfo;
			
			//odczytaj atrybut <min>
			switch (node.Attributes["min"].Value)
			{
				
				// min accepts only '0', '1' or '2', and max also accepts 'oo'. Any other string
				// throws.
				case "0": 
					attributeInfo.minOccurs = 0;
					break;
				
				case "1": 
					attributeInfo.minOccurs = 1;
					break;
				
				case "2": 
					attributeInfo.minOccurs = 2;
					break;
				
				default: 
					throw new System.Exception("Niepoprawna wartość atrybutu <min> w węźle ATTRIBUTE");
				
			}
			
			//odczytaj atrybut <max>
			switch (node.Attributes["max"].Value)
			{
				
				case "0": 
					attributeInfo.maxOccurs = 0;
					break;
				
				case "1": 
					attributeInfo.maxOccurs = 1;
					break;
				
				case "2": 
					attributeInfo.maxOccurs = 2;
					break;
				
				case "oo": 
					// 'oo' maps to Int32.MaxValue, which a per-record count does not reach, so the
					// maximum check does not fire.
					attributeInfo.maxOccurs = System.Int32.MaxValue;
					break;
				
				default: 
					throw new System.Exception("Niepoprawna wartość atrybutu <max> w węźle ATTRIBUTE");
				
			}
			
			//analiza dzieci
			foreach (XmlNode child in node.ChildNodes)
			{
				switch (child.Name)
				{
					
					case "EMPTY_VALUE":
					
					case "INCORRECT_VALUE":
					
					case "TOO_LONG_VALUE":
					
					case "ATTRIBUTE_MORE_NEEDED":
					
					// These keys are the names that AddAttribute, IncorrectValue, TooLongValue and
					// CloseRecord look up.
					case "ATTRIBUTE_LESS_NEEDED":  attributeInfo.errors[child.Name] = new ErrorInfo(child.Attributes["type"].Value, child.Attributes["message"].Value, child.Attributes["level"].Value); break;
						
					case "CONSTRAINTS": 
						// CONSTRAINTS carries its own ErrorInfo, stored by configureConstraints.
						configureConstraints(child, attributeInfo);
						break;

					default:
						if (child.NodeType != XmlNodeType.Comment)
							throw new System.Exception("Nieznany węzeł-dziecko w węźle ATTRIBUTE");
						break;
				}
			}
		}
		
		
		//wczytuje konfigurację
		private static void  configureConstraints(XmlNode node, AInfo attributeInfo)
		{
			// The ErrorInfo is stored even when there are no child constraints. In that case
			// AddAttribute finds no constraint that applies and reports every non-empty value.
			attributeInfo.errors["CONSTRAINTS"] = new ErrorInfo(node.Attributes["type"].Value, node.Attributes["message"].Value, node.Attributes["level"].Value);
			
			// Several CONSTRAINTS nodes in one ATTRIBUTE add to the same list, and the ErrorInfo
			// of the last one replaces the earlier ones.
			foreach (XmlNode child in node.ChildNodes)
			{
				switch (child.Name)
				{
					
					case "ENUMERATION_CONSTRAINT": 
						configureEnumerationConstraint(child, attributeInfo);
						break;
					
					case "RANGE_CONSTRAINT": 
						configureRangeConstraint(child, attributeInfo);
						break;
					
					default: 
						if (child.NodeType != XmlNodeType.Comment)
							throw new System.Exception("Nieznany węzeł-dziecko w węźle " + node.Name);
						break;
					
				}
			}
		}
		
		
		//wczytuje konfigurację
		private static void  configureEnumerationConstraint(XmlNode node, AInfo attributeInfo)
		{
			EnumerationConstraint constraint = new EnumerationConstraint();
			
			foreach (XmlNode child in node.ChildNodes)
			{
				switch (child.Name)
				{
					
					case "VALUE": 
						// Every VALUE needs a value attribute, so configuration never passes null
						// to AddConstraintValue.
						if (child.Attributes["value"] == null)
							throw new System.Exception("Element " + node.Name + " musi zawierać atrybut 'value'");
						constraint.AddConstraintValue(child.Attributes["value"].Value);
						break;
					
					default: 
						if (child.NodeType != XmlNodeType.Comment)
							throw new System.Exception("Nieznany węzeł-dziecko w węźle " + node.Name);
						break;
					
				}
			}
			
			// One ENUMERATION_CONSTRAINT becomes a single constraint holding all of its values.
			attributeInfo.constraints.Add(constraint);
		}
		
		
		//wczytuje konfigurację
		private static void  configureRangeConstraint(XmlNode node, AInfo attributeInfo)
		{
			if (node.Attributes["min"] == null)
				throw new System.Exception("Element " + node.Name + " musi zawierać atrybut 'min'");
			if (node.Attributes["max"] == null)
				throw new System.Exception("Element " + node.Name + " musi zawierać atrybut 'max'");
			
			long min;
			try
			{
				min = System.Int64.Parse(node.Attributes["min"].Value);
			}
			catch
			{
				throw new System.Exception("Niepoprawna wartość atrybutu 'min'");
			}
			
			long max;
			try
			{
				max = System.Int64.Parse(node.Attributes["max"].Value);
			}
			catch
			{
				throw new System.Exception("Niepoprawna wartość atrybutu 'max'");
			}
			
			// Equal bounds are allowed and give a range that accepts a single number.
			if (min > max)
				throw new System.Exception("Niepoprawne wartości atrybutów 'min' > 'max'");
			
			RangeConstraint constraint = new RangeConstraint(min, max);
			attributeInfo.constraints.Add(constraint);
		}
		
		//wczytuje konfigurację
		private static void  configureRelation(XmlNode node, RecordInfo record)
		{
			// Relations are configured like attributes: min is 0 to 2, and max is 0 to 2 or 'oo'.
			WInfo relationInfo = new WInfo();
			
			//sprawdź powtórzenie
			if (record.relations.ContainsKey(node.Attributes["name"].Value))
				throw new System.Exception("Wiązanie " + node.Attributes["name"].Value + " już zotało zdefiniowany w rekordzie " + node.ParentNode.Attributes["name"].Value);
			
			//dodaj do rekordu informacje o atrybucie
			record.relations[node.Attributes["name"].Value] = relationInfo;
			
			//odczytaj atrybut <min>
			switch (node.Attributes["min"].Value)
			{
				
				case "0": 
					relationInfo.minOccurs = 0;
					break;
				
				case "1": 
					relationInfo.minOccurs = 1;
					break;
				
				case "2": 
					relationInfo.minOccurs = 2;
					break;
				
				default: 
					throw new System.Exception("Niepoprawna wartość atrybutu <min> w węźle RELATION");

			}
			
			//odczytaj atrybut <max>
			switch (node.Attributes["max"].Value)
			{
				
				case "0": 
				    relationInfo.maxOccurs = 0;
					break;
				
				case "1": 
					relationInfo.maxOccurs = 1;
					break;
				
				case "2": 
					relationInfo.maxOccurs = 2;
					break;
				
				case "oo": 
					relationInfo.maxOccurs = System.Int32.MaxValue;
					break;
				
				default: 
					throw new System.Exception("Niepoprawna wartość atrybutu <max> w węźle RELATION");

			}
			
			//analiza dzieci
			foreach (XmlNode child in node.ChildNodes)
			{
				switch (child.Name)
				{
					
					case "MISSING_ID":
					
					case "MISSING_IDR":
					
					case "RELATION_MORE_NEEDED":
					
					// These keys are read by AddWGRelation, AddWLRelation, IncorrectRelation and
					// CloseRecord.
					case "RELATION_LESS_NEEDED":  relationInfo.errors[child.Name] = new ErrorInfo(child.Attributes["type"].Value, child.Attributes["message"].Value, child.Attributes["level"].Value); break;
						
					default: 
						if (child.NodeType != XmlNodeType.Comment)
						    throw new System.Exception("Nieznany węzeł-dziecko w węźle RELATION");

						break;
					
				}
			}
		}
		
		//pokazuje zinterpretowaną konfigurację
		public static void ShowConfiguration()
		{
			// Prints each configured record with its attributes' limits and error types; relations
			// and constraints are not shown.
			foreach (DictionaryEntry recordEntry in records)
			{
				System.Console.Out.WriteLine(recordEntry.Key);
				RecordInfo recordInfo = (RecordInfo) recordEntry.Value;

				foreach (DictionaryEntry attributeEntry in recordInfo.attributes)
				{
					System.Console.Out.WriteLine("\t" + attributeEntry.Key + " min = " + ((AInfo) attributeEntry.Value).minOccurs + " max = " + ((AInfo) attributeEntry.Value).maxOccurs);

					foreach (DictionaryEntry errorEntry in ((AInfo) attributeEntry.Value).errors)
					{
					    System.Console.Out.WriteLine("\t\t" + errorEntry.Key + " type = " + ((ErrorInfo) errorEntry.Value).type + " message = " + ((ErrorInfo) errorEntry.Value).message);
					}
				}
			}
		}
		
		
		//wypełnia arkusz raportu -> podstawowe informacje
		private void RaportInfo()
		{
			//przygotuj dokument do wstawiania danych
			PrepareDoc();

            //otworz plik z błędami do zapisu
            err = new StreamWriter(errorsFile, false, Encoding.Default);

			// One timestamp is used for both the errors file and table 1, so the two match.
			System.DateTime now = System.DateTime.Now;
			ErrorOut = "-------------------------------------------------------------------";
			ErrorOut = "Data utworzenia: " + now.ToString();
			ErrorOut = "Numer wersji: " + Application.ProductVersion;
			ErrorOut = "Przetworzone pliki:";

			for (int t1 = 0; t1 < swdFiles.Length; t1++)
				ErrorOut = swdFiles[t1].Name + "\t" + swdFiles[t1].LastWriteTime;

			ErrorOut = "-------------------------------------------------------------------";
			
			//1 tabela
			if (wdDoc != null && wdDoc.Tables.Count >= 1)
			{
				// Tables 1 and 2 of the template are fixed: table 1 gets the date in row 1 and the
				// version in row 2, both in column 2. For this reason PrepareDoc rejects error
				// tables numbered 1 or 2.
				WriteCell(wdDoc.Tables.Item(1), 1, 2, now.ToString());
				WriteCell(wdDoc.Tables.Item(1), 2, 2, Application.ProductVersion);
			
				//2 tabela
				if (wdDoc.Tables.Count >= 2)
				{
					for (int t1 = 0; t1 < swdFiles.Length; t1++)
					{
						// Each input file gets a new row at the end of table 2, filled in columns
						// 1 and 2.
						int row = AppendRow(wdDoc.Tables.Item(2));
						WriteCell(wdDoc.Tables.Item(2), row, 1, swdFiles[t1].Name);
						WriteCell(wdDoc.Tables.Item(2), row, 2, swdFiles[t1].LastWriteTime.ToString());
					}

					//usunięcia zbędnego, bo wstawionego przykładowego wiersza
					wdDoc.Tables.Item(2).Rows.Item(2).Delete();
				}
			}
		}
		
		
		//wypełnienie dokumentu raportu
		private void  DumpErrors()
		{
			System.String result;
			// NSChanged and NSTRorTNChanged record whether the cross-file header problems were
			// already written inside an existing error group, so the fallback blocks after the
			// loop do not write them again.
			bool NSChanged = false;
			bool NSTRorTNChanged = false;
			
			//wypełnienie (RaportyOut.doc) list z nazwami plików i błędami w tych plikach
			foreach (DictionaryEntry level in errors)
			{
				System.String errorLevel = (System.String) level.Key;
				// Groups come out in Hashtable order, which is not insertion order, so the order
				// of error types in the errors file can vary between runs.
				ErrorOut = errorLevel;

				if (errorLevel == "Niekrytyczny")
				{
					if (NSDNError)
					{
						ErrorOut = "Wszystkie pliki";
						ErrorOut = "\tSekcja kontekstu danych";
						ErrorOut = "\t\tDaty utworzenia plików róźnią się o więcej niż 1 dzień";
						WriteRow("Niekrytyczny", "Wszystkie pliki", "Sekcja kontekstu danych", "Daty utworzenia plików róźnią się o więcej niż 1 dzień");
						NSChanged = true;
					}
				}
				else if (errorLevel == "Krytyczny")
				{
					if (NSTRError)
					{
						ErrorOut = "Wszystkie pliki";
						ErrorOut = "\tSekcja kontekstu danych";
						ErrorOut = "\t\tKod PODGiK'u nie jest identyczny w plikach";
						WriteRow("Krytyczny", "Wszystkie pliki", "Sekcja kontekstu danych", "Kod PODGiK'u nie jest identyczny w plikach");
						// These header mismatches are found across files and never pass through
						// Error, so criticalErrors is set here to keep the marker file from being
						// written.
						criticalErrors = true;
						NSTRorTNChanged = true;
					}
					if (NSTNError)
					{
						ErrorOut = "Wszystkie pliki";
						ErrorOut = "\tSekcja kontekstu danych";
						ErrorOut = "\t\tNazwa PODGiK'u nie jest identyczna w plikach";
						WriteRow("Krytyczny", "Wszystkie pliki", "Sekcja kontekstu danych", "Nazwa PODGiK'u nie jest identyczna w plikach");
						criticalErrors = true;
						NSTRorTNChanged = true;
					}
				}
				
				//dla każdej uszkodzonego pliku
				Hashtable[] levelAndMessageLinesMaps = (Hashtable[]) level.Value;
				// Every file is listed under every group, even a file that has no entries of that
				// type.
				for (int filesIndex = 0; filesIndex < swdFiles.Length; filesIndex++)
				{
					ErrorOut = swdFiles[filesIndex].Name;
					
					//wyświetl tablice z numerami linii występowania wszystkich błędów
					foreach (DictionaryEntry levelAndMessageEntry in levelAndMessageLinesMaps[filesIndex])
					{
						LevelAndMessage levelAndMessage = (LevelAndMessage) levelAndMessageEntry.Key;
						ErrorOut = "\t-------------------------------------------------------------------";

						// For OFUOZU entries the printed pair is the OFU and OZU values stored as
						// level and message. Their table rows are written from ofuOzuErrors after
						// the loop, not per file.
						if (errorLevel == "OFUOZU")
						{
							ErrorOut = "\tSekcja obiektów";
							ErrorOut = System.String.Format("\t\tNiepoprawna para OFU - OZU: '{0}' - '{1}'", levelAndMessage.level, levelAndMessage.message);
						}
						else
						{
							ErrorOut = "\t" + levelAndMessage.level;
							ErrorOut = "\t\t" + levelAndMessage.message;
						}
						
						ArrayList lines = (ArrayList) levelAndMessageEntry.Value;
						// Long line lists are shortened: with 25 lines the text is the first 10
						// plus ' i 15 innych'. With 20 or fewer lines, all of them are listed.
						if (lines.Count > 20)
						result = concatLines(lines, 10) + " i " + (lines.Count - 10) + " innych";
						else result = concatLines(lines, lines.Count);
						
						ErrorOut = "\t\t" + result;
						ErrorOut = "\t\t-----------------------------------------------------------";

						// Column 1 of the row holds the file name and the line list on two lines.
						// The row goes to the table mapped to this error type, or nowhere if there
						// is none.
						if (errorLevel != "OFUOZU")
							WriteRow(errorLevel, "Plik " + swdFiles[filesIndex].Name + "\n" + result, levelAndMessage.level, levelAndMessage.message);
					
					}

					ErrorOut = "===========================================================================";
				}
			}

			foreach (DictionaryEntry entry in ofuOzuErrors)
			{
			    // One row per distinct uppercased pair: the first spelling seen, and how many
			    // records produced the pair.
			    Para para = (Para) entry.Key;
			    int count = (int) entry.Value;
			    Para p = (Para) ofuOzuMappings[para];
			    WriteRow("OFUOZU", p.Pierwszy, p.Drugi, count.ToString());
			}
            

			// Fallbacks for when no 'Niekrytyczny' or 'Krytyczny' group exists; each prints its
			// own group heading before the entry.
			if (!NSChanged)
			{
				if (NSDNError)
				{
					ErrorOut = "Niekrytyczny";
					if (NSDNError)
					{
						ErrorOut = "Wszystkie pliki";
						ErrorOut = "\tSekcja kontekstu danych";
						ErrorOut = "\t\tDaty utworzenia plików róźnią się o więcej niż 1 dzień";
						WriteRow("Niekrytyczny", "Wszystkie pliki", "Sekcja kontekstu danych", "Daty utworzenia plików róźnią się o więcej niż 1 dzień");
					}
				}
			}
			
			if (!NSTRorTNChanged)
			{
				if (NSTRError || NSTNError)
				{
					ErrorOut = "Krytyczny";
					
					if (NSTRError)
					{
						ErrorOut = "Wszystkie pliki";
						ErrorOut = "\tSekcja kontekstu danych";
						ErrorOut = "\t\tKod PODGiK'u nie jest identyczny w plikach";
						WriteRow("Krytyczny", "Wszystkie pliki", "Sekcja kontekstu danych", "Kod PODGiK'u nie jest identyczny w plikach");
						criticalErrors = true;
					}
					if (NSTNError)
					{
						ErrorOut = "Wszystkie pliki";
						ErrorOut = "\tSekcja kontekstu danych";
						ErrorOut = "\t\tNazwa PODGiK'u nie jest identyczna w plikach";
						WriteRow("Krytyczny", "Wszystkie pliki", "Sekcja kontekstu danych", "Nazwa PODGiK'u nie jest identyczna w plikach");
						criticalErrors = true;
					}
				}
			}
			
			
			//zamknięcie plików
			err.Close();
			
			// The report is saved only after all rows are written. CloseDoc does nothing when Word
			// was never opened.
			CloseDoc();
		}

		
		//używa zwykłej tablicy i zwraca string
		private System.String concatLines(ArrayList lines, int count)
		{
			// Joins the first count line numbers: lines [3, 7, 9] with count 3 give 'Linie: 3, 7,
			// 9'. An empty list gives just 'Linie: '.
			System.String result = "Linie: ";
			int minCount = System.Math.Min(count, lines.Count);
			
			if (minCount == 0)
				return result;

			for (int i = 0; i < System.Math.Min(count, lines.Count) - 1; i++)
				result += lines[i] + ", ";
	
            // The last number is added without a trailing comma; minCount is at least 1 here.
            return result + lines[minCount - 1];
		}
		
		//sprawdza poprawność znaków w pliku
		private bool IsCorrectChar(char testedChar)
		{
			// Accepts tab, CR, LF and every character from space to U+007F. Outside that range,
			// only the 18 letters in polishLetters pass.
			bool result = ((testedChar == '\t' || testedChar == '\n' || testedChar == '\r' ||
							testedChar >= ' ' && testedChar <= '\u007f'));
			
			//sprawdź czy nie jest to polski znak
			if (!result)
			{
				for (int i = 0; i < polishLetters.Length; i++)
				{
					if (testedChar == polishLetters[i])
						return true;
				}
			}
			
			return result;
		}
		
		//sprawdza czy string zawiera dozwolone w raporcie znaki
		private bool IsCorrectString(String testedString)
		{
			if (testedString == null)
				return true;
			
			for (int i = 0; i < testedString.Length; i++)
			{
				if (!IsCorrectChar(testedString[i]))
					return false;
			}
			
			return true;
		}
		
		//sprawdza czy znak znajduje się w dopuszczalnym zakresie znaków nazw akcepotowany przez Raporter
		private bool IsCorrectIdentifierChar(char testedChar)
		{
			// Identifiers allow ASCII letters and digits, '_', '-', '/', '\' and '.', plus the
			// letters in polishLetters. Spaces and other punctuation are rejected.
			bool result = ((testedChar >= 'a' && testedChar <= 'z') || (testedChar >= 'A' && testedChar <= 'Z') ||
				(testedChar >= '0' && testedChar <= '9') || (testedChar == '_' || testedChar == '-' || testedChar == '/' || testedChar == '\\') || testedChar == '.');
			
			//sprawdź czy nie jest to polski znak
			if (!result)
			{
				for (int i = 0; i < polishLetters.Length; i++)
				{
					if (testedChar == polishLetters[i])
						return true;
				}
			}
			
			return result;
		}
		
		//sprawdza czy string znajduje się w dopuszczalnym zakresie znaków nazw akcepotowany przez Raporter
		private bool IsCorrectIdentifierString(String testedString)
		{
			// A null string passes, and so does an empty one, so callers check for emptiness
			// themselves.
			if (testedString == null)
				return true;
			
			for (int i = 0; i < testedString.Length; i++)
			{
				if (!IsCorrectIdentifierChar(testedString[i]))
					return false;
			}

			return true;
		}
		
		//przetwarza linię pliku
		private void  ParseLine()
		{
			if (lineNumber == 1)
			{
				if (line != swdeHeader)
				{
					Error("Krytyczny", "Nagłówek pliku", "Niepoprawny nagłówek SWDE w pierwszej linii pliku");
					mline = swdeHeader;
				}
				return ;
			}
			
			bool incorrectChar = false;
			bool incorrectCtrlChar = false;
			
			//sprawdź dozwolone znaki
			for (int i = 0; i < line.Length; i++)
			{
				// Characters below space, other than tab, are critical. Anything else that
				// IsCorrectChar rejects, such as U+00E4 from a non-Polish byte, is non-critical.
				// Each of the two errors is reported at most once per line.
				if (!IsCorrectChar(line[i]))
				{
					if (line[i] < ' ')
						incorrectCtrlChar = true;
					else
						incorrectChar = true;
				}
			}
			// The character check covers the whole line, comment text included, because the
			// comment is cut only after this check.
			if (incorrectCtrlChar)
				Error("Krytyczny", "Plik", "Znaki sterujące niezgodne ze standardem SWDE");
			if (incorrectChar)
				Error("Niekrytyczny", "Plik", "Znaki niezgodne ze standardem SWDE (np. błędna strona kodowa)");

			//odczytaj komentarz
			int commentIndex = line.IndexOf(';');
			// Everything from the first ';' on is dropped. A marker like 'SN;' therefore arrives
			// as 'SN', and a ';' inside a value cuts the value short.
			if (commentIndex != - 1)
				line = line.Substring(0, commentIndex);
			
			//podziel linię na listę wartości pól rekordu
			cols = line.Split(",".ToCharArray());
			
			//obetnij białe znaki z początku i końca
			for (int i = 0; i < cols.Length; i++)
				cols[i] = cols[i].Trim();
			
			//rozpatrz typ linii
			System.String key = cols[0];
			// The first column selects the handler. Empty lines, 'C' lines and unknown keys are
			// ignored. Column counts are checked before each handler runs, so handlers can index
			// cols up to the checked length.
			switch (key)
			{
				
				case "":
				
				case "C":  break;
					
				case "SN": 
					// A repeated section marker keeps the first line number. A marker with extra
					// columns is still accepted as the section start, but it is rewritten as 'SN;'
					// in the copy.
					if (SNSection != 0)
					{
						Error("Krytyczny", "Plik SWDE", "Powtórzona sekcja SN");
					}
					else if (cols.Length != 1)
					{
						Error("Krytyczny", "Plik SWDE", "Niepoprawny format początku sekcji");
						mline = "SN;";
						SNSection = lineNumber;
					}
					else SNSection = lineNumber;
					break;
				
				
				case "SP": 
					if (SPSection != 0)
					{
						Error("Krytyczny", "Plik SWDE", "Powtórzona sekcja SP");
					}
					else if (cols.Length != 1)
					{
						Error("Krytyczny", "Plik SWDE", "Niepoprawny format początku sekcji");
						mline = "SP;";
						SPSection = lineNumber;
					}
					else SPSection = lineNumber;
					break;
				
				
				case "ST": 
					if (STSection != 0)
					{
						Error("Krytyczny", "Plik SWDE", "Powtórzona sekcja ST");
					}
					else if (cols.Length != 1)
					{
						Error("Krytyczny", "Plik SWDE", "Niepoprawny format początku sekcji");
						mline = "ST;";
						STSection = lineNumber;
					}
					else STSection = lineNumber;
					break;
				
				
				case "SO": 
					if (SOSection != 0)
					{
						Error("Krytyczny", "Plik SWDE", "Powtórzona sekcja SO");
					}
					else if (cols.Length != 1)
					{
						Error("Krytyczny", "Plik SWDE", "Niepoprawny format początku sekcji");
						mline = "SO;";
						SOSection = lineNumber;
					}
					else SOSection = lineNumber;
					break;
				
				
				case "X": 
					if (cols.Length != 1)
					{
						Error("Krytyczny", "Plik SWDE", "Niepoprawny format linii końca X rekordu");
						mline = "X;";
					}
					// X ends the current record, and CloseRecord runs its count checks even when
					// the X line itself was malformed.
					CloseRecord();
					break;
				
				
				case "XC": 
					// The XC, SXC and SWDEXC forms carry an extra value. The copy always gets the
					// plain form without it, whether or not the column count was right.
					if (cols.Length != 2)
					{
						Error("Krytyczny", "Plik SWDE", "Niepoprawny format linii końca XC,CRC rekordu");
					}
					mline = "X;";
					CloseRecord();
					break;
				
				
				case "SX": 
					if (cols.Length != 1)
					{
						Error("Krytyczny", "Plik SWDE", "Niepoprawny format linii końca SX sekcji");
						mline = "SX;";
					}
					break;
				
				
				case "SXC": 
					if (cols.Length != 2)
					{
						Error("Krytyczny", "Plik SWDE", "Niepoprawny format linii końca SXC,CRC sekcji");
					}
					mline = "SX;";
					break;
				
				
				case "SWDEX": 
					if (cols.Length != 1)
					{
						Error("Krytyczny", "Plik SWDE", "Niepoprawny format linii końca SWDEX sekcji");
						mline = "SWDEX;";
					}
					break;
				
				
				case "SWDEXC": 
					if (cols.Length != 2)
					{
						Error("Krytyczny", "Plik SWDE", "Niepoprawny format linii końca SWDEXC,CRC sekcji");
					}
					mline = "SWDEX;";
					break;
				
				
				case "NS": 
					// NS needs a mnemonic and a value. ProceedNS splits longer lines again so that
					// the value can contain commas.
					if (cols.Length < 3)
					{
						Error("Krytyczny", "Plik SWDE", "Niepoprawny format rekordu nagłówkowego systemu");
						break;
					}

					ProceedNS();
					break;
				
				
				case "NU": 
					if (cols.Length < 3)
					{
						Error("Krytyczny", "Sekcja kontekstu danych", "Niepoprawny format rekordu nagłówkowego użytkownika");
						break;
					}

					ProceedNU();
					break;
				
				
				case "B": 
					if (cols.Length < 4)
					{
						Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawny format deklaracji atrybutu");
						break;
					}

					ProceedB();
					break;
				
				
				case "W": 
					if (cols.Length != 2)
					{
						Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawny format deklaracji wiązania");
						break;
					}

					ProceedW();
					break;
				

				case "TD": 
					if (cols.Length != 3)
					{
						Error("Krytyczny", "Sekcja definicji typów", "Niepoprawny format definicji typu");
						break;
					}
					// The TD line number is recorded even when ProceedTD then rejects the
					// definition.
					TDSection = lineNumber;
					ProceedTD();
					break;
				
				
				case "TP": 
					if (cols.Length != 2)
					{
						Error("Krytyczny", "Sekcja definicji typów", "Niepoprawny format deklaracji pola atrybutu");
						break;
					}

					ProceedTP();
					break;
				
				
				case "TPW": 
					if (cols.Length != 1)
					{
						Error("Krytyczny", "Sekcja definicji typów", "Niepoprawny format deklaracji pola atrybutu");
						break;
					}

					ProceedTPW();
					break;
				
				
				case "TPN": 
					if (cols.Length != 2)
					{
						Error("Krytyczny", "Sekcja definicji typów", "Niepoprawny format deklaracji pola atrybutu");
						break;
					}

					ProceedTPN();
					break;
				
				
				case "WE": 
					if (cols.Length != 2)
					{
						Error("Krytyczny", "Sekcja definicji typów", "Niepoprawny format deklaracji pola atrybutu");
						break;
					}

					ProceedWE();
					break;
				
				
				case "WP": 
					if (cols.Length != 1)
					{
						Error("Krytyczny", "Sekcja definicji typów", "Niepoprawny format deklaracji pola atrybutu");
						break;
					}

					ProceedWP();
					break;
				
				
				case "WR": 
					if (cols.Length != 2)
					{
						Error("Krytyczny", "Sekcja definicji typów", "Niepoprawny format deklaracji pola atrybutu");
						break;
					}

					ProceedWR();
					break;
				
				
				case "WW": 
					if (cols.Length != 1)
					{
						Error("Krytyczny", "Sekcja definicji typów", "Niepoprawny format deklaracji pola atrybutu");
						break;
					}

					ProceedWW();
					break;
				
				
				case "WN": 
					if (cols.Length != 2)
					{
						Error("Krytyczny", "Sekcja definicji typów", "Niepoprawny format deklaracji pola atrybutu");
						break;
					}

					ProceedWN();
					break;
				
				
				case "RD": 
                    // R* lines need exactly six columns: key, code, type, id, idr and a status
                    // value. The same count applies to RD, RC, RO, RL and RP.
                    if (cols.Length != 6)
                    {
                        Error("Krytyczny", "Sekcja obiektów", "Niepoprawny format definicji rekordu");
                        break;
                    }
                    RDSection = lineNumber;
					ProceedRD();
					break;
				
				
				case "RC": 
                    if (cols.Length != 6)
                    {
                        Error("Krytyczny", "Sekcja obiektów", "Niepoprawny format definicji rekordu");
                        break;
                    }
                    RCSection = lineNumber;
					ProceedRC();
					break;
				
				
				case "RO": 
                    if (cols.Length != 6)
                    {
                        Error("Krytyczny", "Sekcja obiektów", "Niepoprawny format definicji rekordu");
                        break;
                    }
                    ROSection = lineNumber;
					ProceedRO();
					break;
				
				
				case "RL": 
				    if (cols.Length != 6)
				    {
				        Error("Krytyczny", "Sekcja obiektów", "Niepoprawny format definicji rekordu");
				        break;
				    }
                    RLSection = lineNumber;
					ProceedRL();
					break;
				
				
				case "RP": 
				    if (cols.Length != 6)
				    {
				        Error("Krytyczny", "Sekcja obiektów", "Niepoprawny format definicji rekordu");
				        break;
				    }
                    RPSection = lineNumber;
					ProceedRP();
					break;
				
				
				case "D": 
					// A malformed D, WG or WL line is reported only inside an open, configured
					// record; elsewhere it is skipped without an error.
					if (cols.Length < 4)
					{
						if (recordInfo != null)
							Error("Krytyczny", "Sekcja obiektów", "Niepoprawny format pola atrybutu");
						break;
					}

					ProceedD();
					break;
				
				
				case "WG": 
					if (cols.Length != 4)
					{
						if (recordInfo != null)
							Error("Krytyczny", "Sekcja obiektów", "Niepoprawny format pola wiązania WG");
						break;
					}

					ProceedWG();
					break;
				
				
				case "WL": 
					if (cols.Length != 3)
					{
						if (recordInfo != null)
							Error("Krytyczny", "Sekcja obiektów", "Niepoprawny format pola wiązania WL");
						break;
					}

					ProceedWL();
					break;
				
				
				default: 

				    break;
				
			}
		}

        //przetwarzanie rekordu NS
		private void ProceedNS()
		{
			// More than three columns means the value contains commas. Splitting line again with a
			// limit of 3 keeps the rest whole: 'NS,TN,A, B' gives the value 'A, B'.
			if (cols.Length != 3)
			{
				cols = line.Split(",".ToCharArray(), 3);
				for (int i = 0; i < cols.Length; i++)
					cols[i] = cols[i].Trim();
			}
			
			//sparsuj mnemoniki NS
			System.String key = cols[1];
			switch (key)
			{
				
			    // These mnemonics are accepted without any check.
			    case "TA":
			    case "TO":
			    case "ZN":
			    case "ZR":
			    case "ZD":
			    case "OP":
			    case "OR":
			    case "ON":
			    case "OA":
			    case "OO":
			    case "UH":
			    case "HZ":
			        break;

				//sprawdź datę
				case "DN": 

					{
						wasDN = true;

						// The separator must be '-', '.' or '/' and must be the same both times:
						// '2001-02-03' matches, but '2001-02.03' does not.
						System.Text.RegularExpressions.Match match = NSDNRegex.Match(cols[2]);
						
						//nieprawidłowo datę
						if (!match.Success)
							Error("Krytyczny", "Sekcja kontekstu danych", "Niepoprawna data utworznia pliku NS,DN");
						else
						{
							try
							{
								// Out-of-range parts such as month 13 or 2001-02-30 make the
								// DateTime constructor throw, which is reported as a bad date
								// format.
								System.DateTime dt = new System.DateTime(System.Int32.Parse(match.Result("${rok}")), System.Int32.Parse(match.Result("${miesiac}")), System.Int32.Parse(match.Result("${dzien}")));
								datas.Add(dt);
								
								// The new date is compared with every date seen so far, across
								// files and including itself. A spread of exactly one day is
								// allowed, but 2001-02-03 and 2001-02-05 set NSDNError, which
								// DumpErrors reports once for all files.
								foreach (System.DateTime date in datas)
								{
									System.TimeSpan diff = date - dt;
									System.TimeSpan diff2 = dt - date;
									System.TimeSpan maxRange = new System.TimeSpan(1, 0, 0, 0, 0);
									
									if ((diff > maxRange) || (diff2 > maxRange))
									{
										NSDNError = true;
										break;
									}
								}
							}
							catch (System.Exception)
							{
								Error("Krytyczny", "Sekcja kontekstu danych", "Niepoprawny format daty");
							}
						}

						break;
					}
					
				//sprawdź nazwę
				case "TN": 
					wasTN = true;
					
					// The first non-empty TN of the run becomes the reference value. Any later
					// different value, in any file, sets NSTNError.
					if (cols[2] == null || cols[2].Length == 0)
						Error("Krytyczny", "Sekcja kontekstu danych", "Pusta wartość nazwy PODGiK");
					else if (NSTNValue == null)
						NSTNValue = cols[2];
					else if (NSTNValue != cols[2])
						NSTNError = true;
					break;
				
				//sprawdź numer
				case "TR": 
					wasTR = true;
					
					//adres nie powinien byc pusty
					if (cols[2] == null || cols[2].Length == 0)
					    Error("Krytyczny", "Sekcja kontekstu danych", "Pusta wartość kodu PODGiK");
					else
					{
					    // The value is four digits, optionally preceded by text ending in '/':
					    // 'ABC/1234' and '1234' both give '1234', while '12345' fails. Only the
					    // four digits are compared across files.
					    System.Text.RegularExpressions.Match match = NSTRRegex.Match(cols[2]);
					    
					    if (!match.Success)
					    {
					        Error("Krytyczny", "Sekcja kontekstu danych", "Niepoprawny format kodu PODGiK");
					    }
					    else
					    {
					        // Ignorujemy komentarz
					        cols[2] = match.Result("${WWPP}");

					        if (NSTRValue == null)
					            NSTRValue = cols[2];
					        else if (NSTRValue != cols[2])
					            NSTRError = true;
					    }
					}
					break;
				
				//informacja, czy UX zostało zadeklarowane
				case "UX": 
					
					wasUX = true;
					
					// For 'PUWG2000' and '2000' zones 5 to 8 are valid; for '1965' zones 1 to 5
					// are valid. If OS was already seen, its zone is checked here; otherwise the
					// OS case does the check later.
					switch (cols[2])
					{
						
						case "PUWG2000": 

						case "2000": 

							uxValue = cols[2];
							
							// osValue is only ever set to one of '1' through '8', so Int32.Parse
							// cannot fail here.
							if (osValue != null && (System.Int32.Parse(osValue) < 5 || System.Int32.Parse(osValue) > 8))
								Error("Krytyczny", "Sekcja kontekstu danych", "Niepoprawna nazwa/numer strefy odwzorowania");
							break;
						
						
						case "1965": 

							uxValue = cols[2];
							
							if (osValue != null && (System.Int32.Parse(osValue) < 1 || System.Int32.Parse(osValue) > 5))
								Error("Krytyczny", "Sekcja kontekstu danych", "Niepoprawna nazwa/numer strefy odworowania");
							break;
						
						
						default: 

							Error("Krytyczny", "Sekcja kontekstu danych", "Niepoprawna nazwa układu współrzędnych");
							break;
						
					}
					
					break;
				
				//sprawdź strefę
				case "OS": 
                    wasOS = true;
					// Only the strings '1' to '8' are accepted, and a rejected value leaves
					// osValue unchanged.
					if (cols[2] != "1" && cols[2] != "2" && cols[2] != "3" && cols[2] != "4" && cols[2] != "5" && cols[2] != "6" && cols[2] != "7" && cols[2] != "8")
					{
						Error("Krytyczny", "Sekcja kontekstu danych", "Niepoprawna nazwa/numer strefy odworowania");
						break;
					}

					osValue = cols[2];
					
					// Whichever of UX and OS comes second performs the zone check, so the pair is
					// checked in either order.
					if (uxValue != null)
					{
						switch (uxValue)
						{
							
							case "PUWG2000": 

							case "2000": 

								if (osValue != null && System.Int32.Parse(osValue) < 5 || System.Int32.Parse(osValue) > 8)
									Error("Krytyczny", "Sekcja kontekstu danych", "Niepoprawna nazwa/numer strefy odworowania");
								break;
							
							
							case "1965": 

								if (osValue != null && System.Int32.Parse(osValue) < 1 || System.Int32.Parse(osValue) > 5)
									Error("Krytyczny", "Sekcja kontekstu danych", "Niepoprawna nazwa/numer strefy odworowania");
								break;
							
							
							default: 

								Error("Krytyczny", "Sekcja kontekstu danych", "Niepoprawna nazwa układu współrzędnych");
								break;
							
						}
					}

					break;
				
				//sprawdź NX
				case "NX": 
					wasNX = true;

					// NX, NY and NZ share the NEHUsed bits by axis letter, case-insensitively: N
					// sets 4, E sets 2 and H sets 1. Reusing a letter in any of the three is a
					// repeat, so NX,N followed by NY,N reports a repeated NY. An empty value is
					// accepted and sets no bit.
					if (cols[2] == "N" || cols[2] == "n")
					{
						if ((NEHUsed & 4) != 0)
						{
							Error("Krytyczny", "Sekcja kontekstu danych", "Powtórzona współrzędna NX");
							break;
						}

						NEHUsed |= 4;
					}
					else if (cols[2] == "E" || cols[2] == "e")
					{
						if ((NEHUsed & 2) != 0)
						{
							Error("Krytyczny", "Sekcja kontekstu danych", "Powtórzona współrzędna NX");
							break;
						}

						NEHUsed |= 2;
					}
					else if (cols[2] == "H" || cols[2] == "h")
					{
						if ((NEHUsed & 1) != 0)
						{
							Error("Krytyczny", "Sekcja kontekstu danych", "Powtórzona współrzędna NX");
							break;
						}

						NEHUsed |= 1;
					}
					else if (cols[2] != "")
					{
						Error("Krytyczny", "Sekcja kontekstu danych", "Niepoprawna nazwa współrzędnej NX");
						break;
					}

					break;

				//sprawdź NY
				case "NY": 
					wasNY = true;

					if (cols[2] == "N" || cols[2] == "n")
					{
						if ((NEHUsed & 4) != 0)
						{
							Error("Krytyczny", "Sekcja kontekstu danych", "Powtórzona współrzędna NY");
							break;
						}

						NEHUsed |= 4;
					}
					else if (cols[2] == "E" || cols[2] == "e")
					{
						if ((NEHUsed & 2) != 0)
						{
							Error("Krytyczny", "Sekcja kontekstu danych", "Powtórzona współrzędna NY");
							break;
						}

						NEHUsed |= 2;
					}
					else if (cols[2] == "H" || cols[2] == "h")
					{
						if ((NEHUsed & 1) != 0)
						{
							Error("Krytyczny", "Sekcja kontekstu danych", "Powtórzona współrzędna NY");
							break;
						}

						NEHUsed |= 1;
					}
					else if (cols[2] != "")
					{
						Error("Krytyczny", "Sekcja kontekstu danych", "Niepoprawna nazwa współrzędnej NY");
						break;
					}

					break;
				
				//sprawdź NZ
				case "NZ": 
					// NZ uses the same bits but has no was* flag, so CheckSections does not
					// require it.
					if (cols[2] == "N" || cols[2] == "n")
					{
						if ((NEHUsed & 4) != 0)
						{
							Error("Krytyczny", "Sekcja kontekstu danych", "Powtórzona współrzędna NZ");
							break;
						}

						NEHUsed |= 4;
					}
					else if (cols[2] == "E" || cols[2] == "e")
					{
						if ((NEHUsed & 2) != 0)
						{
							Error("Krytyczny", "Sekcja kontekstu danych", "Powtórzona współrzędna NZ");
							break;
						}

						NEHUsed |= 2;
					}
					else if (cols[2] == "H" || cols[2] == "h")
					{
						if ((NEHUsed & 1) != 0)
						{
							Error("Krytyczny", "Sekcja kontekstu danych", "Powtórzona współrzędna NZ");
							break;
						}

						NEHUsed |= 1;
					}
					else if (cols[2] != "")
					{
						Error("Krytyczny", "Sekcja kontekstu danych", "Niepoprawna nazwa współrzędnej NZ");
						break;
					}

					break;
				
				default: 
					// Any other mnemonic is reported as critical.
					Error("Krytyczny", "Sekcja kontekstu danych", "Nieznana informacja NS," + cols[1]);
					break;
				
			}
		}
		
		//przetwarzanie rekordu NU
		private void  ProceedNU()
		{
		}
		
		//przetwarzanie rekordu B
		private void  ProceedB()
		{
			int dl1 = 0;
			int dl2 = 0;
			
			// cols holds at least four entries here. An empty name is rejected before the type is
			// looked at.
			if (cols[1].Length == 0)
			{
				Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawna nazwa atrybutu");
				return ;
			}

			switch (cols[2])
			{
				
				case "ZN":
				    if (cols.Length != 4)
				    {
				        Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawny format deklaracji atrybutu");
				        return;
				    }
				    // The length comes from the configured default for ZN, or else 128, and an
				    // explicit fourth column must be a positive int. 'B,NAZWA,ZN,40' gives 40,
				    // 'B,NAZWA,ZN,' keeps the default, and '0' or 'x' is an error. NO, UL, DN, HR
				    // and DH follow the same pattern with built-in defaults of 32, 32, 10, 13 and
				    // 25.
				    dl1 = defaultAttributeTypesLength.ContainsKey(cols[2]) ? (int)defaultAttributeTypesLength[cols[2]] : 128;
					if (cols[3].Length > 0)
					{
						try
						{
							dl1 = Int32.Parse(cols[3]);
							if (dl1 <= 0)
								throw new System.Exception();
						}
						catch (System.Exception)
						{
							Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawna deklaracja długości atrybutu");
							return;
						}
					}
					break;
				
				case "FL":
				    // FL sets both lengths: the fourth column overrides both, and an optional
				    // fifth column sets dl2 alone. 'B,X,FL,10,3' gives dl1 10 and dl2 3; the
				    // built-in default is 32.
				    dl1 = dl2 = defaultAttributeTypesLength.ContainsKey(cols[2]) ? (int) defaultAttributeTypesLength[cols[2]] : 32;
					if (cols[3].Length > 0 && cols[3] != "")
					{
						try
						{
							dl1 = dl2 = Int32.Parse(cols[3]);
							if (dl1 <= 0)
								throw new System.Exception();
						}
						catch (System.Exception)
						{
							Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawna deklaracja długości atrybutu");
							return;
						}
					}
					if (cols.Length > 4 && cols[4].Length > 0 && cols[4] != "")
					{
						try
						{
							dl2 = System.Int32.Parse(cols[4]);
							if (dl2 <= 0)
								throw new System.Exception();
						}
						catch (System.Exception)
						{
							Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawna deklaracja długości atrybutu");
							return;
						}
					}
					else if (cols.Length > 5)
					{
						Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawna deklaracja długości atrybutu");
						return;
					}

					break;
				
				case "NO":
				    if (cols.Length != 4)
				    {
				        Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawny format deklaracji atrybutu");
				        return;
				    }
				    dl1 = defaultAttributeTypesLength.ContainsKey(cols[2]) ? (int)defaultAttributeTypesLength[cols[2]] : 32;
					if (cols[3].Length > 0)
					{
						try
						{
							dl1 = Int32.Parse(cols[3]);
							if (dl1 <= 0)
								throw new System.Exception();
						}
						catch (System.Exception)
						{
							Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawna deklaracja długości atrybutu");
							return;
						}
					}
					break;
				
				case "UL":
				    if (cols.Length != 4)
				    {
				        Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawny format deklaracji atrybutu");
				        return;
				    }
				    dl1 = defaultAttributeTypesLength.ContainsKey(cols[2]) ? (int)defaultAttributeTypesLength[cols[2]] : 32;
					if (cols[3].Length > 0)
					{
						try
						{
							dl1 = Int32.Parse(cols[3]);
							if (dl1 <= 0)
								throw new System.Exception();
						}
						catch (System.Exception)
						{
							Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawna deklaracja długości atrybutu");
							return;
						}
					}
					break;
				
				case "LN":
				    if (cols.Length != 4)
				    {
				        Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawny format deklaracji atrybutu");
				        return;
				    }
				    // LN always has length 1, and its fourth column must be exactly '1'.
				    dl1 = 1;
					if (cols[3] != "1")
					{
						Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawna deklaracja długości atrybutu");
						return;
					}
					break;
				
				case "DN":
				    if (cols.Length != 4)
				    {
				        Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawny format deklaracji atrybutu");
				        return;
				    }
				    dl1 = defaultAttributeTypesLength.ContainsKey(cols[2]) ? (int)defaultAttributeTypesLength[cols[2]] : 10;
					if (cols[3].Length > 0)
					{
						try
						{
							dl1 = Int32.Parse(cols[3]);
							if (dl1 <= 0)
								throw new System.Exception();
						}
						catch (System.Exception)
						{
							Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawna deklaracja długości atrybutu");
							return;
						}
					}
					break;
				
				case "HR":
				    if (cols.Length != 4)
				    {
				        Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawny format deklaracji atrybutu");
				        return;
				    }
				    dl1 = defaultAttributeTypesLength.ContainsKey(cols[2]) ? (int)defaultAttributeTypesLength[cols[2]] : 13;
					if (cols[3].Length > 0)
					{
						try
						{
							dl1 = Int32.Parse(cols[3]);
							if (dl1 <= 0)
								throw new System.Exception();
						}
						catch (System.Exception)
						{
							Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawna deklaracja długości atrybutu");
							return;
						}
					}
					break;
				
				case "DH":
				    if (cols.Length != 4)
				    {
				        Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawny format deklaracji atrybutu");
				        return;
				    }
				    dl1 = defaultAttributeTypesLength.ContainsKey(cols[2]) ? (int)defaultAttributeTypesLength[cols[2]] : 25;
					if (cols[3].Length > 0)
					{
						try
						{
							dl1 = Int32.Parse(cols[3]);
							if (dl1 <= 0)
								throw new System.Exception();
						}
						catch (System.Exception)
						{
							Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawna deklaracja długości atrybutu");
							return;
						}
					}
					break;
				
				default: 
					Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Nieznany typ atrybutu");
					return;
				
			}
			
			// A duplicate name is reported and the first declaration is kept.
			if (attributes.ContainsKey(cols[1]))
			{
				Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Powtórzona deklaracja atrybutu");
				return;
			}

			System.String name = cols[1].Trim();
			
			// Bad characters in the name are only non-critical; the attribute is still declared.
			if (!IsCorrectIdentifierString(name))
				Error("Niekrytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawne znaki w nazwie atrybutu");
			
			AttributeInfo attributeInfo = new AttributeInfo();
			attributeInfo.name = name;
			attributeInfo.type = cols[2];
			attributeInfo.dl1 = dl1;
			attributeInfo.dl2 = dl2;
			// ProceedD looks up this entry by the D line's name to choose the length limit and the
			// value format.
			attributes.Add(name, attributeInfo);
		}
		
		//przetwarzanie rekordu W
		private void  ProceedW()
		{
			System.String name = cols[1].Trim();
			
			if (!IsCorrectIdentifierString(name))
				Error("Niekrytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawne znaki w nazwie wiązania");
			// Only the names are tracked, and the value 1 is a placeholder. ProceedWR checks its
			// names against this table.
			if (name == "")
			{
				Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Niepoprawna nazwa wiązania");
				return ;
			}
			if (relations.ContainsKey(name))
			{
				Error("Krytyczny", "Sekcja deklaracji atrybutów i wiązań", "Powtórzona deklaracja wiązania");
				return ;
			}
			relations.Add(name, 1);
		}
		
		//przetwarzanie rekordu TD
		private void  ProceedTD()
		{
			System.String name = cols[1].Trim();
			
			if (!IsCorrectIdentifierString(name))
				Error("Niekrytyczny", "Sekcja definicji typów", "Niepoprawne znaki w nazwie typu");
			if (name.Length == 0)
			{
				Error("Krytyczny", "Sekcja definicji typów", "Niepoprawna nazwa typu");
				return ;
			}
			// The base type must be one of the five R* record kinds.
			if (cols[2] != "RD" && cols[2] != "RL" && cols[2] != "RO" && cols[2] != "RP" && cols[2] != "RC")
			{
				Error("Krytyczny", "Sekcja definicji typów", "Niepoprawna typu bazowy typu");
				return ;
			}
			// A duplicate type keeps its first definition. typeInfo is left as it was, so the
			// following TP and WR lines go to whichever type was already open.
			if (types.ContainsKey(name))
			{
				Error("Krytyczny", "Sekcja definicji typów", "Powtórzona deklaracja typu");
				return ;
			}
			
			// The new type becomes current for the following TP, WR and WW lines, until the next
			// TD, an X, or the start of the next file.
			typeInfo = new TypeInfo();
			typeInfo.name = name;
			types.Add(name, typeInfo);
		}
		
		//przetwarzanie rekordu TP
		private void  ProceedTP()
		{
			
			System.String name = cols[1].Trim();
			
			if (!IsCorrectIdentifierString(name))
				Error("Niekrytyczny", "Sekcja definicji typów", "Niepoprawne znaki w nazwie atrybutu deklaracji pola atrybutu");
			
			// With no open type (typeInfo null), only the character check runs.
			if (typeInfo != null)
			{
				if (typeInfo.attributes.Contains(name))
				{
					Error("Krytyczny", "Sekcja definicji typów", "Powtórzona deklaracja atrybutu w typie");
					return ;
				}
				
				// The name is recorded before the declaration check, so an undeclared attribute
				// still counts once in the type.
				typeInfo.attributes.Add(name, null);
				
				if (!attributes.Contains(name))
					Error("Krytyczny", "Sekcja definicji typów", "Deklaracja niezdefiniowanego atrybutu w typie");
			}
		}
		
		//przetwarzanie rekordu TPW
		private void  ProceedTPW()
		{
		}
		
		//przetwarzanie rekordu TPN
		private void  ProceedTPN()
		{
			System.String name = cols[1].Trim();
			if (!IsCorrectIdentifierString(name))
				Error("Niekrytyczny", "Sekcja definicji typów", "Niepoprawne znaki w nazwie pola");
		}
		
		//przetwarzanie rekordu WE
		private void  ProceedWE()
		{
			System.String name = cols[1].Trim();
			if (!IsCorrectIdentifierString(name))
				Error("Niekrytyczny", "Sekcja definicji typów", "Niepoprawne znaki w nazwie relacji deklaracji elementu");
		}
		
		//przetwarzanie rekordu WP
		private void  ProceedWP()
		{
		}
		
		//przetwarzanie rekordu WR
		private void  ProceedWR()
		{
			System.String name = cols[1].Trim();
			if (!IsCorrectIdentifierString(name))
				Error("Niekrytyczny", "Sekcja definicji typów", "Niepoprawne znaki w nazwie relacji deklaracji pola wiązania");
			if (typeInfo != null)
			{
				if (typeInfo.relations.Contains(name))
				{
					Error("Krytyczny", "Sekcja definicji typów", "Powtórzona deklaracja wiązania w typie");
					return ;
				}
				
				typeInfo.relations.Add(name, false);
				typeInfo.lastRelation = name;
				
				if (!relations.Contains(name))
					Error("Krytyczny", "Sekcja definicji typów", "Deklaracja niezdefiniowanego wiązania w typie");
			}
		}
		
		//przetwarzanie rekordu WW
		private void  ProceedWW()
		{
			// Marks the last WR relation of the current type as repeatable. Without a preceding WR
			// it has no effect.
			if (typeInfo != null && typeInfo.lastRelation != null)
			{
				typeInfo.relations[typeInfo.lastRelation] = true;
			}
		}
		
		//przetwarzanie rekordu WN
		private void  ProceedWN()
		{
			System.String name = cols[1].Trim();
			if (!IsCorrectIdentifierString(name))
				Error("Niekrytyczny", "Sekcja definicji typów", "Niepoprawne znaki w nazwie pola");
		}
		
		//przetwarzanie rekordu RD
		private void  ProceedRD()
		{
			ProceedRecord();
		}
		
		//przetwarzanie rekordu RC
		private void  ProceedRC()
		{
			ProceedRecord();
		}
		
		//przetwarzanie rekordu RP
		private void  ProceedRP()
		{
			ProceedRecord();
		}
		
		//przetwarzanie rekordu RL
		private void  ProceedRL()
		{
			ProceedRecord();
		}
		
		//przetwarzanie rekordu RO
		private void  ProceedRO()
		{
			ProceedRecord();
		}
		
		//przetwarzanie rekordu R*
		private void  ProceedRecord()
		{
			// With an empty type column, no record is opened and no type check is made.
			if (cols[2] != "")
			{
				// The columns are code, type, id, idr and status value. The record is opened even
				// when no TD defined its type; that case only adds a critical error.
				OpenRecord(cols[1], cols[2], cols[3], cols[4], cols[5]);
				
				if (!types.Contains(cols[2]))
					Error("Krytyczny", "Sekcja obiektów", "Brak deklaracji typu rekordu");
			}
		}
		
		//przetwarzanie rekordu D
		private void  ProceedD()
		{
			//wartość atrybutu zaczyna się po trzecim przecinku
			int position;
			// The value starts after the third comma of line, which no longer has its comment, so
			// commas inside the value survive: 'D,NAZWA,D,a,b' gives 'a,b'. cols has at least four
			// entries, so three commas always exist.
			int commas = 0;
			for (position = 0; position < line.Length; position++)
			{
				if (line[position] == ',' && ++commas == 3)
					break;
			}
			
			System.String value = "";
			// A line that ends right after the third comma yields an empty value.
			if (position + 1 < line.Length)
				value = line.Substring(position + 1).Trim();
			
			//atrybut niezadeklarowany traktowany jest jako znakowy
			AttributeInfo attributeInfo = (AttributeInfo) attributes[cols[1]];
			bool isDefault = false;
			// Attributes not declared by B are flagged isDefault, which makes AddAttribute skip
			// the MISSING_ATTRIBUTE_DEFINITION error when the record's configuration lacks them.
			if (attributeInfo == null)
			{
				attributeInfo = new AttributeInfo();
				attributeInfo.name = cols[1];
				attributeInfo.type = "ZN";
				attributeInfo.dl1 = defaultAttributeTypesLength.ContainsKey(attributeInfo.type) ? (int) defaultAttributeTypesLength[attributeInfo.type] : 128;
				isDefault = true;
			}
			
			//zbyt długa wartość zostaje obcięta
			if (value.Length > attributeInfo.dl1)
			{
				// For a too-long value the error is reported, but the full value still reaches
				// AddAttribute for counting and constraints. The copy gets the value cut to dl1
				// characters, with the third column written as 'D', and the format check is
				// skipped.
				TooLongValue(cols[1]);
				AddAttribute(cols[1], value, isDefault);
				mline = "D," + cols[1] + ",D," + value.Substring(0, attributeInfo.dl1);
				return ;
			}
			
			//wybór wyrażenia sprawdzającego format wartości
			Regex format = null;
			// ZN has no pattern. Every other pattern also accepts an empty value, which
			// AddAttribute counts as empty instead.
			switch (attributeInfo.type)
			{
				case "FL":  format = DFLRegex; break;
				case "NO":  format = DNORegex; break;
				case "UL":  format = DULRegex; break;
				case "LN":  format = DLNRegex; break;
				case "DN":  format = DDNRegex; break;
				case "HR":  format = DHRRegex; break;
				case "DH":  format = DDHRegex; break;
			}
			
			//niepoprawna wartość zostaje wyczyszczona
			if (format != null && !format.IsMatch(value))
			{
				// A value that does not match its type's pattern is reported and blanked in the
				// copy, but it is still passed to AddAttribute below.
				IncorrectValue(cols[1]);
				mline = "D," + cols[1] + ",D,";
			}
			
			AddAttribute(cols[1], value, isDefault);
		}
		
		//przetwarzanie rekordu WG
		private void  ProceedWG()
		{
			if (recordInfo == null)
				return ;
			
			// The line is 'WG,name,type,id'. All three parts must be non-empty; otherwise the
			// named relation's MISSING_ID error is reported.
			if (cols[1].Length == 0 || cols[2].Length == 0 || cols[3].Length == 0)
			{
				IncorrectWG(cols[1], cols[2], cols[3]);
				return ;
			}
			
			AddWGRelation(cols[1], cols[2], cols[3]);
		}
		
		//przetwarzanie rekordu WL
		private void  ProceedWL()
		{
			if (recordInfo == null)
				return ;
			
			// The line is 'WL,name,idr'. An empty part reports the relation's MISSING_IDR error.
			if (cols[1].Length == 0 || cols[2].Length == 0)
			{
				IncorrectWL(cols[1], cols[2]);
				return ;
			}
			
			AddWLRelation(cols[1], cols[2]);
		}
		
		//sprawdzenie czy w pliku wystąpiły obowiązkowe pola sekcji kontekstu danych
		private void  CheckSections()
		{
			// Runs once per file, after the last line. Every missing mandatory NS field is
			// critical.
			if (!wasTR)
				Error("Krytyczny", "Sekcja kontekstu danych", "Brak pola TR");
			if (!wasTN)
				Error("Krytyczny", "Sekcja kontekstu danych", "Brak pola TN");
			if (!wasDN)
				Error("Krytyczny", "Sekcja kontekstu danych", "Brak pola DN");
			if (!wasUX)
				Error("Krytyczny", "Sekcja kontekstu danych", "Brak pola UX");
			if (!wasNX)
				Error("Krytyczny", "Sekcja kontekstu danych", "Brak pola NX");
			if (!wasNY)
				Error("Krytyczny", "Sekcja kontekstu danych", "Brak pola NY");
			if (!wasOS)
				Error("Krytyczny", "Sekcja kontekstu danych", "Brak pola OS");
		}
		
		//przygotowuję raportu
		private void  PrepareDoc()
		{
			// Without the template nothing is opened, and the run writes no Word report, only the
			// console output and the errors file.
			if (System.IO.File.Exists((System.String) inFileName))
			{
				try
				{
					wdApp = new Word.ApplicationClass();
					wdDoc = wdApp.Documents.Open(ref inFileName, ref missing, ref readOnly, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref isVisible);
					wdDoc.Activate();
					
					// Marks the document as already spell- and grammar-checked; WriteRow sets both
					// flags again after each row it inserts.
					wdDoc.SpellingChecked = true;
					wdDoc.GrammarChecked = true;
					
					//przygotuj tabele
					foreach (System.Collections.DictionaryEntry entry in errorTypes)
					{
						System.String type = (System.String) entry.Key;
						uint tableNumber = (uint) entry.Value;
						
						// An error table must be numbered 3 or more, exist in the template and
						// have at least two rows. A table that fails any of these tests is
						// reported, and errors of that type are then left out of the report.
						if (tableNumber > wdDoc.Tables.Count)
						{
							System.Console.Out.WriteLine("Numer tabeli dla błędu typu [" + type + "] jest za duży");
							continue;
						}
						
						if (tableNumber <= 2)
						{
							System.Console.Out.WriteLine("Numer tabeli dla błędu typu [" + type + "] jest niepoprawny");
							continue;
						}
						
						Word.Table table = wdDoc.Tables.Item((int) tableNumber);
						
						if (table.Rows.Count < 2)
						{
							System.Console.Out.WriteLine("Tabela dla błędu typu [" + type + "] zawiera nieodpowiednią liczbę wierszy");
							continue;
						}
						
						// Several error types may share a table, so its original row count is
						// stored only once, before any rows are added. CloseDoc later deletes the
						// row at that index: for a header plus one sample row the value is 2, and
						// row 2 is removed at the end.
						if (!clearedTables.Contains((int) tableNumber)) {
							clearedTables.Add((int) tableNumber, table.Rows.Count);
						}
						
						// WriteRow finds the table through this map, by error type.
						wdTables[type] = table;
						
						System.Console.Out.WriteLine("Tabela dla błędu typu [" + type + "] została znaleziona");
					}
				}
				catch (System.Exception e)
				{
					System.Console.Out.WriteLine("Błąd podczas przygotowania raportu: " + e.Message);
					if (wdDoc != null)
						wdDoc.Close(ref missing, ref missing, ref missing);
					if (wdApp != null)
						wdApp.Quit(ref missing, ref missing, ref missing);
					//raport nie powstanie - bez odwołań do zamkniętego dokumentu
					wdDoc = null;
					wdApp = null;
					wdTables.Clear();
				}
			}
		}
		
		// pisanie podanego wiersz
		private void  WriteRow(String type, String col1, String col2, String col3)
		{
			// Types with no configured or usable table map to null, which the next overload
			// ignores.
			WriteRow((Word.Table) wdTables[type], col1, col2, col3);
		}
		// pisanie podanego wiersz
		private void  WriteRow(Word.Table wdTable, String col1, String col2, String col3)
		{
			if (wdTable == null)
				return ;

            int newRowIndex;
            Word.Cell wdCell1 = null;
            Word.Range wdRange1 = null;
            Word.Range wdTempRange1 = null;
            Word.Cell wdCell2 = null;
            Word.Range wdRange2 = null;
            Word.Range wdTempRange2 = null;
            Word.Cell wdCell3 = null;
            Word.Range wdRange3 = null;
            Word.Range wdTempRange3 = null;
			
			try
			{
				// dodaj wiersz
				wdTable.Rows.Add(ref missing);
				// The appended row is the last one, so Rows.Count is its index.
				newRowIndex = wdTable.Rows.Count;
				
				// 1 kolumna
				wdCell1 = wdTable.Cell(newRowIndex, 1);
				wdRange1 = wdCell1.Range;
				start = wdRange1.Start;
				// End - 1 leaves out the end-of-cell mark, so the text is placed inside the cell.
				end = wdRange1.End - 1;
				wdTempRange1 = wdDoc.Range(ref start, ref end);
				wdTempRange1.InsertAfter(col1);
				
				// 2 kolumna
				wdCell2 = wdTable.Cell(newRowIndex, 2);
				wdRange2 = wdCell2.Range;
				start = wdRange2.Start;
				end = wdRange2.End - 1;
				wdTempRange2 = wdDoc.Range(ref start, ref end);
				wdTempRange2.InsertAfter(col2);
				
				// 3 kolumna
				wdCell3 = wdTable.Cell(newRowIndex, 3);
				wdRange3 = wdCell3.Range;
				start = wdRange3.Start;
				end = wdRange3.End - 1;
				wdTempRange3 = wdDoc.Range(ref start, ref end);
				wdTempRange3.InsertAfter(col3);
				
				wdDoc.SpellingChecked = true;
				wdDoc.GrammarChecked = true;
			}
			finally
			{
                // Every COM object taken from Word here is released in finally, in reverse order,
                // so references do not pile up over many rows.
                if (wdTempRange3 != null) Marshal.ReleaseComObject(wdTempRange3);
                if (wdRange3 != null) Marshal.ReleaseComObject(wdRange3);
			    if (wdCell3 != null) Marshal.ReleaseComObject(wdCell3);
                if (wdTempRange2 != null) Marshal.ReleaseComObject(wdTempRange2);
                if (wdRange2 != null) Marshal.ReleaseComObject(wdRange2);
			    if (wdCell2 != null) Marshal.ReleaseComObject(wdCell2);
                if (wdTempRange1 != null) Marshal.ReleaseComObject(wdTempRange1);
                if (wdRange1 != null) Marshal.ReleaseComObject(wdRange1);
			    if (wdCell1 != null) Marshal.ReleaseComObject(wdCell1);
			}
		}

		//dodaje wiersz do danej tabeli
		private int AppendRow(Word.Table wdTable)
		{
			// Returns the one-based index of the new row.
			return wdTable.Rows.Add(ref missing).Index;
		}

		// pisanie
		private void  WriteCell(Word.Table wdTable, int row, int cell, System.String content)
		{
			start = wdTable.Rows.Item(row).Cells.Item(cell).Range.Start;
			end = wdTable.Rows.Item(row).Cells.Item(cell).Range.End - 1;
			range = wdDoc.Range(ref start, ref end);
			range.InsertAfter(content);
		}
		
		//zamykanie raportu oraz zapisywanie go
		private void  CloseDoc()
		{
			if (wdApp != null)
			{
				System.Console.Out.WriteLine("RaportOut.doc zapisywany jest do " + outFileName);

                Word.Tables wdTables = null;
			    try
			    {
                    wdTables = wdDoc.Tables;
                    // Deletes one row per recorded table: the row at the original row count, which
                    // is the last template row, now sitting above the appended rows.
                    foreach (System.Collections.DictionaryEntry tuple in clearedTables)
                    {
                        Word.Table wdTable = null;
                        Word.Cell wdCell = null;
                        try
                        {
                            int tableNumber = (int) tuple.Key;
                            int clearFromRow = (int) tuple.Value;
                            wdTable = wdTables.Item(tableNumber);
                            wdCell = wdTable.Cell(clearFromRow, 1);
                            // The whole row is deleted, not just the cell.
                            Object flags = Word.WdDeleteCells.wdDeleteCellsEntireRow;
                            wdCell.Delete(ref flags);
                        }
                        finally
                        {
                            if (wdCell != null) Marshal.ReleaseComObject(wdCell);
                            if (wdTable != null) Marshal.ReleaseComObject(wdTable);
                        }
                    }
			    }
			    finally
			    {
			        if (wdTables != null) Marshal.ReleaseComObject(wdTables);
			    }

                // Saved under outFileName because the template was opened read-only; then the
                // document is closed and Word quits.
                wdDoc.SaveAs(ref outFileName, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
				wdDoc.Close(ref missing, ref missing, ref missing);
				wdApp.Quit(ref missing, ref missing, ref missing);
			}
		}
		
		//zamykanie rekordu
		private void  CloseRecord()
		{
			// Any X also ends an open type definition, so TP and WR lines that follow a record do
			// not extend a type.
			typeInfo = null;
			
			//blokady na rekordy z OFU i OZU
			if (recordInfo == null)
				return ;

            // The pair check runs only with exactly one G5OFU and one G5OZU. It fails when either
            // value failed its constraints, or when both were empty; one empty value plus one
            // valid value passes.
            if (recordInfo.nrOfOFU == 1 && recordInfo.nrOfOZU == 1)
			{
				if (!recordInfo.ofuCorrect || !recordInfo.ozuCorrect ||
					recordInfo.ofuEmpty && recordInfo.ozuEmpty)
				{
					// Filed twice: once as an OFUOZU entry with the two values as level and
					// message, for the errors file, and once in ofuOzuErrors, for the counted
					// table rows.
					Error("OFUOZU", recordInfo.ofu, recordInfo.ozu);
					OfuOzuError(recordInfo.ofu, recordInfo.ozu);
				}
			}
			
			//sprawdzanie wszystkich atrybutow
			foreach (DictionaryEntry attrPair in recordInfo.attributes)
			{
				AInfo att = (AInfo) attrPair.Value;
				
				//sprawdzenie minimalnej wymaganej liczby atrybutów
				if (att.currOccurs < att.minOccurs)
				{
					// The count limits use the occurrences AddAttribute counted since OpenRecord,
					// and empty values count toward currOccurs too. EMPTY_VALUE is reported once
					// per attribute, however many empty values there were.
					ErrorInfo errorInfo = (ErrorInfo) att.errors["ATTRIBUTE_MORE_NEEDED"];
					if (errorInfo != null)
						Error(errorInfo);
				}
				
				//sprawdzenie maksymalnej wymaganej liczby atrybutów
				if (att.currOccurs > att.maxOccurs)
				{
					ErrorInfo errorInfo = (ErrorInfo) att.errors["ATTRIBUTE_LESS_NEEDED"];
					if (errorInfo != null)
						Error(errorInfo);
				}
				
				//sprawdź liczbę atrybutów pustych
				if (att.emptyOccurs > 0)
				{
					ErrorInfo errorInfo = (ErrorInfo) att.errors["EMPTY_VALUE"];
					if (errorInfo != null)
						Error(errorInfo);
				}
			}

			//sprawdźenie wszystkich relacji
			foreach (DictionaryEntry relPair in recordInfo.relations)
			{
				string relationName = (string) relPair.Key;
				WInfo rel = (WInfo) relPair.Value;

				//sprawdzenie minimalnej liczby wiązań
				if (rel.currOccurs < rel.minOccurs)
				{
					ErrorInfo errorInfo = (ErrorInfo) rel.errors["RELATION_MORE_NEEDED"];
					if (errorInfo != null)
						Error(errorInfo);
				}

				// A count within the configured maximum can still be too many. When the record's
				// TD type lists the relation through WR without a WW, more than one occurrence is
				// reported as RELATION_LESS_NEEDED: with max 'oo', a false flag and two WG lines,
				// exceeds becomes true.
				bool exceeds = rel.currOccurs > rel.maxOccurs;

				//max>1, ale sprawdź czy nie został nadpisany w <TD>
				if (!exceeds && rel.currOccurs > 1 && relationName != null && recordInfo.type != null)
				{
					TypeInfo recordType = (TypeInfo) types[recordInfo.type];
					if (recordType != null)
						exceeds = recordType.relations.Contains(relationName) && !((bool) recordType.relations[relationName]);
				}

				//sprawdzenie maksymalnej liczby wiązań
				if (exceeds)
				{
					ErrorInfo errorInfo = (ErrorInfo) rel.errors["RELATION_LESS_NEEDED"];
					if (errorInfo != null)
						Error(errorInfo);
				}
			}
			
			
			// czyszczenie
			recordInfo = null;
		}
		
		//otwarcie sekcji SO
		private void  OpenRecord(System.String kod, System.String type, System.String id, System.String idr, System.String st_obj)
		{
		    // The character checks run even for record types that have no configuration.
		    if (!IsCorrectIdentifierString(kod.Trim()))
				Error("Niekrytyczny", "Sekcja obiektów", "Niepoprawne znaki w nazwie kodu obiektu");
			if (!IsCorrectIdentifierString(id.Trim()))
				Error("Niekrytyczny", "Sekcja obiektów", "Niepoprawne znaki w identyfikatorze obiektu");
			if (!IsCorrectIdentifierString(idr.Trim()))
				Error("Niekrytyczny", "Sekcja obiektów", "Niepoprawne znaki w identyfikatorze rekordu");
			
			// recordInfo points at the shared configured object for this type. If none exists,
			// MISSING_RECORD_DEFINITION is reported and recordInfo stays null, so the record's D,
			// WG and WL lines are ignored.
			recordInfo = (RecordInfo) records[type];
			
			if (recordInfo == null)
			{
				ErrorInfo errorInfo = (ErrorInfo) swdeErrors["MISSING_RECORD_DEFINITION"];
				if (errorInfo != null)
					Error(errorInfo);
				return ;
			}

			// All per-record state on the shared object is reset here.
			recordInfo.type = type;
			recordInfo.nrOfOFU = 0;
			recordInfo.ofuEmpty = false;
			recordInfo.ofuCorrect = true;
			recordInfo.ofu = null;
			recordInfo.nrOfOZU = 0;
			recordInfo.ozuEmpty = false;
			recordInfo.ozuCorrect = true;
			recordInfo.ozu = null;

			//ustaw na 0 "currOccurs" - bo zaczyna się nowy rekord
			foreach (DictionaryEntry pair in recordInfo.attributes)
			{
				((AInfo) pair.Value).currOccurs = 0; 
				((AInfo) pair.Value).emptyOccurs = 0; 
			}

			foreach (DictionaryEntry pair in recordInfo.relations)
			{
				((WInfo) pair.Value).currOccurs = 0; 
			}
			
			//sprawdzenie powtarzających się IDR
			ErrorInfo info = (ErrorInfo) recordInfo.errors["DUPLICATED_IDR"];
			// Non-empty IDRs are registered only for record types whose configuration has
			// DUPLICATED_IDR. The WL check reads only this table, so a WL whose target's type
			// lacks DUPLICATED_IDR finds no match.
			if (info != null && idr != "")
			{
				if (idrs.ContainsKey(idr))
					Error(info);
				else idrs.Add(idr, 1);
			}
			
			//sprawdzenie powtarzających się identyfikatorów
			info = (ErrorInfo) recordInfo.errors["DUPLICATED_ID"];
			if (info != null && type != "" && id != "")
			{
				// IDs are registered only when DUPLICATED_ID is configured and the status column
				// is one of the six listed values. The key is type + "," + id and is kept across
				// all files, and WG links can only reach objects registered here.
				if (st_obj == "01" || st_obj == "11" || st_obj == "21" || 
					st_obj == "00" || st_obj == "10" || st_obj == "20" )
				{
					if (ids.ContainsKey(type + "," + id))
					{
						Error(info);
						return ;
					}
					ids.Add(type + "," + id, 1);
				}
			}
		}
		
		//dodawanie nowego atrybutu do zainicjowanego wcześniej rekordu
		private void AddAttribute(System.String type, System.String text, System.Boolean isDefault)
		{
			if (recordInfo == null)
				return ;

		    // Here type is the attribute name from the D line. G5OFU and G5OZU are counted and
		    // remembered before the configuration lookup, so they feed the pair check even when
		    // the record's configuration lacks them.
		    bool isOFU = type == "G5OFU";
		    bool isOZU = type == "G5OZU";
		    if (isOFU)
		    {
                recordInfo.nrOfOFU++;
                recordInfo.ofu = text;
		    }
            else if (isOZU)
            {
                recordInfo.nrOfOZU++;
                recordInfo.ozu = text;
            }

			AInfo attr = (AInfo) recordInfo.attributes[type];
			
			if (attr == null)
			{
				// An attribute declared by B but missing from the record's configuration is
				// reported. An attribute that is neither declared nor configured is ignored
				// without an error.
				if (!isDefault)
				{
					ErrorInfo errorInfo = (ErrorInfo) recordInfo.errors[ "MISSING_ATTRIBUTE_DEFINITION"];
					if (errorInfo != null)
						Error(errorInfo);

				}
				return ;
			}

			//zwiększ liczbę wystąpień
            attr.currOccurs += 1;

            // An empty value adds to emptyOccurs and skips the constraint check.
            if (text == System.String.Empty)
            {
				attr.emptyOccurs++;
                if (isOFU)
                    recordInfo.ofuEmpty = true;
                else if (isOZU)
                    recordInfo.ozuEmpty = true;

			}
			else
			{
			    ErrorInfo errorInfo = (ErrorInfo) attr.errors["CONSTRAINTS"];
			    if (errorInfo != null)
			    {
			        int constraintsIndex;
			        // The loop stops at the first constraint that accepts the text, and
			        // constraintsIndex reaching Count means none did. For example, an enumeration
			        // of 'A' and 'B' plus a range of 1 to 5 accepts 'b' and '3' but not '7'.
			        for (constraintsIndex = 0; constraintsIndex < attr.constraints.Count; constraintsIndex++)
			        {
			            if (((Constraint) attr.constraints[constraintsIndex]).Applies(text))
			                break;
			        }

                    if (constraintsIndex == attr.constraints.Count)
                    {
                        if (isOFU)
                            recordInfo.ofuCorrect = false;
                        else if (isOZU)
                            recordInfo.ozuCorrect = false;
                        
                        Error(errorInfo);
			        }
			    }
			}
		}
		
		//dodawanie nowej relacji WG do zainicjowanogo wcześniej rekordu
		private void AddWGRelation(System.String name, System.String type, System.String id)
		{
			if (recordInfo == null)
				return ;

		    // A relation name unknown for this record gives MISSING_RELATION_DEFINITION and is not
		    // counted.
		    WInfo rel = (WInfo) recordInfo.relations[name];
			
			if (rel == null)
			{
				ErrorInfo info = (ErrorInfo) recordInfo.errors[ "MISSING_RELATION_DEFINITION"];
				if (info != null)
					Error(info);
				
				return ;
			}


            rel.currOccurs += 1;

			// The target is stored for the final check only when MISSING_ID is configured;
			// otherwise the link is only counted.
			ErrorInfo info2 = (ErrorInfo) rel.errors["MISSING_ID"];
			if (info2 == null)
				return ;

			//schowaj do sprawdzenia na przyszłość
			WGInfo wgInfo;
			wgInfo.fileIndex = fileIndex;
			wgInfo.lineNumber = lineNumber;
			wgInfo.id = type + "," + id;
			wgInfo.type = info2.type;
			wgInfo.level = info2.level;
			wgInfo.message = info2.message;
			wgs.Add(wgInfo);
		}
		
		//dodawanie nowej relacji WL do zainicjowanogo wcześniej rekordu
		private void AddWLRelation(System.String name, System.String idr)
		{
			if (recordInfo == null)
				return ;

            WInfo rel = (WInfo)recordInfo.relations[name];

			if (rel == null)
			{
				ErrorInfo info = (ErrorInfo) recordInfo.errors[ "MISSING_RELATION_DEFINITION"];
				if (info != null)
					Error(info);
				
				return ;
			}
			
			// zwiększ liczbę wystąpień
            rel.currOccurs += 1;
			
			// Likewise, a WL target is stored only when MISSING_IDR is configured. Its idr is read
			// from cols[2], which is the same value passed in as idr.
			ErrorInfo info2 = (ErrorInfo) rel.errors["MISSING_IDR"];
			if (info2 == null)
				return ;
			
			//schowaj do sprawdzenia na przyszłość
			WLInfo wlInfo;
			wlInfo.lineNumber = lineNumber;
			wlInfo.idr = cols[2];
			wlInfo.type = info2.type;
			wlInfo.level = info2.level;
			wlInfo.message = info2.message;
			wls.Add(wlInfo);
		}

		//zgłoszenie o nieporpawnej wartości atrybutu <name>
		private void IncorrectValue(String name)
		{
            if (recordInfo == null)
				return ;
			
			AInfo attributeInfo = (AInfo) recordInfo.attributes[name];
			
			if (attributeInfo == null)
				return ;
			
			ErrorInfo errorInfo = (ErrorInfo) attributeInfo.errors["INCORRECT_VALUE"];
			if (errorInfo != null)
				Error(errorInfo);
		}
		
		//zgłoszenie o zbyt dużej długości wartości atrybutu <name>
		private void TooLongValue(String name)
		{
			if (recordInfo == null)
				return ;
			
			AInfo attributeInfo = (AInfo) recordInfo.attributes[name];
			
			if (attributeInfo == null)
				return ;
			
			ErrorInfo errorInfo = (ErrorInfo) attributeInfo.errors["TOO_LONG_VALUE"];
			if (errorInfo != null)
				Error(errorInfo);
		}
		
		//zgłoszenie o nieporpawnym wiązaniu WG
		private void IncorrectWG(String name, String type, String id)
		{
			// Only name is used to select the error; the type and id arguments do not affect it.
			IncorrectRelation(name, "MISSING_ID");
		}
		
		//zgłoszenie o nieporpawnym wiązaniu WL
		private void IncorrectWL(String name, String idr)
		{
			IncorrectRelation(name, "MISSING_IDR");
		}
		
		//zgłoszenie o wiązaniu <name> bez wskazanego obiektu lub rekordu
		private void IncorrectRelation(String name, String errorKey)
		{
			if (recordInfo == null)
				return ;
			
			WInfo relationInfo = (WInfo) recordInfo.relations[name];
			
			if (relationInfo == null)
				return ;
			
			ErrorInfo errorInfo = (ErrorInfo) relationInfo.errors[errorKey];
			if (errorInfo != null)
				Error(errorInfo);
		}
		
		//zgłoszenie błędu
		//fileIndex - numer pliku w którym wystąpił by
		//type      - typ błędu
		//level     - poziom błędu
		//message   - opis błędu
		//lineNumber- numer linii pliku na ktorej wystąpił błąd
		private void Error(int fileIndex, System.String type, System.String level, System.String message, long lineNumber)
		{
			Error(fileIndex, type, new LevelAndMessage(level, message), lineNumber);
		}
		
		//zgłoszenie błędu
		//fileIndex        - numer pliku w którym wystąpił by
		//type             - typ błędu
		//levelAndMessage  - opis błędu i poziom z mapy
		//lineNumber       - numer linii pliku na ktorej wystąpił błąd
		private void Error(int fileIndex, System.String type, LevelAndMessage levelAndMessage, long lineNumber)
		{
		    // Any error filed under the type 'Krytyczny' marks the run as having critical errors.
		    if (type == "Krytyczny")
		        criticalErrors = true;

            Hashtable[] result = (Hashtable[])errors[type];
            if (result == null)
            {
                // On first use, each type gets one map per input file, indexed by fileIndex.
                result = new Hashtable[swdFiles.Length];
                for (int i = 0; i < result.Length; i++)
                    result[i] = new Hashtable();
                errors[type] = result;
            }

            // Equal level/message pairs share one list, and each occurrence appends its line
            // number to it, repeats included.
            ArrayList lineList = (ArrayList) result[fileIndex][levelAndMessage];
			if (lineList == null)
			{
				lineList = new ArrayList();
				result[fileIndex][levelAndMessage] = lineList;
			}
			lineList.Add(lineNumber);
		}
		
		//zgłoszenie błędu
		//errorInfo        - opis błędu i poziom z mapy
		public void Error(ErrorInfo errorInfo)
		{
			// Uses the current fileIndex and lineNumber, so it must be called while the offending
			// line is being parsed.
			Error(fileIndex, errorInfo.type, errorInfo.level, errorInfo.message, lineNumber);
		}
		
		//zgłoszenie błędu
		//type      - typ błędu
		//level     - poziom błędu
		//message   - opis błędu
		private void Error(System.String type, System.String level, System.String message)
		{
			Error(fileIndex, type, level, message, lineNumber);
		}

	    private void OfuOzuError(String ofu, String ozu)
	    {
            // Both values are uppercased for the key, with null kept as null. The original
            // spelling is stored only the first time the key is seen.
            Para p = new Para(ofu == null ? null : ofu.ToUpper(), ozu == null ? null : ozu.ToUpper());
	        if (ofuOzuErrors.Contains(p))
	        {
	            ofuOzuErrors[p] = (int) ofuOzuErrors[p] + 1;
	        }
	        else
	        {
	            ofuOzuErrors.Add(p, 1);
	            ofuOzuMappings.Add(p, new Para(ofu, ozu));
	        }
	    }
    }
}
