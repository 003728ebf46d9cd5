/*
 * End-to-end xUnit tests that build SWDE inputs with Swde, run the program through Przebieg and
 * compare the results. They check console text, errors.txt, report HTML, corrected copies or
 * marker files against expected values. Most error assertions go through Przebieg.Bledy, so
 * expected rows read type|file|section|message|lines, sorted ordinally, with lines counted from 1
 * over the generated file. PokazKonfiguracje alone calls Parser in-process; every other test works
 * in its own temporary directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Raporter.Tests
{
	public class RaporterTests
	{
		/// <summary>
		/// Prefix of the usage text printed for help and for rejected options.
		/// </summary>
		private const System.String Uzycie = "Uzycie: Raporter [opcje]";

		//pomoc oraz błędy startu: brak katalogu, brak plików *.swd, brak raporter.xml
		[Fact]
		public void PomocIBledyStartu()
		{
			Przebieg przebieg = new Przebieg();
			System.String wyjscie = przebieg.Uruchom("-h");
			Assert.Contains("Raporter v1.6", wyjscie);
			Assert.Contains(Uzycie, wyjscie);
			// Help writes nothing: the working directory still holds only the two copies and the
			// empty input directory.
			Assert.Equal(new System.String[] { "Raport.doc", "raporter.xml", "we" }, Nazwy(przebieg.Roboczy));
			Assert.Empty(Directory.GetFileSystemEntries(przebieg.Wejscie));

			// An unknown option, a repeated -i and -e without a value all fall back to the usage
			// text.
			Assert.Contains(Uzycie, przebieg.Uruchom("-x"));
			Assert.Contains(Uzycie, przebieg.Uruchom("-i we -i we"));
			Assert.Contains(Uzycie, przebieg.Uruchom("-e"));

			Assert.Contains("Katalog wejściowy nie istnieje", przebieg.Uruchom("-i brak"));
			Assert.Contains("Katalog wejściowy nie zawiera plików *.swd", przebieg.Uruchom("-i we -ni"));

			// A file is added before the configuration is removed, so the empty-directory check
			// cannot be the one that fails.
			przebieg.Plik("a.swd", Swde.Plik());
			File.Delete(Path.Combine(przebieg.Roboczy, "raporter.xml"));
			Assert.Contains("Błąd podczas odczytu konfiguracji parsera: Nie odnaleziono pliku konfiguracyjnego 'raporter.xml'", przebieg.Uruchom("-i we -ni"));
		}

		//sprawdzenie: każdy błąd pod swoim typem, plikiem, sekcją i opisem, z numerami linii, w errors.txt i na konsoli
		[Fact]
		public void Sprawdzenie()
		{
			Przebieg przebieg = new Przebieg();
			List<System.String> plik = Swde.Plik(Swde.Razem(
				Swde.Dzialka("D1", "R1", "0"),
				new System.String[] { "RO,DZE,G5DZE,D2,R2,01;", "D,G5PEW,D,100;", "XC" }));
			plik[0] = "SWDE.w.1.00;";
			przebieg.Plik("a.swd", plik);

			List<System.String> konsola = Przebieg.Bledy(przebieg.Uruchom("-i we -ni"));
			Assert.Equal(new System.String[] {
				"Krytyczny|a.swd|Nagłówek pliku|Niepoprawny nagłówek SWDE w pierwszej linii pliku|Linie: 1",
				"Krytyczny|a.swd|Sekcja obiektów|Brak identyfikatora działki G5IDD|Linie: 36",
				"Niekrytyczny|a.swd|Sekcja obiektów|Powierzchnia działki G5PEW spoza zakresu|Linie: 32" }, konsola);
			// Console output and errors.txt must parse to the same rows.
			Assert.Equal(konsola, Przebieg.Bledy(przebieg.Czytaj("errors.txt")));
		}

		//raport: RaportOut.doc z wersją, plikami, wierszem na grupę błędów w tabeli swojego typu i parami OFU-OZU
		[Fact]
		public void Raport()
		{
			Przebieg przebieg = new Przebieg();
			przebieg.Plik("a.swd", Swde.Plik(Swde.Razem(
				Swde.Dzialka("D1", "R1", "12a"),
				Swde.Klasouzytek("K1", "Xx", "R", "D1"),
				Swde.Klasouzytek("K2", "Xx", "R", "D9"))));
			przebieg.Plik("b.swd", Swde.Plik(Swde.Klasouzytek("K3", "xx", "r", "D1")));

			System.String wyjscie = przebieg.Uruchom("-i we -ni");
			Assert.DoesNotContain("Błąd:", wyjscie);
			// Splitting on <table gives the leading text plus one part per table, so 6 parts mean
			// 5 tables: version, files, two tables of error rows and the OFU-OZU pairs.
			System.String[] tabele = przebieg.Czytaj("RaportOut.doc").Split(new System.String[] { "<table" }, StringSplitOptions.None);
			Assert.Equal(6, tabele.Length);
			Assert.Contains("<td>Numer wersji</td><td>1.6</td>", tabele[1]);
			Assert.Contains("<tr><td>a.swd</td>", tabele[2]);
			Assert.Contains("<tr><td>b.swd</td>", tabele[2]);
			Assert.Contains("<tr><td>Plik a.swd<br>Linie: 42</td><td>Sekcja obiektów</td><td>Wiązanie G5RDZE do nieistniejącej działki</td></tr>", tabele[3]);
			Assert.Contains("<tr><td>Plik a.swd<br>Linie: 32</td><td>Sekcja obiektów</td><td>Niepoprawna powierzchnia działki G5PEW</td></tr>", tabele[4]);
			// A repeated message becomes one row with its line numbers joined.
			Assert.Contains("<tr><td>Plik a.swd<br>Linie: 35, 40</td><td>Sekcja obiektów</td><td>Niepoprawne oznaczenie użytku G5OFU</td></tr>", tabele[4]);
			// Xx/R twice and xx/r once count as one pair with 3 occurrences, whichever spelling is
			// printed.
			Assert.Matches("<tr><td>(Xx|xx)</td><td>(R|r)</td><td>3</td></tr>", tabele[5]);
			// Placeholder rows of the template must not survive anywhere in the output.
			Assert.DoesNotContain("przykładowy wiersz", System.String.Join("", tabele));

			//bez szablonu Raport.doc nie ma raportu, ale errors.txt, wersja.txt i znacznik powstają
			przebieg = new Przebieg();
			przebieg.Plik("a.swd", Swde.Plik(Swde.Dzialka("D1", "R1", "12a")));
			File.Delete(Path.Combine(przebieg.Roboczy, "Raport.doc"));
			Assert.DoesNotContain("Błąd:", przebieg.Uruchom("-i we -ni"));
			Assert.Contains("Niepoprawna powierzchnia działki G5PEW", przebieg.Czytaj("errors.txt"));
			// No RaportOut.doc is produced, yet the marker appears, so the invalid area alone does
			// not remove it.
			Assert.Equal(new System.String[] { "-=bezkrytycznych=-", "a.swd", "errors.txt", "wersja.txt" }, Nazwy(przebieg.Wejscie));
		}

		//sumy CRC: zła suma rekordu (sumy sekcji i pliku ją obejmują), plik bez sum, plik z poprawnymi sumami
		[Fact]
		public void SumyCrc()
		{
			Przebieg przebieg = new Przebieg();
			List<System.String> plik = Swde.Plik(Swde.Dzialka("D1", "R1", "100"));
			plik[32] = "XC,1;";
			przebieg.Plik("a.swd", plik);
			List<System.String> bezSum = Swde.Plik(Swde.Dzialka("D2", "R2", "100"));
			for (int i = 0; i < bezSum.Count; i++)
				bezSum[i] = bezSum[i].EndsWith("XC") ? bezSum[i].Substring(0, bezSum[i].Length - 1) + ";" : bezSum[i];
			przebieg.Plik("b.swd", bezSum);
			// c.swd is fully valid and must add no row.
			przebieg.Plik("c.swd", Swde.Plik(Swde.Dzialka("D3", "R3", "100")));

			Assert.Equal(new System.String[] {
				"Krytyczny|a.swd|Rekord|Niepoprawna suma CRC|Linie: 33",
				"Krytyczny|b.swd|Plik|Plik nie posiada sum CRC|Linie: 35" }, Przebieg.Bledy(przebieg.Uruchom("-i we -ni")));
		}

		//między plikami: wiązania WG do działek wszystkich plików, kod i nazwa PODGiK'u, daty utworzenia
		[Fact]
		public void MiedzyPlikami()
		{
			Przebieg przebieg = new Przebieg();
			// K1 binds to D2, defined only in b.swd, so bindings resolve across files; both files
			// also use record id R1 without a duplicate error.
			przebieg.Plik("a.swd", Swde.Plik(Swde.Razem(Swde.Dzialka("D1", "R1", "100"), Swde.Klasouzytek("K1", "R", "R", "D2"))));
			List<System.String> b = Swde.Plik(Swde.Razem(Swde.Dzialka("D2", "R1", "100"), Swde.Klasouzytek("K2", "R", "R", "D9")));
			// b changes the code field and c the name field, so both comparisons fail; a and b lie
			// two days apart. Errors spanning files name Wszystkie pliki and carry no line
			// numbers.
			b[2] = "NS,DN,2007.03.17;";
			b[3] = "NS,TR,1466;";
			przebieg.Plik("b.swd", b);
			List<System.String> c = Swde.Plik();
			c[2] = "NS,DN,2007.03.16;";
			c[4] = "NS,TN,PODGiK Inny;";
			przebieg.Plik("c.swd", c);

			Assert.Equal(new System.String[] {
				"Krytyczny|Wszystkie pliki|Sekcja kontekstu danych|Kod PODGiK'u nie jest identyczny w plikach",
				"Krytyczny|Wszystkie pliki|Sekcja kontekstu danych|Nazwa PODGiK'u nie jest identyczna w plikach",
				"Krytyczny|b.swd|Sekcja obiektów|Wiązanie G5RDZE do nieistniejącej działki|Linie: 37",
				"Niekrytyczny|Wszystkie pliki|Sekcja kontekstu danych|Daty utworzenia plików róźnią się o więcej niż 1 dzień" },
				Przebieg.Bledy(przebieg.Uruchom("-i we -ni")));
		}

		//poprawione kopie: nagłówek, początek sekcji, linie końca bez sum, obcięta zbyt długa i wyczyszczona niepoprawna wartość
		[Fact]
		public void Kopie()
		{
			// The G5IDD value has 23 characters against the declared length 20, and 12a is not a
			// valid G5PEW number.
			List<System.String> plik = Swde.Plik(Swde.Dzialka("146501_1.0001.123/45678", "R1", "12a"));
			plik[0] = "SWDE.w.1.00;";
			plik[1] = "SN,1;";
			// The expected copy restores the header and SN opener, cuts the identifier to 20
			// characters and empties the area. Every end line is reduced to X;, SX; or SWDEX;. The
			// trailing empty element must match too, so the copy uses LF endings and ends with a
			// newline.
			System.String[] oczekiwane = Swde.ZSumami(plik).Replace("\r", "").Split('\n');
			oczekiwane[0] = "SWDE.w.2.00.(C) GUGiK 2000;";
			oczekiwane[1] = "SN;";
			oczekiwane[30] = "D,G5IDD,D,146501_1.0001.123/45";
			oczekiwane[31] = "D,G5PEW,D,";
			for (int i = 0; i < oczekiwane.Length; i++)
				oczekiwane[i] = System.Text.RegularExpressions.Regex.Replace(oczekiwane[i], "^(X|SX|SWDEX)C,.*", "$1;");

			Przebieg przebieg = new Przebieg();
			przebieg.Plik("a.swd", plik);
			// With -o the copy goes to that directory under the working directory and no Import
			// directory appears.
			przebieg.Uruchom("-i we -o wy");
			Assert.Equal(oczekiwane, File.ReadAllText(Path.Combine(przebieg.Roboczy, "wy", "a.swd"), Przebieg.Iso).Split('\n'));
			Assert.False(Directory.Exists(Path.Combine(przebieg.Wejscie, "Import")));

			przebieg = new Przebieg();
			przebieg.Plik("a.swd", plik);
			// Without -o or -ni the copy lands in Import inside the input directory.
			przebieg.Uruchom("-i we");
			Assert.Equal(oczekiwane, File.ReadAllText(Path.Combine(przebieg.Wejscie, "Import", "a.swd"), Przebieg.Iso).Split('\n'));

			przebieg = new Przebieg();
			przebieg.Plik("a.swd", plik);
			// -ni suppresses the copy, but errors.txt is still written.
			przebieg.Uruchom("-i we -ni");
			Assert.False(Directory.Exists(Path.Combine(przebieg.Wejscie, "Import")));
			Assert.True(File.Exists(Path.Combine(przebieg.Wejscie, "errors.txt")));
		}

		//znaczniki: wersja.txt, -=bezkrytycznych=-, katalog już sprawdzony tą wersją (także z plikiem błędów -e), wyniki starszej wersji usunięte
		[Fact]
		public void Znaczniki()
		{
			Przebieg przebieg = new Przebieg();
			przebieg.Plik("a.swd", Swde.Plik(Swde.Dzialka("D1", "R1", "100")));
			// A clean run writes wersja.txt and the marker.
			przebieg.Uruchom("-i we -ni -e bledy.txt");
			Assert.Equal("1.6\n", przebieg.Czytaj("wersja.txt"));
			Assert.True(File.Exists(Path.Combine(przebieg.Wejscie, "-=bezkrytycznych=-")));

			// On an unchanged directory the matching wersja.txt makes the program stop with the
			// already-checked message. The error file keeps its content and the marker is not
			// recreated.
			File.WriteAllText(Path.Combine(przebieg.Wejscie, "bledy.txt"), "poprzednie");
			File.Delete(Path.Combine(przebieg.Wejscie, "-=bezkrytycznych=-"));
			Assert.Contains("Plik(i) został(y) już sprawdzone tą wersją Raportera", przebieg.Uruchom("-i we -ni -e bledy.txt"));
			Assert.Equal("poprzednie", przebieg.Czytaj("bledy.txt"));
			Assert.False(File.Exists(Path.Combine(przebieg.Wejscie, "-=bezkrytycznych=-")));

			// An older version string forces a full run; the repeated parcel id is critical, so
			// the marker is removed and wersja.txt is rewritten.
			File.WriteAllText(Path.Combine(przebieg.Wejscie, "wersja.txt"), "1.5\n");
			File.WriteAllText(Path.Combine(przebieg.Wejscie, "-=bezkrytycznych=-"), "");
			przebieg.Plik("a.swd", Swde.Plik(Swde.Razem(Swde.Dzialka("D1", "R1", "100"), Swde.Dzialka("D1", "R2", "100"))));
			Assert.DoesNotContain("już sprawdzone", przebieg.Uruchom("-i we -ni -e bledy.txt"));
			Assert.Equal("1.6\n", przebieg.Czytaj("wersja.txt"));
			Assert.Contains("Powtórzony identyfikator działki", przebieg.Czytaj("bledy.txt"));
			Assert.False(File.Exists(Path.Combine(przebieg.Wejscie, "-=bezkrytycznych=-")));
		}

		//błędna konfiguracja: powtórzony rekord, nieznany węzeł
		[Fact]
		public void BlednaKonfiguracja()
		{
			Przebieg przebieg = new Przebieg();
			przebieg.Plik("a.swd", Swde.Plik());
			System.String xml = Path.Combine(przebieg.Roboczy, "raporter.xml");
			System.String tresc = File.ReadAllText(xml);
			// Each variant starts from the original text so that only one change is present; both
			// replacements assume <SO_SECTION> and <SN_SECTION/> appear verbatim.
			File.WriteAllText(xml, tresc.Replace("<SO_SECTION>", "<SO_SECTION><RECORD name=\"G5KLU\"/>"));
			Assert.Contains("Błąd podczas odczytu konfiguracji parsera: Rekord G5KLU już został zdefiniowany", przebieg.Uruchom("-i we -ni"));
			File.WriteAllText(xml, tresc.Replace("<SN_SECTION/>", "<SM_SECTION/>"));
			Assert.Contains("Błąd podczas odczytu konfiguracji parsera: Nieznany węzeł-dziecko w węźle SWDE_FILE", przebieg.Uruchom("-i we -ni"));
			// A configuration error stops the program before errors.txt is written.
			Assert.False(File.Exists(Path.Combine(przebieg.Wejscie, "errors.txt")));
		}

		//ShowConfiguration wypisuje rekordy z atrybutami i ich błędami, tak jak je odczytało LoadConfiguration
		[Fact]
		public void PokazKonfiguracje()
		{
			// Runs in-process, so the current directory is pointed at the test binaries where
			// raporter.xml lies; it stays changed afterwards.
			Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
			TextWriter konsola = Console.Out;
			StringWriter wyjscie = new StringWriter();
			// Console.Out is swapped process-wide and restored in finally even if loading throws.
			Console.SetOut(wyjscie);
			try
			{
				Parser.LoadConfiguration();
				Parser.ShowConfiguration();
			}
			finally
			{
				Console.SetOut(konsola);
			}
			System.String tekst = wyjscie.ToString().Replace("\r", "");
			Assert.Contains("G5DZE\n", tekst);
			Assert.Contains("G5KLU\n", tekst);
			// Records are printed unindented, attributes with one tab and min/max, error kinds
			// with two tabs.
			Assert.Contains("\tG5IDD min = 1 max = 1\n", tekst);
			Assert.Contains("\t\tEMPTY_VALUE type = Krytyczny message = Pusty identyfikator działki G5IDD\n", tekst);
			Assert.Contains("\tG5OZU min = 0 max = 1\n\t\tCONSTRAINTS type = Niekrytyczny message = Niepoprawne oznaczenie użytku G5OZU\n", tekst);
		}

		//sekcja kontekstu danych: brakujące pole, niepoprawna data, strefa spoza układu, powtórzona współrzędna, nieznane pole
		[Fact]
		public void KontekstDanych()
		{
			Przebieg przebieg = new Przebieg();
			List<System.String> plik = Swde.Plik();
			plik[2] = "NS,DN,2007-13-45;";
			plik[3] = "NS,XX,1465;";
			plik[5] = "NS,UX,1965;";
			plik[8] = "NS,NY,n;";
			przebieg.Plik("a.swd", plik);

			Assert.Equal(new System.String[] {
				"Krytyczny|a.swd|Sekcja kontekstu danych|Brak pola TR|Linie: 31",
				"Krytyczny|a.swd|Sekcja kontekstu danych|Niepoprawna nazwa/numer strefy odworowania|Linie: 7",
				"Krytyczny|a.swd|Sekcja kontekstu danych|Niepoprawny format daty|Linie: 3",
				"Krytyczny|a.swd|Sekcja kontekstu danych|Nieznana informacja NS,XX|Linie: 4",
				"Krytyczny|a.swd|Sekcja kontekstu danych|Powtórzona współrzędna NY|Linie: 9" },
				Przebieg.Bledy(przebieg.Uruchom("-i we -ni")));
		}

		//sekcje i znaki: powtórzona sekcja, zły koniec rekordu, znaki sterujące i spoza standardu
		[Fact]
		public void SekcjeIZnaki()
		{
			Przebieg przebieg = new Przebieg();
			List<System.String> plik = Swde.Plik(Swde.Dzialka("D1", "R1", "100"));
			plik.Insert(29, "C,\u0001;");
			plik[21] = "X,1;";
			plik.Insert(16, "SP;");
			plik[4] = "NS,TN,PODGiK Müllerowo;";
			przebieg.Plik("a.swd", plik);

			Assert.Equal(new System.String[] {
				"Krytyczny|a.swd|Plik SWDE|Niepoprawny format linii końca X rekordu|Linie: 23",
				"Krytyczny|a.swd|Plik SWDE|Powtórzona sekcja SP|Linie: 17",
				"Krytyczny|a.swd|Plik|Znaki sterujące niezgodne ze standardem SWDE|Linie: 31",
				"Niekrytyczny|a.swd|Plik|Znaki niezgodne ze standardem SWDE (np. błędna strona kodowa)|Linie: 5" },
				Przebieg.Bledy(przebieg.Uruchom("-i we -ni")));
		}

		//deklaracje atrybutów i wiązań oraz definicje typów
		[Fact]
		public void Deklaracje()
		{
			Przebieg przebieg = new Przebieg();
			List<System.String> plik = Swde.Plik(new System.String[] { "RP,PKT,G5PKT,P1,P1,01;", "XC" });
			plik.InsertRange(16, new System.String[] { "B,G5IDD,ZN,20;", "B,G5ABC,QQ,1;", "B,G5DEF,ZN,x;", "W,G5RDZE;" });
			plik.InsertRange(26, new System.String[] { "TD,G5XYZ,RX;", "XC", "TD,G5DZE,RO;", "XC", "TD,G5ABC,RO;", "TP,G5NIE;", "WR,G5NIEW;", "XC" });
			przebieg.Plik("a.swd", plik);

			Assert.Equal(new System.String[] {
				"Krytyczny|a.swd|Sekcja definicji typów|Deklaracja niezdefiniowanego atrybutu w typie|Linie: 32",
				"Krytyczny|a.swd|Sekcja definicji typów|Deklaracja niezdefiniowanego wiązania w typie|Linie: 33",
				"Krytyczny|a.swd|Sekcja definicji typów|Niepoprawna typu bazowy typu|Linie: 27",
				"Krytyczny|a.swd|Sekcja definicji typów|Powtórzona deklaracja typu|Linie: 29",
				"Krytyczny|a.swd|Sekcja deklaracji atrybutów i wiązań|Niepoprawna deklaracja długości atrybutu|Linie: 19",
				"Krytyczny|a.swd|Sekcja deklaracji atrybutów i wiązań|Nieznany typ atrybutu|Linie: 18",
				"Krytyczny|a.swd|Sekcja deklaracji atrybutów i wiązań|Powtórzona deklaracja atrybutu|Linie: 17",
				"Krytyczny|a.swd|Sekcja deklaracji atrybutów i wiązań|Powtórzona deklaracja wiązania|Linie: 20",
				"Krytyczny|a.swd|Sekcja obiektów|Brak deklaracji typu rekordu|Linie: 42",
				"Niekrytyczny|a.swd|Sekcja obiektów|Brak definicji rekordu w konfiguracji|Linie: 42" },
				Przebieg.Bledy(przebieg.Uruchom("-i we -ni")));
		}

		//reguły rekordów z raporter.xml: liczba i wartości atrybutów, identyfikatory, wiązania WG i WL
		[Fact]
		public void RegulyRekordow()
		{
			Przebieg przebieg = new Przebieg();
			przebieg.Plik("a.swd", Swde.Plik(new System.String[] {
				"RO,DZE,G5DZE,D1,R1,01;", "D,G5IDD,D,D1;", "D,G5IDD,D,;", "D,G5PEW,D,100;", "D,G5OFU,D,R;", "XC",
				"RO,DZE,G5DZE,D1,R1,01;", "XC",
				"RD,KLU,G5KLU,K1,K1,01;", "D,G5OFU,D,;", "D,G5OZU,D,;", "XC",
				"RD,KLU,G5KLU,K2,K2,01;", "D,G5OFU,D,R;", "WG,G5RDZE,G5DZE,D1;", "WG,G5RDZE,G5DZE,D1;", "WG,G5XXX,G5DZE,D1;", "XC",
				"RD,KLU,G5KLU,K3,K3,01;", "D,G5OFU,D,R;", "WG,G5RDZE,G5DZE,;", "XC",
				"RD,KLU,G5KLU,K4,K4,01;", "D,G5OFU,D,R;", "WL,G5RDZE,R1;", "WL,G5RDZE,R9;", "XC" }));

			Assert.Equal(new System.String[] {
				"Krytyczny|a.swd|Sekcja obiektów|Brak identyfikatora działki G5IDD|Linie: 37",
				"Krytyczny|a.swd|Sekcja obiektów|Brak powierzchni działki G5PEW|Linie: 37",
				"Krytyczny|a.swd|Sekcja obiektów|Brak wiązania G5RDZE klasoużytku z działką|Linie: 41, 51",
				"Krytyczny|a.swd|Sekcja obiektów|Powtórzony identyfikator działki G5IDD|Linie: 35",
				"Krytyczny|a.swd|Sekcja obiektów|Powtórzony identyfikator działki|Linie: 36",
				"Krytyczny|a.swd|Sekcja obiektów|Powtórzony identyfikator rekordu działki|Linie: 36",
				"Krytyczny|a.swd|Sekcja obiektów|Pusty identyfikator działki G5IDD|Linie: 35",
				"Krytyczny|a.swd|Sekcja obiektów|Wiązanie G5RDZE do nieistniejącego rekordu|Linie: 55",
				"Krytyczny|a.swd|Sekcja obiektów|Wiązanie G5RDZE do nieistniejącej działki|Linie: 50",
				"Krytyczny|a.swd|Sekcja obiektów|Zbyt wiele wiązań G5RDZE klasoużytku|Linie: 47, 56",
				"Niekrytyczny|a.swd|Sekcja obiektów|Atrybut spoza definicji działki|Linie: 34",
				"Niekrytyczny|a.swd|Sekcja obiektów|Wiązanie spoza definicji klasoużytku|Linie: 46",
				"OFUOZU|a.swd|Sekcja obiektów|Niepoprawna para OFU - OZU: '' - ''|Linie: 41" },
				Przebieg.Bledy(przebieg.Uruchom("-i we -ni")));
		}

		private static System.String[] Nazwy(System.String katalog)
		{
			List<System.String> nazwy = new List<System.String>();
			foreach (System.String sciezka in Directory.GetFileSystemEntries(katalog))
				nazwy.Add(Path.GetFileName(sciezka));
			// An ordinal sort fixes the order whatever the enumeration order: Raport.doc precedes
			// raporter.xml, and -=bezkrytycznych=- precedes a.swd.
			nazwy.Sort(StringComparer.Ordinal);
			return nazwy.ToArray();
		}
	}
}
