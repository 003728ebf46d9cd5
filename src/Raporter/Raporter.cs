/*
 * Console entry point that reads switches, resolves the input, output and error-log paths, then
 * hands every *.swd file in the input directory to a Parser. Switches may come in any order. A
 * repeated -i, -o or -e, a missing value, -h or an unknown switch calls Help, which exits.
 * Parser.LoadConfiguration must succeed before the Parser is built; if it throws, Main returns
 * without parsing.
 */
using System;
using System.IO;

namespace Raporter
{
	class Raporter
	{

		[STAThread]
		static void Main(string[] args)
		{
			string in_dir = null;
			string out_dir = null;
			string log_file=null;
			Boolean no_output = false;

			Info();

		// Switches that take a value advance i past it; Help exits the process, so the ++i bound
		// check never lets args[i] go out of range.
		for(int i=0;i<args.Length;i++){
		   switch(args[i]){
			   case "-i" :{
                           if(in_dir != null) Help();
						if(++i >= args.Length) Help();
						in_dir = args[i];
						break;
					  }
				case "-o" :{
                           if(out_dir != null) Help();
						if(++i >= args.Length) Help();
						out_dir = args[i];
						break;
					  }
				case "-e" :{
                           if(log_file != null) Help();
						if(++i >= args.Length) Help();
						log_file = args[i];
						break;
					  }
				
				case "-ni" :{
						   no_output = true;
						break;
					  }
				case "-h" :{
                           Help();
						break;
					  }
				default :{
					   Help();
					break;
				  }
		   }
		}//for
		
		Console.Out.WriteLine("Katalog roboczy: " + Directory.GetCurrentDirectory());
        
        if(in_dir == null) in_dir = ".\\";
		Console.Out.WriteLine("Katalog wejściowy: " + in_dir);

		if(!Directory.Exists(in_dir)){
			   Console.Out.WriteLine("Katalog wejściowy nie istnieje");
			   System.Environment.Exit(0);
		}


		// FullName makes the path absolute, e.g. the default .\\ becomes the working directory, so
		// the EndsWith test below sees a real path.
		DirectoryInfo dirin_info = new DirectoryInfo(in_dir);
		in_dir = dirin_info.FullName;

		if(!no_output){
			if(out_dir == null){
				// A root such as C:\\ already ends in a separator, so only Import\\ is appended;
				// C:\\data becomes C:\\data\\Import\\.
				if(in_dir.EndsWith("\\"))
					out_dir = in_dir + "Import\\";
				else
					out_dir = in_dir + "\\Import\\";
			}
			
			DirectoryInfo dirout_info = new DirectoryInfo(out_dir);
			out_dir = dirout_info.FullName;
			Console.Out.WriteLine("Katalog wyjściowy: " + out_dir);
					
			if(!Directory.Exists(out_dir)){
				try {
				   Directory.CreateDirectory(out_dir);
				   Console.Out.WriteLine("Katalog wyjściowy został utworzony");
				}
				catch (Exception e) {
					Console.Out.WriteLine("Błąd: " + e.Message);
					System.Environment.Exit(0);
				}
			}//if exists
		}

		// The default log name is passed on unchanged, not resolved through FullName like the
		// directories are.
		if(log_file == null) log_file = "errors.txt";
		Console.Out.WriteLine("Plik błędów: " + log_file);

		try {
		    Parser.LoadConfiguration();
	      }
		catch(Exception e) {
			Console.Out.WriteLine("Błąd podczas odczytu konfiguracji parsera: " + e.Message);
			return;
	      }
			
		try {
	    	DirectoryInfo source = new DirectoryInfo(in_dir);
	        // GetFiles with a pattern searches only the top level of the input directory, not its
	        // subfolders.
	        FileInfo[] files = source.GetFiles("*.swd");
	    	if(files.Length == 0) {
	    		Console.Out.WriteLine("Katalog wejściowy nie zawiera plików *.swd");
				System.Environment.Exit(0);
	    	}
			Console.Out.WriteLine("Liczba plików " + files.Length);

			// With -ni, Parser gets null in place of the output directory path.
			Parser parser = new Parser(in_dir,files, no_output? null:out_dir, log_file);
			parser.Parse();
      }
		
		catch (Exception e) {
			Console.Out.WriteLine("Błąd: " + e.Message);
			Console.Out.WriteLine(e.StackTrace);
      }

	  }//Main

		/// <summary>
		/// Prints the product name and description from the executing assembly's attributes and the
		/// version from Windows Forms' Application.ProductVersion, followed by fixed ownership
		/// lines.
		/// </summary>
		static void Info(){
			System.Reflection.AssemblyProductAttribute attProduct =
				(System.Reflection.AssemblyProductAttribute)Attribute.GetCustomAttribute(
				System.Reflection.Assembly.GetExecutingAssembly(),
				typeof(System.Reflection.AssemblyProductAttribute));

			System.Reflection.AssemblyDescriptionAttribute attDesc =
				(System.Reflection.AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(
                System.Reflection.Assembly.GetExecutingAssembly(),
				typeof (System.Reflection.AssemblyDescriptionAttribute));

			Console.Out.WriteLine(attProduct.Product + " v" + System.Windows.Forms.Application.ProductVersion);
			Console.Out.WriteLine(attDesc.Description);
			Console.Out.WriteLine();
			Console.Out.WriteLine("Własność:        Przykładowa Instytucja Zamawiająca");
			Console.Out.WriteLine("                 Copyright@ 2004-2007");
			Console.Out.WriteLine("Stworzony przez: Przykładowy Wykonawca Sp. z o.o.");
			Console.Out.WriteLine("                 ul. Przykładowa 1"); 
			Console.Out.WriteLine("                 00-000 Miasto");
			Console.Out.WriteLine("                 tel. +48.00.0000000");
			Console.Out.WriteLine("                 fax  +48.00.0000001");
		    Console.Out.WriteLine();
		}//Info

		/// <summary>
		/// Prints usage and ends the process, so the break after each Help call in Main is never
		/// reached.
		/// </summary>
		static void Help(){
			Console.Out.WriteLine("Uzycie: Raporter [opcje]");
			Console.Out.WriteLine("         -i <katalog> : nazwa katalogu z plikami wejściowymi *.swd");
			Console.Out.WriteLine("         -o <katalog> : nazwa katalogo z plikami wyjściowymi *.swd");
			Console.Out.WriteLine("         -e <plik>    : nazwa pliku błędów");
			Console.Out.WriteLine("         -ni          : nie twórz plików wyjściowych (ignoruje przełącznik -i)");
			Console.Out.WriteLine("         -h           : wyswietla pomoc programu.");
		System.Environment.Exit(0);
		}//Help
	} //Raporter
}
