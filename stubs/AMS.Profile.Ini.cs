// Stand-in for AMS.Profile.Ini, the INI file class of the AMS.Profile library, which no registry
// serves. Only the members that Form1 calls; the reading and writing is ini-parser's.
using System.IO;
using IniParser;
using IniParser.Model;

namespace AMS.Profile
{
	public class Ini
	{
		private string name;

		public Ini(string fileName)
		{
			name = fileName;
		}

		//Devuelve el valor guardado, o null si no existe el fichero o la entrada
		public object GetValue(string section, string entry)
		{
			if (!File.Exists(name))
				return null;
			KeyDataCollection keys = new FileIniDataParser().ReadFile(name)[section];
			return keys == null ? null : keys[entry];
		}

		//Guarda el valor, creando el fichero si no existe
		public void SetValue(string section, string entry, object value)
		{
			FileIniDataParser parser = new FileIniDataParser();
			IniData data = File.Exists(name) ? parser.ReadFile(name) : new IniData();
			data.Sections.AddSection(section);
			data[section][entry] = value.ToString();
			parser.WriteFile(name, data);
		}
	}
}
