/*
 * Runs the Raporter program the way a user would, as a separate mono process in a fresh temporary
 * working directory, and builds the SWDE input files it reads. Przebieg prepares that directory
 * from the test binaries. Plik writes inputs through Swde.ZSumami, so checksums are computed after
 * every edit a test makes. Uruchom returns the child's console text, and Bledy flattens that text
 * or errors.txt into sortable rows. Swde assembles files from fixed header sections plus record
 * fragments, and Crc supplies the chained CRC-32 that the sums use.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Raporter.Tests
{
	//uruchamia Raporter.exe tak jak użytkownik: mono w osobnym procesie, w świeżym katalogu roboczym
	//z raporter.xml i Raport.doc; pliki *.swd trafiają do podkatalogu "we"
	class Przebieg
	{
		/// <summary>
		/// ISO-8859-2 is the byte encoding of inputs, copies and checksum input, while console
		/// output and report files are read as UTF-8.
		/// </summary>
		public static Encoding Iso = Encoding.GetEncoding("iso-8859-2");
		/// <summary>
		/// Base directory of the test assembly, where Raporter.exe, raporter.xml and Raport.doc are
		/// expected.
		/// </summary>
		private static System.String program = AppDomain.CurrentDomain.BaseDirectory;

		public System.String Roboczy;
		public System.String Wejscie;

		public Przebieg()
		{
			// A GUID per instance keeps separate runs apart, and relative -i, -o and -e paths
			// resolve inside this working directory.
			Roboczy = Path.Combine(Path.GetTempPath(), "raporter-" + Guid.NewGuid().ToString("N"));
			Wejscie = Path.Combine(Roboczy, "we");
			Directory.CreateDirectory(Wejscie);
			// Tests delete these copies to reach the missing-configuration and missing-template
			// paths.
			File.Copy(Path.Combine(program, "raporter.xml"), Path.Combine(Roboczy, "raporter.xml"));
			File.Copy(Path.Combine(program, "Raport.doc"), Path.Combine(Roboczy, "Raport.doc"));
		}

		//zapisuje plik SWDE, wstawiając sumy CRC w liniach XC, SXC, SWDEXC
		public void Plik(System.String nazwa, IList<System.String> linie)
		{
			// Sums are added at write time, so index edits made by callers are covered and only
			// deliberately malformed end lines fail.
			File.WriteAllBytes(Path.Combine(Wejscie, nazwa), Iso.GetBytes(Swde.ZSumami(linie)));
		}

		public System.String Uruchom(System.String argumenty)
		{
			// The exe path is quoted, but argumenty is appended verbatim and is split on spaces
			// like a command line.
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(program, "Raporter.exe") + "\" " + argumenty);
			info.WorkingDirectory = Roboczy;
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			info.StandardOutputEncoding = Encoding.UTF8;
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process proces = Process.Start(info))
			{
				// Reading to the end before WaitForExit drains the pipe; waiting first could block
				// once the child fills the output buffer.
				System.String wyjscie = proces.StandardOutput.ReadToEnd();
				proces.WaitForExit();
				return wyjscie;
			}
		}

		public System.String Czytaj(System.String nazwa)
		{
			// Reads what the program leaves in the input directory (errors.txt, wersja.txt,
			// RaportOut.doc) as UTF-8.
			return File.ReadAllText(Path.Combine(Wejscie, nazwa), Encoding.UTF8);
		}

		//błędy z errors.txt lub z konsoli jako "Typ|Plik|Sekcja|Opis|Linie: ..."
		public static List<System.String> Bledy(System.String tekst)
		{
			List<System.String> bledy = new List<System.String>();
			System.String typ = null, plik = null, sekcja = null;
			// Each exact type name sets the type and any line without a tab, the empty one
			// included, sets the file. A one-tab line sets the section and a two-tab line starts
			// an error. A following two-tab "Linie: " line joins the last error, which must
			// already exist. Tab-indented dashed lines are skipped. Errors without a Linie line
			// keep four fields.
			foreach (System.String linia in tekst.Replace("\r", "").Split('\n'))
			{
				if (linia == "Krytyczny" || linia == "Niekrytyczny" || linia == "OFUOZU")
					typ = linia;
				else if (!linia.StartsWith("\t"))
					plik = linia;
				else if (linia.Contains("-----"))
					continue;
				else if (!linia.StartsWith("\t\t"))
					sekcja = linia.Trim();
				else if (linia.StartsWith("\t\tLinie: "))
					bledy[bledy.Count - 1] += "|" + linia.Trim();
				else
					bledy.Add(typ + "|" + plik + "|" + sekcja + "|" + linia.Trim());
			}
			// An ordinal sort makes assertions independent of output order; Krytyczny sorts before
			// Niekrytyczny, which sorts before OFUOZU.
			bledy.Sort(StringComparer.Ordinal);
			return bledy;
		}
	}

	//pliki SWDE do testów
	static class Swde
	{
		//poprawny plik; linie sekcji obiektów zaczynają się od linii 30, po nich SXC i SWDEXC
		public static List<System.String> Plik(params System.String[] obiekty)
		{
			// Index 0 is the header, 1-9 the SN section, 10-16 SP, 17-27 ST and 28 the SO opener,
			// so objects start at index 29; with no objects the file has 31 lines.
			List<System.String> linie = new List<System.String>(new System.String[] {
				"SWDE.w.2.00.(C) GUGiK 2000;",
				"SN;", "NS,DN,2007.03.15;", "NS,TR,1465;", "NS,TN,PODGiK Przykładowo;", "NS,UX,2000;", "NS,OS,7;", "NS,NX,N;", "NS,NY,E;", "SXC",
				"SP;", "B,G5IDD,ZN,20;", "B,G5PEW,NO,10;", "B,G5OFU,ZN,4;", "B,G5OZU,ZN,4;", "W,G5RDZE;", "SXC",
				"ST;", "TD,G5DZE,RO;", "TP,G5IDD;", "TP,G5PEW;", "XC", "TD,G5KLU,RD;", "TP,G5OFU;", "TP,G5OZU;", "WR,G5RDZE;", "XC", "SXC",
				"SO;" });
			linie.AddRange(obiekty);
			linie.Add("SXC");
			linie.Add("SWDEXC");
			return linie;
		}

		public static System.String[] Dzialka(System.String id, System.String idr, System.String pew)
		{
			return new System.String[] { "RO,DZE,G5DZE," + id + "," + idr + ",01;", "D,G5IDD,D," + id + ";", "D,G5PEW,D," + pew + ";", "XC" };
		}

		public static System.String[] Klasouzytek(System.String idr, System.String ofu, System.String ozu, System.String dzialka)
		{
			return new System.String[] { "RD,KLU,G5KLU," + idr + "," + idr + ",01;", "D,G5OFU,D," + ofu + ";", "D,G5OZU,D," + ozu + ";", "WG,G5RDZE,G5DZE," + dzialka + ";", "XC" };
		}

		public static System.String[] Razem(params System.String[][] czesci)
		{
			List<System.String> linie = new List<System.String>();
			foreach (System.String[] czesc in czesci)
				linie.AddRange(czesc);
			return linie.ToArray();
		}

		//CRC-32 (wielomian 0xEDB88320) bajtów ISO-8859-2 kolejnych linii, bez końców linii:
		//rekordu od linii TD/R*, sekcji od linii SN/SP/ST/SO, pliku od nagłówka, każda do "XC,", "SXC,", "SWDEXC,"
		public static System.String ZSumami(IList<System.String> linie)
		{
			StringBuilder wynik = new StringBuilder();
			// Three states start at all ones, and each end line takes its matching state, so a
			// record sum nests inside its section sum, which nests inside the file sum.
			uint plik = ~0u, sekcja = ~0u, rekord = ~0u;
			foreach (System.String zrodlo in linie)
			{
				System.String linia = zrodlo;
				// Only exact end lines get a sum, so X;, SX; or a preset XC,1; pass through
				// unchanged.
				if (linia == "XC" || linia == "SXC" || linia == "SWDEXC")
				{
					uint suma = linia == "XC" ? rekord : linia == "SXC" ? sekcja : plik;
					// The sum covers the end line's own text plus the comma, is complemented to
					// finish CRC-32, and is written as a decimal uint.
					linia += "," + ~Crc(suma, linia + ",") + ";";
				}
				else
				{
					if (Regex.IsMatch(linia, "^S[NPTO]"))
						sekcja = ~0u;
					if (Regex.IsMatch(linia, "^(TD|R)"))
						rekord = ~0u;
					rekord = Crc(rekord, linia);
				}
				// The finished line, sum included, feeds the section and file states, except that
				// SXC lines stay out of section sums and SWDEXC stays out of the file sum.
				if (!linia.StartsWith("SXC") && !linia.StartsWith("SWDEXC"))
					sekcja = Crc(sekcja, linia);
				if (!linia.StartsWith("SWDEXC"))
					plik = Crc(plik, linia);
				// CRLF goes only to the output and never into a sum.
				wynik.Append(linia).Append("\r\n");
			}
			return wynik.ToString();
		}

		private static uint Crc(uint crc, System.String linia)
		{
			// Reflected CRC-32 step without the final complement, so states chain across lines;
			// starting from ~0u and complementing yields the standard value 0xCBF43926 for the
			// ASCII text 123456789.
			foreach (byte b in Przebieg.Iso.GetBytes(linia))
			{
				crc ^= b;
				for (int i = 0; i < 8; i++)
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			return crc;
		}
	}
}
