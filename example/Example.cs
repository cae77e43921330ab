#:project ../src/TorvoDex.csproj
// Writes ARCHIVE from FOLDER, lists it and extracts it all under OUTDIR:
// dotnet run example/Example.cs -- FOLDER ARCHIVE OUTDIR
using TorvoDex;

var writer = new ZIPWriter();
writer.Open(args[1]);
Report(writer.ErrorDescription());
writer.AddDirectory(args[0]);
Report(writer.ErrorDescription());
writer.Close();

var reader = new ZIPReader();
reader.Open(args[1]);
Report(reader.ErrorDescription());
foreach (var name in reader.ListFiles())
    Console.WriteLine(name);
Report(reader.ErrorDescription());
reader.ExtractAll(args[2]);
Report(reader.ErrorDescription());
reader.Close();

static void Report(string error)
{
    if (error != "") Console.WriteLine("Error: " + error);
}
